using ApplicationManager;
using ApplicationManager.HttpWrapper;
using Common.Data;
using Custom.Tools;
using System.Collections.Generic;
using Common.Utils;
using Common.Jsons;
using UnityEngine;

namespace ApplicationManager
{
    public class CourseDataManager
    {
        #region http_method

        //获取首页轮播幻灯片及宣传封面
        public static void GetHomeBosterBanner(System.Action<HttpMsg> success, System.Action<string> faile)
        {
            Debug.Log("进入宣传图");
            if (HttpRequestClientCommon.Instance == null)
            {
                return;
            }
            string url = "/web/v1.0/home/banner";
            HttpRequestClientCommon.Instance.RequestRequest(url, (msg) =>
            {
                success(msg);
            }, (error) =>
            {
                faile(error);
            });
        }

        //获取首页推荐类型（VIP专享/本周热门/专辑分类）
        public static void GetHomeRecommend(System.Action<HttpMsg> success, System.Action<string> faile, string type)
        {
            if (HttpRequestClientCommon.Instance == null)
            {
                return;
            }
            string url = "/web/v1.0/home/index/{type}";
            url = url.Replace("{type}", type);
            HttpRequestClientCommon.Instance.RequestRequest(url, (msg) =>
            {
                success(msg);
            }, (error) =>
            {
                faile(error);
            });
        }

        //获取我的课程包
        public static void GetMyCoursePackageDatas(System.Action<HttpMsg> success, System.Action<string> faile)
        {
            if (HttpRequestClientCommon.Instance == null)
            {
                return;
            }
            string url = "/web/v1.0/mycourse";
            HttpRequestClientCommon.Instance.RequestRequest(url, (msg) =>
            {
                success(msg);
            }, (error) =>
            {
                faile(error);
            });
        }

        //获取原味科学
        public static void GetBigScienceDatas(string type, System.Action<HttpMsg> success, System.Action<string> faile)
        {
            if (HttpRequestClientCommon.Instance == null)
            {
                return;
            }
            string url = "/web/v1.0/commentedcourse/{type}";
            url = url.Replace("{type}", type);
            string c = "origine";
            c = url.Replace("{}", c);
            HttpRequestClientCommon.Instance.RequestRequest(c, (msg) =>
            {
                success(msg);
            }, (error) =>
            {
                faile(error);
            });
        }

        //获取原味科学详情
        public static void GetBigScienceDetail(string courseID, System.Action<HttpMsg> success, System.Action<string> faile)
        {
            if (HttpRequestClientCommon.Instance == null)
            {
                return;
            }
            string url = "/web/v1.0/commentedcourse/origine/";
            url = url + courseID + "/detail";
            Debug.Log("Origine新网接口 " + url);
            HttpRequestClientCommon.Instance.RequestRequest(url, (msg) =>
            {
                success(msg);
            }, (error) =>
            {
                faile(error);
            });
        }

        //获取国学经典
        public static void GetAncientPoetryCourseDatas(string type, System.Action<HttpMsg> success, System.Action<string> faile)
        {
            if (HttpRequestClientCommon.Instance == null)
            {
                return;
            }
            string url = "/web/v1.0/chinesecourse/{type}";
            url = url.Replace("{type}", type);
            HttpRequestClientCommon.Instance.RequestRequest(url, (msg) =>
            {
                success(msg);
            }, (error) =>
            {
                faile(error);
            });
        }

        //获取诗词课程列表
        public static void GetAncientPoetryDetail(string courseID, System.Action<HttpMsg> success, System.Action<string> faile)
        {
            if (HttpRequestClientCommon.Instance == null)
            {
                return;
            }
            string url = "/web/v1.0/chinesecourse/chinese_shici";
            url = url + "/" + courseID;
            HttpRequestClientCommon.Instance.RequestRequest(url, (msg) =>
            {
                success(msg);
            }, (error) =>
            {
                faile(error);
            });
        }

        //获取视频课程
        public static void GetVideoCourseInfo(string type, System.Action<HttpMsg> success, System.Action<string> faile)
        {
            if (HttpRequestClientCommon.Instance == null)
            {
                return;
            }
            string url = "/web/v1.0/freecourse/{type}";
            url = url.Replace("{type}", type);
            HttpRequestClientCommon.Instance.RequestRequest(url, (msg) =>
            {
                success(msg);
            }, (error) =>
            {
                faile(error);
            });
        }

        //获取视频课程列表数据
        public static void GetVideoCourseListDatas(string type, string scope, int coursid, System.Action<HttpMsg> success, System.Action<string> faile)
        {
            if (HttpRequestClientCommon.Instance == null)
            {
                return;
            }
            string url = "/web/v1.0/freecourse/{type}/{scope}?course_id={courseid}";
            url = url.Replace("{type}", type);
            url = url.Replace("{scope}", scope);
            url = url.Replace("{courseid}", coursid.ToString());
            HttpRequestClientCommon.Instance.RequestRequest(url, (msg) =>
            {
                success(msg);
            }, (error) =>
            {
                faile(error);
            });
        }

        //获取特色课程目录
        public static void GetSpecialCourseList(string type, System.Action<HttpMsg> success, System.Action<string> faile)
        {
            if (HttpRequestClientCommon.Instance == null)
            {
                return;
            }
            string url = "/web/v1.0/visitorcourse?type={scope}";
            url = url.Replace("{scope}", type);
            HttpRequestClientCommon.Instance.RequestRequest(url, (msg) =>
            {
                success(msg);
            }, (error) =>
            {
                faile(error);
            });
        }

        //获取体验课
        public static void GetSpecialGift(System.Action<HttpMsg> success, System.Action<string> faile)
        {
            if (HttpRequestClientCommon.Instance == null)
            {
                return;
            }
            string url = "/web/v1.0/tyk";
            HttpRequestClientCommon.Instance.RequestRequest(url, (msg) =>
            {
                success(msg);
            }, (error) =>
            {
                faile(error);
            });
        }

        //获取课程模块
        public static void GetCourseModules(string courseID, System.Action<HttpMsg> success, System.Action<string> faile)
        {
            if (HttpRequestClientCommon.Instance == null)
            {
                return;
            }
            string url = "/web/v1.0/courses/{}/modules";
            url = url.Replace("{}", courseID);
            HttpRequestClientCommon.Instance.RequestRequest(url, (msg) =>
            {
                success(msg);
            }, (error) =>
            {
                faile(error);
            });
        }

        //所有门类获取正在上课​的老师​ 和 上完课程​后，获取同门类下课程列表
        public static void GetNextCourseData(string type, System.Action<HttpMsg> success, System.Action<string> faile)
        {
            if (HttpRequestClientCommon.Instance == null)
            {
                return;
            }
            string url = "/web/v1.0/nextcourse/{type}";
            url = url.Replace("{type}", type);
            HttpRequestClientCommon.Instance.RequestRequest(url, (msg) =>
            {
                success(msg);
            }, (error) =>
            {
                faile(error);
            });
        }

        //初始化，获取课程数据（确认上课）
        public static void CourseClassHow(string info, string type, System.Action<HttpMsg> success, System.Action<string> faile)
        {
            if (HttpRequestClientCommon.Instance == null)
            {
                return;
            }
            string url = "/web/v1.0/start/{info}/{type}";
            url = url.Replace("{info}", info);
            url = url.Replace("{type}", type.ToLower());

            HttpRequestClientCommon.Instance.RequestRequest(url, (msg) =>
            {
                success(msg);
            }, (error) =>
            {
                faile(error);
            });
        }

        //上课请求
        public static void CourseStart(string moduleID, string lessonLoc, System.Action<HttpMsg> success, System.Action<string> faile)
        {
            if (HttpRequestClientCommon.Instance == null)
            {
                return;
            }
            string url = "/web/v1.0/course/start";
            RequestClass q = new RequestClass()
            {
                module_id = moduleID,
                lesson_location = lessonLoc
            };
            HttpRequestClientCommon.Instance.RequestPost(url, CCJson.JsonMapper.ToJson(q), (msg) =>
            {
                success(msg);
            }, (error) =>
            {
                faile(error);
            });
        }

        //下课请求
        public static void CourseFinished(string record_id, System.Action<HttpMsg> success, System.Action<string> faile)
        {
            if (HttpRequestClientCommon.Instance == null)
            {
                return;
            }
            string url = "/web/v1.0/course/quit";

            FinishedRequestClass q = new FinishedRequestClass()
            {
                record_id = record_id
            };

            HttpRequestClientCommon.Instance.RequestPost(url, CCJson.JsonMapper.ToJson(q), (msg) =>
            {
                success(msg);
            }, (error) =>
            {
                faile(error);
            });
        }

        //一键下课,获取最终的课程和membership数据
        public static void CourseRecordPost(string course_Record, string module_Record, int lockStar, int moduleStar)
        {
            if (HttpRequestClientCommon.Instance == null)
            {
                return;
            }
            string url = "/web/v1.0/course/record";
            RecordRequestClass q = new RecordRequestClass()
            {
                courserecord_id = course_Record,
                moduleRecord_id = module_Record,
                courseRank = lockStar,
                starNum = moduleStar
            };
            if (NetworkManager.Instance.IsDebug)
            {
                Debug.Log("CourseRecordPost request :" + course_Record + " " + module_Record
                    + " " + lockStar + " " + moduleStar);
            }
            HttpRequestClientCommon.Instance.RequestPost(url, CCJson.JsonMapper.ToJson(q), (msg) => { }, (error) => { });
        }

        //交互打点 --- 视频
        public static void MonitorVideoInteract(string lab, string sublab, int labtime, string video, string videoId, int resourceId)
        {
            if (HttpRequestClientCommon.Instance == null)
            {
                return;
            }
            string url = "/web/v1.0/live/user/action";
            MonitorDataRequestClass q = new MonitorDataRequestClass()
            {
                type = "video",
                data = new DataRequestClass()
                {
                    cur_lab = lab,
                    cur_sublab = sublab,
                    cur_labtime = labtime,
                    video = video,
                    video_uid = videoId,
                    resource_id = resourceId
                }
            };
            HttpRequestClientCommon.Instance.RequestPost(url, CCJson.JsonMapper.ToJson(q), (msg) => { }, (error) => { });
        }
        //交互打点 --- 实验
        public static void MonitorLabInteract(string lab, string sublab, int labtime, int rocketprogress)
        {
            if (HttpRequestClientCommon.Instance == null)
            {
                return;
            }
            string url = "/web/v1.0/live/user/action";
            MonitorDataRequestClass q = new MonitorDataRequestClass()
            {
                type = "lab",
                data = new DataRequestClass()
                {
                    cur_lab = lab,
                    cur_sublab = sublab,
                    cur_labtime = labtime,
                    lab_progress = rocketprogress
                }
            };
            HttpRequestClientCommon.Instance.RequestPost(url, CCJson.JsonMapper.ToJson(q), (msg) => { }, (error) => { });
        }
        //交互打点 --- 连线
        public static void MonitorMatchInteract(string lab, string sublab, int labtime, int matchnum, int tmatchnum, int currstart, int totalstart, int maxstart)
        {
            if (HttpRequestClientCommon.Instance == null)
            {
                return;
            }
            string url = "/web/v1.0/live/user/action";
            MonitorDataRequestClass q = new MonitorDataRequestClass()
            {
                type = "match",
                data = new DataRequestClass()
                {
                    cur_lab = lab,
                    cur_sublab = sublab,
                    cur_labtime = labtime,
                    match_num = matchnum,
                    match_count = tmatchnum,
                    curr_star = currstart,
                    total_star = totalstart,
                    max_star = maxstart
                }
            };
            HttpRequestClientCommon.Instance.RequestPost(url, CCJson.JsonMapper.ToJson(q), (msg) => { }, (error) => { });
        }

        static public void ABProcess(int a, int b, int pp, int offset)
        {
            if (HttpRequestClientCommon.Instance == null)
            {
                Debug.LogError("A/B 检测接口出错");
                return;
            }
            string url = "/web/v1.0/user/parent/{a}/{b}/{less}?offset={off}";
            url = url.Replace("{a}", a.ToString());
            url = url.Replace("{b}", b.ToString());
            url = url.Replace("{less}", pp.ToString());
            url = url.Replace("{off}", offset.ToString());

            HttpRequestClientCommon.Instance.RequestRequest(url, (msg) =>
            {

            }, (error) =>
            {

            });
        }

        //客户端向服务器端上报视频当前行为，判断学生的行为触发了老师的哪些限制。
        static public void VideoProcess(string user_id, string user_type, string Restrict_State)
        {
            string url = "/web/v1.0/user/parent/video/status?user_id={user_id}&user_type={user_type}&Restrict_State={Restrict_State}";
            int length = System.Enum.GetValues(typeof(PARENTCONTROL)).Length;

            List<string> states = new List<string>();
            for (int ii = 0; ii < length - 2; ii++)
            {
                if ((ii + 1 & (int)Restrict_State[0]) > 0)
                {
                    states.Add(System.Enum.Parse(typeof(PARENTCONTROL), (ii + 1).ToString()).ToString());
                }
            }
            url = url.Replace("{user_id}", user_id);
            url = url.Replace("{user_type}", user_type);
            url = url.Replace("{Restrict_State}", string.Join(",", states.ToArray()));

            if (NetworkManager.Instance.IsDebug)
            {
                Debug.Log("VideoProcess request :" + url);
            }

            HttpRequestClientCommon.Instance.RequestRequest(url, (msg) =>
            {
                if (NetworkManager.Instance.IsDebug)
                {
                    Debug.Log("VideoProcess: " + msg.text);
                }
            }, (error) =>
            {
                Debug.Log("VideoProcess: " + error);
            });
        }

        //客户端向服务器端上报沉浸式冲击波当前行为，判断学生的行为触发了老师的哪些限制
        static public void ProjectionProcess(string user_id, string user_type)
        {

            string url = "/web/v1.0/user/parent/projection?user_id={user_id}&user_type={user_type}";
            url = url.Replace("{user_id}", user_id);
            url = url.Replace("{user_type}", user_type);

            if (NetworkManager.Instance.IsDebug)
            {
                Debug.Log("ProjectionProcess request :" + url);
            }

            HttpRequestClientCommon.Instance.RequestRequest(url, (msg) =>
            {
                if (NetworkManager.Instance.IsDebug)
                {
                    Debug.Log( "ProjectionProcess: " + msg.text);
                }
            }, (error) =>
            {
                Debug.Log( "ProjectionProcess: " + error);
            });
        }


        #endregion
    }
}
