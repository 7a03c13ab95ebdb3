/*
 * Shows an entry page offering WeChat login. Display wires the back button to close this page and
 * the WeChat button to open WeChatLoginPage and call EnterByPhone on it. The other lifecycle
 * overrides only call the base class.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Logic
{
    public class SMSWeChatEnterPage : BaseUIForm
    {
        public Button BackBtn;
        public Button WechatLoginBtn;

        public override void Display()
        {
            base.Display();
            InitSmSPage();
        }

        public override void Redisplay()
        {
            base.Redisplay();
        }

        public override void Freeze()
        {
            base.Freeze();
        }

        public override void Hiding()
        {
            base.Hiding();
        }

        public void InitSmSPage()
        {
            if (WechatLoginBtn != null)
            {
                WechatLoginBtn.onClick.RemoveAllListeners();
                WechatLoginBtn.onClick.AddListener(WeChatLogIn);
            }
            if (BackBtn != null)
            {
                BackBtn.onClick.RemoveAllListeners();
                BackBtn.onClick.AddListener(BtnSelect);
            }
        }

        public void WeChatLogIn()
        {
            // The cast expects the UI manager to return a WeChatLoginPage for this constant, so
            // that EnterByPhone can be called on it.
            WeChatLoginPage tmpWeChatLogInPage = (WeChatLoginPage)UIManager.GetInstance().ShowAndGetUIForm(UIConstant.WeChatLoginPage);
            // ReSharper disable once PossibleNullReferenceException
            tmpWeChatLogInPage.EnterByPhone();
        }

        public void BtnSelect()
        {
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.SMSWeChatEnterPage);
        }
    }
}
