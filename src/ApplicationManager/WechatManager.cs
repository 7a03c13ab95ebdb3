/*
 * Logs in or binds a WeChat account and shares content through the Android plugin wrapper. On a
 * phone, the plugin's authorization result comes back as a Notification under
 * WECHAT_AUTOHORIZE_RESULT, and its string goes out as the unionId in either the bind request or
 * the create-user request. On a pad, each call checks a QR code once, and only a status of "1"
 * lets the login or bind go ahead. Every successful login or bind ends in OnLogin, which stores
 * the returned user info before it calls success. Request failures go straight to the caller's
 * failed callback.
 */
using System;
using Core;
using Tool;
using UnityEngine;
using static ApplicationManager.UserDataManager;

namespace ApplicationManager
{
    /// <summary>
    /// 微信登录、绑定与分享
    /// 手机:插件授权得到code,作为unionId提交登录或绑定
    /// 平板:轮询二维码code的扫码结果
    /// </summary>
    public class WechatManager : Singleton<WechatManager>
    {
        /// <summary>
        /// This id is passed to InitWechatApi before every authorization and before every share.
        /// </summary>
        private const string WechatAppId = "wx-telletia-science";

        /// <summary>
        /// These are two pairs of aliases: Friend and Session are both 0, and Moment and Timeline
        /// are both 1. The plugin receives only the int, so either name of a pair behaves the same.
        /// </summary>
        public enum WechatShareScene
        {
            Friend = 0,
            Moment = 1,
            Session = 0,
            Timeline = 1
        }

        /// <summary>
        /// 分享内容 图片或网页
        /// </summary>
        public class WechatShareContent
        {
            public string title;
            public string url;
            public string des;
            public string type;
            public string thumbURL;
            /// <summary>
            /// Only the texture constructor fills this, with PNG bytes. The other constructor
            /// leaves it null, while the texture constructor leaves title, url and des null.
            /// </summary>
            public byte[] data;

            public WechatShareContent(Texture2D tex)
            {
                type = "image";
                data = tex.EncodeToPNG();
            }

            public WechatShareContent(string title, string url, string des, string type, string thumbURL)
            {
                this.title = title;
                this.url = url;
                this.des = des;
                this.type = type;
                this.thumbURL = thumbURL;
            }
        }

        #region 登录
        /// <summary>
        /// 手机微信授权 登录或为当前账号绑定微信
        /// </summary>
        public void LoginWechat_Phone(bool isBind, Action success, Action<string> failed)
        {
            // Clearing the key first leaves this call's callback as the only observer, so a
            // repeated login does not also run an older call's callback.
            Singleton<Notification>.getSingleton().RemoveObservers(GameConstant.WECHAT_AUTOHORIZE_RESULT);
            Singleton<Notification>.getSingleton().AddObserver(GameConstant.WECHAT_AUTOHORIZE_RESULT, (o) =>
            {
                // Removing the observers inside the callback makes it run once per authorization.
                // Post iterates over a snapshot, so removing them here is allowed.
                Singleton<Notification>.getSingleton().RemoveObservers(GameConstant.WECHAT_AUTOHORIZE_RESULT);
                WechatUserInfo info = new WechatUserInfo();
                // The posted object must be a string or null; any other type makes this cast
                // throw.
                info.unionid = (string)o;
                if (isBind && CheckUserAccount())
                {
                    LoginDataManager.PostWeChatToBindUserInfo(info, (msg) => OnLogin(msg, success), failed);
                }
                else
                {
                    LoginDataManager.PostWeChatToCreateUserInfo(info, (msg) => OnLogin(msg, success), failed);
                }
            });
            // The observer is registered before authorization starts, so a result posted under the
            // key finds this call's callback.
            PluginAndroidWrap.InitWechatApi(WechatAppId);
            PluginAndroidWrap.AuthWechat();
        }

        /// <summary>
        /// 平板扫码 未扫码时不回调 已登录账号扫码为绑定
        /// </summary>
        public void LoginWechat_Pad(string code, Action success, Action<string> failed)
        {
            // With no current account the code is checked as a login; with an account it is
            // checked as a bind to that account.
            if (!CheckUserAccount())
            {
                LoginDataManager.GetCheckQRCodeToLogin(code, (msg) =>
                {
                    // Any status other than "1" calls neither success nor failed, so a caller that
                    // wants to wait for a scan has to call this method again.
                    if (CodeHelper.GetJsonValue(msg.result, "status") == "1")
                    {
                        OnLogin(msg, success);
                    }
                }, failed);
                return;
            }
            LoginDataManager.GetCheckQRCodeToBind(code, (msg) =>
            {
                if (CodeHelper.GetJsonValue(msg.result, "status") == "1")
                {
                    WechatUserInfo info = new WechatUserInfo();
                    // The bind request is built from the profile fields in the QR check result;
                    // sex is read as an int and the other fields as strings.
                    info.unionid = CodeHelper.GetJsonValue(msg.result, "unionid");
                    info.nickname = CodeHelper.GetJsonValue(msg.result, "nickname");
                    info.headimgurl = CodeHelper.GetJsonValue(msg.result, "headimgurl");
                    info.sex = CodeHelper.GetIntJsonValue(msg.result, "sex");
                    info.country = CodeHelper.GetJsonValue(msg.result, "country");
                    info.province = CodeHelper.GetJsonValue(msg.result, "province");
                    info.city = CodeHelper.GetJsonValue(msg.result, "city");
                    LoginDataManager.PostWeChatToBindUserInfo(info, (bindMsg) => OnLogin(bindMsg, success), failed);
                }
            }, failed);
        }

        private void OnLogin(HttpWrapper.HttpMsg msg, Action success)
        {
            // The user info is updated before success runs, so the success callback already sees
            // the new account.
            Singleton<LoginUserManager>.getSingleton().UpdateUserInfo(msg.result);
            success?.Invoke();
        }
        #endregion

        /// <summary>
        /// 微信分享
        /// </summary>
        public void WechatShare(WechatShareContent content, WechatShareScene scene)
        {
            PluginAndroidWrap.InitWechatApi(WechatAppId);
            PluginAndroidWrap.SendWechatShareMessage((int)scene, content.title, content.url, content.des, content.type, content.data);
        }
    }
}
