/*
 * Runs a phone login page in three steps. Step 1 takes a phone number and requests an SMS captcha.
 * Step 2 collects the code across four input fields. Step 3 shows a WeChat panel when login
 * returns no union id. A countdown coroutine keeps the captcha button disabled, and its remaining
 * seconds stay in countdownSecond so Redisplay and InitSmSPage can resume it after Freeze or
 * Hiding stop it. Filling the fourth field joins the parts and posts either a bind-mobile request
 * (loginType true) or a code login. Success opens the loading page; an empty union id switches to
 * step 3.
 */
using DG.Tweening;
using Tool;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Logic
{
    public class SMSRegisterPageNew : BaseUIForm
    {
        public GameObject MaininputMsg;

        public GameObject StepsForBaseLogin;
        public GameObject StepsForEnsure;
        public GameObject StepsForWeChat;

        /// <summary>
        /// Current step: 1 is phone entry, 2 is code entry and 3 is the WeChat panel; any other
        /// value makes SetNowTypes and BtnSelect do nothing.
        /// </summary>
        public int NowIndexForSMSRegisterPageNew = 0;

        public Text TipText1;
        public Text TipText2;
        public Text TipText4;

        /// <summary>
        /// The four code fields in order; CheckNowSteps uses indexes 0 to 3, and the loops over it
        /// read the same-numbered children of MaininputMsg, so both must match.
        /// </summary>
        public InputField[] IfArray;

        public InputField PhoneNumInput;
        public Button GetCaptchaBtn;
        public Button UserAgreementBtn;
        public Button BackBtn;
        public Button WechatLoginBtn;

        private Text GetCaptchaText;
        private Coroutine coroutine;
        /// <summary>
        /// Seconds left on the countdown; stopping the coroutine leaves this value, so a countdown
        /// frozen at 42 restarts from 42 on Redisplay.
        /// </summary>
        private int countdownSecond;
        private int NowIndexForInpts = 0;
        /// <summary>
        /// Set by LoginByWechat and LoginByMobile; OnBindBtnClicked uses it to choose between the
        /// bind-mobile and the code-login request.
        /// </summary>
        private bool loginType = false;

        public Toggle MyAgreement;
        private EventSystem EventSys;
        /// <summary>
        /// One entry per code field, joined by CheckNowNumber.
        /// </summary>
        private string[] Changestring;
        /// <summary>
        /// Number captured when the captcha is requested; later edits to the input do not change
        /// what is submitted or shown in step 2.
        /// </summary>
        private string NowPhoneNumber;
        private bool Login;

        private bool wechatResultReturned = true;

        public override void Display()
        {
            base.Display();
            InitSmSPage();
        }

        public override void Redisplay()
        {
            base.Redisplay();
            // Resumes an unfinished countdown that Freeze stopped.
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

        public override void Hiding()
        {
            base.Hiding();
            if (GetCaptchaBtn != null)
            {
                // Only this listener is removed; InitSmSPage adds it again on the next Display.
                GetCaptchaBtn.onClick.RemoveListener(OnGetCaptchaBtnClicked);
            }

            if (coroutine != null)
            {
                StopCoroutine(coroutine);
            }
        }

        public void InitSmSPage()
        {
            if (GetCaptchaBtn != null)
            {
                GetCaptchaBtn.onClick.RemoveAllListeners();
                GetCaptchaBtn.onClick.AddListener(OnGetCaptchaBtnClicked);
                GetCaptchaBtn.interactable = true;
            }

            if (WechatLoginBtn != null)
            {
                WechatLoginBtn.onClick.RemoveAllListeners();
                WechatLoginBtn.onClick.AddListener(WeChatLogIn);
            }

            if (PhoneNumInput != null)
            {
                PhoneNumInput.onValueChanged.RemoveAllListeners();
                PhoneNumInput.text = string.Empty;
                PhoneNumInput.onValueChanged.AddListener(OnMobileInputChange);
            }
            
            if (BackBtn != null)
            {
                BackBtn.onClick.RemoveAllListeners();
                BackBtn.onClick.AddListener(BtnSelect);
            }

            // Resumes a countdown left over from an earlier display instead of re-enabling the
            // button early.
            if (countdownSecond != 0)
            {
                coroutine = StartCoroutine(GetCaptchaCountDown(countdownSecond));
            }

            // Sets the button state from the current number and countdown, after the button was
            // forced interactable above.
            CheckBindCondition();

            GetCaptchaText = GetCaptchaBtn.GetComponentInChildren<Text>();
            GetCaptchaText.text = "获取验证码";

            GetInputForMsgInput();

        }

        public void OnMobileInputChange(string phoneNum)
        {
            CheckBindCondition();
        }

        /// <summary>
        /// Back button: step 1 closes the page, while steps 2 and 3 return to step 1 without
        /// clearing the code fields or the countdown.
        /// </summary>
        public void BtnSelect()
        {
            if (NowIndexForSMSRegisterPageNew == 1)
            {
                UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.SMSRegisterPageNew);
            }
            else if (NowIndexForSMSRegisterPageNew == 2)
            {
                NowIndexForSMSRegisterPageNew = 1;
                SetNowTypes();
            }
            else if (NowIndexForSMSRegisterPageNew == 3)
            {
                NowIndexForSMSRegisterPageNew = 1;
                SetNowTypes();
            }

        }

        public void SetNowTypes()
        {
            if (NowIndexForSMSRegisterPageNew == 1)
            {
                StepsForBaseLogin.SetActive(true);
                StepsForEnsure.SetActive(false);
                StepsForWeChat.SetActive(false);
            }
            else if (NowIndexForSMSRegisterPageNew == 2)
            {
                // Shows the captured number in rich text so the user can check where the code
                // went.
                TipText2.text = "已将短信验证码发送至" + "<size=38><color=#000000> " + NowPhoneNumber + "</color></size>";
                StepsForBaseLogin.SetActive(false);
                StepsForEnsure.SetActive(true);
                StepsForWeChat.SetActive(false);
            }
            else if (NowIndexForSMSRegisterPageNew == 3)
            {
                StepsForBaseLogin.SetActive(false);
                StepsForEnsure.SetActive(false);
                StepsForWeChat.SetActive(true);
            }
        }

        public void LoginByWechat()
        {
            loginType = true;
            NowIndexForSMSRegisterPageNew = 1;
            SetNowTypes();
        }

        public void LoginByMobile()
        {
            loginType = false;
            NowIndexForSMSRegisterPageNew = 1;
            SetNowTypes();
        }



        private void OnGetCaptchaBtnClicked()
        {
            LogHelper.Log("OnGetCaptchaBtnClicked");
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
                coroutine = null;
            }
            // Without the agreement ticked no request is sent; any earlier countdown has already
            // been stopped above.
            if (MyAgreement.GetComponent<Toggle>().isOn == false)
            {
                ShowMsg("请同意玩家守则什么的");
                return;
            }
            else
            {
                // The countdown starts before the server answers; GetCaptchaError cancels it and
                // restores the button if the request fails.
                coroutine = StartCoroutine(GetCaptchaCountDown(60));
                NowPhoneNumber = PhoneNumInput.text;
                LoginDataManager.PostPhoneNumToGetCaptcha(PhoneNumInput.text, true, GetCaptchaResult, GetCaptchaError);
                GetCaptchaBtn.interactable = false;
            }

        }

        private void GetCaptchaResult(ApplicationManager.HttpWrapper.HttpMsg msg)
        {
            // Any reply text other than "success" goes through the error path, so the button and
            // label are restored the same way as on a network error.
            if (msg.msg != "success")
            {
                GetCaptchaError(msg.msg);
            }
            else
            {
                LogHelper.Log("获取验证码成功~");
                ShowMsg("发送验证码成功");
                NowIndexForSMSRegisterPageNew = 2;
                SetNowTypes();
            }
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

        /// <summary>
        /// Ticks once per second: with 60 the label counts 60 down to 1, then the button is
        /// re-enabled and coroutine cleared so CheckBindCondition treats the countdown as finished;
        /// countdownSecond ends at 0, so Redisplay does not restart it.
        /// </summary>
        private System.Collections.IEnumerator GetCaptchaCountDown(int second)
        {
            countdownSecond = second;
            while (countdownSecond > 0)
            {
                GetCaptchaText.text = $"再次获取({countdownSecond})";
                yield return new WaitForSeconds(1f);
                countdownSecond--;
            }
            GetCaptchaText.text = "获取验证码";
            GetCaptchaBtn.interactable = true;

            coroutine = null;
        }

        /// <summary>
        /// The bind path sends the stored user's union id and nickname with the number and code;
        /// both paths share the same result and error handlers.
        /// </summary>
        private void OnBindBtnClicked(string nowcode)
        {
            if (loginType == true)
            {
                LoginDataManager.PostToBindMobile(ApplicationManager.LoginUserManager.getSingleton().User.Union_id, ApplicationManager.LoginUserManager.getSingleton().User.WXnick, NowPhoneNumber, nowcode, BindResult, BindError);
            }
            else
            {
                LoginDataManager.PostToMobileVcodeLogin(NowPhoneNumber, nowcode, BindResult, BindError);
            }
            ShowMsg("登录中...");
        }


        private void BindResult(ApplicationManager.HttpWrapper.HttpMsg msg)
        {
            // User info is updated from the reply before the union id is checked.
            ApplicationManager.LoginUserManager.getSingleton().UpdateUserInfo(msg.result);
            string unionid = msg.result["union_id"].ToString();
            // A non-empty union id opens the loading page once the message window calls back;
            // otherwise the page moves to step 3.
            if (unionid != null && unionid.Length > 0)
            {
                GetCaptchaText.text = "获取验证码";
                ShowMsg("登录成功", callback: delegate
                {
                    UIManager.GetInstance().ShowAndGetUIForm(UIConstant.HotFixLoadingPage);
                });
            }
            else
            {
                NowIndexForSMSRegisterPageNew = 3;
                SetNowTypes();
            }
        }

        private void CheckbindingWeChat()
        {
        }

        private void BindError(string err)
        {
            ShowMsg(err);
            // Clearing the fields fires CheckNowSteps with empty text, which only blanks the
            // stored parts, then focus returns to the first field for retyping.
            ClearInputMsg();
        }

        private bool CheckBindCondition()
        {
            if (!string.IsNullOrEmpty(PhoneNumInput.text))
            {
                // With a number present the button is enabled only while no countdown is running.
                GetCaptchaBtn.interactable = coroutine == null;
                return true;
            }
            else
            {
                GetCaptchaBtn.interactable = false;
                return false;
            }
        }

        private void ShowMsg(string msg, int second = 1,System.Action callback = null)
        {
            // Forwards the text, the seconds value and the optional callback to the shared message
            // window; BindResult relies on the callback to continue after the message.
            ApplicationManager.MessageManager.getSingleton().ShowMessageWindow(2, string.Empty, msg, second, callback, false);
        }

        public void GetInputForMsgInput()
        {
            // A fresh array drops any parts from an earlier attempt, and focus starts at the first
            // field.
            Changestring = new string[4];
            NowIndexForInpts = 0;
            EventSys = EventSystem.current;
            EventSys.SetSelectedGameObject(IfArray[NowIndexForInpts].gameObject, new BaseEventData(EventSys));
            for (int i = 0; i < IfArray.Length; i++)
            {
                // Fields are taken from MaininputMsg by child position, so child order must match
                // IfArray.
                InputField aInputField = MaininputMsg.transform.GetChild(i).transform.GetComponent<InputField>();
                aInputField.onValueChanged.RemoveAllListeners();
                aInputField.text = string.Empty;
                // ReSharper disable once PossibleNullReferenceException
                aInputField.onValueChanged.AddListener(CheckNowSteps);
            }
        }

        /// <summary>
        /// Sets the index that CheckNowSteps keeps when focus is on none of the four fields.
        /// </summary>
        public void ValueChangeCheck(int nowindex)
        {
            NowIndexForInpts = nowindex;
        }

        /// <summary>
        /// Finds the edited field from the focused object and stores its text at that index.
        /// Non-empty text moves focus to the next field; after the fourth it wraps to 0, submits
        /// the joined code and refocuses the first. Typing 1, 2, 3, 4 in turn submits "1234". Empty
        /// text, as from deletion or ClearInputMsg, stores an empty part and leaves focus in place.
        /// </summary>
        public void CheckNowSteps(string NowStringStep)
        {
            LogHelper.Log(NowStringStep);
            if (EventSys.currentSelectedGameObject == IfArray[0].gameObject)
            {
                NowIndexForInpts = 0;
            }
            else if (EventSys.currentSelectedGameObject == IfArray[1].gameObject)
            {
                NowIndexForInpts = 1;
            }
            else if (EventSys.currentSelectedGameObject == IfArray[2].gameObject)
            {
                NowIndexForInpts = 2;
            }
            else if (EventSys.currentSelectedGameObject == IfArray[3].gameObject)
            {
                NowIndexForInpts = 3;
            }
            Changestring[NowIndexForInpts] = NowStringStep;
            if (NowStringStep.Length > 0)
            {
                NowIndexForInpts++;
                if (NowIndexForInpts > 3)
                {
                    NowIndexForInpts = 0;
                    CheckNowNumber();
                    EventSys.SetSelectedGameObject(IfArray[NowIndexForInpts].gameObject, new BaseEventData(EventSys));
                }
                else
                {
                    MoveToNextSteps();
                }
            }
        }

        public void MoveToNextSteps()
        {
            EventSys.SetSelectedGameObject(IfArray[NowIndexForInpts].gameObject, new BaseEventData(EventSys));
        }

        public void CheckNowNumber()
        {
            // Parts are joined as typed, so a field holding more than one character puts all of
            // them into the code.
            string code = Changestring[0] + Changestring[1] + Changestring[2] + Changestring[3];
            OnBindBtnClicked(code);
        }

        public void ClearInputMsg()
        {
            for (int i = 0; i < IfArray.Length; i++)
            {
                InputField aInputField = MaininputMsg.transform.GetChild(i).transform.GetComponent<InputField>();
                aInputField.text = string.Empty;
            }
            EventSys.SetSelectedGameObject(IfArray[0].gameObject, new BaseEventData(EventSys));
        }

        /// <summary>
        /// Opens the WeChat login page through the UI manager.
        /// </summary>
        public void WeChatLogIn()
        {
            UIManager.GetInstance().ShowAndGetUIForm(UIConstant.WeChatLoginPage);
        }
    }
}
