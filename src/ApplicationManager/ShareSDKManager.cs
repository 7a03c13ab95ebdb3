/*
 * Wraps a ShareSDK component, built from the "Prefabs/ShareSDKPre" prefab and kept across scene
 * loads, for WeChat authorisation, user info and sharing. Each request sets the matching handler
 * on the component just before making the call. That handler turns the asynchronous result into a
 * Notification post under a WECHAT_* constant, so callers listen for the notification instead of
 * reading a return value. The ssdk property rebuilds the component after Release has cleared it.
 * The static helpers only build ShareContent objects and send nothing.
 */
namespace ApplicationManager
{
    using cn.sharesdk.unity3d;
    using Core;
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class ShareSDKManager : Singleton<ShareSDKManager>
    {
        /// <summary>
        /// The prefab instance is created when the singleton is constructed, and the constructor
        /// then marks it DontDestroyOnLoad.
        /// </summary>
        private ShareSDK sdk = UnityEngine.Object.Instantiate<GameObject>(Resources.Load("Prefabs/ShareSDKPre") as GameObject).GetComponent<ShareSDK>();

        public ShareSDKManager()
        {
            UnityEngine.Object.DontDestroyOnLoad(this.sdk.gameObject);
        }

        /// <summary>
        /// The outcome arrives later in AuthResultHandler, not from this call.
        /// </summary>
        public void Authorize()
        {
            this.ssdk.authHandler = new ShareSDK.EventHandler(this.AuthResultHandler);
            this.ssdk.Authorize(PlatformType.WeChat);
        }

        /// <summary>
        /// Posts "0" on success, "-4" on failure and "-2" on cancel. Any other state posts nothing.
        /// </summary>
        private void AuthResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
        {
            if (state == ResponseState.Success)
            {
                Singleton<Core.Notification>.getSingleton().Post(Core.GameConstant.WECHAT_AUTOHORIZE_RESULT, "0");
            }
            else if (state == ResponseState.Fail)
            {
                Singleton<Core.Notification>.getSingleton().Post(Core.GameConstant.WECHAT_AUTOHORIZE_RESULT, "-4");
            }
            else if (state == ResponseState.Cancel)
            {
                Singleton<Core.Notification>.getSingleton().Post(Core.GameConstant.WECHAT_AUTOHORIZE_RESULT, "-2");
            }
        }

        public void GetUserResult()
        {
            this.ssdk.showUserHandler = new ShareSDK.EventHandler(this.GetUserInfoResultHandler);
            this.ssdk.GetUserInfo(PlatformType.WeChat);
        }

        /// <summary>
        /// On success the result table is posted as a JSON string. Failure and cancel both post
        /// null, so listeners cannot tell those two apart.
        /// </summary>
        private void GetUserInfoResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
        {
            if (state == ResponseState.Success)
            {
                string str = MiniJSON.jsonEncode(result);
                Singleton<Core.Notification>.getSingleton().Post(Core.GameConstant.WECHAT_GET_USER_INFO_RESULT, str);
            }
            else if (state == ResponseState.Fail)
            {
                Singleton<Core.Notification>.getSingleton().Post(Core.GameConstant.WECHAT_GET_USER_INFO_RESULT, null);
            }
            else if (state == ResponseState.Cancel)
            {
                Singleton<Core.Notification>.getSingleton().Post(Core.GameConstant.WECHAT_GET_USER_INFO_RESULT, null);
            }
        }

        /// <summary>
        /// The next ssdk access creates a fresh instance. Until then, sdk is null.
        /// </summary>
        public void Release()
        {
            UnityEngine.Object.Destroy(this.sdk.gameObject);
            this.sdk = null;
        }

        /// <summary>
        /// Opens the share editor with only a URL set; the result is delivered to
        /// ShareResultHandler.
        /// </summary>
        public void ShareContent(string url)
        {
            ShareContent content = new ShareContent();
            content.SetUrl(url);
            this.ssdk.shareHandler = new ShareSDK.EventHandler(this.ShareResultHandler);
            this.ssdk.ShowShareContentEditor(PlatformType.WeChat, content);
        }

        /// <summary>
        /// Builds the content without sending it; pass the result to ShareWechat or
        /// ShareWechatMoment.
        /// </summary>
        public static ShareContent ShareContent(string msg, string imgUrl, string title, int ShareType)
        {
            ShareContent content = new ShareContent();
            content.SetText(msg);
            content.SetImageUrl(imgUrl);
            content.SetTitle(title);
            content.SetShareType(ShareType);
            return content;
        }

        /// <summary>
        /// Success posts the JSON-encoded result table. Failure posts the raw result["msg"] value,
        /// which is an object. Cancel posts the literal "Cancle", and listeners must match that
        /// exact spelling.
        /// </summary>
        private void ShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
        {
            if (state == ResponseState.Success)
            {
                Singleton<Core.Notification>.getSingleton().Post(Core.GameConstant.WECHAT_SHARE_RESULT, MiniJSON.jsonEncode(result));
            }
            else if (state == ResponseState.Fail)
            {
                Singleton<Core.Notification>.getSingleton().Post(Core.GameConstant.WECHAT_SHARE_RESULT, result["msg"]);
            }
            else if (state == ResponseState.Cancel)
            {
                Singleton<Core.Notification>.getSingleton().Post(Core.GameConstant.WECHAT_SHARE_RESULT, "Cancle");
            }
        }

        /// <summary>
        /// Uses the same handler as the editor path and sends straight to WeChat without showing
        /// the editor.
        /// </summary>
        public void ShareWechat(ShareContent content)
        {
            this.ssdk.shareHandler = new ShareSDK.EventHandler(this.ShareResultHandler);
            this.ssdk.ShareContent(PlatformType.WeChat, content);
        }

        /// <summary>
        /// Identical to ShareWechat except that it targets WeChatMoments.
        /// </summary>
        public void ShareWechatMoment(ShareContent content)
        {
            this.ssdk.shareHandler = new ShareSDK.EventHandler(this.ShareResultHandler);
            this.ssdk.ShareContent(PlatformType.WeChatMoments, content);
        }

        /// <summary>
        /// contentType picks which setter receives url and is also passed to SetShareType. For
        /// example, 2 puts url in the image URL and 7 puts it in the page URL. Type 3, and any
        /// value outside 1 to 9, sets only the title and the share type.
        /// </summary>
        public static ShareContent SetContent(int contentType, string title, string url)
        {
            ShareContent content = new ShareContent();
            content.SetTitle(title);
            switch (contentType)
            {
                case 1:
                    content.SetText(url);
                    break;

                case 2:
                    content.SetImageUrl(url);
                    break;

                case 3:
                {
                    break;
                }
                case 4:
                    content.SetSite("Mob-ShareSDK");
                    content.SetSiteUrl(url);
                    break;

                case 5:
                    content.SetMusicUrl(url);
                    break;

                case 6:
                    content.SetVideoPath(url);
                    break;

                case 7:
                    content.SetUrl(url);
                    break;

                case 8:
                    content.SetFilePath(url);
                    break;

                case 9:
                    content.SetEmotionPath(url);
                    break;

                default:
                    break;
            }
            content.SetShareType(contentType);
            return content;
        }

        /// <summary>
        /// Use this instead of sdk, since it rebuilds the component after Release.
        /// </summary>
        public ShareSDK ssdk
        {
            get
            {
                if (this.sdk == null)
                {
                    this.sdk = UnityEngine.Object.Instantiate<GameObject>(Resources.Load("Prefabs/ShareSDKPre") as GameObject).GetComponent<ShareSDK>();
                    UnityEngine.Object.DontDestroyOnLoad(this.sdk.gameObject);
                }
                return this.sdk;
            }
        }
    }
}
