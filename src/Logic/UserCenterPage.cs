/*
 * Fills the user-center page with the logged-in user's name, icon, sex badge and age. Its buttons
 * lead to the basic-info page, to web pages opened in WebViewPage, and to a cache-clearing flow.
 * Display and Redisplay both end in Refresh, which shows cached values at once and then replaces
 * them with the server reply from UserDataManager.GetBasicUserInfo. Birthday changes made
 * elsewhere arrive through a Notification observer that Refresh registers and Hiding removes.
 * Clearing the cache deletes course files and textures, and then a coroutine kept in DicsExistIe
 * polls until both directories are gone; Hiding stops that coroutine if it was started.
 */
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Video;
using Logic;
using Core;
using Tool;
using System.Collections;
using ApplicationManager;

namespace Logic
{
    public class UserCenterPage : BaseUIForm
    {
        public RawImage UserImage;
        public Image UserImageMask;
        public Text UserName;
        public Image UsersexImage;
        public ContentSizeFitter Content;
        public Text AgeText;
        public Image BoyImage;
        public Image GirlImage;
        public Button EditUserInfoBtn;
        public Button CurriculumActiveBtn;
        public Button MyPurchaseOrdersBtn;
        public Button LogisticsQueryBtn;
        public Button SuggestBtn;
        public Button CommonQABtn;
        public Button SettingBtn;
        public Button AboutUsBtn;
        public Button ClassDetailsBtn;
        public Button AccoutInfoBtn;
        public Button ClearAbBtn;
        /// <summary>
        /// Holds the running CheckDicsExist coroutine so that Hiding can stop it. It stays null
        /// until a cache clear has been confirmed.
        /// </summary>
        Coroutine DicsExistIe;

        public override void Display()
        {
            base.Display();


            UserName.text = string.Empty;
            AgeText.text = string.Empty;

            // The handler here is a lambda, so there is no reference to remove it by;
            // RemoveAllListeners is what keeps repeated Display calls from stacking copies. The
            // buttons below use named methods and the remove-then-add pattern instead.
            EditUserInfoBtn.onClick.RemoveAllListeners();
            EditUserInfoBtn.onClick.AddListener(() =>
            {
                UIManager.GetInstance().ShowUIForms(UIConstant.UserBasicInfoPage);//编辑页面
            });

            CurriculumActiveBtn.onClick.RemoveListener(OpenCurriculumActive);
            ApplicationHelper.AddBtnListener(CurriculumActiveBtn, OpenCurriculumActive);

            MyPurchaseOrdersBtn.onClick.RemoveListener(OpenMyPurchaseOrder);
            ApplicationHelper.AddBtnListener(MyPurchaseOrdersBtn, OpenMyPurchaseOrder);

            ClassDetailsBtn.onClick.RemoveListener(OpenClassDetails);
            ApplicationHelper.AddBtnListener(ClassDetailsBtn, OpenClassDetails);

            AccoutInfoBtn.onClick.RemoveListener(OpenAccountInfo);
            ApplicationHelper.AddBtnListener(AccoutInfoBtn, OpenAccountInfo);

            SuggestBtn.onClick.RemoveListener(OpenSuggestPage);
            ApplicationHelper.AddBtnListener(SuggestBtn, OpenSuggestPage);

            AboutUsBtn.onClick.RemoveListener(OpenAboutUs);
            ApplicationHelper.AddBtnListener(AboutUsBtn, OpenAboutUs);

            ClearAbBtn.onClick.RemoveListener(CleanCache);
            ApplicationHelper.AddBtnListener(ClearAbBtn, CleanCache);

            // The texts are blanked above, so until the server replies, only the cached nickname
            // that Refresh writes is shown.
            Refresh();
        }

        public override void Redisplay()
        {
            base.Redisplay();
            // The mask stays visible in place of the icon until GetUserImg calls back inside
            // Refresh and swaps the two back.
            UserImage.gameObject.SetActive(false);
            UserImageMask.gameObject.SetActive(true);
            Refresh();
        }

        private void Refresh()
        {
            // Resets the scrolling content to the top each time the page is refreshed.
            Content.transform.localPosition = Vector3.zero;
            UserDataManager.GetBasicUserInfo((msg) =>
            { 
                // The reply can arrive after the page has been hidden or destroyed, so the UI is
                // touched only while the object is active and every target field is still set.
                if(gameObject!=null&&gameObject.activeSelf&& UserName != null && UsersexImage != null &&AgeText != null)
                {
                    try
                    {
                        // The stored user is updated first, so the getters below read the fresh
                        // server values rather than the cached ones.
                        LoginUserManager.getSingleton().UpdateUserBasicInfo(msg.result);

                        UserName.text = LoginUserManager.getSingleton().User.GetNickName();

                        //sprite改变
                        UsersexImage.sprite = LoginUserManager.getSingleton().User.GetSex() == (int)UserSex.None ? BoyImage.sprite : LoginUserManager.getSingleton().User.GetSex() == (int)UserSex.Male ? BoyImage.sprite : GirlImage.sprite;

                        var time = LoginUserManager.getSingleton().User.GetBirthday();
                        // A zero-tick DateTime counts as no birthday and leaves the age empty.
                        AgeText.text = time == new DateTime(0) ? string.Empty : AgeOf(time);
                    }
                    catch
                    {
                        // Any exception while applying the reply becomes a two-second toast
                        // instead of reaching the caller.
                        MessageManager.getSingleton().ShowToast("获取信息失败,请重试", 2f, false);
                    }
                }
                

            },
            (err) =>
            {
                // On a request error, a dialog is shown, and its callback closes this page.
                MessageManager.getSingleton().ShowMessageWindow((int)WindowStyle.Dialog, string.Empty, "获取信息失败,请重试",
                    1f,
                       () =>
                       {
                           UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.UserCenterPage);
                       });
            });

            LoginUserManager.getSingleton().User.GetUserImg((tex) =>
            {
                UserImage.texture = TextureHelper.Trans2DToTexture(tex);
                UserImage.gameObject.SetActive(true);
                UserImageMask.gameObject.SetActive(false);
            });

            // Shows the cached nickname straight away; the server callback above overwrites it
            // when it succeeds.
            UserName.text = LoginUserManager.getSingleton().User.GetNickName();

            // Refresh runs on both Display and Redisplay, so the observer is removed before it is
            // added to keep only one copy registered.
            Notification.getSingleton().RemoveObserver(GameConstant.USER_BIRTHDAY_CHANGED, OnBirthdayChanged);
            Notification.getSingleton().AddObserver(GameConstant.USER_BIRTHDAY_CHANGED, OnBirthdayChanged);


        }

        private void OnBirthdayChanged(object o)
        {
            // The payload is cast directly, so USER_BIRTHDAY_CHANGED must carry a DateTime.
            AgeText.text = AgeOf((DateTime)o);
        }

        /// <summary>
        /// 周岁 今年生日未到减一
        /// </summary>
        private static string AgeOf(DateTime birthday)
        {
            // Starts from the difference between the years and subtracts one if this year's
            // birthday is still ahead. For example, if the years differ by 14 and
            // birthday.AddYears(14) is later than now, the result is "13 岁"; from the birthday
            // onward it is "14 岁".
            int age = DateTime.Now.Year - birthday.Year;
            return (DateTime.Now < birthday.AddYears(age) ? age - 1 : age) + " 岁";
        }

        public override void Hiding()
        {
            EditUserInfoBtn.onClick.RemoveAllListeners();
            CurriculumActiveBtn.onClick.RemoveAllListeners();
            MyPurchaseOrdersBtn.onClick.RemoveAllListeners();
            ClassDetailsBtn.onClick.RemoveAllListeners();
            AccoutInfoBtn.onClick.RemoveAllListeners();
            SuggestBtn.onClick.RemoveAllListeners();
            ClearAbBtn.onClick.RemoveAllListeners();
            AboutUsBtn.onClick.RemoveAllListeners();
            Notification.getSingleton().RemoveObserver(GameConstant.USER_BIRTHDAY_CHANGED, OnBirthdayChanged);

            // The coroutine is stopped only if one was started, since StopCoroutine needs a
            // coroutine to stop.
            if (DicsExistIe!=null)
            {
                StopCoroutine(DicsExistIe);
            }
            // Forces a garbage collection as the page hides, before the base class finishes hiding
            // it.
            GC.Collect();
            base.Hiding();
        }

        /// <summary>
        /// 打开兑换课程页面
        /// </summary>
        private void OpenCurriculumActive()
        {
            (UIManager.GetInstance().ShowAndGetUIForm(UIConstant.WebViewPage) as WebViewPage).ShowWebViewPanel(StringConstant.H5WebViewURL.UserCenter.activation);
        }

        /// <summary>
        /// This and the other Open methods show WebViewPage through UIManager, cast the result to
        /// WebViewPage and load one of the StringConstant.H5WebViewURL.UserCenter addresses.
        /// </summary>
        private void OpenMyPurchaseOrder()
        {
            (UIManager.GetInstance().ShowAndGetUIForm(UIConstant.WebViewPage) as WebViewPage).ShowWebViewPanel(StringConstant.H5WebViewURL.UserCenter.myOrder);
        }

        private void OpenClassDetails()
        {
            (UIManager.GetInstance().ShowAndGetUIForm(UIConstant.WebViewPage) as WebViewPage).ShowWebViewPanel(StringConstant.H5WebViewURL.UserCenter.list);
        }

        private void OpenAccountInfo()
        {
            (UIManager.GetInstance().ShowAndGetUIForm(UIConstant.WebViewPage) as WebViewPage).ShowWebViewPanel(StringConstant.H5WebViewURL.UserCenter.setting);
        }

        private void OpenSuggestPage()
        {
            (UIManager.GetInstance().ShowAndGetUIForm(UIConstant.WebViewPage) as WebViewPage).ShowWebViewPanel(StringConstant.H5WebViewURL.UserCenter.suggestion_list);
        }

        private void OpenAboutUs()
        {
            (UIManager.GetInstance().ShowAndGetUIForm(UIConstant.WebViewPage) as WebViewPage).ShowWebViewPanel(StringConstant.H5WebViewURL.UserCenter.about);
        }

        private void CleanCache()
        {
            // Asks for confirmation first. Only the confirm button runs the clearing; the cancel
            // button has a null callback.
            MessageManager.getSingleton().ShowMessageWindowWithBtns((int)WindowStyle.Dialog, string.Empty, "确认清除课程缓存数据吗?","确认",true,()=>
            {
                 // Course files and cached textures are both cleared here, so CheckDicsExist waits
                 // for both of their directories to disappear.
                 UserDataManager.ClearCourseAbFiles();

                 UserDataManager.ClearTextures();

                 MessageManager.getSingleton().ShowToastCallBack("清除中...",3, () =>
                   {
                     // Polling starts only after the three-second "clearing" toast has finished.
                     DicsExistIe=StartCoroutine(CheckDicsExist());
                 });
            },"取消",true,null);
        }

        IEnumerator CheckDicsExist()
        {
            // Begins as true so the loop always waits at least once before its first check.
            bool Exist = true;

            while (Exist)
            {
                //保险配以3s的延时
                yield return new WaitForSeconds(3f);

                // Loops for as long as either the course resource directory or the texture
                // directory still exists, checking every three seconds.
                Exist = FileHelper.CheckDirExist(HotFixDataManager.CourseResourceSavePath) || FileHelper.CheckDirExist(StringConstant.TextureDirPath);
            }

            MessageManager.getSingleton().ShowToastCallBack("已成功清除", 2, () =>
             {

                 // After the success toast finishes, the global toast page is closed.
                 UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.GlobalToastPage);

             }); 
        }

        #region 开发中
        /// <summary>
        /// 开启录音
        /// </summary>
        public void MicroRecord()
        {
            // The recorded clip comes back through the callback and is stored through
            // CreateRecordCilp under the name "Test".
            MicroPhoneHelper.getSingleton().StartMicrophone((clip) =>
            {
                MicroPhoneHelper.getSingleton().CreateRecordCilp("Test", clip);
            });
        }
        /// <summary>
        /// 停止录音
        /// </summary>
        public void StopRecord()
        {
            MicroPhoneHelper.getSingleton().StopMicrophone();
        }

        public void ShareUserIcon()
        {
            string url = "https://tests001.app-server.example/steam/clock/000000000000000000";
            // Fetches the image at 100 by 100, shows it in UserImage, and shares the same texture
            // to the Friend scene. Failures are only logged.
            TextureHelper.GetTexture(url, 100, 100, (tex) =>
            {
                UserImage.texture = TextureHelper.Trans2DToTexture(tex);
                
                WechatManager.getSingleton().WechatShare(new WechatManager.WechatShareContent(tex), WechatManager.WechatShareScene.Friend);
            },
            (err) =>
            {
                LogHelper.Log(err);
                LogHelper.LogError("ShareUserIcon");
            }, true);
        }

        public void ShareURl()
        {
            // Shares a webpage-type item, with a title, link, description and thumbnail address,
            // to the Moment scene.
            WechatManager.getSingleton().WechatShare(new WechatManager.WechatShareContent(title: "testtitle", url: "https://hao.360.com/?wd_xp1", des: "测试", type: "webpage", thumbURL: "https://image.baidu.com/search/detail?ct=503316480&z=0&ipn=d&word=%E5%9B%BE%E7%89%87&hs=2&pn=0&spn=0&di=7040&pi=0&rn=1&tn=baiduimagedetail&is=0%2C0&ie=utf-8&oe=utf-8&cl=2&lm=-1&cs=1035415831%2C1465727770&os=2036467054%2C2328224179&simid=4030878874%2C470441821&adpicid=0&lpn=0&ln=30&fr=ala&fm=&sme=&cg=&bdtype=0&oriquery=%E5%9B%BE%E7%89%87&objurl=http%3A%2F%2Fa3.att.hudong.com%2F68%2F61%2F300000839764127060614318218_950.jpg&fromurl=ippr_z2C%24qAzdH3FAzdH3F4_z%26e3B6zan0c_z%26e3Bv54AzdH3FkkfAzdH3Fp5rtv_z%26e3Bwfrx%3Ft1%3Dd8ln08c&gsm=1&islist=&querylist="), WechatManager.WechatShareScene.Moment);
        }

        public void OpenMainVideoPage()
        {
            UIManager.GetInstance().ShowUIForms(UIConstant.MainVideoPlayerPage);
        }
        #endregion
    }
}
