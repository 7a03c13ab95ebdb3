/*
 * Static entry point for Android plugin features: permissions, memory, casting discovery and
 * playback. It also receives plugin messages. Most calls forward straight to PluginAndroidWrap.
 * GetInstance creates one persistent GameObject named PluginWrap so that native code can reach the
 * private handlers by object and method name. Each handler turns the string it gets into a
 * Notification post. Casting results use the hash of the handler's own name as the message id,
 * while photo results carry their id inside the message.
 */
using Core;
using UnityEngine;

namespace Tool
{
    /// <summary>
    /// Android权限名
    /// </summary>
    public enum DevicePermission
    {
        READ_EXTERNAL_STORAGE,
        CAMERA,
        RECORD_AUDIO,
        ACCESS_NETWORK_STATE
    }

    /// <summary>
    /// 插件调用入口 并接收插件UnitySendMessage回调转发为消息
    /// </summary>
    public class PluginWrap : MonoBehaviour
    {
        /// <summary>
        /// Ids passed to InitBugly and LeLinkInit below.
        /// </summary>
        private const string BuglyAppId = "telletia-science";
        private const string LeLinkAppId = "telletia-lelink";
        private const string LeLinkAppSecret = "telletia-lelink-secret";

        private static PluginWrap instance;

        /// <summary>
        /// Created on the first call. Later calls return the same component unless it has been
        /// destroyed.
        /// </summary>
        public static PluginWrap GetInstance()
        {
            if (instance == null)
            {
                // Native code addresses the handlers by this object's name, and DontDestroyOnLoad
                // keeps the object across scene loads.
                GameObject go = new GameObject("PluginWrap");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<PluginWrap>();
            }
            return instance;
        }

        #region 插件调用
        public static void InitBugly()
        {
            BuglyAgent.InitWithAppId(BuglyAppId);
        }

        /// <summary>
        /// Each check maps to one DevicePermission; album access checks READ_EXTERNAL_STORAGE.
        /// </summary>
        public static bool CheckAlbumPermmission()
        {
            return PluginAndroidWrap.CheckPermission(DevicePermission.READ_EXTERNAL_STORAGE);
        }

        public static bool CheckCameraPermmission()
        {
            return PluginAndroidWrap.CheckPermission(DevicePermission.CAMERA);
        }

        public static bool CheckAudioPermmission()
        {
            return PluginAndroidWrap.CheckPermission(DevicePermission.RECORD_AUDIO);
        }

        public static bool CheckNetWorkPermmission()
        {
            return PluginAndroidWrap.CheckPermission(DevicePermission.ACCESS_NETWORK_STATE);
        }

        public static void OpenSetting()
        {
            PluginAndroidWrap.OpenSetting();
        }

        /// <summary>
        /// Memory figures come back from the plugin as strings.
        /// </summary>
        public static string GetAvailableMemory()
        {
            return PluginAndroidWrap.GetAvailMemory();
        }

        public static string GetCurrentProcessMemory()
        {
            return PluginAndroidWrap.GetCurrentProcessMemory();
        }
        #endregion

        #region 乐播投屏
        public static void LeLinkInit()
        {
            PluginAndroidWrap.LeLinkInit(LeLinkAppId, LeLinkAppSecret);
        }

        public static void LeLinkStartBrowse(int type)
        {
            PluginAndroidWrap.LeLinkStartBrowse(type);
        }

        public static void LeLinkStopBrowse()
        {
            PluginAndroidWrap.LeLinkStopBrowse();
        }

        /// <summary>
        /// Found devices are read one at a time: take the count, then fetch each device's info by
        /// index. LeLinkStartConnect takes the same index.
        /// </summary>
        public static int GetLeLinkBrowserListCount()
        {
            return PluginAndroidWrap.GetLeLinkBrowserListCount();
        }

        public static string GetLeLinkBrowserInfoByIndex(int index)
        {
            return PluginAndroidWrap.GetLeLinkBrowserInfoByIndex(index);
        }

        public static string GetLeLinkConnectedInfo()
        {
            return PluginAndroidWrap.GetLeLinkConnectedInfo();
        }

        public static void LeLinkStartConnect(int index)
        {
            PluginAndroidWrap.LeLinkStartConnect(index);
        }

        public static bool LeLinkStopConnect()
        {
            return PluginAndroidWrap.LeLinkStopConnect();
        }

        /// <summary>
        /// Playback on the connected device: start with a type and a url, then pause, resume, seek
        /// in seconds, change volume or stop.
        /// </summary>
        public static void StartPlayer(int type, string url)
        {
            PluginAndroidWrap.StartPlayer(type, url);
        }

        public static void PausePlayer()
        {
            PluginAndroidWrap.PausePlayer();
        }

        public static void ResumePlayer()
        {
            PluginAndroidWrap.ResumePlayer();
        }

        public static void SetVolum(bool up)
        {
            PluginAndroidWrap.SetVolum(up);
        }

        public static void StopPlayer()
        {
            PluginAndroidWrap.StopPlayer();
        }

        public static void SeekPlayer(int second)
        {
            PluginAndroidWrap.SeekPlayer(second);
        }
        #endregion

        #region 插件回调(UnitySendMessage)
        private void LeLinkBrowseResult(string result)
        {
            // Listeners must register under "LeLinkBrowseResult".GetHashCode(). The other three
            // casting handlers follow the same pattern with their own names.
            Singleton<Notification>.getSingleton().Post("LeLinkBrowseResult".GetHashCode(), result);
        }

        private void LeLinkConnectResult(string result)
        {
            Singleton<Notification>.getSingleton().Post("LeLinkConnectResult".GetHashCode(), result);
        }

        private void LeLinkDisconnectResult(string result)
        {
            Singleton<Notification>.getSingleton().Post("LeLinkDisconnectResult".GetHashCode(), result);
        }

        private void LeLinkPlayerListener(string result)
        {
            Singleton<Notification>.getSingleton().Post("LeLinkPlayerListener".GetHashCode(), result);
        }

        /// <summary>
        /// Login and share results use fixed GameConstant ids instead of name hashes.
        /// </summary>
        private void WechatAuthResult(string code)
        {
            Singleton<Notification>.getSingleton().Post(GameConstant.WECHAT_AUTOHORIZE_RESULT, code);
        }

        private void WechatShareResult(string result)
        {
            Singleton<Notification>.getSingleton().Post(GameConstant.WECHAT_SHARE_RESULT, result);
        }

        /// <summary>
        /// 拍照/相册回调 参数为"回调id|图片路径"
        /// </summary>
        private void CameraResult(string result)
        {
            // The message "5|img.jpg" posts "img.jpg" under id 5. EditUserIconPanel's album
            // observer listens on such an id.
            string[] args = result.Split('|');
            Singleton<Notification>.getSingleton().Post(int.Parse(args[0]), args[1]);
        }
        #endregion
    }
}
