/*
 * Thin static bridge from C# to Java through Unity's AndroidJavaClass and AndroidJavaObject: each
 * method forwards its arguments to a Java method by name and returns its result unchanged. All
 * calls share three lazily created handles: the UnityPlayer class, the current activity read from
 * it, and a plugin object built once through its constructor. Most calls go to the plugin object,
 * while the camera and memory queries go to the activity itself. Java methods are resolved by name
 * and argument types at call time, so a changed signature on either side only fails when the call
 * runs.
 */
using UnityEngine;
using System;

/// <summary>
/// 扩展插件调用封装
/// </summary>

namespace Tool
{
    public class PluginAndroidWrap
    {
        /// <summary>
        /// 平台JavaClass对象
        /// </summary>
        private static AndroidJavaClass javaclass;
        /// <summary>
        /// Created on first access and kept for the life of the process; nothing clears it, so
        /// every later read returns the same handle.
        /// </summary>
        public static AndroidJavaClass JavaClass
        {
            get
            {
                if (javaclass == null)
                {
                    javaclass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                }

                return javaclass;
            }
        }

        /// <summary>
        /// 平台当前上下文
        /// </summary>
        private static AndroidJavaObject curcontent;
        /// <summary>
        /// Reads the static currentActivity field once and caches it, so later reads return that
        /// first activity object.
        /// </summary>
        public static AndroidJavaObject CurContext
        {
            get
            {
                if (curcontent == null)
                {
                    curcontent = JavaClass.GetStatic<AndroidJavaObject>("currentActivity");
                }
                return curcontent;
            }
        }


        /// <summary>
        /// 插件的jar包
        /// </summary>
        private static AndroidJavaObject pluginandroidjar;
        /// <summary>
        /// Instantiates the plugin class through its Java constructor on first use. CheckPermission
        /// reaches a static method through this instance; the other plugin calls use instance
        /// methods.
        /// </summary>
        public static AndroidJavaObject PluginAndroidJar
        {
            get
            {
                if (pluginandroidjar == null)
                {
                    pluginandroidjar = new AndroidJavaObject("science.telletia.com.MainActivity");
                }
                return pluginandroidjar;
            }
        }

        /// <summary>
        /// 检查权限
        /// </summary>
        /// <param name="permission"></param>
        /// <returns></returns>
        public static bool CheckPermission(DevicePermission permission)
        {
            // Builds the full Android permission name from the enum member's name, so a member
            // named RECORD_AUDIO becomes android.permission.RECORD_AUDIO. Member names must
            // therefore match the Android constant suffix exactly, including case.
            LogHelper.Log(string.Format("android.permission.{0}", permission.ToString()));
            return PluginAndroidJar.CallStatic<bool>("CheckPermission", CurContext, string.Format("android.permission.{0}", permission.ToString()));
        }


        /// <summary>
        /// 打开当前应用权限设置
        /// </summary>
        public static void OpenSetting()
        {
            PluginAndroidJar.Call("OpenSetting", CurContext);
        }


        /// <summary>
        /// 拷贝字符串到粘贴板
        /// </summary>
        /// <param name="text"></param>
        public static void CopyToClipboard(string text)
        {
            PluginAndroidJar.Call("CopyTextToClipboard", CurContext, text);
        }

        /// <summary>
        /// 初始化微信API环境
        /// </summary>
        /// <param name="appid"></param>
        public static void InitWechatApi(string appid)
        {
            PluginAndroidJar.Call("InitWechatAPI", CurContext, appid);
        }


        /// <summary>
        /// 进行微信授权
        /// </summary>
        public static void AuthWechat()
        {
            PluginAndroidJar.Call("SendAuthRequest");
        }

        /// <summary>
        /// 发送图片到微信
        /// </summary>
        /// <param name="scene"></param>
        /// <param name="title"></param>
        /// <param name="url"></param>
        /// <param name="descrition"></param>
        /// <param name="type"></param>
        /// <param name="data"></param>
        public static void SendWechatShareMessage(int scene, string title, string url, string descrition, string type = "webpage", byte[] data = null)
        {
            // Java receives type before title, which differs from this method's parameter order;
            // when omitted, type defaults to webpage and data to null.
            PluginAndroidJar.Call("SendWXMediaMessage", scene, type, title, url, descrition, data);
        }


        /// <summary>
        /// 微信订阅消息
        /// </summary>
        /// <param name="templateId"></param>
        /// <param name="scene"></param>
        /// <param name="reserved"></param>
        public static void SendSubscribeMessage(string templateId, int scene = 1000, string reserved = "SendSubscribeMessageReserved")
        {
            // Forwards scene first, then templateId and reserved; omitted arguments send scene
            // 1000 and the fixed reserved text.
            PluginAndroidJar.Call("SendSubscribeMessage", scene, templateId, reserved);
        }

        /// <summary>
        /// 发送微信支付请求
        /// </summary>
        /// <param name="partnerid"></param>
        /// <param name="prepayid"></param>
        /// <param name="nonceStr"></param>
        /// <param name="timeStamp"></param>
        /// <param name="sign"></param>
        /// <param name="packageStr"></param>
        public static void SendPayRequest(string partnerid, string prepayid, string nonceStr, string timeStamp, string sign, string packageStr)
        {
            PluginAndroidJar.Call("SendWechatPayRequest", partnerid, prepayid, prepayid, nonceStr, timeStamp, sign, packageStr);
        }

        /// <summary>
        /// 调用设备拍照并回调
        /// </summary>
        /// <param name="callbackId"></param>
        /// <param name="savePath"></param>
        /// <param name="fileName"></param>
        public static void TakeCameraShot(int callbackId, string savePath, string fileName)
        {
            // Called on the activity rather than the plugin object, so the activity class itself
            // must provide OpenCamera. The callbackId travels with the request;
            // PhonePermmissionHelper registers its observer under the same id.
            CurContext.Call("OpenCamera", callbackId, savePath, fileName);
        }

        /// <summary>
        /// 获取当前进程内存
        /// </summary>
        /// <returns></returns>
        public static string GetCurrentProcessMemory()
        {
            // Returns the activity's string as is, without parsing it into a number;
            // GetTotalMemory and GetAvailMemory follow the same pattern.
            return CurContext.Call<string>("GetCurrentProcessMemory");
        }

        /// <summary>
        /// 获取本机总内存
        /// </summary>
        /// <returns></returns>
        public static string GetTotalMemory()
        {
            return CurContext.Call<string>("GetTotalMemory");
        }

        /// <summary>
        /// 获取空闲内存
        /// </summary>
        /// <returns></returns>
        public static string GetAvailMemory()
        {
            return CurContext.Call<string>("GetAvailMemory");
        }

        /// <summary>
        /// 获取设备IMEI
        /// </summary>
        /// <returns></returns>
        public static string GetDeviceIMEI()
        {
            // Builds its own UnityPlayer and activity handles instead of using the cached ones,
            // then asks the phone system service for the identifiers of SIM slot 0 and slot 1.
            string strIMEI;
            try
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                AndroidJavaObject phoneObject = jo.Call<AndroidJavaObject>("getSystemService", "phone");
                //主卡
                //获取int类型slotId，sim卡1对应0，sim卡2对应1
                string meid = phoneObject.Call<string>("getImei", 0);

                //副卡
                //获取int类型slotId，sim卡1对应0，sim卡2对应1
                string imei = phoneObject.Call<string>("getImei", 1);

                // Joins the two slots with an underscore: values A and B give A_B. A null from one
                // slot becomes empty through string concatenation, so slot 1 returning null gives
                // A_.
                strIMEI = meid + "_" + imei;
            }
            catch (Exception)
            {
                // Any exception raised by the calls above ends here and yields the four-letter
                // text null rather than a null reference.
                strIMEI = "null";
            }
            return strIMEI;
        }

        /// <summary>
        /// 乐播投屏初始化
        /// </summary>
        public static void LeLinkInit(string appid, string appsecrect)
        {
            // Screen-casting setup, passed the activity plus the two credentials; the later LeLink
            // and player methods reach the same cached plugin instance.
            PluginAndroidJar.Call("LeLinkInit", CurContext, appid, appsecrect);
        }

        /// <summary>
        /// 启动投屏设备搜索
        /// </summary>
        public static void LeLinkStartBrowse(int type)
        {
            PluginAndroidJar.Call("LeLinkStartBrowse", type);
        }

        /// <summary>
        /// 停止投屏设备搜索
        /// </summary>
        public static void LeLinkStopBrowse()
        {
            PluginAndroidJar.Call("LeLinkStopBrowse");
        }

        /// <summary>
        /// 获取本机投屏设备列表信息
        /// </summary>
        /// <returns></returns>
        public static int GetLeLinkBrowserListCount()
        {
            return PluginAndroidJar.Call<int>("GetLeLinkBrowserListCount");
        }

        /// <summary>
        /// 获取投屏搜索到的设备信息
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public static string GetLeLinkBrowserInfoByIndex(int index)
        {
            // Pairs with GetLeLinkBrowserListCount for enumeration; no bounds check happens on
            // this side, and the index goes straight to Java.
            return PluginAndroidJar.Call<string>("GetLeLinkBrowserInfoByIndex", index);
        }

        /// <summary>
        /// 开始投屏
        /// </summary>
        public static void LeLinkStartConnect(int infoIndex)
        {
            // infoIndex is sent unchecked together with the activity, unlike FastStartPlayer,
            // which sends its index without a context.
            PluginAndroidJar.Call("LeLinkStartConnect", CurContext, infoIndex);
        }

        /// <summary>
        /// 停止投屏
        /// </summary>
        /// <returns></returns>
        public static bool LeLinkStopConnect()
        {
            // Returns the Java boolean directly; this side adds no handling for either value.
            return PluginAndroidJar.Call<bool>("LeLinkStopConnect");
        }

        /// <summary>
        /// 获取乐播投屏连接状态
        /// </summary>
        /// <returns></returns>
        public static string GetLeLinkConnectedInfo()
        {
            return PluginAndroidJar.Call<string>("GetLeLinkConnectedInfo");
        }

        /// <summary>
        /// 快速启动投屏视频播放
        /// </summary>
        /// <param name="url"></param>
        /// <param name="infoIndex"></param>
        public static void FastStartPlayer(string url, int infoIndex)
        {
            PluginAndroidJar.Call("FastStartPlayer", url, infoIndex);
        }

        /// <summary>
        /// 开始播放
        /// </summary>
        /// <param name="type"></param>
        /// <param name="url"></param>
        public static void StartPlayer(int type, string url)
        {
            PluginAndroidJar.Call("StartPlayer", type, url);
        }

        /// <summary>
        /// 暂停播放
        /// </summary>
        public static void PausePlayer()
        {
            PluginAndroidJar.Call("PausePlayer");
        }

        /// <summary>
        /// 继续播放
        /// </summary>
        public static void ResumePlayer()
        {
            PluginAndroidJar.Call("ResumePlayer");
        }

        /// <summary>
        /// 停止播放
        /// </summary>
        public static void StopPlayer()
        {
            PluginAndroidJar.Call("StopPlayer");
        }

        /// <summary>
        /// 保存投屏到指定进度
        /// </summary>
        /// <param name="progressSecond"></param>
        public static void SeekPlayer(int progressSecond)
        {
            // Only whole-number positions can be sent, since the argument is an int.
            PluginAndroidJar.Call("SeekPlayer", progressSecond);
        }

        /// <summary>
        /// 音量控制
        /// </summary>
        /// <param name="up"></param>
        public static void SetVolum(bool up)
        {
            // Sends only a direction flag, not a target volume level.
            PluginAndroidJar.Call("SetVolum", up);
        }

        /// <summary>
        /// 调起支付宝授权
        /// </summary>
        /// <param name="authInfo"></param>
        public static void AuthAliPay(string authInfo)
        {
            // AuthAliPay and StartAlipay both pass the activity with a single opaque string
            // prepared by the caller; this side neither builds nor checks it.
            PluginAndroidJar.Call("AuthAlipay", CurContext, authInfo);
        }


        /// <summary>
        /// 执行支付宝订单
        /// </summary>
        /// <param name="order"></param>
        public static void StartAlipay(string order)
        {
            PluginAndroidJar.Call("StartAlipay", CurContext, order);
        }
    }

}
