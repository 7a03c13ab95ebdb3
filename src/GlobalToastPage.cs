/*
 * Shows a message, closes itself through UIManager after the given number of seconds, and then
 * runs the callback.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 全局提示 显示一段时间后关闭
/// </summary>
public class GlobalToastPage : BaseUIForm
{
    public Text ToastText;

    public void ShowToast(string msg, float duration, Action callback = null)
    {
        ToastText.text = msg;
        // A new toast restarts the timer, and the earlier toast's callback never runs.
        StopAllCoroutines();
        StartCoroutine(CloseLater(duration, callback));
    }

    private IEnumerator CloseLater(float duration, Action callback)
    {
        yield return new WaitForSeconds(duration);
        UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.GlobalToastPage);
        callback?.Invoke();
    }
}
