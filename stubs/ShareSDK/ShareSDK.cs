// Stand-in for ShareSDK's Unity component (cn.sharesdk.unity3d): WeChat authorize, user info and share.
// Sign-in services are not rebuilt: each request answers Success through its handler on a later frame, with a
// made-up WeChat user that stays the same.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        WeChat,
        WeChatMoments,
    }

    public enum ResponseState
    {
        Success,
        Fail,
        Cancel,
    }

    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        public EventHandler authHandler;
        public EventHandler showUserHandler;
        public EventHandler shareHandler;

        private int lastReqID;
        private List<Action> answers;

        public int Authorize(PlatformType platform)
        {
            return Answer(() => authHandler, platform, new Hashtable { { "openid", OpenId }, { "unionid", UnionId }, { "token", "standin-wechat-token" } });
        }

        public int GetUserInfo(PlatformType platform)
        {
            return Answer(() => showUserHandler, platform, new Hashtable
            {
                { "openid", OpenId }, { "unionid", UnionId }, { "nickname", "小科学家" }, { "headimgurl", string.Empty },
                { "sex", 1 }, { "country", "CN" }, { "province", "Beijing" }, { "city", "Beijing" },
            });
        }

        public int ShareContent(PlatformType platform, ShareContent content)
        {
            // The content is ignored and nothing is posted, unlike ShareSDK, which shares it to
            // the platform.
            return Answer(() => shareHandler, platform, new Hashtable());
        }

        /// <summary>
        /// The content is ignored and no editor opens, whereas ShareSDK shows its share editor
        /// first.
        /// </summary>
        public int ShowShareContentEditor(PlatformType platform, ShareContent content)
        {
            return Answer(() => shareHandler, platform, new Hashtable());
        }

        private const string OpenId = "oStandInOpenId0001";
        private const string UnionId = "oStandInUnionId0001";

        /// <summary>The handler is read when the answer comes, as the SDK's callback reads it.</summary>
        private int Answer(Func<EventHandler> handler, PlatformType platform, Hashtable data)
        {
            int reqID = ++lastReqID;
            (answers ??= new List<Action>()).Add(() => handler()?.Invoke(reqID, ResponseState.Success, platform, data));
            return reqID;
        }

        private void Update()
        {
            if (answers == null || answers.Count == 0)
            {
                return;
            }
            Action[] due = answers.ToArray();
            answers.Clear();
            foreach (Action answer in due)
            {
                answer();
            }
        }
    }

    public class ShareContent
    {
        private readonly Hashtable fields = new Hashtable();

        public void SetText(string text) => fields["text"] = text;

        public void SetTitle(string title) => fields["title"] = title;

        public void SetUrl(string url) => fields["url"] = url;

        public void SetImageUrl(string imageUrl) => fields["imageUrl"] = imageUrl;

        public void SetSite(string site) => fields["site"] = site;

        public void SetSiteUrl(string siteUrl) => fields["siteUrl"] = siteUrl;

        public void SetMusicUrl(string musicUrl) => fields["musicUrl"] = musicUrl;

        public void SetVideoPath(string videoPath) => fields["videoPath"] = videoPath;

        public void SetFilePath(string filePath) => fields["filePath"] = filePath;

        public void SetEmotionPath(string emotionPath) => fields["emotionPath"] = emotionPath;

        public void SetShareType(int shareType) => fields["type"] = shareType;
    }
}
