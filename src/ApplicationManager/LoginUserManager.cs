/*
 * Holds the signed-in user and WeChat profile for the session and drives the login-related steps:
 * storing a user received as JSON, patching its profile fields, entering the home page and tearing
 * everything down on logout. Saving and server posts are delegated to UserDataManager, while this
 * class keeps the in-memory copy.
 */
using UnityEngine;
using Core;
using static ApplicationManager.UserDataManager;
using System;
using Tool;
using static ApplicationManager.HttpWrapper;

namespace ApplicationManager
{
    public class LoginUserManager : Singleton<LoginUserManager>
    {
        public bool iosFakeVersion = false;

        //登录用户 信息
        private UserInfo user;

        private WechatUserInfo wechatInfo;

        public override void Destroy()
        {
            base.Destroy();
        }
#region Method
        /****************************Get/Set*************************** */
        public UserInfo User
        {
            get { return user; }
            set { user = value; }

        }

        public WechatUserInfo WechatInfo
        {
            get { return wechatInfo; }
            set
            {
                wechatInfo = value;
            }
        }

        /****************************Main Func*************************** */
        /// <summary>
        /// 更新用户信息
        /// </summary>
        public void UpdateUserInfo(LitJson.JsonData jsonData)
        {
            UserInfo info = new UserInfo(jsonData);
            // User is replaced even when the data is unusable. An ID of "0" or an empty access
            // token only skips BuglyAgent.SetUserId, the local save and the device post.
            User = info;
            if (info.ID == "0" || string.IsNullOrEmpty(info.Access_token))
            {
                return;
            }
            BuglyAgent.SetUserId(User.ID);
            LogHelper.Log("SaveUserInfo");
            UserDataManager.SaveUserInfo(User);
            PostUserDevice();
        }
        /// <summary>
        /// 更新用户基础信息
        /// </summary>
        public void UpdateUserBasicInfo(LitJson.JsonData jsonData)
        {
            // Without a logged-in user this does nothing. Otherwise the six profile fields are
            // overwritten in place with the string form of the JSON values.
            if (User != null)
            {
                User.Nick = jsonData["nick"].ToString();
                User.Sex = jsonData["sex"].ToString();
                User.Birth = jsonData["birth"].ToString();
                User.Country = jsonData["country"].ToString();
                User.Province = jsonData["province"].ToString();
                User.City = jsonData["city"].ToString();
            }
        }
        //返回本地账户信息
        public string GetUserAccount()
        {
            return UserDataManager.GetUserAccount();
        }
        //返回本地账户头像
        public Texture2D GetUserIcon()
        {
            // Expects User to be set; it is null before login and after ClearUserInfo.
            return User.Avatar;
        }

        public void UploadLogFile()
        {
            string LogFilePath = StringConstant.LogFilePath;
            if (LogFilePath.CheckFileExist())
            {
                // The upload key is the file name with its leading slash, so "/data/app/log.txt"
                // gives "/log.txt".
                QiniuWrapper.UploadFile(LogFilePath.Substring(LogFilePath.LastIndexOf("/")),
                                                      LogFilePath, QiniuWrapper.Bucket.TestBucket,
                                                      null, true, 0);
            }
        }
        public void PostUserDevice()
        {
            LogHelper.Log("PostUserDevice");
            UserDataManager.PostUserDeviceInfo();
        }
        public void EnterHomePage()
        {
            LogHelper.Log("已登录 进入首页->");
            UserDataManager.PostUserCoursesRecord();
            DeviceHelper.UpdateUserNetworkState("0");
            UIManager.GetInstance().ShowUIForms(UIConstant.HomePage);
        }
        //清除用户信息
        public void ClearUserInfo()
        {
            // Logout order: the hotfix bundle, user data and UI forms are released first, so the
            // UnloadUnusedAssets and GC.Collect at the end can reclaim what they held.
            ScenesManager.getSingleton().ReleaseMainHotfixAB();
            User = null;
            UserDataManager.ClearUserLocalInfo();
            UIManager.GetInstance().ResetForms();

            // The push manager may not exist, hence the null check before releasing it.
            if (MobPushManager._instance != null)
            {
                MobPushManager._instance.Release();
            }
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }
#endregion
    }
}
