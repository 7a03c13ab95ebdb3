/*
 * Shared enums and message ids for web view states, user sex and interaction notifications.
 */
namespace Logic
{
    /// <summary>
    /// 网页状态
    /// </summary>
    public enum WebViewState
    {
        OnPageStarted,
        OnPageFinished,
        OnPageErrorReceived,
        OnWebContentProcessTerminated,
        OnShouldClose
    }

    /// <summary>
    /// 用户性别
    /// </summary>
    public enum UserSex
    {
        None,
        Male,
        Female
    }
}

namespace Core
{
    /// <summary>
    /// 实验互动消息
    /// </summary>
    public enum NotiEvent
    {
        /// <summary>
        /// The later members count up from here, from ChangeBallShow at 6002 to PlaySound at 6005.
        /// The drag ids below use the 7000 range.
        /// </summary>
        ChangeTips = 6001,
        ChangeBallShow,
        ShowResultImage,
        ShowResult,
        PlaySound
    }

    /// <summary>
    /// 拖拽互动消息
    /// </summary>
    public class NotifyEvent
    {
        public const int UPDATE_QUEST = 7001;
        public const int CHANGE_MODEL = 7002;
    }
}
