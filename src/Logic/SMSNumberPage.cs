/*
 * Collects the phone number for SMS login or binding and hands it to SMSNoteEnsurePage. Display
 * resets the input and wires the buttons, and every edit re-runs CheckBindCondition to enable or
 * grey out the get-code button. LoginByWechat and LoginByMobile set the mode that is passed along
 * with the number. Clicking get-code requires the agreement toggle, then opens the confirm page,
 * which sends the code request itself.
 */
using ApplicationManager;
using Core;
using Tool;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Logic
{
    public class SMSNumberPage : BaseUIForm
    {
        Text GetCaptchaText;

        public InputField PhoneNumInput;
        public Image geryimage;
        public Text GetTxt;

        public Button GetCaptchaBtn;
        public Button UserAgreementBtn;
        public Button BackBtn;
        public Toggle MyAgreement;


        Coroutine coroutine;
        /// <summary>
        /// Starts at -1, which CheckBindCondition treats as no countdown running.
        /// </summary>
        int countdownSecond = -1;

        /// <summary>
        /// True for binding the number to a WeChat user, false for mobile login; passed unchanged
        /// to SMSNoteEnsurePage.
        /// </summary>
        bool loginType;
        string NowPhoneNumber;

        public SMSNumberPage()
        {

        }

        public override void Display()
        {
            base.Display();
            this.InitSmSPage();
        }

        public override void Redisplay()
        {
            base.Redisplay();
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
            // Removes the get-code click handler that InitSmSPage added.
            if (this.GetCaptchaBtn != null)
                this.GetCaptchaBtn.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.OnGetCaptchaBtnClicked));
            if (this.coroutine != null)
                this.StopCoroutine(this.coroutine);
        }

        public void InitSmSPage()
        {
            if (this.GetCaptchaBtn != null)
            {
                this.GetCaptchaBtn.onClick.RemoveAllListeners();
                this.GetCaptchaBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnGetCaptchaBtnClicked));
                this.GetCaptchaBtn.interactable = true;
            }

            if (this.PhoneNumInput != null)
            {
                this.PhoneNumInput.onValueChanged.RemoveAllListeners();
                // The listener is removed before the text is cleared and re-added after, so the
                // reset does not call OnMobileInputChange; InitSmSPage calls CheckBindCondition
                // itself instead.
                this.PhoneNumInput.text = string.Empty;
                this.PhoneNumInput.onValueChanged.AddListener(new UnityEngine.Events.UnityAction<string>(this.OnMobileInputChange));
            }

            if (this.BackBtn != null)
            {
                this.BackBtn.onClick.RemoveAllListeners();

                this.BackBtn.onClick.AddListener(() => this.BtnSelect());
            }

            this.CheckBindCondition();
        }

        public void OnMobileInputChange(string phoneNum)
        {
            this.CheckBindCondition();
        }

        public void BtnSelect()
        {
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.SMSNumberPage);
        }

        public void LoginByWechat()
        {
            this.loginType = true;
            // Clearing the text fires OnMobileInputChange when the page is already wired, which
            // greys out the get-code button again.
            this.PhoneNumInput.text = string.Empty;

        }

        public void LoginByMobile()
        {
            this.loginType = false;
            this.PhoneNumInput.text = string.Empty;
        }

        private void OnGetCaptchaBtnClicked()
        {
            LogHelper.Log("OnGetCaptchaBtnClicked");
            if (this.coroutine != null)
            {
                this.StopCoroutine(this.coroutine);
                this.coroutine = null;
            }
            
            // Without the agreement toggle on, only a toast is shown and nothing is sent.
            if (!this.MyAgreement.GetComponent<Toggle>().isOn)
            {
                ShowMsg("请先勾选下方小树学堂用户协议及隐私权保护政策!");
                return;
            }         
            this.NowPhoneNumber = this.PhoneNumInput.text;
            this.GetCaptchaBtn.interactable = false;
            ((SMSNoteEnsurePage)UIManager.GetInstance().ShowAndGetUIForm(UIConstant.SMSNoteEnsurePage)).UpdataPhoneNumber(this.NowPhoneNumber,this.loginType); 
            this.GetCaptchaBtn.interactable = true;
        }

        private bool CheckBindCondition()
        {
            
            // More than 10 characters are required, so an 11-digit number enables the button and
            // 10 digits do not; with countdownSecond still at -1, the length alone decides.
            if (this.PhoneNumInput.text.Length > 10 && this.countdownSecond < 1)
            {
                this.GetCaptchaBtn.interactable = true;
                this.geryimage.transform.gameObject.SetActive(false);
                // The enabled state hides the grey overlay and draws the label white; the disabled
                // branch shows the overlay and a grey label.
                this.GetTxt.color = TextureHelper.HexToColor("FFFFFFFF");
                return true;
            }
            else
            {
                this.GetCaptchaBtn.interactable = false;
                this.geryimage.transform.gameObject.SetActive(true);
                this.GetTxt.color = TextureHelper.HexToColor("8D8D8DFF");
                return false;
            }
                
        }

        private void ShowMsg(string msg)
        {
                Singleton<ApplicationManager.MessageManager>.getSingleton().ShowToast(msg, 2f, false);
        }
    }
}
