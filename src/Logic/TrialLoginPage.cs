/*
 * Login form for a trial account. Display rebinds each button, keeps login disabled until the
 * agreement toggle is ticked and resets that toggle to off. Login and guest login both send a
 * request through LoginDataManager. On success they store the returned user info and open the hot
 * fix loading page, and on error they show a tips message with the error text. Each disables its
 * button while its request is pending.
 */
using ApplicationManager;
using Core;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Tool;

namespace Logic
{
	public class TrialLoginPage : BaseUIForm
	{
		public InputField MobileInput;
		public InputField PasswordInput;
		public Button LoginBtn;
		public Button GuestBtn;
		public Button hideBtn;
		public Button registBtn;
		public Toggle UserAgreement;
		
		public override void Display()
		{
			LogHelper.Log("Trial Login Page Display");
			
			base.Display();

			// Each control is null-checked, so the form still displays with any of them left
			// unassigned.
			if (LoginBtn != null)
			{
				// Old listeners are removed first so repeated displays do not stack duplicate
				// handlers.
				LoginBtn.onClick.RemoveAllListeners();
				LoginBtn.onClick.AddListener(Login);
				LoginBtn.interactable = false;
			}

			if (GuestBtn != null)
			{
				GuestBtn.gameObject.SetActive(true);
				GuestBtn.onClick.RemoveAllListeners();
				GuestBtn.onClick.AddListener(GuestLogin);
				GuestBtn.interactable = true;
			}

			if (hideBtn != null)
			{
				hideBtn.onClick.RemoveAllListeners();
				hideBtn.onClick.AddListener(SetAccount);
			}

			if (registBtn != null)
			{
				registBtn.onClick.RemoveAllListeners();
				registBtn.onClick.AddListener(ShowRegistPage);
			}

			if (UserAgreement != null)
			{
				//isOn属性和interactable属性一起设置不生效,直接设置为默认false，并且不显示checkMark
				UserAgreement.isOn = false;
				// isOn is set before the listeners are replaced, so if it changes it may fire the
				// previous display's OnAgreementToggle, which only disables LoginBtn again.
				UserAgreement.onValueChanged.RemoveAllListeners();
				UserAgreement.onValueChanged.AddListener(OnAgreementToggle);
			}
		}

		public override void Hiding()
		{
			base.Hiding();
			// Only the login button is cleared here; the other listeners stay until the next
			// Display replaces them.
			if (LoginBtn)
			{
				LoginBtn.onClick.RemoveAllListeners();
			}
		}

		public void Login()
		{
			// Disabled to block a second submission until one of the callbacks enables it again.
			LoginBtn.interactable = false;

			LoginDataManager.TrialLogin(MobileInput.text, PasswordInput.text, (msg) => {

				Debug.Log("__Login1  success");

				Singleton<LoginUserManager>.getSingleton().UpdateUserInfo(msg.result);
				UIManager.GetInstance().ShowUIForms(UIConstant.HotFixLoadingPage);

				LoginBtn.interactable = true;
			},
			(err) => {

				LoginBtn.interactable = true;

				Singleton<MessageManager>.getSingleton().ShowMessageWindow(MessageType.Tips, string.Empty, err, 3, null);
			});
		}

		public void GuestLogin()
		{
			// Disabled to block a second guest request until a callback enables it again.
			GuestBtn.interactable = false;

			LoginDataManager.GuestInfo((msg) => {
				Singleton<LoginUserManager>.getSingleton().UpdateUserInfo(msg.result);
				UIManager.GetInstance().ShowUIForms(UIConstant.HotFixLoadingPage);
                
				GuestBtn.interactable = true;
			},
			(err) => {
				Singleton<MessageManager>.getSingleton().ShowMessageWindow(MessageType.Tips, string.Empty, err, 3, null);
				GuestBtn.interactable = true;
			});
		}

		private void SetAccount()
		{
		}
		
		private void ShowRegistPage()
		{
			UIManager.GetInstance().ShowUIForms(UIConstant.TrialRegistPage);
		}

		//切换UserAgreement可用状态, UserAgreement isOn = LoginBtn interactable
		private void OnAgreementToggle(bool isOn)
		{
			LoginBtn.interactable = isOn;
		}
	}
}
