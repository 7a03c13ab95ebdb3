/*
 * Gates album, camera, microphone and network features behind a permission check done by
 * PluginWrap. When the check passes, the caller's work runs at once; otherwise a one-button
 * message window offers to open the app's settings page. The caller's action is not run on the
 * denied path, so it is not retried after the user returns from settings. Only the camera path is
 * asynchronous: it registers a Notification observer under a fixed id and then asks the Android
 * wrapper to take the shot.
 */
using Core;
using ApplicationManager;
using Tool;
using UnityEngine;

namespace Tool
{
    public class PhonePermmissionHelper
    {

        /// <summary>
        /// The Notification observer and the native camera request both use this value, so they
        /// must agree on it for the reply to reach the observer.
        /// </summary>
        public static int OpenCameraCallbackId = 10001;

        /// <summary>
        /// 打开相册 
        /// 异步方法需检查权限
        /// </summary>
        /// <param name="action"></param>
        public static void CheckAndOpenAlbum(System.Action action)
        {
            if (PluginWrap.CheckAlbumPermmission())
            {
                action?.Invoke();
            }
            else
            {
                Singleton<MessageManager>.getSingleton().ShowMessageWindowWithBtns(MessageWindowType.MESSAGE_ONE_BTNS, "提示", "嗨！大S需要获取设备上的“相册/文件存储权限”才可以更换头像哦！", "去开启权限", true, () => { OpenSetting(); }, "取消", true, () => { Debug.Log("取消"); });
            }
        }

        /// <summary>
        /// 打开摄像头 
        /// 异步方法需检查权限
        /// </summary>
        /// <param name="savePath"></param>
        /// <param name="fileName"></param>
        /// <param name="callback"></param>
        public static void CheckAndOpenCamera(string savePath, string fileName, System.Action<Texture2D, string> callback)
        {
            if (PluginWrap.CheckCameraPermmission())
            {
                // Removes the existing user icon file before a new shot is requested, whatever
                // savePath and fileName are.
                FileHelper.DeleteFile(StringConstant.UserIconFullPath);
                // Registered before the camera is opened so a reply never arrives with no
                // listener; the handler first removes the observers for this id, which makes it
                // one-shot, then passes a null texture and the payload cast to string.
                Singleton<Notification>.getSingleton().AddObserver(OpenCameraCallbackId, o =>
                {
                    Singleton<Notification>.getSingleton().RemoveObservers(OpenCameraCallbackId);
                    callback?.Invoke(null, (string)o);
                });
                PluginAndroidWrap.TakeCameraShot(OpenCameraCallbackId, savePath, fileName);
            }
            else
            {
                // Both buttons call the callback with two nulls, so a waiting caller still gets an
                // answer when permission is missing.
                Singleton<MessageManager>.getSingleton().ShowMessageWindowWithBtns(MessageWindowType.MESSAGE_ONE_BTNS, "提示", "嗨！大S需要获取设备上的“摄像头权限”才可以更换头像哦！", "去开启权限", true, () => { OpenSetting(); callback(null, null); }, "取消", true, () => { callback(null, null); });
            }
        }

        /// <summary>
        /// 进入课堂需检查麦克风权限
        /// </summary>
        /// <param name="action"></param>
        public static void CheckAudioAndEnterCourse(System.Action action = null)
        {
            if (PluginWrap.CheckAudioPermmission())
            {
                action?.Invoke();
            }
            else
            {
                Singleton<MessageManager>.getSingleton().ShowMessageWindowWithBtns(MessageWindowType.MESSAGE_ONE_BTNS, "提示", "嗨！大S需要获取设备上的“麦克风权限”才可以在课程中参与互动哦！", "去开启权限", true, () => { OpenSetting(); }, "取消", true, () => { LogHelper.Log("取消"); });
            }
        }

        /// <summary>
        /// 进入课堂前需检查网络权限
        /// </summary>
        /// <param name="action"></param>
        public static void CheckAndGetNetWork(System.Action action)
        {
            if (PluginWrap.CheckNetWorkPermmission())
            {
                action?.Invoke();
            }
            else
            {
                Singleton<MessageManager>.getSingleton().ShowMessageWindowWithBtns(MessageWindowType.MESSAGE_ONE_BTNS, "提示", "嗨！大S需要获取设备上的“本地网络权限”才可以正常进行课程哦！", "去开启权限", true, () => { OpenSetting(); }, "取消", true, () => { LogHelper.Log("取消"); });
            }
        }

        public static void CheckMuteAudio(System.Action action)
        {

        }

        public static void OpenSetting()
        {
            PluginWrap.OpenSetting();
        }
    }
}
