/*
 * Fills a window with a title, a message and up to two buttons from a WarnningMessage. It closes
 * itself through UIManager when a button marked to close is clicked, or after msg.second seconds.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 全局弹窗 标题、内容和至多两个按钮
/// </summary>
public class GlobalSelectionWindowPage : BaseUIForm
{
    public Text TitleText;
    public Text MsgText;
    public Button Btn1;
    public Button Btn2;

    public void ShowWarningPanel(WarnningMessage msg)
    {
        // This cancels the countdown of an earlier message, so reusing the page for a new message
        // is not cut short by the old timer.
        StopAllCoroutines();
        TitleText.text = msg.title;
        MsgText.text = msg.msg;
        SetButton(Btn1, msg.text1, msg.close1, msg.cb1);
        SetButton(Btn2, msg.text2, msg.close2, msg.cb2);
        // A value of zero or less leaves the window open until a button closes it.
        if (msg.second > 0)
        {
            StartCoroutine(CloseLater(msg.second, msg.callback));
        }
    }

    /// <summary>
    /// 无按钮文字时隐藏按钮 点击时先关闭再回调
    /// </summary>
    private void SetButton(Button button, string text, bool close, Action callback)
    {
        // Null or empty text hides the button; the label and listener are still set.
        button.gameObject.SetActive(!string.IsNullOrEmpty(text));
        button.GetComponentInChildren<Text>(true).text = text;
        // Clearing the listeners first stops handlers from earlier messages from piling up when
        // the page is reused.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() =>
        {
            if (close)
            {
                // Closing comes before the callback, so a callback that opens another window runs
                // after this one is gone.
                Close();
            }
            callback?.Invoke();
        });
    }

    private IEnumerator CloseLater(float second, Action callback)
    {
        yield return new WaitForSeconds(second);
        Close();
        callback?.Invoke();
    }

    private void Close()
    {
        UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.GlobalSelectionWindowPage);
    }
}
