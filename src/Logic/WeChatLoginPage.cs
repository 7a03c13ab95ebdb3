/*
 * Runs WeChat login in one of two ways. On a pad it fetches a login code and QR URL, shows the QR
 * texture and polls every 3 seconds until the pad login call succeeds. On other devices it hands
 * off to WechatManager's phone login. After success the page closes and opens either the SMS
 * binding page, when no mobile number is stored, or the hot-fix loading page. The Login flag and
 * the coroutine handle keep one polling loop and one success, and QR failures show a warning whose
 * button fetches a new code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Core;
using Logic;
using UnityEngine.UI;
using DG.Tweening;
using Tool;
using UnityEngine.Events;
using ApplicationManager;

namespace Logic
{
    public class WeChatLoginPage : BaseUIForm
    {
        /// <summary>
        /// Set once a pad poll succeeds; it ends the polling loop and makes later success replies
        /// return early.
        /// </summary>
        bool Login;
        public GameObject QRCodePanel;
        public Button QRCodePanelBackBtn;
        public RawImage QRCode;
        /// <summary>
        /// Handle of the running QR polling loop; stopped before a new one starts, when the QR
        /// panel closes and when a pad login error arrives.
        /// </summary>
        public Coroutine coroutine;
        //--------------Function--------------
        public override void Display()
        {
            base.Display();
            // The QR panel stays hidden until a QR texture has loaded.
            QRCodePanel.gameObject.SetActive(false);
        }
        public override void Hiding()
        {
            base.Hiding();
        }
        public override void Redisplay()
        {
            base.Redisplay();
            QRCodePanel.gameObject.SetActive(false);
        }
        public override void Freeze()
        {
            base.Freeze();
            QRCodePanel.gameObject.SetActive(false);
        }

        //-------------LoginFunction-----------
        public void EnterByLogin()
        {
            WeChatLogIn(false);
        }
        public void EnterByPhone()
        {
            WeChatLogIn(true);
        }

        /// <summary>
        /// isbind only reaches the phone login path; on a pad the QR flow runs whatever its value.
        /// </summary>
        public void WeChatLogIn(bool isbind)
        {
            Tool.LogHelper.Log("WeChatDisPlay");
            if (DeviceHelper.CheckDeviceisPad())
            {
                SendLog("平板显示二维码");
                GetQRCode();
            }
            else
            {
                WechatManager.getSingleton().LoginWechat_Phone(isbind,LoginSuccess, LoginFailed);
            }
        }
        private void LoginSuccess()
        {
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.WeChatLoginPage);
            // Without a stored mobile number the user goes to SMSNumberPage to bind one through
            // LoginByWechat; otherwise loading continues on HotFixLoadingPage.
            if (!UserDataManager.CheckUserMobile())
            {
                Tool.LogHelper.Log("手机号为空，则去绑定页面");
                ((SMSNumberPage)UIManager.GetInstance().ShowAndGetUIForm(UIConstant.SMSNumberPage)).LoginByWechat();
            }
            else
            {
                Tool.LogHelper.Log("否则直接将用户信息保存到本地");
                SendLog("mobile"+ UserDataManager.GetUserMobile());
                UIManager.GetInstance().ShowUIForms(UIConstant.HotFixLoadingPage);
            }
        }
        private void LoginFailed(string errorMsg)
        {
            ShowMsg(errorMsg);
            // Shows the error as a toast and then closes the login page.
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.WeChatLoginPage);
        }

        private void GetQRCode()
        {
            ShowLodingPage();
            // Requests a login code and QR URL keyed by the device's unique id; both failure paths
            // close the loading page and offer a retry that calls GetQRCode again.
            LoginDataManager.GetWeChatCode(Tool.DeviceHelper.GetDeviceUniqueId(), (loginCode, QRUrl) =>
            {
                // Stops any earlier polling loop so a retried fetch leaves only one loop running.
                if (coroutine != null)
                {
                    StopCoroutine(coroutine);
                }
                // Polling starts as soon as the code arrives, before the QR image has loaded.
                coroutine = StartCoroutine(CheckQRCodeLogin(loginCode, 3));
                Tool.TextureHelper.GetTexture(QRUrl, QRCode.rectTransform.rect.width, QRCode.rectTransform.rect.height,
                    (Texture2D tex) =>
                    {
                        QRCode.texture = tex;
                        QRCodePanel.gameObject.SetActive(true);
                        CloseLodingPage();
                        // Clears the back button's listeners first so repeated fetches do not
                        // attach CloseQRCodePanel more than once.
                        QRCodePanelBackBtn.onClick.RemoveAllListeners();
                        QRCodePanelBackBtn.onClick.AddListener(CloseQRCodePanel);
                        MessageManager.getSingleton().CloseMessageWindow();
                    }, (string err) => {
                        CloseLodingPage();
                        MessageManager.getSingleton().ShowMessageWindowSingleBtn(EnumMsgType.Warning, string.Empty, "获取二维码失败,请重试", "确定", true, GetQRCode, false);
                    }, true);
            }, err =>
            {
                CloseLodingPage();
                MessageManager.getSingleton().ShowMessageWindowSingleBtn(EnumMsgType.Warning, string.Empty, "获取二维码失败,请重试", "确定", true, GetQRCode, false);
            });
        }

        private void CloseQRCodePanel()
        {
            QRCodePanel.gameObject.SetActive(false);
            QRCodePanelBackBtn.onClick.RemoveAllListeners();
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.WeChatLoginPage);
        }

        //-------------PCCheckLoginFunction-----------
        IEnumerator CheckQRCodeLogin(string code, int yiledSecond = 3)
        {
            LogHelper.Log("StartCor______________CheckQRCodeLogin____");
            Login = false;

            // Each pass waits yiledSecond seconds and sends a request without waiting for its
            // reply, so several requests can be outstanding; the Login check in the callback lets
            // only the first success call LoginSuccess.
            while (!Login)
            {
                yield return new WaitForSeconds(yiledSecond);
                WechatManager.getSingleton().LoginWechat_Pad(code, delegate () {
                    if (Login)
                    {
                        return;
                    }
                    Login = true;
                    if (coroutine!=null)
                    {
                        StopCoroutine(coroutine);
                    }
                    LoginSuccess();
                }, LoginWchatByPadError);
            }
        }
        private void LoginWchatByPadError(string msg)
        {
            // An error stops polling, and the warning's button fetches a new QR code.
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
            MessageManager.getSingleton().ShowMessageWindowSingleBtn(EnumMsgType.Warning,string.Empty, msg, "确定", true, GetQRCode, false);
        }
        private void ShowMsg(string msg, int second = 1, Action callback = null)
        {
            // Shows msg as a 2-second toast.
            MessageManager.getSingleton().ShowToast(msg, 2f, false);
        }
        private void SendLog(object log)
        {
            Tool.LogHelper.Log(string.Format("[LoginPage]:{0}", log), "[WeChatLoginPage]");
        }
        private void SendLogError(object log)
        {
            Tool.LogHelper.LogError(string.Format("[LoginPage] has error:{0}", log), "[WeChatLoginPage]");
        }

        public void ShowLodingPage()
        {
            // Shows the shared global loading page, which covers the QR fetch until
            // CloseLodingPage runs.
            UIManager.GetInstance().ShowAndGetUIForm(UIConstant.GlobalLoadingPage);
        }

        public void CloseLodingPage()
        {
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.GlobalLoadingPage);
        }
    }
}
