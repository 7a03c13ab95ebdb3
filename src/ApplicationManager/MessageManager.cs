/*
 * Shows global toasts and message dialogs through UIManager. Toasts go to GlobalToastPage. Every
 * dialog method wraps its arguments in a WarnningMessage and passes it through ShowMessagePanel to
 * GlobalSelectionWindowPage. Each call switches the page's PortraitToLandscape component on or off
 * from needRotate, so a rotated page needs needRotate set to true on every call.
 */
namespace ApplicationManager
{
    using Core;
    using Logic;
    using System;

    public class MessageManager : Singleton<MessageManager>
    {
        public class MessageStyle
        {
            public const int MiddleButton = 1;
        }

        public void ShowToast(string msg, float duration = 2, bool needRotate = false)
        {
            GlobalToastPage page = (GlobalToastPage)UIManager.GetInstance().ShowAndGetUIForm(UIConstant.GlobalToastPage);
            page.ShowToast(msg, duration);
            // Set on every call, so a toast shown with needRotate false turns off rotation left
            // over from an earlier rotated toast.
            page.GetComponent<PortraitToLandscape>().enabled = needRotate;
        }

        public void ShowToastCallBack(string msg, float duration = 2, Action callback = null, bool needRotate = false)
        {
            GlobalToastPage page = (GlobalToastPage)UIManager.GetInstance().ShowAndGetUIForm(UIConstant.GlobalToastPage);
            page.ShowToast(msg, duration, callback);
            page.GetComponent<PortraitToLandscape>().enabled = needRotate;
        }

        public void ShowMessage(int type, string title, string msgStr, bool needRotate = false)
        {
            ShowMessagePanel(new WarnningMessage(type, title, msgStr), needRotate);
        }

        public void ShowMessageWindow(int type, string title, string msgStr, float second = 0, Action callback = null, bool needRotate = false)
        {
            ShowMessagePanel(new WarnningMessage(type, title, msgStr, second, callback), needRotate);
        }

        public void ShowMessageWindowSingleBtn(int type, string title, string msgStr, string text1, bool click1Close, Action cb1 = null, bool needRotate = false)
        {
            ShowMessagePanel(new WarnningMessage(type, title, msgStr, text1, click1Close, cb1), needRotate);
        }

        public void ShowMessageWindowWithBtns(int type, string title, string msgStr, string text1, bool click1Close, Action cb1 = null, string text2 = null, bool click2Close = true, Action cb2 = null
            , bool needRotate = false)
        {
            ShowMessagePanel(new WarnningMessage(type, title, msgStr, text1, click1Close, cb1, text2, click2Close, cb2), needRotate);
        }

        public void CloseMessageWindow()
        {
            // Closes the page that ShowMessagePanel opens.
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.GlobalSelectionWindowPage);
        }

        private void ShowMessagePanel(WarnningMessage msg, bool needRotate = false)
        {
            // The cast assumes UIManager returns a GlobalSelectionWindowPage for this id. A form
            // of another type throws InvalidCastException here.
            GlobalSelectionWindowPage page = (GlobalSelectionWindowPage)UIManager.GetInstance().ShowAndGetUIForm(UIConstant.GlobalSelectionWindowPage);
            page.ShowWarningPanel(msg);
            page.GetComponent<PortraitToLandscape>().enabled = needRotate;
        }

        public void CloseSelectionMessageWindow()
        {
            // Closes SelectionWarnningWindow, a different form from the one the Show methods in
            // this class open.
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.SelectionWarnningWindow);
        }
    }
}
