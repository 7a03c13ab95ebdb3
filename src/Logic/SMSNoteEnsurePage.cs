/*
 * Runs the SMS verification-code step for a phone number handed over by SMSNumberPage.
 * UpdataPhoneNumber stores the number and mode, then InitSmSPage clears the input, wires the
 * buttons and requests a code straight away. Each request shows a masked number and a global
 * loading page, and any reply starts a 60-second countdown that locks the resend button. Typed
 * digits are mirrored into the IfArray texts, and once four are present the code is posted either
 * to bind the number to the WeChat user or to log in by mobile.
 */
using System;
using System.Collections;
using ApplicationManager;
using LitJson;
using Tool;
using Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Logic
{
    public class SMSNoteEnsurePage : BaseUIForm
    {
        public Text TipText2;
        public Text[]  IfArray;
        public InputField MainInput;
        public Button BackBtn;
        public Text InputText;
        /// <summary>
        /// True when the number should be bound to the logged-in WeChat user, false for plain
        /// mobile-code login; set by UpdataPhoneNumber.
        /// </summary>
        bool loginType;
        
        public int NowIndexForInpts;
        public Image DoubleGetImage;
        Coroutine coroutine;
        /// <summary>
        /// Seconds left on the resend countdown. It keeps its value through Freeze and Hiding so
        /// Redisplay can resume from it, and it reaches 0 when the countdown finishes.
        /// </summary>
        int countdownSecond;
        string NowPhoneNumber;
        public Button GETNodeAgainBtn;
        public Text DoubleGet;
        /// <summary>
        /// Set by UpdataPhoneNumber to whether the same number was passed in as last time.
        /// </summary>
        bool IsOldNumber;

        public SMSNoteEnsurePage()
        {
        }

        public override void Display()
        {
            base.Display();
        }

        public override void Redisplay()
        {
            base.Redisplay();
            // Resumes an interrupted countdown from the remaining seconds, e.g. a page frozen at
            // 42 restarts counting from 42 rather than 60.
            if (this.countdownSecond != 0)
               this.coroutine = this.StartCoroutine(this.GetCaptchaCountDown(this.countdownSecond));
        }

        public override void Freeze()
        {
            base.Freeze();
            if (this.coroutine != null)
                this.StopCoroutine(this.coroutine);
        }

        public override void Hiding()
        {
            base.Hiding();
            if (this.coroutine != null)
                this.StopCoroutine(this.coroutine);
        }

        public void UpdataPhoneNumber(string number,bool LoginType )
        {
            if (this.NowPhoneNumber == number)
                this.IsOldNumber = true;
            else
                this.IsOldNumber = false;

            this.NowPhoneNumber = number;
            this.loginType = LoginType;

            // Every call, even with the same number, clears the input and sends a new code request
            // through EnsureInit.
            this.InitSmSPage();    
        }

        public void InitSmSPage()
        {
            this.ClearMain();

            this.ClearInputMsg();
            if (BackBtn != null)
            {
                this.BackBtn.onClick.RemoveAllListeners();

                this.BackBtn.onClick.AddListener(() => this.BtnSelect());
            }

            if (GETNodeAgainBtn != null)
            {
                this.GETNodeAgainBtn.onClick.RemoveAllListeners();
                this.GETNodeAgainBtn.onClick.AddListener(() => this.OnGetCaptchaBtnClicked());
            }

            if (MainInput != null )
            {
                // Restricts the input to integers; its onValueChanged handler drives the per-digit
                // display and the automatic submit.
                MainInput.contentType = InputField.ContentType.IntegerNumber;
                MainInput.onValueChanged.RemoveAllListeners();
                MainInput.onValueChanged.AddListener(OnMobileInputChange);
            }
                

            this.EnsureInit();
            
        }

        public void OnMobileInputChange(string Input)
        {
            this.ClearInputMsg();
            if (Input.Length > 0)
            {
                char[]  chararry= Input.ToCharArray();
                // Each character of the input goes into the matching IfArray text, e.g. input
                // "123" fills slots 0 to 2 after ClearInputMsg has blanked all of them.
                for (int index = 0; index < chararry.Length; index++)
                    this.IfArray[index].text =  chararry[index].ToString();
                this.CheckString(Input.Length);
            }
        }

        public void CheckString(int length)
        {
            // Submits as soon as four or more characters exist, using only the first four slots.
            if (length > 3)
            {
                string code =this.IfArray[0].text + this.IfArray[1].text + this.IfArray[2].text + this.IfArray[3].text;
                LogHelper.Log("whait");
                OnBindBtnClicked(code);
            }

        }

        public void BtnSelect()
        {
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.SMSNoteEnsurePage);
        }


        void OnBindBtnClicked(string nowcode)
        {
            // Bind mode sends the WeChat user's union id and nickname from LoginUserManager along
            // with the number and code; both branches report to BindResult or BindError.
            if (this.loginType)
                LoginDataManager.PostToBindMobile(Singleton<ApplicationManager.LoginUserManager>.getSingleton().User.Union_id, Singleton<ApplicationManager.LoginUserManager>.getSingleton().User.WXnick, this.NowPhoneNumber, nowcode, new Action<ApplicationManager.HttpWrapper.HttpMsg>(this.BindResult), new Action<string>(this.BindError));
            else
                LoginDataManager.PostToMobileVcodeLogin(this.NowPhoneNumber, nowcode, new Action<ApplicationManager.HttpWrapper.HttpMsg>(this.BindResult), new Action<string>(this.BindError));
        }

        private void BindResult(ApplicationManager.HttpWrapper.HttpMsg msg)
        {
                // User info is stored from the reply first, whichever branch follows.
                Singleton<ApplicationManager.LoginUserManager>.getSingleton().UpdateUserInfo(msg.result);
                
                string unionid = msg.result["union_id"].ToString();
                if (unionid != null && unionid.Length > 0)
                {
                    Tool.LogHelper.Log(unionid);
                    UIManager.GetInstance().ShowAndGetUIForm(UIConstant.HotFixLoadingPage);
                }
                else
                {
                    Tool.LogHelper.Log("没有绑定微信!!!!");
                    UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.SMSNoteEnsurePage);
                    UIManager.GetInstance().ShowAndGetUIForm(UIConstant.SMSWeChatEnterPage);      
                }
        }

        private void BindError(string err)
        {
            // On a failed submit the error is shown as a toast and both the digit slots and the
            // input are cleared so the code can be retyped. Clearing the input fires
            // OnMobileInputChange with an empty string, which submits nothing.
            this.ShowMsg(err);
            ClearInputMsg();
            ClearMain();
        }
        private void ShowMsg(string msg)
        {
                Singleton<ApplicationManager.MessageManager>.getSingleton().ShowToast(msg, 2f, false);
        }

        public void GetInputForMsgInput()
        {

            string phonenumber = this.NowPhoneNumber;
            // Numbers longer than 8 characters have positions 3 to 6 masked, e.g. 12345678901
            // becomes 123****8901 in the tip text; shorter ones only log an error and leave the
            // tip unchanged.
            if (phonenumber.Length > 8)
            {
                
                char[] chararray = phonenumber.ToCharArray();
                chararray[3] = '*';
                chararray[4] = '*';
                chararray[5] = '*';
                chararray[6] = '*';
                phonenumber = new string(chararray);
                
                this.TipText2.text = "已将短信验证码发送至<size=38><color=#000000> " + phonenumber + "</color></size>";
            }
            else
            {
                LogHelper.Log("SMSNoteEnsurePage  Error   :  PhoneNumberisNull !!!");
            }
        }

        public void ClearInputMsg()
        {
            for (int index = 0; index < this.IfArray.Length; index++)
            {
                    Text itemt = this.IfArray[index].transform.GetComponent<Text>();

                    itemt.text = string.Empty;
            }
           
        }

        public void ClearMain()
        {
            this.MainInput.transform.GetComponent<InputField>().text = string.Empty;
        }




        public void EnsureInit()
        {
                // Any running countdown is stopped before a fresh request, so an old countdown
                // does not keep updating DoubleGet alongside the new one.
                if (this.coroutine != null)
                {
                    this.StopCoroutine(this.coroutine);
                    this.coroutine = null;
                }
   
                OnGetCaptchaBtnClicked();
        }

        private void OnGetCaptchaBtnClicked()
        {
                LogHelper.Log("OnGetCaptchaBtnClicked");
                GetInputForMsgInput();
                OpenLoding();
                // The resend button stays disabled and its image hidden until GetCaptchaCountDown
                // finishes.
                this.GETNodeAgainBtn.interactable = false;
                this.DoubleGetImage.transform.gameObject.SetActive(false);
                LoginDataManager.PostPhoneNumToGetCaptcha(NowPhoneNumber, true, this.GetCaptchaResult, this.GetCaptchaError);

        }

        private void GetCaptchaResult(ApplicationManager.HttpWrapper.HttpMsg msg)
        {
            CloseLoding();
            // Any reply message other than "success" is handled as an error.
            if (msg.msg != "success")
            {
                this.GetCaptchaError(msg.msg);
            }
            else
            {
                LogHelper.Log("获取验证码成功~");
                this.ShowMsg("发送验证码成功");
                this.GetMsgCorrect();
            }
        }


        private void GetMsgCorrect()
        {
            this.coroutine = this.StartCoroutine(this.GetCaptchaCountDown(60));
        }

        private void GetCaptchaError(string err)
        {
            CloseLoding();
            this.ShowMsg(err);
            // Errors also start the 60-second countdown, so the resend button is locked after a
            // failed request as well as a successful one.
            this.GetMsgCorrect();
        }

        private IEnumerator GetCaptchaCountDown(int second)
        {
            this.countdownSecond = second;
            // Updates DoubleGet once per second, e.g. a start of 60 shows 60 down to 1 over about
            // 60 seconds, then re-enables resending.
            while (this.countdownSecond > 0)
            {
                string time = string.Format("({0})秒后可重新发送", this.countdownSecond);
                this.DoubleGet.text = "<color=#C1C3C9>" + time + "</color>";
                yield return new WaitForSeconds(1f);
                --this.countdownSecond;
            }

            this.DoubleGet.text =
                "<color=#8750FF>重新发送 </color>";
            this.DoubleGetImage.transform.gameObject
                .SetActive(true);
            this.GETNodeAgainBtn.interactable = true;
            // Clearing the handle marks that no countdown is running.
            this.coroutine = null;
        }


        private void OpenLoding()
        {
            UIManager.GetInstance().ShowAndGetUIForm(UIConstant.GlobalLoadingPage);
        }
        private void CloseLoding()
        {
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.GlobalLoadingPage);
        }





    }
}
