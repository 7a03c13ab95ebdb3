/*
 * Drives a page where the user enters a phone number and an SMS code, then either binds that phone
 * to the current WeChat user or logs in with the phone and code. LoginByWechat or LoginByMobile
 * sets which request the bind button sends. Display rewires every listener and clears both fields.
 * Requesting a code starts a 60-second countdown coroutine that keeps the code button locked.
 * Freeze and Hiding stop the countdown, and Redisplay resumes it from the seconds left. A
 * successful login updates the stored user info and opens the hot-fix loading page.
 */
using System;
using ApplicationManager;
using Tool;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Logic
{
    public class SMSRegisterPage : BaseUIForm
    {
        public Text TipText1;

        public Text TipText2;

        public InputField PhoneNumInput;

        public Button PhoneNumLine;

        public InputField CaptchaInput;

        public Button CaptchaLine;

        public Button GetCaptchaBtn;
        public Button BindBtn;
        public Button UserAgreementBtn;
        public Button BackBtn;

        private Text GetCaptchaText;
        private Coroutine coroutine;
        /// <summary>
        /// Seconds left in the current countdown. It keeps its value when the coroutine is stopped,
        /// so Redisplay can resume from it, and it reaches 0 only when the countdown loop finishes.
        /// </summary>
        private int countdownSecond;
        private bool loginType; //false=手机号登陆，true=微信登陆


        public override void Display()
        {
            base.Display();
            if (GetCaptchaBtn != null)
            {
                // Existing listeners are removed before adding, so calling Display more than once
                // does not attach the same handler twice.
                GetCaptchaBtn.onClick.RemoveAllListeners();
                GetCaptchaBtn.onClick.AddListener(OnGetCaptchaBtnClicked);
                GetCaptchaBtn.interactable = true;
            }

            if (BindBtn != null)
            {
                BindBtn.onClick.RemoveAllListeners();
                BindBtn.onClick.AddListener(OnBindBtnClicked);
            }

            if (PhoneNumInput != null)
            {
                PhoneNumInput.onValueChanged.RemoveAllListeners();
                // The field is cleared while no listener is attached, so OnMobileInputChange does
                // not fire during the reset; the underline state is set by hand just below.
                PhoneNumInput.text = string.Empty;
                PhoneNumInput.onValueChanged.AddListener(OnMobileInputChange);
            }

            PhoneNumLine.interactable = false;

            if (CaptchaInput != null)
            {
                CaptchaInput.onValueChanged.RemoveAllListeners();
                CaptchaInput.text = string.Empty;
                CaptchaInput.onValueChanged.AddListener(OnCaptchaInputChange);
            }

            CaptchaLine.interactable = false;

            if (BackBtn != null)
            {
                BackBtn.onClick.RemoveAllListeners();
                BackBtn.onClick.AddListener(() =>
                {
                    UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.SMSRegisterPage);
                });
            }

            // Both fields were just emptied, so this disables BindBtn.
            CheckBindCondition();

            // The label is the button's child Text, which the countdown and the error path
            // rewrite.
            GetCaptchaText = GetCaptchaBtn.GetComponentInChildren<Text>();
            GetCaptchaText.text = "获取验证码";
        }

        public override void Hiding()
        {
            base.Hiding();
            if (GetCaptchaBtn != null)
            {
                GetCaptchaBtn.onClick.RemoveListener(OnGetCaptchaBtnClicked);
            }

            if (BindBtn != null)
            {
                BindBtn.onClick.RemoveListener(OnBindBtnClicked);
            }

            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
        }

        public override void Redisplay()
        {
            base.Redisplay();
            // A countdown stopped at 42 seconds leaves countdownSecond at 42, so the page restarts
            // counting from 42 rather than from 60.
            if (countdownSecond != 0)
            {
                coroutine = StartCoroutine(GetCaptchaCountDown(countdownSecond));
            }
        }

        public override void Freeze()
        {
            base.Freeze();
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
        }

        public void LoginByWechat()
        {
            loginType = true;
            TipText1.gameObject.SetActive(false);
            TipText2.gameObject.SetActive(true);
        }

        public void LoginByMobile()
        {
            loginType = false;
            TipText1.gameObject.SetActive(true);
            TipText2.gameObject.SetActive(false);
        }

        //按下获取验证码的按钮
        private void OnGetCaptchaBtnClicked()
        {
            LogHelper.Log("OnGetCaptchaBtnClicked");
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
                coroutine = null;
            }

            // The countdown starts before the request returns, so the button stays locked while
            // the request is pending. If the request fails, GetCaptchaError cancels the countdown.
            coroutine = StartCoroutine(GetCaptchaCountDown(60));
            LoginDataManager.PostPhoneNumToGetCaptcha(PhoneNumInput.text, true, GetCaptchaResult,
                GetCaptchaError);
            GetCaptchaBtn.interactable = false;
        }

        private void GetCaptchaResult(HttpWrapper.HttpMsg msg)
        {
            // Any reply whose msg is not exactly "success" goes down the error path, which stops
            // the countdown and unlocks the button.
            if (msg.msg != "success")
            {
                GetCaptchaError(msg.msg);
                return;
            }

            LogHelper.Log("获取验证码成功~");
            ShowMsg("发送验证码成功");
        }

        private void GetCaptchaError(string err)
        {
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }

            coroutine = null;
            ShowMsg(err);
            GetCaptchaBtn.interactable = true;
            GetCaptchaText.text = "获取验证码";
        }

        //倒计时获取下一次获取验证码的时间
        private System.Collections.IEnumerator GetCaptchaCountDown(int second)
        {
            this.countdownSecond = second;
            // With second = 60 the label shows 再次获取(60) first. The value drops after each
            // one-second wait, so the last label shown is (1), and the button returns after about
            // 60 seconds.
            while (countdownSecond > 0)
            {
                GetCaptchaText.text = string.Format("再次获取({0})", countdownSecond);
                yield return new WaitForSeconds(1f);
                countdownSecond--;
            }

            GetCaptchaText.text = "获取验证码";
            GetCaptchaBtn.interactable = true;
            coroutine = null;
        }

        private void OnBindBtnClicked()
        {
            // WeChat mode also sends the current user's union id and nickname. Mobile mode sends
            // only the phone number and the code.
            if (loginType)
            {
                LoginDataManager.PostToBindMobile(LoginUserManager.getSingleton().User.Union_id,
                    LoginUserManager.getSingleton().User.WXnick, PhoneNumInput.text, CaptchaInput.text, BindResult, BindError);
            }
            else
            {
                LoginDataManager.PostToMobileVcodeLogin(PhoneNumInput.text, CaptchaInput.text, BindResult, BindError);
            }

            // The button stays disabled until BindResult or BindError enables it again, which
            // blocks repeated submissions while a request is in flight.
            BindBtn.interactable = false;
            ShowMsg("登录中...", 0);
        }

        private void BindResult(HttpWrapper.HttpMsg msg)
        {
            //更新用户信息
            LoginUserManager.getSingleton().UpdateUserInfo(msg.result);
            GetCaptchaText.text = "获取验证码";
            // The loading page opens from the message callback, not right away.
            ShowMsg("登录成功", 1, () => { UIManager.GetInstance().ShowAndGetUIForm(UIConstant.HotFixLoadingPage); });
            BindBtn.interactable = true;
        }

        private void BindError(string err)
        {
            BindBtn.interactable = true;
            ShowMsg(err);
        }

        private bool CheckBindCondition()
        {
            // The check only tests that both fields are non-empty; the format of the phone number
            // or code is not checked.
            if (!string.IsNullOrEmpty(PhoneNumInput.text) && !string.IsNullOrEmpty(CaptchaInput.text))
            {
                BindBtn.interactable = true;
                return true;
            }
            else
            {
                BindBtn.interactable = false;
                return false;
            }
        }

        private void ShowMsg(string msg, int second = 1, Action callback = null)
        {
            // Every message uses the same window type and an empty title string, so callers supply
            // only the text, the second count and an optional callback.
            MessageManager.getSingleton().ShowMessageWindow((int) MsgTransfer.MsgType.JuSt_Font, string.Empty, msg,
                second, callback, false);
        }

        /*
         * Input手机号输入框监听
         */
        public void OnMobileInputChange(string phoneNum)
        {
            // The underline button is enabled only while the field holds text. CheckBindCondition
            // then re-checks both fields to set BindBtn.
            if (phoneNum.Length > 0)
            {
                PhoneNumLine.interactable = true;
            }
            else
            {
                PhoneNumLine.interactable = false;
            }

            CheckBindCondition();
        }

        public void OnCaptchaInputChange(string code)
        {
            // Works the same way as the phone field, so BindBtn is enabled only once both fields
            // are non-empty.
            if (code.Length > 0)
            {
                CaptchaLine.interactable = true;
            }
            else
            {
                CaptchaLine.interactable = false;
            }

            CheckBindCondition();
        }
    }
}
