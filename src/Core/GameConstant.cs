/*
 * Int keys for Notification messages and for shared data, grouped by thousands: 1xxx is app
 * control, 2xxx audio, 3xxx course video, 4xxx user info and 5xxx WeChat. Keys are plain ints, so
 * two constants with the same value would reach the same observers. Each group therefore stays
 * inside its own thousand, and a new key should take the next free number in its group.
 */
namespace Core
{
    /// <summary>
    /// 全局消息和数据的键
    /// </summary>
    public class GameConstant
    {
        #region 应用控制
        public const int APP_CONTROL_LOGIN_OUT = 1001;
        public const int APP_CONTROL_NULLIFY_REGISTRATION = 1002;
        public const int APP_CONTROL_ENTER_HOMEPAGE = 1003;
        public const int APP_CONTROL_ENTER_COURSELISTPAGE = 1004;
        public const int HOME_PAGE_REFRESH = 1005;
        #endregion

        #region 音频
        public const int AUDIO_CLIP_PlAY_ONCE = 2001;
        public const int AUDIO_CLIP_PLAY_LOOP_START = 2002;
        public const int AUDIO_CLIP_PLAY_LOOP_END = 2003;
        #endregion

        #region 课程视频
        public const int COURSE_VIDEO_CURRENT_TIME = 3001;
        public const int COURSE_VIDEO_OPERATION = 3002;
        public const int COUTSE_ON_APPLICATION_PAUSE = 3003;
        public const int CurVideoCourseData = 3004;
        public const int ON_VIDEO_LIST_ITEM_CLICKED = 3005;
        public const int ON_VIDEO_PLAYER_STATE_CHANGED = 3006;
        #endregion

        #region 用户信息
        public const int USER_NICK_CHANGED = 4001;
        public const int USER_SEX_CHANGED = 4002;
        public const int USER_BIRTHDAY_CHANGED = 4003;
        public const int USER_COUNTRY_CHANGED = 4004;
        public const int USER_REGION_CHANGED = 4005;
        public const int USER_HEADIMG_CHANGED = 4006;
        public const int USER_EDIT_COUNTRY_CHOOSING = 4007;
        public const int USER_INPORT_PHOTO_TO_RESIZE_PANEL = 4008;
        #endregion

        #region 微信
        /// <summary>
        /// WechatManager's phone login listens on this key and expects the posted object to be the
        /// unionId string.
        /// </summary>
        public const int WECHAT_AUTOHORIZE_RESULT = 5001;
        public const int WECHAT_GET_USER_INFO_RESULT = 5002;
        public const int WECHAT_SHARE_RESULT = 5003;
        #endregion
    }
}
