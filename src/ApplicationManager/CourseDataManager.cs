/*
 * Defines typed holders for course JSON returned by the server and static methods that send the
 * matching HTTP requests. Each holder takes a LitJson JsonData in its constructor and copies
 * chosen keys into fields, mostly as strings. The request methods build a URL from StringConstant,
 * call HttpRequestCombineUrl on the HttpWrapper singleton, and hand the raw HttpMsg to the
 * caller's callback. None of them constructs a holder, so turning msg.result into a holder is left
 * to the callback. The reporting methods post a form that always starts with the current user's
 * account as "uid".
 */
using ApplicationManager;
using Core;
using static ApplicationManager.HttpWrapper;
using LitJson;
using System;
using System.Collections.Generic;
using System.Linq;
using Tool;
using UnityEngine;

namespace ApplicationManager
{
    /// <summary>
    /// Has no fields of its own; all shared behaviour lives in the nested holder classes and the
    /// static request methods below.
    /// </summary>
    public class CourseDataManager
    {
        //首页课程列表数据
        public class HomeCourseListData
        {
            //外部数据
            public JsonData _Json;

            /// <summary>
            /// Set to the number of parsed items by the JSON constructor; after the parameterless
            /// constructor it stays 0 and _DataList stays null.
            /// </summary>
            public int _Count;
            public List<HomeCourseData> _DataList;
            public class HomeCourseData
            {
                /// <summary>
                /// Keeps the item's raw JSON so callers can read keys that are not copied into the
                /// string fields below.
                /// </summary>
                public JsonData _JsonData;

                /// <summary>
                /// Every field is a string, even values the server sends as numbers (new_fee 199,
                /// buy_total 35428), so callers must parse them before doing arithmetic or numeric
                /// comparisons.
                /// </summary>
                public string id;
                public string package_type;             //"package_type" : "大科学课"
                public string name;                      //"name" : "星空计划"
                public string package_name;             //"package_name" : "大科学课"
                public string pic_url;
                public string small_url;
                public string new_fee;                  //"new_fee" : 199,
                public string recommend_content;        //"recommend_content" : "内在具有的“无时不在使用”的基本框架，这样才能使电子游戏的设计更具有系统性",
                public string buy_total;                //"buy_total" : 35428,
                public string type;                     //专题课的type为3

                public string web_url;
                public string backup_1;
                public string backup_2;
                public string backup_3;
                public string backup_4;

                /// <summary>
                /// Each field is filled by GetJsonValue from the key of the same name; the JSON is
                /// also stored in _JsonData so nothing the server sent is lost.
                /// </summary>
                public HomeCourseData(JsonData json)
                {
                    _JsonData = json;
                    id = Tool.CodeHelper.GetJsonValue(json, "id");
                    package_type = Tool.CodeHelper.GetJsonValue(json, "package_type");
                    name = Tool.CodeHelper.GetJsonValue(json, "name");
                    package_name = Tool.CodeHelper.GetJsonValue(json, "package_name");
                    pic_url = Tool.CodeHelper.GetJsonValue(json, "pic_url");
                    small_url = Tool.CodeHelper.GetJsonValue(json, "small_url");
                    new_fee = Tool.CodeHelper.GetJsonValue(json, "new_fee");
                    recommend_content = Tool.CodeHelper.GetJsonValue(json, "recommend_content");
                    buy_total = Tool.CodeHelper.GetJsonValue(json, "buy_total");
                    web_url = Tool.CodeHelper.GetJsonValue(json, "web_url");
                    type = Tool.CodeHelper.GetJsonValue(json, "type");
                }
                /// <summary>
                /// Leaves every field null, for items built in code rather than from a response.
                /// </summary>
                public HomeCourseData()
                {
                }
            }
            /// <summary>
            /// Accepts either an object holding a "list" array or a bare array, so the same class
            /// can parse more than one endpoint's response shape.
            /// </summary>
            public HomeCourseListData(JsonData json)
            {
                _Json = json;
                // Logs the whole response on every construction, before any parsing happens.
                Tool.LogHelper.Log(_Json.ToJson());
                // When the helper yields null for "list", the response itself is iterated.
                // Example: {"list":[a,b]} gives two items from the inner array, while a bare [a,b]
                // gives two items from the response.
                JsonData arrayJson = Tool.CodeHelper.GetJsonFromJsonDataValue(json, "list");
                if (arrayJson == null)
                {
                    arrayJson = json;
                }
                _Count = arrayJson.Count;
                _DataList = new List<HomeCourseData>();
                // Items keep the server's order; an empty array yields an empty list and a count
                // of 0.
                for (int i = 0; i < arrayJson.Count; i++)
                {
                    HomeCourseData data = new HomeCourseData(arrayJson[i]);
                    _DataList.Add(data);
                }
                _Count = arrayJson.Count;
            }
            public HomeCourseListData()
            {
            }
        }

        //课程包列表
        public class MyCoursePackageListData
        {
            /// <summary>
            /// Raw response kept as received, including any keys outside the list.
            /// </summary>
            public JsonData _Json;
            public int _Count;
            public List<MyCoursePackageData> _DataList;
            /// <summary>
            /// One entry of the user's package list, filled from the same-named keys like the home
            /// items.
            /// </summary>
            public class MyCoursePackageData
            {
                public JsonData _JsonData;
                public string id;
                public string package_id;           //课程包id
                public string package_type;         //课程包类型"大科学课"
                /// <summary>
                /// class_count and class_done are strings; progress such as "3" done of "10" needs
                /// both parsed to numbers before comparing or dividing.
                /// </summary>
                public string class_count;          //总课次
                public string class_done;           //已完成课次
                public string small_url;
                public string is_clock;             //打卡功能暂未制作
                public string package_name;         //课程包名称 “大科学课”
                public string tag;                  //标签
                public string courses_type;         //课程类型，1,视频课,2,实体课

                public string backup_1;             //留空
                public string backup_2;             //留空
                public string backup_3;             //留空
                public string backup_4;             //留空
                /// <summary>
                /// Unlike HomeCourseData, this logs each item's JSON, so a list of n packages
                /// writes n log lines while being parsed.
                /// </summary>
                public MyCoursePackageData(JsonData json)
                {
                    _JsonData = json;
                    Tool.LogHelper.Log(_JsonData.ToJson());
                    id = Tool.CodeHelper.GetJsonValue(json, "id");
                    package_id = Tool.CodeHelper.GetJsonValue(json, "package_id");
                    package_type = Tool.CodeHelper.GetJsonValue(json, "package_type");
                    class_count = Tool.CodeHelper.GetJsonValue(json, "class_count");
                    class_done = Tool.CodeHelper.GetJsonValue(json, "class_done");
                    small_url = Tool.CodeHelper.GetJsonValue(json, "small_url");
                    is_clock = Tool.CodeHelper.GetJsonValue(json, "is_clock");
                    package_name = Tool.CodeHelper.GetJsonValue(json, "package_name");
                    tag = Tool.CodeHelper.GetJsonValue(json, "tag");
                    courses_type = Tool.CodeHelper.GetJsonValue(json, "courses_type");
                }
            }
            /// <summary>
            /// Uses the same "list"-or-bare-array fallback as HomeCourseListData but does not log
            /// the whole response; _Count is set once, after the loop.
            /// </summary>
            public MyCoursePackageListData(JsonData json)
            {
                _Json = json;
                JsonData arrayJson = Tool.CodeHelper.GetJsonFromJsonDataValue(json, "list");
                if (arrayJson == null)
                {
                    arrayJson = json;
                }
                _DataList = new List<MyCoursePackageData>();
                for (int i = 0; i < arrayJson.Count; i++)
                {
                    MyCoursePackageData data = new MyCoursePackageData(arrayJson[i]);
                    _DataList.Add(data);
                }
                _Count = arrayJson.Count;
            }
        }

        /// <summary>
        /// Parses a single package detail object rather than a list, so it has no count or item
        /// list.
        /// </summary>
        public class VideoCoursePackageInfo
        {
            public JsonData _Json;
            public string package_id;           //课程包id，对应下载课程的home
            public string package_type;         //课程包类型（绘本）
            public string pic_url;              //课程包信息展示的详情大图，不需要自己切具体大小。服务器会返回适配客户端的大小
            public string name;                 //课程包名称
            public string is_clock;             //打卡功能暂未制作
            public string[] labels;             //课程包tag名称（标签）
            public string[] tables;
            public string intro;                //课程包详情
            public VideoCoursePackageInfo(JsonData json)
            {
                _Json = json;
                package_id = Tool.CodeHelper.GetJsonValue(json, "package_id");
                package_type = Tool.CodeHelper.GetJsonValue(json, "package_type");
                pic_url = Tool.CodeHelper.GetJsonValue(json, "pic_url");
                name = Tool.CodeHelper.GetJsonValue(json, "name");
                is_clock = Tool.CodeHelper.GetJsonValue(json, "is_clock");
                // Labels come through the string-array helper, not GetJsonValue, so they arrive as
                // separate strings.
                labels = Tool.CodeHelper.GetStringArrayJsonValue(json, "labels");
                intro = Tool.CodeHelper.GetJsonValue(json, "intro");
                // Expects a "table" array of objects and keeps only each one's "title", in order:
                // [{"title":"A"},{"title":"B"}] becomes ["A","B"]. There is no fallback here like
                // the list classes have, so the response must contain this array.
                JsonData arrJson = Tool.CodeHelper.GetJsonFromJsonDataValue(json, "table");
                tables = new string[arrJson.Count];
                for (int i = 0; i < arrJson.Count; i++)
                {
                    tables[i] = Tool.CodeHelper.GetJsonValue(arrJson[i], "title");
                }
            }
            public VideoCoursePackageInfo()
            {
            }
        }
        /// <summary>
        /// One page of course cards; the page number is read from the same response as the items.
        /// </summary>
        public class TouchCourseDatas
        {
            public JsonData _Json;
            public int _Count;
            public int _PageIndex;//当前页码    
            /// <summary>
            /// Named _dataList, in lower camel case, unlike the _DataList of the home and package
            /// lists; code switching between the classes must use the right name.
            /// </summary>
            public List<CourseData> _dataList;
            public class CourseData
            {
                public JsonData _JsonData;
                public string product_id;           //课程id，
                public string class_id;             //题目id
                public string package_type;         //课程包类型
                public string product_type;         //课程类型
                public string product_name;         //课程名称
                /// <summary>
                /// Kept as a string, so the stage codes listed here must be compared as text ("1",
                /// "-1"), not as numbers.
                /// </summary>
                public string show_status;          //课程阶段状态，1:开始,2:观看,3:动手,4:讨论,5:反思/知识加油站,6:测验,-1:课程未播放
                public string type;                 //课程类型（视频课或者是实体课）
                public string product_desc;         //课程卡片简述
                public string status;               //课程状态，0:未完成,1:完成,2:已经播放过
                public string canView;               //课程是否可看，null:不可看,1:不可看是待支付
                public string class_done;          //课程包是否完成（系统返回
                public string backup_1;             //备用字段
                public string backup_2;             //备用字段
                public string backup_3;             //备用字段
                public string backup_4;             //备用字段
                /// <summary>
                /// This constructor does not assign _JsonData, so it stays null for items parsed
                /// here, unlike the home and package items.
                /// </summary>
                public CourseData(JsonData json)
                {
                    product_id = Tool.CodeHelper.GetJsonValue(json, "product_id");
                    class_id = Tool.CodeHelper.GetJsonValue(json, "class_id");
                    package_type = Tool.CodeHelper.GetJsonValue(json, "package_type");
                    product_type = Tool.CodeHelper.GetJsonValue(json, "product_type");
                    product_name = Tool.CodeHelper.GetJsonValue(json, "product_name");
                    show_status = Tool.CodeHelper.GetJsonValue(json, "show_status");
                    type = Tool.CodeHelper.GetJsonValue(json, "type");
                    product_desc = Tool.CodeHelper.GetJsonValue(json, "product_desc");
                    status = Tool.CodeHelper.GetJsonValue(json, "status");
                    class_done = Tool.CodeHelper.GetJsonValue(json, "class_done");
                    canView = Tool.CodeHelper.GetJsonValue(json, "canView");
                }
                public CourseData()
                {
                }
            }
            public TouchCourseDatas(JsonData json)
            {
                _Json = json;
                // Clamps the page to at least 1: a page of 0 or a negative value becomes 1, while
                // 3 stays 3.
                _PageIndex = Mathf.Max(1, CodeHelper.GetIntJsonValue(json, "page"));
                _dataList = new List<CourseData>();
                // Same fallback as the other list classes: without a "list" key the response
                // itself is treated as the array of cards.
                JsonData arrayJson = CodeHelper.GetJsonFromJsonDataValue(json, "list");
                if (arrayJson == null)
                {
                    arrayJson = json;
                }
                for (int i = 0; i < arrayJson.Count; i++)
                {
                    CourseData data = new CourseData(arrayJson[i]);
                    _dataList.Add(data);
                }
                // Taken from the built list, so it always equals the number of cards parsed.
                _Count = _dataList.Count;
            }
            public TouchCourseDatas()
            {
            }
        }
        /// <summary>
        /// Paged list of picture-book video courses, laid out like TouchCourseDatas but with its
        /// own item fields.
        /// </summary>
        public class VideoCourseDatas
        {
            public JsonData _Json;
            public int _Count;
            public int _PageIndex;//当前页码    
            public List<CourseData> _dataList;
            public class CourseData
            {
                public JsonData _JsonData;
                public string id;                       //课程id
                public string package_id;               //课程包id
                public string package_type;             //课程包类型
                public string name;                     //课程包名称
                public string video_url;                //绘本的播放视频地址
                /// <summary>
                /// Kept as a string; per the note, "1" and "0" mark start and finish, and an empty
                /// value must not be taken to mean either.
                /// </summary>
                public string showStatus;               //视为视频进行状态的标志位，showStatus状态等于1，为开始状态，0为完成状态。若该值为空，不能作为此判断标准
                public string backup_1;                 //备用字段
                public string backup_2;                 //备用字段
                public string backup_3;                 //备用字段
                public string backup_4;                 //备用字段
                /// <summary>
                /// As with the touch cards, _JsonData is not assigned and stays null.
                /// </summary>
                public CourseData(JsonData json)
                {
                    id = Tool.CodeHelper.GetJsonValue(json, "id");
                    package_id = Tool.CodeHelper.GetJsonValue(json, "package_id");
                    package_type = Tool.CodeHelper.GetJsonValue(json, "package_type");
                    name = Tool.CodeHelper.GetJsonValue(json, "name");
                    video_url = Tool.CodeHelper.GetJsonValue(json, "video_url");
                    showStatus = Tool.CodeHelper.GetJsonValue(json, "showStatus");
                }
                public CourseData()
                {
                }
            }
            public VideoCourseDatas(JsonData json)
            {
                _Json = json;
                // The same page clamp as TouchCourseDatas: values below 1 become 1.
                _PageIndex = Mathf.Max(1, CodeHelper.GetIntJsonValue(json, "page"));
                _dataList = new List<CourseData>();
                // No fallback here: the response must hold a "list" array, unlike the other list
                // classes, which also accept a bare array.
                JsonData arrayJson = CodeHelper.GetJsonFromJsonDataValue(json, "list");
                for (int i = 0; i < arrayJson.Count; i++)
                {
                    CourseData data = new CourseData(arrayJson[i]);
                    _dataList.Add(data);
                }
                _Count = _dataList.Count;
            }
            public VideoCourseDatas()
            {
            }
        }

        /// <summary>
        /// One stage resource of a lesson, with numeric fields stored as int rather than string,
        /// unlike the other holders in this file.
        /// </summary>
        public class CourseModule
        {
            public int id;                      //课程阶段id
            public int product_id;              //课节ID，商品id
            public string comment;              //图片资料
            public int step;                    //阶段      观看:2；动手:3；反思:5；
            public string step_key;             //阶段类别名称  观看:watch；动手:practice；反思:reflect：测验：assess
            public int type;                    //1视频;2实验室;3word;4歌谣;
            public int duration;                //课程时长
            public int minute;                  //分钟
            public int seconds;                 //秒
            public string video_url;            //视频url
            private string res_ios_url;         //IOS类型资源
            private string res_android_url;     //android类型资源
            private string res_iPad_url;        //pad类型资源
            private string res_androidPad_url;  //平板android资源
            private string res_pc_url;          //pc资源
            private string res_mac_url;         //mac资源
            public int status;                  //状态
            public int create_time;             //创建时间
            public int update_time;             //更新时间

            /// <summary>
            /// Strict parsing: every key read below must be present with a value, and the numeric
            /// ones must be integer text. "120" parses to 120, while "1.5" or "" makes int.Parse
            /// throw FormatException, which aborts the constructor and produces no object.
            /// </summary>
            public CourseModule(JsonData jsonData)
            {
                // Numbers are read through ToString then int.Parse, so a value the JSON holds as
                // the string "3" parses the same as the number 3.
                id = int.Parse(jsonData["id"].ToString());
                product_id = int.Parse(jsonData["product_id"].ToString());
                step = int.Parse(jsonData["step"].ToString());
                type = int.Parse(jsonData["type"].ToString());
                duration = int.Parse(jsonData["duration"].ToString());
                minute = int.Parse(jsonData["minute"].ToString());
                seconds = int.Parse(jsonData["seconds"].ToString());
                status = int.Parse(jsonData["status"].ToString());
                create_time = int.Parse(jsonData["create_time"].ToString());
                update_time = int.Parse(jsonData["update_time"].ToString());

                // String keys are read directly with ToString; a key whose value is null would
                // throw here, because ToString is then called on a null reference.
                comment = jsonData["comment"].ToString();
                step_key = jsonData["step_key"].ToString();
                video_url = jsonData["video_url"].ToString();
                // The six platform URLs are private, and only the getter below reads any of them.
                res_ios_url = jsonData["res_ios_url"].ToString();
                res_android_url = jsonData["res_android_url"].ToString();
                res_iPad_url = jsonData["res_iPad_url"].ToString();
                res_androidPad_url = jsonData["res_androidPad_url"].ToString();
                res_pc_url = jsonData["res_pc_url"].ToString();
                res_mac_url = jsonData["res_mac_url"].ToString();
            }
            public CourseModule()
            {
            }
            /// <summary>
            /// Chooses between two of the stored resource URLs based on the device type.
            /// </summary>
            public string ResUrl
            {
                get
                {
                    // Example: on a pad with a non-empty res_androidPad_url, that URL is returned;
                    // on a pad where it is empty, or on any non-pad device, res_android_url is
                    // returned, even if it is empty.
                    if (DeviceHelper.CheckDeviceisPad() && !string.IsNullOrEmpty(res_androidPad_url))
                    {
                        return res_androidPad_url;
                    }
                    return res_android_url;
                }
            }
        }

        //大科学课程列表
        public static void GetBigScienceDatas(string packageID, Action<HttpWrapper.HttpMsg> callback, Action<string> errorCallback)
        {
            // Each read request from here down to GetSpecialGift goes through
            // HomeCourseListDataGetMethod, so its result is logged before the callback runs.
            HomeCourseListDataGetMethod(StringConstant.HTTPRequestString.CourseListDataRequestString.GET_scienceList(packageID), callback, errorCallback);
        }
        //大科学课程列表item
        public static void GetBigScienceDetail(string classID, Action<HttpWrapper.HttpMsg> callback, Action<string> errorCallback)
        {
            HomeCourseListDataGetMethod(StringConstant.HTTPRequestString.CourseListDataRequestString.GET_scienceDetail(classID), callback, errorCallback);
        }
        //诗词课课程列表
        public static void GetAncientPoetryCourseDatas(string packageId, Action<HttpWrapper.HttpMsg> callback, Action<string> errorCallback)
        {
            HomeCourseListDataGetMethod(StringConstant.HTTPRequestString.CourseListDataRequestString.GET_courseList(packageId), callback, errorCallback);
        }
        //课程列表item
        public static void GetAncientPoetryDetail(string classID, Action<HttpWrapper.HttpMsg> callback, Action<string> errorCallback)
        {
            HomeCourseListDataGetMethod(StringConstant.HTTPRequestString.CourseListDataRequestString.GET_courseDetail(classID), callback, errorCallback);
        }
        //绘本课程包信息
        public static void GetVideoCourseInfo(string packageId, Action<HttpWrapper.HttpMsg> callback, Action<string> errorCallback)
        {
            HomeCourseListDataGetMethod(StringConstant.HTTPRequestString.CourseListDataRequestString.GET_videoInfo(packageId), callback, errorCallback);
        }
        //绘本课程包二级页面课程列表
        public static void GetVideoCourseListDatas(string packageId, string packageType, int pageIndex, Action<HttpWrapper.HttpMsg> callback, Action<string> errorCallback)
        {
            // The page number is converted to a string for the URL builder; the pages that come
            // back are read by the list classes' _PageIndex, which clamps them to at least 1.
            HomeCourseListDataGetMethod(StringConstant.HTTPRequestString.CourseListDataRequestString.GET_videoList(packageId, packageType, pageIndex.ToString()), callback, errorCallback);
        }
        //临时打补丁，取专题课包信息
        public static void GetSpecialCourseList(string packageId, Action<HttpWrapper.HttpMsg> callback, Action<string> errorCallback)
        {
            HomeCourseListDataGetMethod(StringConstant.HTTPRequestString.CourseListDataRequestString.GET_specialList(packageId), callback, errorCallback);
        }
        //判断临时专题课内否需要请求
        public static void GetSpecialGift(Action<HttpWrapper.HttpMsg> callback, Action<string> errorCallback)
        {
            // Takes no id; the URL comes entirely from StringConstant.
            HomeCourseListDataGetMethod(StringConstant.HTTPRequestString.CourseListDataRequestString.GET_hasSpecialGift(), callback, errorCallback);
        }

        //获取课程资源
        public static void GetCourseModules(string pid,
           Action<HttpWrapper.HttpMsg> callback, Action<string> errorCallback)
        {
            // Calls HttpWrapper directly instead of going through HomeCourseListDataGetMethod, so
            // the result is not logged and the caller's callback is passed straight through.
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(
                StringConstant.HTTPRequestString.CourseModuleRequestString.GET_resource(pid),
                false,
                true,
                callback,
                errorCallback,
                null,
                5,
                null
            );
        }
        //获取下一课
        public static void GetNextCourseData(string pid,
            Action<HttpWrapper.HttpMsg> Callback, Action<string> ErrorCallback)
        {
            // Same direct read call as GetCourseModules, but with a different integer argument to
            // HttpRequestCombineUrl; both callbacks are forwarded unchanged.
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(
               StringConstant.HTTPRequestString.CourseModuleRequestString.GET_nextclass(pid),
               false,
               true,
               Callback,
                ErrorCallback,
                null,
                3,
                null
           );
        }
        //获取课程阶段
        public static void CourseClassHow(string cid, string pid,
           Action<HttpWrapper.HttpMsg> callback, Action<string> errorcallback)
        {
            // Both ids go to the URL builder, cid first and then pid.
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(
                 StringConstant.HTTPRequestString.CourseModuleRequestString.GET_classshow(cid, pid),
                 false,
                 true,
                 callback,
                 errorcallback,
                 null,
                 3,
                 null
             );
        }
        //课程开始
        public static void CourseStart(string cid, string pid, Action<HttpWrapper.HttpMsg> callback, Action<string> errorcallback)
        {
            // The account is read from the LoginUserManager singleton when this is called, not
            // passed in, so the form always names the user logged in at that moment.
            Dictionary<string, string> postcontent = new Dictionary<string, string>();
            postcontent.Add("uid", Singleton<LoginUserManager>.getSingleton().GetUserAccount());
            postcontent.Add("cid", cid);
            postcontent.Add("pid", pid);

            // Posts the form with true as the first flag and the dictionary as content, where the
            // read methods above pass false and null.
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(
                 StringConstant.HTTPRequestString.CourseObservePostString.POST_start,
                 true,
                 true,
                 callback,
                 errorcallback,
                 postcontent,
                 0,
                 null
             );
        }
        //课程结束
        public static void CourseFinished(string cid, Action<HttpWrapper.HttpMsg> callback, Action<string> errorcallback)
        {
            // Sends only the user and cid, with no pid, unlike CourseStart.
            Dictionary<string, string> postcontent = new Dictionary<string, string>();
            postcontent.Add("uid", Singleton<LoginUserManager>.getSingleton().GetUserAccount());
            postcontent.Add("cid", cid);

            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(
                 StringConstant.HTTPRequestString.CourseObservePostString.POST_finish,
                 true,
                 true,
                 callback,
                 errorcallback,
                 postcontent,
                 0,
                 null
             );
        }

        //课程发送
        public static void CourseRecordPost(string cid, string pid, int type, int step)
        {
            // Sends and forgets: both callbacks are null, so the caller learns nothing of success
            // or failure.
            Dictionary<string, string> postcontnent = new Dictionary<string, string>();
            postcontnent.Add("uid", Singleton<LoginUserManager>.getSingleton().GetUserAccount());
            postcontnent.Add("cid", cid);
            postcontnent.Add("pid", pid);
            postcontnent.Add("type", type.ToString());
            postcontnent.Add("step", step.ToString());
            // Logs the step being reported, so stage reports can be followed in the log even
            // though no response is handled.
            Tool.LogHelper.Log("____CourseRecordPoststep:" + step);
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(
                StringConstant.HTTPRequestString.CourseObservePostString.POST_process,
                true,
                true,
                null,
                null,
                postcontnent,
                3,
                null
            );
        }
        //视频交互发送
        public static void MonitorVideoInteract(string cid, string pid, int step, string name, string select, int result)
        {
            // ToString is called on every string argument, so a null cid, pid, name or select
            // throws before any request is made.
            Dictionary<string, string> postcontnent = new Dictionary<string, string>();
            postcontnent.Add("uid", Singleton<LoginUserManager>.getSingleton().GetUserAccount());
            postcontnent.Add("cid", cid.ToString());
            postcontnent.Add("pid", pid.ToString());
            postcontnent.Add("step", step.ToString());
            postcontnent.Add("name", name.ToString());
            postcontnent.Add("select", select.ToString());
            postcontnent.Add("result", result.ToString());
            // Like the other reports below, it passes null callbacks and does not wait for or
            // check the response.
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(
                StringConstant.HTTPRequestString.CourseObservePostString.POST_videoInteract,
                true,
                true,
                null,
                null,
                postcontnent,
                3,
                null
            );
        }
        //实验交互发送
        public static void MonitorLabInteract(string cid, string pid, int step, int result)
        {
            // Posts only the step and result, with no name or select, unlike the video report.
            Dictionary<string, string> postcontnent = new Dictionary<string, string>();
            postcontnent.Add("uid", Singleton<LoginUserManager>.getSingleton().GetUserAccount());
            postcontnent.Add("cid", cid.ToString());
            postcontnent.Add("pid", pid.ToString());
            postcontnent.Add("step", step.ToString());
            postcontnent.Add("result", result.ToString());
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(
                StringConstant.HTTPRequestString.CourseObservePostString.POST_labInteract,
                true,
                true,
                null,
                null,
                postcontnent,
                3,
                null
            );
        }
        //配对题交互发送
        public static void MonitorMatchInteract(string cid, string pid, int step, int select, int result, int total, int answerTime, int rank)
        {
            // The C# parameter answerTime is sent under the key "answer_time"; the other keys
            // match their parameter names.
            Dictionary<string, string> postcontnent = new Dictionary<string, string>();
            postcontnent.Add("uid", Singleton<LoginUserManager>.getSingleton().GetUserAccount());
            postcontnent.Add("cid", cid.ToString());
            postcontnent.Add("pid", pid.ToString());
            postcontnent.Add("step", step.ToString());
            postcontnent.Add("select", select.ToString());
            postcontnent.Add("result", result.ToString());
            postcontnent.Add("total", total.ToString());
            postcontnent.Add("answer_time", answerTime.ToString());
            postcontnent.Add("rank", rank.ToString());
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(
                StringConstant.HTTPRequestString.CourseObservePostString.POST_matchInteract,
                true,
                true,
                null,
                null,
                postcontnent,
                3,
                null
            );
        }
        //AB测试埋点
        public static void ABProcess(int cid, int pid, int type, int timing)
        {
            // The ids are ints here, unlike the string ids of the other reports; each is turned to
            // text with ToString.
            Dictionary<string, string> postcontnent = new Dictionary<string, string>();
            postcontnent.Add("uid", Singleton<LoginUserManager>.getSingleton().GetUserAccount());
            postcontnent.Add("cid", cid.ToString());
            postcontnent.Add("pid", pid.ToString());
            postcontnent.Add("type", type.ToString());
            postcontnent.Add("timing", timing.ToString());
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(
                StringConstant.HTTPRequestString.CourseObservePostString.POST_abProcess,
                true,
                true,
                null,
                null,
                postcontnent,
                3,
                null
            );
        }

        //绘本播放行为
        public static void VideoProcess(string videoId, string packageId, string type)
        {
            // videoId and packageId go into the form as given, while type.ToString() throws if
            // type is null.
            Dictionary<string, string> postcontnent = new Dictionary<string, string>();
            postcontnent.Add("uid", Singleton<LoginUserManager>.getSingleton().GetUserAccount());
            postcontnent.Add("videoId", videoId);
            postcontnent.Add("packageId", packageId);
            postcontnent.Add("type", type.ToString());
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(
                StringConstant.HTTPRequestString.CourseObservePostString.POST_videoProcess,
                true,
                true,
                null,
                null,
                postcontnent,
                3,
                null
            );
        }
        //绘本投屏行为
        public static void ProjectionProcess(string videoId, string packageId)
        {
            // Posts only the user, the video and the package, through the same send-and-forget
            // path as VideoProcess.
            Dictionary<string, string> postcontnent = new Dictionary<string, string>();
            postcontnent.Add("uid", Singleton<LoginUserManager>.getSingleton().GetUserAccount());
            postcontnent.Add("videoId", videoId);
            postcontnent.Add("packageId", packageId);
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(
                StringConstant.HTTPRequestString.CourseObservePostString.POST_videoScreen,
                true,
                true,
                null,
                null,
                postcontnent,
                3,
                null
            );
        }

        /// <summary>
        /// Shared path for the simple read requests: it wraps the caller's callback so the response
        /// is logged first, then passes the error callback through unchanged.
        /// </summary>
        private static void HomeCourseListDataGetMethod(string suburl, Action<HttpWrapper.HttpMsg> callback, Action<string> errorCallback)
        {
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(
                suburl,
                false,
                true,
                (HttpWrapper.HttpMsg msg) =>
                {
                    // Logs the result as JSON before forwarding; the null-conditional call means a
                    // null callback is allowed and simply skipped.
                    Tool.LogHelper.Log(msg.result.ToJson());
                    callback?.Invoke(msg);
                },
                errorCallback,
                null,
                1,
                null
                );
        }
        /// <summary>
        /// Takes no parameters; the URL is a fixed StringConstant value.
        /// </summary>
        public static void GetHomeBosterBanner(Action<HttpWrapper.HttpMsg> callback, Action<string> errorCallback)
        {
            HomeCourseListDataGetMethod(StringConstant.HTTPRequestString.HomepageRequestString.GET_homeBosterBanner, callback, errorCallback);
        }
        /// <summary>
        /// The type argument comes last, after the callbacks, unlike most methods here; it only
        /// selects the URL built for the recommendation request.
        /// </summary>
        public static void GetHomeRecommend(Action<HttpWrapper.HttpMsg> callback, Action<string> errorCallback, string type)
        {
            HomeCourseListDataGetMethod(StringConstant.HTTPRequestString.HomepageRequestString.GET_homeRecommend(type), callback, errorCallback);
        }
        public static void GetMyCoursePackageDatas(Action<HttpWrapper.HttpMsg> callback, Action<string> errorCallback)
        {
            // Calls HttpWrapper directly with a wrapper that only forwards the message, with no
            // logging, so a null callback is again skipped.
            Singleton<HttpWrapper>.getSingleton().HttpRequestCombineUrl(
                StringConstant.HTTPRequestString.CourseListDataRequestString.GET_myCourses(),
                false,
                true,
                (HttpWrapper.HttpMsg msg) =>
                {
                    callback?.Invoke(msg);
                },
                errorCallback,
                null,
                3,
                null
                );
        }
    }
}
