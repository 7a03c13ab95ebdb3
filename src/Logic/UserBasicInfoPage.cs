/*
 * Shows the logged-in user's icon, nickname, sex and birthday, and opens a separate edit panel for
 * each. Display wires the buttons, fills the fields from LoginUserManager's current user, and
 * subscribes to Notification keys so that changes made in the edit panels update the texts and
 * icon while this page stays open. Hiding undoes both the button wiring and the subscriptions, so
 * each Display should be matched by a Hiding. Leaving through the back button posts the user's
 * basic info through UserDataManager before the page closes.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Video;
using Core;
using Logic;
using Tool;
using ApplicationManager;

namespace Logic
{
    public class UserBasicInfoPage : BaseUIForm
    {
        public Button BackBtn;
        public Button UserIconBtn;
        public Button NickNameBtn;
        public Button SexBtn;
        public Button BirthdayBtn;
        public Image UserIcon;
        public Text NickText;
        public Text SexText;
        public Text BirthdayText;

        public override void Display()
        {
            base.Display();

            // Each of the five buttons follows the same pattern: its handler is removed before
            // ApplicationHelper.AddBtnListener registers it, and Hiding removes the same handlers
            // again.
            BackBtn.onClick.RemoveListener(OnBackBtnClick);
            ApplicationHelper.AddBtnListener(BackBtn, OnBackBtnClick);

            UserIconBtn.onClick.RemoveListener(EditUserIcon);
            ApplicationHelper.AddBtnListener(UserIconBtn, EditUserIcon);

            NickNameBtn.onClick.RemoveListener(EditNickName);
            ApplicationHelper.AddBtnListener(NickNameBtn, EditNickName);

            SexBtn.onClick.RemoveListener(EditSex);
            ApplicationHelper.AddBtnListener(SexBtn, EditSex);

            BirthdayBtn.onClick.RemoveListener(EditBirthday);
            ApplicationHelper.AddBtnListener(BirthdayBtn, EditBirthday);

            // The texts are blanked first so values from an earlier showing do not linger. The
            // icon is set later, whenever GetUserImg calls back with the texture.
            NickText.text = string.Empty;
            SexText.text = string.Empty;
            BirthdayText.text = string.Empty;

            LoginUserManager.getSingleton().User.GetUserImg((tex) =>
            {
                UserIcon.sprite = TextureHelper.TransTextureToSprite(tex);                
            });

            NickText.text = LoginUserManager.getSingleton().User.GetNickName();
            // None and Male both show the male label; any other value shows the female label.
            SexText.text = LoginUserManager.getSingleton().User.GetSex() == (int)UserSex.None ? "男" : LoginUserManager.getSingleton().User.GetSex() == (int)UserSex.Male ? "男" : "女";
            var time = LoginUserManager.getSingleton().User.GetBirthday();
            // A DateTime of zero ticks counts as no birthday and leaves the text empty. Any other
            // value prints as a four-digit year with two-digit month and day.
            BirthdayText.text = time == new DateTime(0) ? string.Empty : time.ToString("yyyy-MM-dd");

            //在修改页面修改后回调
            Notification.getSingleton().AddObserver(GameConstant.USER_BIRTHDAY_CHANGED, (o) =>
            {
                // The payload is cast directly, so whoever posts USER_BIRTHDAY_CHANGED must send a
                // DateTime.
                DateTime time_new = (DateTime)o;
                BirthdayText.text = time_new.ToString("yyyy-MM-dd");
            });
            // This observer is a named method, so Hiding can remove exactly it. The three lambda
            // observers have no reference to pass back, so Hiding clears their keys with
            // RemoveObservers.
            Notification.getSingleton().AddObserver(GameConstant.USER_HEADIMG_CHANGED, OnHeadImgChanged);
            Notification.getSingleton().AddObserver(GameConstant.USER_NICK_CHANGED, (nick) =>
            {
                NickText.text = (string)nick;
            });
            Notification.getSingleton().AddObserver(GameConstant.USER_SEX_CHANGED, (sex) =>
            {
                // Only Male maps to the male label here; any other value, None included, shows the
                // female label.
                SexText.text = (int)sex == (int)UserSex.Male ? "男" : "女";
            });
        }

        public override void Redisplay()
        {
            base.Redisplay();
            // Logs the current user's Birth value each time the page is shown again, and again
            // when it is frozen.
            LogHelper.Log(LoginUserManager.getSingleton().User.Birth);
        }

        public override void Freeze()
        {
            base.Freeze();
            LogHelper.Log(LoginUserManager.getSingleton().User.Birth);
        }

        public override void Hiding()
        {
            BackBtn.onClick.RemoveListener(OnBackBtnClick);
            UserIconBtn.onClick.RemoveListener(EditUserIcon);
            NickNameBtn.onClick.RemoveListener(EditNickName);
            SexBtn.onClick.RemoveListener(EditSex);
            BirthdayBtn.onClick.RemoveListener(EditBirthday);

            // The observers are removed before base.Hiding, mirroring their registration in
            // Display.
            Notification.getSingleton().RemoveObserver(GameConstant.USER_HEADIMG_CHANGED, OnHeadImgChanged);
            Notification.getSingleton().RemoveObservers(GameConstant.USER_NICK_CHANGED);
            Notification.getSingleton().RemoveObservers(GameConstant.USER_SEX_CHANGED);
            Notification.getSingleton().RemoveObservers(GameConstant.USER_BIRTHDAY_CHANGED);
            base.Hiding();
        }

        private void OnBackBtnClick()
        {
            // The basic info is posted before the page closes, so changes made through the edit
            // panels are sent when the user leaves.
            UserDataManager.PostUserBasicInfo();
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.UserBasicInfoPage);
        }

        private void EditUserIcon()
        {           
            UIManager.GetInstance().ShowUIForms(UIConstant.EditUserIconPanel);
        }

        private void OnHeadImgChanged(object o)
        {
            // The payload must be a Texture2D. The sprite covers the whole texture, with its pivot
            // at the centre.
            Texture2D tex = (Texture2D)o;
            LogHelper.Log("Changing img");
            Sprite sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            UserIcon.sprite = sprite;
            // Once the new icon is shown, this closes whatever message window MessageManager has
            // open.
            MessageManager.getSingleton().CloseMessageWindow();
            LogHelper.Log("Changed img");
        }

        private void EditNickName()
        {            
            UIManager.GetInstance().ShowUIForms(UIConstant.EditNickPanel);
        }

        private void EditSex()
        {                       
            UIManager.GetInstance().ShowUIForms(UIConstant.EditSexPanel);
        }

        private void EditBirthday()
        {            
            UIManager.GetInstance().ShowUIForms(UIConstant.EditBirthdayPanel);
        }

        private void OnApplicationPause(bool pause)
        {
        }
    }
}
