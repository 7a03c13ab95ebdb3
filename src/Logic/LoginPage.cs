/*
 * Decides on each show whether a login is needed. If UserDataManager reports a registered user,
 * the page closes itself and opens the hot-fix loading page. Otherwise it clears local user data
 * and shows the WeChat and phone buttons with their click handlers. The phone button opens
 * SMSNumberPage in mobile-login mode, and the WeChat button opens WeChatLoginPage.
 */
using ApplicationManager;
using Core;
using Tool;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Logic
{
    public class LoginPage : BaseUIForm
    {
        public Button WechatBtn;
        public Button PhoneBtn;

        public LoginPage()
        {
        }

        public override void Display()
        {
            base.Display();
            // The WeChat button starts hidden and is shown again only by GoToLogin, once the user
            // check finds no registration.
            this.WechatBtn.gameObject.SetActive(false);
            this.CheckUserExist();
        }

        public override void Redisplay()
        {
            base.Redisplay();
            this.WechatBtn.gameObject.SetActive(false);
            this.CheckUserExist();
        }

        public override void Hiding()
        {
            base.Hiding();
            if (this.WechatBtn != null)
                this.WechatBtn.onClick.RemoveAllListeners();
        }

        public override void Freeze()
        {
            base.Freeze();
        }

        private void CheckUserExist()
        {
            if (!UserDataManager.CheckUserIsRegisted())
            {
                UserDataManager.ClearUserLocalInfo();
                this.GoToLogin();
            }
            else
            {
                // Registered users skip login: this page is closed and destroyed before the
                // loading page opens.
                UIManager.GetInstance().CloseAndDestroyUIForms(UIConstant.LoginPage);
                UIManager.GetInstance().ShowUIForms(UIConstant.HotFixLoadingPage);
                
            }
        }

        private void GoToLogin()
        {
            if (this.WechatBtn != null)
            {
                this.WechatBtn.gameObject.SetActive(true);
                // Listeners are cleared before adding, so repeated Display or Redisplay calls do
                // not stack duplicate click handlers.
                this.WechatBtn.onClick.RemoveAllListeners();
                this.WechatBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(this.WeChatLogIn));
            }

            if (this.PhoneBtn != null)
            {
                this.PhoneBtn.gameObject.SetActive(true);
                this.PhoneBtn.onClick.RemoveAllListeners();
                this.PhoneBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(this.PhoneNumLogIn));
            }
        }

        /// <summary>
        /// Mobile mode sets loginType to false on SMSNumberPage, so the later code check logs in by
        /// SMS instead of binding to a WeChat user.
        /// </summary>
        public void PhoneNumLogIn()
        {
            ((SMSNumberPage) UIManager.GetInstance().ShowAndGetUIForm(UIConstant.SMSNumberPage)).LoginByMobile();
        }

        public void WeChatLogIn()
        {
            ((WeChatLoginPage) UIManager.GetInstance().ShowAndGetUIForm(UIConstant.WeChatLoginPage)).EnterByLogin();
        }
    }
}
