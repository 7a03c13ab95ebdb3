/*
 * Registration form for a trial account that works like the trial login page. Display rebinds the
 * register and login buttons, keeps register disabled until the agreement toggle is ticked and
 * resets that toggle. Regist sends the nickname, mobile and password through
 * LoginDataManager.TrialRegist. On success it stores the user info and opens the hot fix loading
 * page, and on failure it shows a tips message; either way the button is enabled again.
 */
using ApplicationManager;
using Core;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Tool;

namespace Logic
{
	public class TrialRegistPage : BaseUIForm
	{
		public InputField NickInput;
		public InputField MobileInput;
		public InputField PasswordInput;
		public Button RegistBtn;
		public Button LoginBtn;
		public Toggle UserAgreement;

		public override void Display()
		{
			base.Display();

			//初始化注册按钮
			if (RegistBtn)
			{
				RegistBtn.onClick.RemoveAllListeners();
				RegistBtn.onClick.AddListener(Regist);
				// Register starts disabled; OnAgreementToggle enables it only while the agreement
				// is ticked.
				RegistBtn.interactable = false;
			}

			//初始化登录按钮
			if (LoginBtn != null)
			{
				LoginBtn.onClick.RemoveAllListeners();
				LoginBtn.onClick.AddListener(OpenLoginPage);
			}

			if (UserAgreement != null)
			{
				//isOn属性和interactable属性一起设置不生效,直接设置为默认false，并且不显示checkMark
				UserAgreement.isOn = false;
				// As on the login page, setting isOn before replacing listeners may fire the old
				// OnAgreementToggle, which only disables RegistBtn.
				UserAgreement.onValueChanged.RemoveAllListeners();
				UserAgreement.onValueChanged.AddListener(OnAgreementToggle);
			}
		}

		public override void Hiding()
		{
			base.Hiding();
			if (RegistBtn)
			{
				RegistBtn.onClick.RemoveAllListeners();
			}
			if (LoginBtn)
			{
				LoginBtn.onClick.RemoveAllListeners();
			}
		}

		public void Regist()
		{
			// Disabled to block a second submission while the request is pending.
			RegistBtn.interactable = false;

			LoginDataManager.TrialRegist(NickInput.text, MobileInput.text, PasswordInput.text, (msg) => {

				Singleton<LoginUserManager>.getSingleton().UpdateUserInfo(msg.result);
				UIManager.GetInstance().ShowUIForms(UIConstant.HotFixLoadingPage);

				RegistBtn.interactable = true;

			}, (error) =>
			{
				Singleton<MessageManager>.getSingleton().ShowMessageWindow(MessageType.Tips, string.Empty, error, 3, null);
				RegistBtn.interactable = true;
			});
		}

		//切换UserAgreement可用状态, UserAgreement isOn = RegistBtn interactable
		private void OnAgreementToggle(bool isOn)
		{
			RegistBtn.interactable = isOn;
		}

		//打开登陆页面
		private void OpenLoginPage()
		{
			UIManager.GetInstance().ShowUIForms(UIConstant.TrialLoginPage);
		}
	}
}
