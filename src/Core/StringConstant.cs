/*
 * Holds app-wide constants, local file paths, H5 page addresses and backend request sub-paths. The
 * file paths and H5 addresses are properties or methods that are recomputed on every read from
 * Application.persistentDataPath or HTTPRequestHead. Because of that, changing HTTPRequestHead at
 * runtime changes every H5 address read afterwards. The request sub-paths are plain strings or are
 * built by string concatenation from the values passed in.
 */
using UnityEngine;

namespace Core
{
    /// <summary>
    /// 全局字符串常量: 版本, 平台, 本地路径, H5页面地址与后台接口地址
    /// 接口地址为子路径, 由 HttpWrapper.CombineUrl 拼接到 HTTPRequestHead 之后
    /// </summary>
    public static class StringConstant
    {
        #region App
        /// <summary>
        /// 应用版本号(审核版本检测与H5页面参数使用)
        /// </summary>
        public const string VERSION = "1.0.0";

        /// <summary>
        /// 平台: 0 iOS, 2 Android, 10 PC, 11 Mac
        /// </summary>
        public const string PLATFORM = "2";

        /// <summary>
        /// 是否为开发环境(开发环境不初始化Bugly)
        /// </summary>
        public static bool IsDevelopmentEnvironment = false;

        /// <summary>
        /// 后台地址
        /// </summary>
        public static string HTTPRequestHead = "http://127.0.0.1:5080";
        #endregion

        #region Local Path
        /// <summary>
        /// 本地日志文件
        /// </summary>
        public static string LogFilePath
        {
            // The path is built with a forward slash, not Path.Combine, and is recomputed on every
            // read.
            get { return Application.persistentDataPath + "/AppLog.txt"; }
        }

        /// <summary>
        /// 贴图缓存目录
        /// </summary>
        public static string TextureDirPath
        {
            // The directory path has no trailing slash, so a file name added to it needs its own
            // separator.
            get { return Application.persistentDataPath + "/Textures"; }
        }

        /// <summary>
        /// 用户头像(拍照)文件
        /// </summary>
        public static string UserIconFullPath
        {
            // Every photo saved through this path goes to the same file name, so a new one
            // overwrites the last.
            get { return Application.persistentDataPath + "/UserIcon.jpg"; }
        }
        #endregion

        #region H5
        /// <summary>
        /// H5页面地址
        /// </summary>
        public static class H5WebViewURL
        {
            public static class MainPages
            {
                /// <summary>
                /// 用户协议
                /// </summary>
                public static string userProtocol()
                {
                    // The address is read from the head at call time, like the UserCenter
                    // properties below.
                    return HTTPRequestHead + "/h5/protocol";
                }
            }

            /// <summary>
            /// 个人中心
            /// </summary>
            public static class UserCenter
            {
                /// <summary>
                /// Each property joins the current head to a fixed page path on every read.
                /// </summary>
                public static string activation { get { return HTTPRequestHead + "/h5/usercenter/activation"; } }
                public static string myOrder { get { return HTTPRequestHead + "/h5/usercenter/myorder"; } }
                public static string list { get { return HTTPRequestHead + "/h5/usercenter/list"; } }
                public static string setting { get { return HTTPRequestHead + "/h5/usercenter/setting"; } }
                public static string suggestion_list { get { return HTTPRequestHead + "/h5/usercenter/suggestion"; } }
                public static string about { get { return HTTPRequestHead + "/h5/usercenter/about"; } }
            }
        }
        #endregion

        #region HTTP
        /// <summary>
        /// 后台接口子路径
        /// </summary>
        public static class HTTPRequestString
        {
            /// <summary>
            /// 登录: 验证码, 微信, 设备与审核检测
            /// </summary>
            public static class UserLoginRequestString
            {
                /// <summary>
                /// The plain constants in these classes are full sub-paths; the methods below build
                /// theirs from their arguments.
                /// </summary>
                public const string GET_check = "/web/v1.0/app/check";
                public const string POST_download = "/web/v1.0/app/device";
                public const string POST_sendsms = "/web/v1.0/sms/send";
                public const string POST_plogin = "/web/v1.0/login/password";
                public const string POST_mlogin = "/web/v1.0/login/mobile";
                public const string POST_wxlogin2 = "/web/v1.0/wx/login";
                public const string POST_bindweixin = "/web/v1.0/wx/bind";
                public const string POST_bindmobile2 = "/web/v1.0/wx/bindmobile";

                /// <summary>
                /// The value is appended exactly as given, so it must already be valid inside a
                /// query string.
                /// </summary>
                public static string GET_wxcode(string regId)
                {
                    return "/web/v1.0/wx/code?regId=" + regId;
                }
                public static string GET_wxloginask2(string code)
                {
                    // For example, a code of "abc" gives "/web/v1.0/wx/loginask?code=abc". The
                    // bind check below builds the same shape with bindask.
                    return "/web/v1.0/wx/loginask?code=" + code;
                }
                public static string GET_wxbindask2(string code)
                {
                    return "/web/v1.0/wx/bindask?code=" + code;
                }
            }

            /// <summary>
            /// 审核版本的试听账号
            /// </summary>
            public static class TrialLoginString
            {
                public const string POST_applogin = "/web/v1.0/trial/login";
                public const string POST_appbind = "/web/v1.0/trial/register";
                public const string GET_guest = "/web/v1.0/trial/guest";
                public const string POST_applehours = "/web/v1.0/trial/purchase";

                /// <summary>
                /// The package id becomes the last path segment, so "7" gives
                /// "/web/v1.0/trial/hasbuy/7".
                /// </summary>
                public static string GET_hasbuy(string packageId)
                {
                    return "/web/v1.0/trial/hasbuy/" + packageId;
                }
            }

            public static class UserInfoRequestString
            {
                public const string GET_version = "/web/v1.0/app/version";
                public const string GET_getInfo = "/web/v1.0/user/info";
                public const string POST_device = "/web/v1.0/user/device";
                public const string POST_hours = "/web/v1.0/user/hours";
            }

            public static class UserCenterRequestString
            {
                public const string POST_avatar = "/web/v1.0/user/avatar";
                public const string POST_update = "/web/v1.0/user/update";
                public const string GET_detail = "/web/v1.0/user/detail";
            }

            public static class HomepageRequestString
            {
                public const string GET_homeBosterBanner = "/web/v1.0/home/banner";
                public const string POST_first = "/web/v1.0/home/first";
                public const string GET_popup = "/web/v1.0/home/popup";
                public const string GET_force = "/web/v1.0/home/force";

                public static string GET_homeRecommend(string type)
                {
                    // The type becomes the last path segment, so "2" gives
                    // "/web/v1.0/home/index/2".
                    return "/web/v1.0/home/index/" + type;
                }
            }

            public static class HotfixDataRequestString
            {
                /// <summary>
                /// 未登录时按key取热更包
                /// </summary>
                public static string GET_accountHotkey(string key)
                {
                    // The account route and the user route below differ only in their middle
                    // segment, and each ends with the key as given.
                    return "/web/v1.0/hotfix/account/" + key;
                }
                /// <summary>
                /// 登录用户按key取热更包
                /// </summary>
                public static string GET_userHotkey(string key)
                {
                    return "/web/v1.0/hotfix/user/" + key;
                }
                /// <summary>
                /// 热更包的子资源
                /// </summary>
                public static string GET_courseResource(string key)
                {
                    // Sub-resources of a package use their own route, with the key as the last
                    // segment.
                    return "/web/v1.0/hotfix/resource/" + key;
                }
            }

            public static class CourseListDataRequestString
            {
                public static string GET_scienceList(string packageId)
                {
                    return "/web/v1.0/commentedcourse/" + packageId;
                }
                public static string GET_scienceDetail(string classId)
                {
                    // The class id sits between two fixed parts, so "5" gives
                    // "/web/v1.0/commentedcourse/origine/5/detail".
                    return "/web/v1.0/commentedcourse/origine/" + classId + "/detail";
                }
                public static string GET_courseList(string packageId)
                {
                    return "/web/v1.0/chinesecourse/" + packageId;
                }
                public static string GET_courseDetail(string classId)
                {
                    return "/web/v1.0/chinesecourse/chinese_shici/" + classId;
                }
                public static string GET_videoInfo(string packageId)
                {
                    // This uses the same prefix as the video list below, which adds "/list" and a
                    // query string.
                    return "/web/v1.0/freecourse/" + packageId;
                }
                public static string GET_videoList(string packageId, string packageType, string page)
                {
                    // Only packageType is escaped, and null becomes empty. For example, ("12", "a
                    // b", "2") gives "/web/v1.0/freecourse/12/list?package_type=a%20b&page=2". The
                    // package id and page are inserted as given.
                    return "/web/v1.0/freecourse/" + packageId + "/list?package_type=" + System.Uri.EscapeDataString(packageType ?? string.Empty) + "&page=" + page;
                }
                public static string GET_specialList(string packageId)
                {
                    // The argument goes into the type query parameter, not into the path.
                    return "/web/v1.0/visitorcourse?type=" + packageId;
                }
                /// <summary>
                /// These two take no arguments and always return the same path.
                /// </summary>
                public static string GET_hasSpecialGift()
                {
                    return "/web/v1.0/tyk";
                }
                public static string GET_myCourses()
                {
                    return "/web/v1.0/mycourse";
                }
            }

            public static class CourseModuleRequestString
            {
                /// <summary>
                /// 课程通用包(参数 packageType, productType)
                /// </summary>
                public const string GET_courseVersion = "/web/v1.0/courses/version";

                public static string GET_resource(string pid)
                {
                    // The product id becomes a path segment, so "9" gives
                    // "/web/v1.0/courses/9/modules".
                    return "/web/v1.0/courses/" + pid + "/modules";
                }
                public static string GET_nextclass(string pid)
                {
                    return "/web/v1.0/nextcourse/" + pid;
                }
                public static string GET_classshow(string cid, string pid)
                {
                    // The class id comes first and the product id second, so ("3", "9") gives
                    // "/web/v1.0/start/3/9".
                    return "/web/v1.0/start/" + cid + "/" + pid;
                }
            }

            /// <summary>
            /// 上课过程记录
            /// </summary>
            public static class CourseObservePostString
            {
                /// <summary>
                /// The start and finish constants point to start and quit routes; the remaining
                /// ones report progress and interactions.
                /// </summary>
                public const string POST_start = "/web/v1.0/course/start";
                public const string POST_finish = "/web/v1.0/course/quit";
                public const string POST_process = "/web/v1.0/course/record";
                public const string POST_videoInteract = "/web/v1.0/live/user/action/video";
                public const string POST_labInteract = "/web/v1.0/live/user/action/lab";
                public const string POST_matchInteract = "/web/v1.0/live/user/action/match";
                public const string POST_abProcess = "/web/v1.0/user/parent/ab";
                public const string POST_videoProcess = "/web/v1.0/user/parent/video/status";
                public const string POST_videoScreen = "/web/v1.0/user/parent/projection";
            }

            /// <summary>
            /// 设备日志与网络检测
            /// </summary>
            public static class DeviceObserverPostString
            {
                /// <summary>
                /// These sub-paths are fixed strings, with no arguments to insert.
                /// </summary>
                public const string POST_appLog = "/web/v1.0/log/app";
                public const string POST_network = "/web/v1.0/log/network";
                public const string GET_timespan = "/web/v1.0/time/timespan";
                public const string GET_stemtimespan = "/web/v1.0/time/stemtimespan";
            }
        }
        #endregion
    }
}
