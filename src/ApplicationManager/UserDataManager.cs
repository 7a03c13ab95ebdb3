/*
 * Keeps the signed-in user's data in three places: a UserInfo model built from server JSON, a few
 * PlayerPrefs keys that outlive a restart, and HTTP calls made through the HttpWrapper singleton.
 * A login response is turned into a UserInfo, and SaveUserInfo copies its id, token, mobile, login
 * time and union id into PlayerPrefs. CheckUserIsRegisted and CheckExpiried later read those keys
 * back, and ClearUserLocalInfo deletes them. UserInfo setters that change profile fields post a
 * Notification event after storing the value. The static request helpers build a string dictionary
 * from stored values and hand it to HttpRequestCombineUrl.
 */
using Core;
using static ApplicationManager.HttpWrapper;
using LitJson;
using System;
using System.Collections.Generic;
using System.Text;
using Tool;
using UnityEngine;

namespace ApplicationManager
{
    /// <summary>
    /// Combines the nested user models with static helpers, so every static member works without an
    /// instance and its state lives in PlayerPrefs or the singletons it reads.
    /// </summary>
    public class UserDataManager
    {
        public UserDataManager() { }

        #region Member
        /// <summary>
        /// Holds WeChat profile fields as plain get/set properties; sex is an int here, while
        /// UserInfo keeps sex as a string.
        /// </summary>
        public class WechatUserInfo
        {
            /// <summary>
            /// 错误提示
            /// </summary>
            public string errInfo { get; set; }
            /// <summary>
            /// 数据回应
            /// </summary>
            public string dataRes { get; set; }
            /// <summary>
            /// union id
            /// </summary>
            public string unionid { get; set; }
            /// <summary>
            /// 语言
            /// </summary>
            public string language { get; set; }
            /// <summary>
            /// 用户标签目前没用
            /// </summary>
            public string userTags { get; set; }
            /// <summary>
            /// opend id标识
            /// </summary>
            public string openid { get; set; }
            /// <summary>
            /// 用户昵称
            /// </summary>
            public string nickname { get; set; }
            /// <summary>
            /// 性别
            /// </summary>
            public int sex { get; set; }
            /// <summary>
            /// 省
            /// </summary>
            public string province { get; set; }
            /// <summary>
            /// 城市
            /// </summary>
            public string city { get; set; }
            /// <summary>
            /// 国家
            /// </summary>
            public string country { get; set; }
            /// <summary>
            /// 头像图片
            /// </summary>
            public string headimgurl { get; set; }
            /// <summary>
            /// 用户权限，与游戏无关
            /// </summary>
            public string[] privilege { get; set; }
        }

        /// <summary>
        /// 用户数据类
        /// </summary>
        public class UserInfo
        {
            /// <summary>
            /// 用户账号
            /// </summary>
            private string m_UserID;
            /// <summary>
            /// 用户昵称
            /// </summary>
            private string m_Nick;
            /// <summary>
            /// 用户图片地址Url
            /// </summary>
            private string m_Imgurl;
            /// <summary>
            /// 用户手机号
            /// </summary>
            private string m_Mobile;
            /// <summary>
            /// 用户邮箱
            /// </summary>
            private string m_Email;
            /// <summary>
            /// 用户生日
            /// </summary>
            private string m_Birth;
            /// <summary>
            /// 用户性别
            /// </summary>
            private string m_Sex;
            /// <summary>
            /// 登陆Token
            /// </summary>
            private string m_Token;
            /// <summary>
            /// 微信昵称
            /// </summary>
            private string m_WXnick;
            /// <summary>
            /// 微信图像地址
            /// </summary>
            private string m_WXImgUrl;
            /// <summary>
            /// 微信openid
            /// </summary>
            private string m_Open_id;
            /// <summary>
            /// Filled from the "union_id" JSON key and written to the "Union_id" PlayerPrefs key by
            /// SaveUserInfo.
            /// </summary>
            private string m_Union_id;
            /// <summary>
            /// 登陆时间
            /// </summary>
            private string m_LoginTime;
            /// <summary>
            /// 国家
            /// </summary>
            private string m_Country;
            /// <summary>
            /// 省份
            /// </summary>
            private string m_Province;
            /// <summary>
            /// 城市
            /// </summary>
            private string m_City;
            /// <summary>
            /// 是否第一次登陆
            /// </summary>
            private string m_IsFirst;
            /// <summary>
            /// 已完成课程
            /// </summary>
            private int m_ClassDone;
            /// <summary>
            /// 剩余课时
            /// </summary>
            private int m_ClassLeft;
            /// <summary>
            /// Cached avatar texture; null means GetUserImg must download it again, and SetImgUrl
            /// sets it to null to force that download.
            /// </summary>
            private Texture2D m_Avatar;

            /// <summary>
            /// 根据服务端返回数据构造UserInfo数据
            /// </summary>
            /// <param name="jsonData"></param>
            public UserInfo(JsonData jsonData)
            {
                // Reads twelve keys from the response. Sex, Open_id, Country, Province, City,
                // ClassDone, ClassLeft and Avatar are not set here, so they stay null or 0 until a
                // setter runs.
                ID = CodeHelper.GetJsonValue(jsonData, "id");
                Nick = CodeHelper.GetJsonValue(jsonData, "nick");
                Imgurl = CodeHelper.GetJsonValue(jsonData, "imgurl");
                Mobile = CodeHelper.GetJsonValue(jsonData, "mobile");
                Email = CodeHelper.GetJsonValue(jsonData, "email");
                Birth = CodeHelper.GetJsonValue(jsonData, "birth");
                Access_token = CodeHelper.GetJsonValue(jsonData, "access_token");
                WXnick = CodeHelper.GetJsonValue(jsonData, "wxnick");
                WXImgUrl = CodeHelper.GetJsonValue(jsonData, "wx_imgurl");
                Union_id = CodeHelper.GetJsonValue(jsonData, "union_id");
                LoginTime = CodeHelper.GetJsonValue(jsonData, "login_time");
                IsFirst = CodeHelper.GetJsonValue(jsonData, "is_first");
            }

            #region Properties
            /// <summary>
            /// 相应属性的setget函数
            /// </summary>
            public string ID
            {
                get
                {
                    return m_UserID;
                }

                set
                {
                    m_UserID = value;
                }
            }

            public string Nick
            {
                get
                {
                    return m_Nick;
                }

                set
                {
                    m_Nick = value;
                }
            }
            public string Imgurl
            {
                get
                {
                    return m_Imgurl;
                }

                set
                {
                    m_Imgurl = value;
                }
            }

            public string Mobile
            {
                get
                {
                    return m_Mobile;
                }

                set
                {
                    m_Mobile = value;
                }
            }

            public string Email
            {
                get
                {
                    return m_Email;
                }

                set
                {
                    m_Email = value;
                }
            }

            public string Birth
            {
                get
                {
                    return m_Birth;
                }

                set
                {
                    m_Birth = value;
                }
            }

            public string Sex
            {
                get
                {
                    return m_Sex;
                }

                set
                {
                    m_Sex = value;
                }
            }

            /// <summary>
            /// Backed by m_Token, which is the value SaveUserToken persists under "UserToken".
            /// </summary>
            public string Access_token
            {
                get
                {
                    return m_Token;
                }

                set
                {
                    m_Token = value;
                }
            }
            public string WXnick
            {
                get
                {
                    return m_WXnick;
                }

                set
                {
                    m_WXnick = value;
                }
            }
            public string WXImgUrl
            {
                get
                {
                    return m_WXImgUrl;
                }

                set
                {
                    m_WXImgUrl = value;
                }
            }
            public string Open_id
            {
                get
                {
                    return m_Open_id;
                }

                set
                {
                    m_Open_id = value;
                }
            }
            public string Union_id
            {
                get
                {
                    return m_Union_id;
                }

                set
                {
                    m_Union_id = value;
                }
            }
            public string LoginTime
            {
                get
                {
                    return m_LoginTime;
                }

                set
                {
                    m_LoginTime = value;
                }
            }
            public string Country
            {
                get
                {
                    return m_Country;
                }

                set
                {
                    m_Country = value;
                }
            }
            public string Province
            {
                get
                {
                    return m_Province;
                }

                set
                {
                    m_Province = value;
                }
            }
            public string City
            {
                get
                {
                    return m_City;
                }

                set
                {
                    m_City = value;
                }
            }

            /// <summary>
            /// Kept as the raw string from the "is_first" key, not converted to a bool.
            /// </summary>
            public string IsFirst
            {
                get
                {
                    return m_IsFirst;
                }

                set
                {
                    m_IsFirst = value;
                }
            }
            public int ClassDone
            {
                get
                {
                    return m_ClassDone;
                }

                set
                {
                    m_ClassDone = value;
                }
            }
            public int ClassLeft
            {
                get
                {
                    return m_ClassLeft;
                }

                set
                {
                    m_ClassLeft = value;
                }
            }
            public Texture2D Avatar
            {
                get
                {
                    return m_Avatar;
                }

                set
                {
                    m_Avatar = value;
                }
            }
            #endregion
            // ----------------- 用户属性获取 接口 -----------------
            #region Interface
            public string GetNickName()
            {
                // Falls back to the WeChat nickname when the user's own nickname is null or empty;
                // if both are empty, the WeChat value is returned as it is.
                if (string.IsNullOrEmpty(Nick))
                {
                    return WXnick;
                }
                return Nick;
            }
            public void SetNickName(string nickname)
            {
                Nick = nickname;
                // Posts after storing, so a listener that reads Nick in its handler already sees
                // the new value.
                Core.Singleton<Core.Notification>.getSingleton().Post(Core.GameConstant.USER_NICK_CHANGED, Nick);
            }
            public string GetImgurl()
            {
                // Same fallback as GetNickName: the WeChat image URL is used when no own image URL
                // is set.
                if (string.IsNullOrEmpty(Imgurl))
                {
                    return WXImgUrl;
                }
                return Imgurl;
            }
            public void GetUserImg(System.Action<Texture2D> action)
            {
                // A cached texture is handed to the callback at once, in the same call.
                if(Avatar != null)
                {
                    action(Avatar);
                }
                else
                {
                    // Without a cache, the texture at the resolved URL is downloaded through
                    // TextureHelper at 1024 by 1024 and reported to the callback when it arrives.
                    Tool.LogHelper.LogInfo("Avatar is null and redownload from url ={0} ", GetImgurl());
                    TextureHelper.GetTexture(
                        GetImgurl(),
                        1024,
                        1024,
                        (tex) => {
                            // Stores the texture before invoking the callback, so later calls take
                            // the cached branch instead of downloading again.
                            Avatar = tex;
                            // The null-conditional call lets callers such as SetImgUrl pass a null
                            // callback just to warm the cache.
                            action?.Invoke(tex);
                        },
                        null,
                        true
                    );
                }
            }
            public void SetAvatar(Texture2D tex)
            {
                Avatar = tex;
            }
            public void SetImgUrl(string url)
            {
                // An empty URL is ignored, which keeps both the current URL and the cached avatar.
                if (string.IsNullOrEmpty(url))
                { 
                    return; 
                }
                Imgurl = url;
                // Clearing Avatar first makes GetUserImg take its download branch, which is the
                // branch that accepts the null callback passed below.
                Avatar = null;
                LogHelper.Log("SetImgUrl" + url);
                GetUserImg(null);
            }
            public int GetSex()
            {
                // A Sex that was never set reads as 0; SetSex stores the decimal string, so
                // SetSex(2) writes "2" and GetSex returns 2.
                if (Sex == null)
                {
                    return 0;
                }
                return int.Parse(Sex);
            }
            public void SetSex(int sex)
            {
                Sex = sex.ToString();
                Core.Singleton<Core.Notification>.getSingleton().Post(Core.GameConstant.USER_SEX_CHANGED, sex);
            }
            public DateTime GetBirthday()
            {
                // An empty Birth or "0" yields new DateTime(0), that is 0001-01-01, as the "no
                // birthday" value.
                if (string.IsNullOrEmpty(Birth) || Birth == "0")
                {
                    return new DateTime(0);
                }
                // Expects year-month-day separated by '-': "1990-5-7" splits to {"1990","5","7"}
                // and becomes 7 May 1990.
                var strs = Birth.Split('-');
                DateTime birthday = new DateTime(int.Parse(strs[0]), int.Parse(strs[1]), int.Parse(strs[2]));
                return birthday;
            }
            public void SetBirthday(DateTime birth)
            {
                // Writes without zero padding, so 1990-05-07 becomes "1990-5-7", which GetBirthday
                // parses back to the same date.
                Birth = string.Format("{0}-{1}-{2}", birth.Year, birth.Month, birth.Day);
                Core.Singleton<Core.Notification>.getSingleton().Post(Core.GameConstant.USER_BIRTHDAY_CHANGED, birth);
            }
            public string GetCountry()
            {
                // Turns a null Country into an empty string, so callers can display it without a
                // null check.
                if (string.IsNullOrEmpty(Country))
                {
                    return string.Empty;
                }
                return Country;
            }
            public void SetCountry(string country)
            {
                Country = country;
                Core.Singleton<Core.Notification>.getSingleton().Post(Core.GameConstant.USER_COUNTRY_CHANGED, country);
            }
            public string GetRegion()
            {
                // Joins province and city with one space: Province "P" and City "C D" give "P C
                // D"; null parts format as empty, so both null give " ".
                return string.Format("{0} {1}", Province, City);
            }
            public void SetRegion(string[] region)
            {
                // Needs at least three entries, because index 2 is read; the third entry is
                // appended to the city with a space only when it is non-empty.
                Province = region[0];
                City = (region[1] + (string.IsNullOrEmpty(region[2]) ? string.Empty : " " + region[2]));
                string str = string.Empty;
                // Builds the notification text from every entry with a trailing space after each:
                // {"P","C","D"} gives "P C D ".
                for (int i = 0; i < region.Length; i++)
                {
                    str += region[i] + " ";
                }
                Core.Singleton<Core.Notification>.getSingleton().Post(Core.GameConstant.USER_REGION_CHANGED, str);
            }
            #endregion
        }

        #endregion
        #region 地址获取

        /// <summary>
        /// 获取用户基本信息
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="errorCallback"></param>
        public static void GetUserInfo(Action<HttpMsg> callback, Action<string> errorCallback)
        {
            // The first flag is false for the GET_ endpoints and true for the POST_ ones that send
            // a content dictionary; errorCount is 1 for this request.
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(
                StringConstant.HTTPRequestString.UserInfoRequestString.GET_getInfo,
                false, true, callback, errorCallback, null, errorCount: 1);
        }

        /// <summary>
        /// 定义上报设备信息
        /// </summary>
        public static void PostUserDeviceInfo()
        {
            // The uid comes from the "UID" PlayerPrefs key, so SaveUserAccout must have run first
            // or an empty string is sent.
            Dictionary<string, string> content = new Dictionary<string, string>();
            content.Add("uid", GetUserAccount());
            // The same device identifier is sent as both registerId and deviceId.
            content.Add("registerId", SystemInfo.deviceUniqueIdentifier);
            content.Add("deviceId", SystemInfo.deviceUniqueIdentifier);
            content.Add("deviceType", DeviceHelper.CheckDeviceisPad() ? "pad" : "phone");
            content.Add("deviceInfo", SystemInfo.deviceModel);
            content.Add("deviceVersion", SystemInfo.operatingSystem);
            // No callbacks are given, so the server's reply is not handled here.
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(
                StringConstant.HTTPRequestString.UserInfoRequestString.POST_device,
                true, true, null, null, content, errorCount: 1);
        }

        /// <summary>
        /// 提交课程记录
        /// </summary>
        public static void PostUserCoursesRecord()
        {
            Dictionary<string, string> content = new Dictionary<string, string>();
            // Both values come from PlayerPrefs, not from the UserInfo object, so they reflect
            // what SaveUserInfo last stored.
            content.Add("uid", GetUserAccount());
            content.Add("phone", GetUserMobile());
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(
                StringConstant.HTTPRequestString.UserInfoRequestString.POST_hours,
                true, true, null, null, content, errorCount: 3);
        }

        /// <summary>
        /// 提交基本信息
        /// </summary>
        public static void PostUserBasicInfo()
        {
            Dictionary<string, string> content = new Dictionary<string, string>();
            content.Add("uid", GetUserAccount());
            // Reads the current profile from the LoginUserManager singleton; fields the JSON
            // constructor does not fill (sex, country, province, city) hold whatever the setters
            // stored, or null.
            content.Add("nick",Core.Singleton<LoginUserManager>.getSingleton().User.Nick);
            content.Add("sex", Core.Singleton<LoginUserManager>.getSingleton().User.Sex);
            content.Add("birth", Core.Singleton<LoginUserManager>.getSingleton().User.Birth);
            content.Add("country", Core.Singleton<LoginUserManager>.getSingleton().User.Country);
            content.Add("province", Core.Singleton<LoginUserManager>.getSingleton().User.Province);
            content.Add("city", Core.Singleton<LoginUserManager>.getSingleton().User.City);
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(
                StringConstant.HTTPRequestString.UserCenterRequestString.POST_update,
                true, true, null, null, content, errorCount: 3);
        }

        /// <summary>
        /// 获取用户基本信息
        /// </summary>
        /// <param name="Callback"></param>
        /// <param name="ErrorCallback"></param>
        public static void GetBasicUserInfo(Action<HttpMsg> Callback, Action<string> ErrorCallback)
        {
            // Same shape as GetUserInfo but against the user-center detail endpoint, with
            // errorCount 3.
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(
                StringConstant.HTTPRequestString.UserCenterRequestString.GET_detail,
                false, true, Callback, ErrorCallback, null, errorCount: 3);
        }
        #endregion

        /// <summary>
        /// 清空课程资源文件夹
        /// </summary>
        public static void ClearCourseAbFiles()
        {
            // Deletes the whole course resource save directory through FileHelper.
            FileHelper.DeletaDic(HotFixDataManager.CourseResourceSavePath);
        }

        /// <summary>
        /// 清空贴图
        /// </summary>
        public static void ClearTextures()
        {
            // Deletes the whole texture directory through FileHelper.
            FileHelper.DeletaDic(StringConstant.TextureDirPath);
        }

        // ----------------用户是否已登录的过期逻辑--------------
        #region 是否过期逻辑
        public static int ExpiryDays = 30;
        /// <summary>
        /// Only checks that the key exists; the stored string may still be empty.
        /// </summary>
        static bool CheckLastLoginTime()
        {
            return PlayerPrefs.HasKey("LastLoginTime");
        }

        public static void SaveLoginTime(string loginTime)
        {
            // The string is stored as given; GetLastTime later passes it to
            // DateHelper.ConvertIntDateTime, so it must be in the form that helper accepts.
            PlayerPrefs.SetString("LastLoginTime", loginTime);
        }

        static DateTime GetLastTime()
        {
            // With no stored time, the default DateTime (0001-01-01) is returned.
            DateTime dateTime = new DateTime();
            if (CheckLastLoginTime())
            {
                dateTime = DateHelper.ConvertIntDateTime(PlayerPrefs.GetString("LastLoginTime"));
            }
            return dateTime;
        }

        /// <summary>
        /// Counts as registered only when account, token, mobile and union id are all stored and
        /// non-empty; it returns false at the first one that is missing.
        /// </summary>
        public static Boolean CheckUserIsRegisted()
        {
            if (!CheckUserAccount())
            { 
                return false; 
            }
            if (!CheckUserToken())
            { 
                return false; 
            }
            if (!CheckUserMobile()) 
            { 
                return false; 
            }
            if (!CheckUserUnionid())
            {
                return false;
            }
            return true;
        }

        public static Boolean CheckExpiried()
        {
            // With no stored login time, the session is treated as not expired.
            if (!CheckLastLoginTime())
            {
                return false;
            }
            // Measures from the stored login time to HttpWrapper's LastTimeSpan; the result is
            // true only when the gap is strictly greater than ExpiryDays, so with 30 a gap of 30.5
            // days is expired and exactly 30 is not.
            var timespan = Singleton<HttpWrapper>.getSingleton().LastTimeSpan - GetLastTime();
            return timespan.TotalDays > ExpiryDays;
        }
        #endregion
        #region 用户统一uuid
        public static Boolean CheckUserUnionid()
        {
            // The second check rejects a key that exists but holds an empty string.
            return PlayerPrefs.HasKey("Union_id")
                && !string.IsNullOrEmpty(GetUserUnionid());
        }

        public static void SaveUserUnionid(string id)
        {
            // Writes only when the value differs from what is stored.
            if (id != GetUserUnionid())
            {
                PlayerPrefs.SetString("Union_id", id);
            }
        }
        /// <summary>
        /// PlayerPrefs.GetString returns an empty string when the key is absent.
        /// </summary>
        public static String GetUserUnionid()
        {
            return PlayerPrefs.GetString("Union_id");
        }
        #endregion
        
        #region 用户Account相关
        /// <summary>
        /// Same existence-plus-non-empty rule as CheckUserUnionid, applied to "UID".
        /// </summary>
        public static Boolean CheckUserAccount()
        {
            return PlayerPrefs.HasKey("UID")
                && !string.IsNullOrEmpty(GetUserAccount());
        }

        public static String GetUserAccount()
        {
            return PlayerPrefs.GetString("UID");
        }

        /// <summary>
        /// Writes only when the id differs from the stored account.
        /// </summary>
        public static void SaveUserAccout(string id)
        {
            if (id != GetUserAccount())
            {
                PlayerPrefs.SetString("UID", id); 
            }
        }

        #endregion

        #region 用户token相关
        public static Boolean CheckUserToken()
        {
            // Same existence-plus-non-empty rule, applied to "UserToken".
            return PlayerPrefs.HasKey("UserToken")
                && !string.IsNullOrEmpty(GetUserToken());
        }

        public static void SaveUserToken(string token)
        {
            // Writes only when the token differs from the stored one.
            if (token != GetUserToken())
            {
                PlayerPrefs.SetString("UserToken", token); 
            }
        }
        public static String GetUserToken()
        {
            return PlayerPrefs.GetString("UserToken");
        }
        #endregion

        #region 用户手机号相关
        public static void SaveUserMobile(string mobile)
        {
            // Unlike the account, token and union id savers, this one writes every time without
            // comparing first.
            PlayerPrefs.SetString("UserMobile", mobile);
        }

        public static Boolean CheckUserMobile()
        {
            return PlayerPrefs.HasKey("UserMobile")
                && !string.IsNullOrEmpty(GetUserMobile());
        }

        public static String GetUserMobile()
        {
            return PlayerPrefs.GetString("UserMobile");
        }
        #endregion

        #region 用户VERSION相关
        public static void SaveVersion()
        {
            // Records the build constant StringConstant.VERSION, not Application.version.
            PlayerPrefs.SetString("Version", StringConstant.VERSION);
        }

        public static String GetVersion()
        {
            // Returns an empty string when no version has been saved.
            if (PlayerPrefs.HasKey("Version"))
            {
                return PlayerPrefs.GetString("Version");
            }
            else
            {
                return string.Empty;
            }
        }
        #endregion
        /// <summary>
        /// 保存用户数据
        /// </summary>
        public static void SaveUserInfo(UserInfo userInfo)
        {
            // Persists only five fields; the login time goes to "LastLoginTime", which
            // CheckExpiried reads.
            SaveUserAccout(userInfo.ID);
            SaveUserToken(userInfo.Access_token);
            SaveUserMobile(userInfo.Mobile);
            SaveLoginTime(userInfo.LoginTime);
            SaveUserUnionid(userInfo.Union_id);
        }

        /// <summary>
        /// 清空用户本地数据
        /// </summary>
        public static void ClearUserLocalInfo()
        {
            // Removes six login keys; the version keys, "LocalVersion", "IdentificationVersion"
            // and the download-percent keys are kept, so logging out does not reset them.
            PlayerPrefs.DeleteKey("UserMobile");
            PlayerPrefs.DeleteKey("UserToken");
            PlayerPrefs.DeleteKey("UID");
            PlayerPrefs.DeleteKey("LastLoginTime");
            PlayerPrefs.DeleteKey("refresh_token");
            PlayerPrefs.DeleteKey("Union_id");
        }

        /// <summary>
        /// 用户本地版本检测
        /// </summary>
        /// <returns></returns>
        public static bool CheckLocalVersion()
        {
            return PlayerPrefs.HasKey("LocalVersion");
        }
        public static string GetLocalVersion()
        {
            // Once recorded, the first stored version is returned even after the app updates,
            // until SetLocalVersion replaces it.
            if (CheckLocalVersion())
            {
                //如果已经记录了当前本地记录的top1 版本号，则返回
                return PlayerPrefs.GetString("LocalVersion");
            }

            // On the first call, records the running Application.version and returns it.
            string currentVersion = Application.version;
            //如果没有记录过，则记录下当前应用的版本号

            SetLocalVersion(currentVersion);

            return currentVersion;
        }

        public static bool CheckIdentificationVersionDifferent()
        {
            string key = "IdentificationVersion";
            bool bIsDifferent = false;

            // Reports a difference when no version was stored yet, which makes the first launch
            // count as changed.
            if (!PlayerPrefs.HasKey(key))
            {
                bIsDifferent = true;
            }
            else
            {
                if (PlayerPrefs.GetString(key) != Application.version)
                {
                    bIsDifferent = true;
                }
            }

            // Always writes the current version, so a second call in the same run returns false:
            // stored "1.0" with app "1.1" gives true, then the next call gives false.
            PlayerPrefs.SetString(key, Application.version);

            return bIsDifferent;
        }

        public static void SetLocalVersion(string version)
        {
            PlayerPrefs.SetString("LocalVersion", version);
        }
        public static void SetDownloadPercent(string key, float percent)
        {
            // The caller chooses the key, so each download can keep its own percentage.
            PlayerPrefs.SetFloat(key, percent);
        }
        public static float GetDownloadPercent(string key)
        {
            // A key never written reads as 0.
            if (PlayerPrefs.HasKey(key))
            {
                return PlayerPrefs.GetFloat(key);
            }
            return 0;
        }

        /// <summary>
        /// 发送用户打开应用的记录
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="errCallback"></param>
        public static void UserFirst(Action<HttpMsg> callback, Action<string> errCallback = null)
        {
            Dictionary<string, string> content = new Dictionary<string, string>();
            // The uid here comes from the LoginUserManager singleton, not from the static
            // GetUserAccount of this class.
            content.Add("uid", Singleton<LoginUserManager>.getSingleton().GetUserAccount());
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(
                StringConstant.HTTPRequestString.HomepageRequestString.POST_first,
                true, true, callback, errCallback, content, errorCount: 3);
        }

        /// <summary>
        /// 获取弹出框服务端数据
        /// </summary>
        /// <param name="callback"></param>
        public static void UserPopUp(Action<HttpMsg> callback, Action<string> errCallback)
        {
            // GET with no body; the reply goes to the callback and failures go to errCallback.
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(
                StringConstant.HTTPRequestString.HomepageRequestString.GET_popup,
                false, true, callback, errCallback, null, errorCount: 3);
        }

        /// <summary>
        /// 获取强制下载
        /// </summary>
        public static void UserForce(Action<HttpMsg> callback, Action<string> errCallback)
        {
            // Same request shape as UserPopUp, against the force endpoint.
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(
                StringConstant.HTTPRequestString.HomepageRequestString.GET_force,
                false, true, callback, errCallback, null, errorCount: 3);
        }

        /// <summary>
        /// 购买物品时，更新课时记录
        /// </summary>
        /// <param name="packageId"></param>
        /// <param name="price"></param>
        /// <param name="trans"></param>
        /// <param name="Callback"></param>
        public static void UpdateCourseRecord(string packageId, string price, string trans, Action<HttpMsg> Callback = null)
        {
            // Sends the purchase details with the account id; errorCount is -1 and no error
            // callback is given, so failures are not reported to the caller.
            Dictionary<string, string> content = new Dictionary<string, string>();
            content.Add("uid", Singleton<LoginUserManager>.getSingleton().GetUserAccount());
            content.Add("packageId", packageId.ToString());
            content.Add("trans", trans);
            content.Add("price", price);
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(
                StringConstant.HTTPRequestString.TrialLoginString.POST_applehours,
                true, true, Callback, null, content, errorCount: -1);
        }

        public static void CheckHasBuy(string packageId,Action<HttpMsg> callback, Action<string> errorCallback)
        {
            // The endpoint is built from the package id, and errorCount is 0 for this request.
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(StringConstant.HTTPRequestString.TrialLoginString.GET_hasbuy(packageId), false, true, callback, errorCallback, null, errorCount: 0);
        }
    }
}
