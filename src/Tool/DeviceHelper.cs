/*
 * Device queries and housekeeping: freeing unused assets, clearing prefs, judging tablet form from
 * screen shape, reporting memory and device id, and uploading a request-delay sample for a course.
 */
using System;
using System.Collections.Generic;
using ApplicationManager;
using Core;
using UnityEngine;

namespace Tool
{
    /// <summary>
    /// 设备相关
    /// </summary>
    public class DeviceHelper
    {
        public enum ADDRESSFAM
        {
            IPv4,
            IPv6
        }

        /// <summary>
        /// 释放未使用资源
        /// </summary>
        public static void CleanUnusedAssets()
        {
            // Unloads unreferenced assets, then forces a managed garbage collection.
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }

        public static void DeleteAllPrefs()
        {
            PlayerPrefs.DeleteAll();
        }

        /// <summary>
        /// 长宽比小于1.6视为平板
        /// </summary>
        public static bool CheckDeviceisPad()
        {
            // Divides the longer side by the shorter side. 2048x1536 gives about 1.33 and counts
            // as a pad; 2340x1080 gives about 2.17 and does not.
            float ratio = (float)Mathf.Max(Screen.width, Screen.height) / Mathf.Min(Screen.width, Screen.height);
            return ratio < 1.6f;
        }

        public static bool CheckIsLocalAreaNetwork()
        {
            return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        public static string GetDeviceUniqueId()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }

        public static string GetDeviceMemory()
        {
            return SystemInfo.systemMemorySize + "MB";
        }

        /// <summary>
        /// 上报用户网络状态(请求延迟)
        /// </summary>
        public static void UpdateUserNetworkState(string courseId, int index = 0)
        {
            HttpWrapper http = Singleton<HttpWrapper>.getSingleton();
            // The two requests run in sequence. The first measures the delay, and only inside its
            // callback is the report posted with that delay, the account, the course id, the index
            // and the reachability type.
            http.GetRequestReturnTimeSpan(http.CombineUrl(StringConstant.HTTPRequestString.DeviceObserverPostString.GET_timespan), (delay) =>
            {
                Dictionary<string, string> fields = new Dictionary<string, string>();
                fields.Add("uid", UserDataManager.GetUserAccount());
                fields.Add("cid", courseId);
                fields.Add("index", index.ToString());
                fields.Add("delay", delay);
                fields.Add("network", Application.internetReachability.ToString());
                http.HttpRequestCombineUrl(StringConstant.HTTPRequestString.DeviceObserverPostString.POST_network, true, true, null, null, fields, 0);
            });
        }

        /// <summary>
        /// 本地是否记录过该字符串
        /// </summary>
        public static bool CheckLocalStringExist(string str)
        {
            // The string itself is the prefs key. It pairs with SaveStringToLocal, which passes
            // the same string to PlayerPrefsHelper.SaveKey.
            return PlayerPrefsHelper.CheckKey(str);
        }

        public static void SaveStringToLocal(string str)
        {
            PlayerPrefsHelper.SaveKey(str);
        }
    }
}
