/*
 * Wraps the HTTP requests that fetch hot-update version numbers and resource information, and
 * parses one resource package record from JSON. Every request goes through the HttpWrapper
 * singleton's HttpRequestCombineUrl and hands its outcome to the caller's success or error
 * callback, so nothing here keeps state between calls. HotFixAssetbundleResourceData copies fields
 * out of a returned JsonData record, and its resourceUrl property picks the one download link that
 * fits the current platform and device form.
 */
using System;
using System.Collections.Generic;
using Core;
using UnityEngine;
using Tool;
using LitJson;

namespace ApplicationManager
{
    /// <summary>
    /// 热更资源数据管理
    /// </summary>
    public class HotFixDataManager
    {
        /// <summary>
        /// 资料热更 存储路径
        /// </summary>
        public static string CourseResourceSavePath
        {
            get
            {
                // Recomputed on each read, so the folder is always a CourseResource directory
                // under Unity's persistent data path.
                return Application.persistentDataPath + "/CourseResource";
            }
        }

        /// <summary>
        /// //获取热更版本号
        /// </summary>
        public static void GetHotfixVersion(Action<HttpWrapper.HttpMsg> Callback, Action<string> ErrorCallback)
        {
            //拉取请求热更版本号
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(StringConstant.HTTPRequestString.UserInfoRequestString.GET_version, false, true, Callback, ErrorCallback);
        }

         /// <summary>
         /// //获取主课程资源版本号
         /// </summary>
        public static void GetMainCourseHotFix(Action<HttpWrapper.HttpMsg> callback, Action<string> errorCallback, string packageType, string productType)
        {
            //拉取请求主课程资源版本号
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(StringConstant.HTTPRequestString.CourseModuleRequestString.GET_courseVersion, false, true, callback, errorCallback, new Dictionary<string, string>() { { "packageType", packageType }, { "productType", productType } });
        }

        /// <summary>
        /// 根据热更Key获取对应资源信息只包换视频和ppt资源信息
        /// </summary>
        public static void GetHotFixByKey(string key, Action<HttpWrapper.HttpMsg> callback, Action<string> errorCallback, bool needToken)
        {
            // Three outcomes: with needToken false, or with needToken true but a null or empty
            // stored account, the account-scoped hot key URL is requested; only when needToken is
            // true and an account exists is the user-scoped URL used, and only that branch passes
            // true as the third argument.
            if (needToken)
            {
                if (string.IsNullOrEmpty(Singleton<LoginUserManager>.getSingleton().GetUserAccount()))
                {
                    Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(StringConstant.HTTPRequestString.HotfixDataRequestString.GET_accountHotkey(key), false, false, callback, errorCallback);
                }
                else
                {
                    Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(StringConstant.HTTPRequestString.HotfixDataRequestString.GET_userHotkey(key), false, true, callback, errorCallback);
                }
            }
            else
            {
                Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(StringConstant.HTTPRequestString.HotfixDataRequestString.GET_accountHotkey(key), false, false, callback, errorCallback);
            }

        }

        //根据热更Key获取对应资源信息只包换视频和ppt资源信息
        public static void GetSubResByKey(string key, Action<HttpWrapper.HttpMsg> callback, Action<string> errorCallback)
        {
            // Requests course resources for the key, passing true as the third argument as the two
            // version lookups above do.
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(StringConstant.HTTPRequestString.HotfixDataRequestString.GET_courseResource(key), false, true, callback, errorCallback);
        }

        /// <summary>
        /// Holds one resource package record; resource_count starts at -1 and keeps that value when
        /// the constructor gets null JSON, while every string field stays null.
        /// </summary>
        public class HotFixAssetbundleResourceData
        {
            /// <summary>
            /// The raw record is kept alongside the parsed fields, so values not copied out below
            /// can still be read from it.
            /// </summary>
            public JsonData _jsonData;
            public string id;
            public string uid;
            public string version;
            //ios_url 包下载地址
            string ios_url;
            //android_url 包下载地址
            string android_url;
            //ipad_url 包下载地址
            string ipad_url;
            //androidPad_url 包下载地址
            string androidPad_url;
            //pc_url 包下载地址
            string pc_url;
            //mac_url 包下载地址
            string mac_url;
            public string create_time;
            public int resource_count;

            public HotFixAssetbundleResourceData(JsonData jsonData)
            {
                resource_count = -1;
                if (jsonData != null)
                {
                    // Logs the whole record before any field is read from it.
                    LogHelper.Log(jsonData.ToJson().ToString());
                    _jsonData = jsonData;
                    id = CodeHelper.GetJsonValue(jsonData, "id");
                    uid = CodeHelper.GetJsonValue(jsonData, "uid");
                    version = CodeHelper.GetJsonValue(jsonData, "version");
                    ios_url = CodeHelper.GetJsonValue(jsonData, "ios_url");
                    android_url = CodeHelper.GetJsonValue(jsonData, "android_url");
                    ipad_url = CodeHelper.GetJsonValue(jsonData, "ipad_url");
                    androidPad_url = CodeHelper.GetJsonValue(jsonData, "androidPad_url");
                    pc_url = CodeHelper.GetJsonValue(jsonData, "pc_url");
                    mac_url = CodeHelper.GetJsonValue(jsonData, "mac_url");
                    create_time = CodeHelper.GetJsonValue(jsonData, "create_time");
                    // Read with the integer helper, unlike the string fields above.
                    resource_count = CodeHelper.GetIntJsonValue(jsonData, "resource_count");

                }
            }

            /// <summary>
            /// Chosen on each read from StringConstant.PLATFORM and the pad check, e.g. PLATFORM
            /// "2" on a pad returns androidPad_url and "0" on a phone returns ios_url. Order
            /// matters, since each pad branch relies on the phone branch just before it having
            /// failed.
            /// </summary>
            public string resourceUrl
            {
                get
                {
                    if (StringConstant.PLATFORM == "2" && !DeviceHelper.CheckDeviceisPad())
                    {
                        return android_url;
                    }
                    else if (StringConstant.PLATFORM == "2")
                    {
                        return androidPad_url;
                    }
                    else if (StringConstant.PLATFORM == "0" && !DeviceHelper.CheckDeviceisPad())
                    {
                        return ios_url;
                    }
                    else if (StringConstant.PLATFORM == "0")
                    {
                        return ipad_url;
                    }
                    else if (StringConstant.PLATFORM == "10")
                    {
                        return pc_url;
                    }
                    else if (StringConstant.PLATFORM == "11")
                    {
                        return mac_url;
                    }

                    // Any PLATFORM value other than 0, 2, 10 or 11 falls back to the Android phone
                    // link; if the record was built from null JSON, every link, and so this
                    // result, is null.
                    return android_url;
                }
            }
        }

    }
}
