/*
 * Exposes the static methods of CourseDataManager to Lua through xLua. __Register must run against
 * a Lua state before scripts can call anything. It binds each Lua name to an entry point. Each
 * entry point reads its arguments by stack position, converts them to C# strings, ints or
 * delegates, calls the matching static method and returns no Lua values. Any C# exception is
 * turned into a Lua error, so failures surface in the calling script.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;
using HttpMsg = ApplicationManager.HttpWrapper.HttpMsg;
using CourseData = ApplicationManager.CourseDataManager;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// The binding has only static members, so Lua callers use the class table and never an
    /// instance method.
    /// </summary>
    public class ApplicationManagerCourseDataManagerWrap
    {
        public static void __Register(IntPtr L)
        {
            // The translator belongs to this Lua state and is needed to push objects and to turn
            // Lua functions into C# delegates.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(CourseData);
            // The zero counts and null handlers register no instance methods, fields or
            // metamethods for CourseData objects.
            Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // The 24 sizes the class table for the static entries registered below; keep it in
            // step when functions are added or removed. __CreateInstance becomes the constructor
            // that Lua reaches by calling the class table.
            Utils.BeginClassRegister(type, L, __CreateInstance, 24, 0, 0);
            // -4 is the stack slot where BeginClassRegister left the class table, so each
            // RegisterFunc call places a function on that table under the given Lua name.
            Utils.RegisterFunc(L, -4, "GetHomeBosterBanner", _m_GetHomeBosterBanner_xlua_st_);
            Utils.RegisterFunc(L, -4, "GetHomeRecommend", _m_GetHomeRecommend_xlua_st_);
            Utils.RegisterFunc(L, -4, "GetMyCoursePackageDatas", _m_GetMyCoursePackageDatas_xlua_st_);
            Utils.RegisterFunc(L, -4, "GetBigScienceDatas", _m_GetBigScienceDatas_xlua_st_);
            Utils.RegisterFunc(L, -4, "GetBigScienceDetail", _m_GetBigScienceDetail_xlua_st_);
            Utils.RegisterFunc(L, -4, "GetAncientPoetryCourseDatas", _m_GetAncientPoetryCourseDatas_xlua_st_);
            Utils.RegisterFunc(L, -4, "GetAncientPoetryDetail", _m_GetAncientPoetryDetail_xlua_st_);
            Utils.RegisterFunc(L, -4, "GetVideoCourseInfo", _m_GetVideoCourseInfo_xlua_st_);
            Utils.RegisterFunc(L, -4, "GetVideoCourseListDatas", _m_GetVideoCourseListDatas_xlua_st_);
            Utils.RegisterFunc(L, -4, "GetSpecialCourseList", _m_GetSpecialCourseList_xlua_st_);
            Utils.RegisterFunc(L, -4, "GetSpecialGift", _m_GetSpecialGift_xlua_st_);
            Utils.RegisterFunc(L, -4, "GetCourseModules", _m_GetCourseModules_xlua_st_);
            Utils.RegisterFunc(L, -4, "GetNextCourseData", _m_GetNextCourseData_xlua_st_);
            Utils.RegisterFunc(L, -4, "CourseClassHow", _m_CourseClassHow_xlua_st_);
            Utils.RegisterFunc(L, -4, "CourseStart", _m_CourseStart_xlua_st_);
            Utils.RegisterFunc(L, -4, "CourseFinished", _m_CourseFinished_xlua_st_);
            Utils.RegisterFunc(L, -4, "CourseRecordPost", _m_CourseRecordPost_xlua_st_);
            Utils.RegisterFunc(L, -4, "MonitorVideoInteract", _m_MonitorVideoInteract_xlua_st_);
            Utils.RegisterFunc(L, -4, "MonitorLabInteract", _m_MonitorLabInteract_xlua_st_);
            Utils.RegisterFunc(L, -4, "MonitorMatchInteract", _m_MonitorMatchInteract_xlua_st_);
            Utils.RegisterFunc(L, -4, "ABProcess", _m_ABProcess_xlua_st_);
            Utils.RegisterFunc(L, -4, "VideoProcess", _m_VideoProcess_xlua_st_);
            Utils.RegisterFunc(L, -4, "ProjectionProcess", _m_ProjectionProcess_xlua_st_);
            // This pops the tables pushed by the Begin calls; registering after this point would
            // address the wrong stack slots.
            Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// MonoPInvokeCallback lets native Lua code call this static method on AOT platforms; every
        /// entry point below carries it for the same reason.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Calling the class table passes the table itself as the only argument, so one
                // stack slot means no constructor arguments were given. Any other count falls
                // through to the error below.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    CourseData instance = new CourseData();
                    translator.Push(L, instance);
                    return 1;
                }
            }
            catch (Exception ex)
            {
                // luaL_error raises a Lua error with the exception text, so the C# exception does
                // not cross into the native Lua code.
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
            // This is reached when the argument count is wrong, for example a call such as
            // CourseData(1).
            return LuaAPI.luaL_error(L, "invalid arguments to ApplicationManager.CourseDataManager constructor!");
        }

        /// <summary>
        /// The Lua call shape is GetHomeBosterBanner(success, failure). The callbacks come first,
        /// unlike most entries below, which take a string first.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_GetHomeBosterBanner_xlua_st_(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Action<HttpMsg> success = translator.GetDelegate<Action<HttpMsg>>(L, 1);
                Action<string> faile = translator.GetDelegate<Action<string>>(L, 2);
                // Nothing is returned to Lua directly; results can only reach the script through
                // the delegates passed in.
                CourseData.GetHomeBosterBanner(success, faile);
                return 0;
            }
            catch (Exception ex)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }

        /// <summary>
        /// Here the callbacks sit at positions 1 and 2 and the type string at 3, so a Lua caller
        /// writes GetHomeRecommend(success, failure, type).
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_GetHomeRecommend_xlua_st_(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Action<HttpMsg> success = translator.GetDelegate<Action<HttpMsg>>(L, 1);
                Action<string> faile = translator.GetDelegate<Action<string>>(L, 2);
                string type = LuaAPI.lua_tostring(L, 3);
                CourseData.GetHomeRecommend(success, faile, type);
                return 0;
            }
            catch (Exception ex)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }

        /// <summary>
        /// The Lua call shape is GetMyCoursePackageDatas(success, failure). It has no other
        /// arguments.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_GetMyCoursePackageDatas_xlua_st_(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Action<HttpMsg> success = translator.GetDelegate<Action<HttpMsg>>(L, 1);
                Action<string> faile = translator.GetDelegate<Action<string>>(L, 2);
                CourseData.GetMyCoursePackageDatas(success, faile);
                return 0;
            }
            catch (Exception ex)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }

        /// <summary>
        /// The Lua call shape is GetBigScienceDatas(type, success, failure). The string comes first
        /// and the callbacks are at positions 2 and 3.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_GetBigScienceDatas_xlua_st_(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                string type = LuaAPI.lua_tostring(L, 1);
                Action<HttpMsg> success = translator.GetDelegate<Action<HttpMsg>>(L, 2);
                Action<string> faile = translator.GetDelegate<Action<string>>(L, 3);
                CourseData.GetBigScienceDatas(type, success, faile);
                return 0;
            }
            catch (Exception ex)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }

        /// <summary>
        /// The Lua call shape is GetBigScienceDetail(courseID, success, failure). The ID is read as
        /// a string, so a Lua number is passed on in string form.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_GetBigScienceDetail_xlua_st_(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                string courseID = LuaAPI.lua_tostring(L, 1);
                Action<HttpMsg> success = translator.GetDelegate<Action<HttpMsg>>(L, 2);
                Action<string> faile = translator.GetDelegate<Action<string>>(L, 3);
                CourseData.GetBigScienceDetail(courseID, success, faile);
                return 0;
            }
            catch (Exception ex)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }

        /// <summary>
        /// The Lua call shape is GetAncientPoetryCourseDatas(type, success, failure). It has the
        /// same stack layout as GetBigScienceDatas.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_GetAncientPoetryCourseDatas_xlua_st_(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                string type = LuaAPI.lua_tostring(L, 1);
                Action<HttpMsg> success = translator.GetDelegate<Action<HttpMsg>>(L, 2);
                Action<string> faile = translator.GetDelegate<Action<string>>(L, 3);
                CourseData.GetAncientPoetryCourseDatas(type, success, faile);
                return 0;
            }
            catch (Exception ex)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }

        /// <summary>
        /// The Lua call shape is GetAncientPoetryDetail(courseID, success, failure). The course ID
        /// is read as a string.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_GetAncientPoetryDetail_xlua_st_(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                string courseID = LuaAPI.lua_tostring(L, 1);
                Action<HttpMsg> success = translator.GetDelegate<Action<HttpMsg>>(L, 2);
                Action<string> faile = translator.GetDelegate<Action<string>>(L, 3);
                CourseData.GetAncientPoetryDetail(courseID, success, faile);
                return 0;
            }
            catch (Exception ex)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }

        /// <summary>
        /// The Lua call shape is GetVideoCourseInfo(type, success, failure).
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_GetVideoCourseInfo_xlua_st_(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                string type = LuaAPI.lua_tostring(L, 1);
                Action<HttpMsg> success = translator.GetDelegate<Action<HttpMsg>>(L, 2);
                Action<string> faile = translator.GetDelegate<Action<string>>(L, 3);
                CourseData.GetVideoCourseInfo(type, success, faile);
                return 0;
            }
            catch (Exception ex)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }

        /// <summary>
        /// This entry takes five arguments: two strings, an integer course ID at position 3, then
        /// the two callbacks at 4 and 5. An example is GetVideoCourseListDatas("t", "s", 12, ok,
        /// fail).
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_GetVideoCourseListDatas_xlua_st_(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                string type = LuaAPI.lua_tostring(L, 1);
                string scope = LuaAPI.lua_tostring(L, 2);
                // The course ID is read as an int, unlike the string course IDs used by the detail
                // entries.
                int courseId = LuaAPI.xlua_tointeger(L, 3);
                Action<HttpMsg> success = translator.GetDelegate<Action<HttpMsg>>(L, 4);
                Action<string> faile = translator.GetDelegate<Action<string>>(L, 5);
                CourseData.GetVideoCourseListDatas(type, scope, courseId, success, faile);
                return 0;
            }
            catch (Exception ex)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }

        /// <summary>
        /// The Lua call shape is GetSpecialCourseList(type, success, failure).
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_GetSpecialCourseList_xlua_st_(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                string type = LuaAPI.lua_tostring(L, 1);
                Action<HttpMsg> success = translator.GetDelegate<Action<HttpMsg>>(L, 2);
                Action<string> faile = translator.GetDelegate<Action<string>>(L, 3);
                CourseData.GetSpecialCourseList(type, success, faile);
                return 0;
            }
            catch (Exception ex)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }

        /// <summary>
        /// The Lua call shape is GetSpecialGift(success, failure). The callbacks come first, as in
        /// GetHomeBosterBanner.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_GetSpecialGift_xlua_st_(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Action<HttpMsg> success = translator.GetDelegate<Action<HttpMsg>>(L, 1);
                Action<string> faile = translator.GetDelegate<Action<string>>(L, 2);
                CourseData.GetSpecialGift(success, faile);
                return 0;
            }
            catch (Exception ex)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }

        /// <summary>
        /// The Lua call shape is GetCourseModules(courseID, success, failure). The course ID is
        /// read as a string.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_GetCourseModules_xlua_st_(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                string courseID = LuaAPI.lua_tostring(L, 1);
                Action<HttpMsg> success = translator.GetDelegate<Action<HttpMsg>>(L, 2);
                Action<string> faile = translator.GetDelegate<Action<string>>(L, 3);
                CourseData.GetCourseModules(courseID, success, faile);
                return 0;
            }
            catch (Exception ex)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }

        /// <summary>
        /// The Lua call shape is GetNextCourseData(type, success, failure).
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_GetNextCourseData_xlua_st_(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                string type = LuaAPI.lua_tostring(L, 1);
                Action<HttpMsg> success = translator.GetDelegate<Action<HttpMsg>>(L, 2);
                Action<string> faile = translator.GetDelegate<Action<string>>(L, 3);
                CourseData.GetNextCourseData(type, success, faile);
                return 0;
            }
            catch (Exception ex)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }

        /// <summary>
        /// This entry takes two strings, info then type, followed by the callbacks at positions 3
        /// and 4.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_CourseClassHow_xlua_st_(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                string info = LuaAPI.lua_tostring(L, 1);
                string type = LuaAPI.lua_tostring(L, 2);
                Action<HttpMsg> success = translator.GetDelegate<Action<HttpMsg>>(L, 3);
                Action<string> faile = translator.GetDelegate<Action<string>>(L, 4);
                CourseData.CourseClassHow(info, type, success, faile);
                return 0;
            }
            catch (Exception ex)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }

        /// <summary>
        /// This entry takes the module ID and the lesson location as strings at positions 1 and 2.
        /// The callbacks are at 3 and 4.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_CourseStart_xlua_st_(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                string moduleID = LuaAPI.lua_tostring(L, 1);
                string lessonLoc = LuaAPI.lua_tostring(L, 2);
                Action<HttpMsg> success = translator.GetDelegate<Action<HttpMsg>>(L, 3);
                Action<string> faile = translator.GetDelegate<Action<string>>(L, 4);
                CourseData.CourseStart(moduleID, lessonLoc, success, faile);
                return 0;
            }
            catch (Exception ex)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }

        /// <summary>
        /// The Lua call shape is CourseFinished(recordId, success, failure). The record ID is read
        /// as a string.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_CourseFinished_xlua_st_(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                string recordId = LuaAPI.lua_tostring(L, 1);
                Action<HttpMsg> success = translator.GetDelegate<Action<HttpMsg>>(L, 2);
                Action<string> faile = translator.GetDelegate<Action<string>>(L, 3);
                CourseData.CourseFinished(recordId, success, faile);
                return 0;
            }
            catch (Exception ex)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }

        /// <summary>
        /// This entry has no callbacks, so no translator lookup is needed. It gives Lua no success
        /// or failure signal beyond a raised error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_CourseRecordPost_xlua_st_(IntPtr L)
        {
            try
            {
                // The expected order is two record strings followed by two integers:
                // CourseRecordPost(courseRecord, moduleRecord, lockStar, moduleStar).
                string courseRecord = LuaAPI.lua_tostring(L, 1);
                string moduleRecord = LuaAPI.lua_tostring(L, 2);
                int lockStar = LuaAPI.xlua_tointeger(L, 3);
                int moduleStar = LuaAPI.xlua_tointeger(L, 4);
                CourseData.CourseRecordPost(courseRecord, moduleRecord, lockStar, moduleStar);
                return 0;
            }
            catch (Exception ex)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }

        /// <summary>
        /// This entry takes six arguments and has no callbacks. Integers are expected at positions
        /// 3 and 6; the other positions are read as strings.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_MonitorVideoInteract_xlua_st_(IntPtr L)
        {
            try
            {
                string lab = LuaAPI.lua_tostring(L, 1);
                string sublab = LuaAPI.lua_tostring(L, 2);
                // labtime is read as an int, so a fractional Lua number is converted by xLua and
                // not passed through as a float.
                int labtime = LuaAPI.xlua_tointeger(L, 3);
                string video = LuaAPI.lua_tostring(L, 4);
                string videoId = LuaAPI.lua_tostring(L, 5);
                int resourceId = LuaAPI.xlua_tointeger(L, 6);
                CourseData.MonitorVideoInteract(lab, sublab, labtime, video, videoId, resourceId);
                return 0;
            }
            catch (Exception ex)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }

        /// <summary>
        /// This entry takes four arguments: lab and sublab as strings, then labtime and progress as
        /// integers. It has no callbacks.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_MonitorLabInteract_xlua_st_(IntPtr L)
        {
            try
            {
                string lab = LuaAPI.lua_tostring(L, 1);
                string sublab = LuaAPI.lua_tostring(L, 2);
                int labtime = LuaAPI.xlua_tointeger(L, 3);
                int progress = LuaAPI.xlua_tointeger(L, 4);
                CourseData.MonitorLabInteract(lab, sublab, labtime, progress);
                return 0;
            }
            catch (Exception ex)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }

        /// <summary>
        /// This entry takes eight arguments: two strings followed by six integers. Positions must
        /// match exactly, because each value is read by index, not by name.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_MonitorMatchInteract_xlua_st_(IntPtr L)
        {
            try
            {
                string lab = LuaAPI.lua_tostring(L, 1);
                string sublab = LuaAPI.lua_tostring(L, 2);
                int labtime = LuaAPI.xlua_tointeger(L, 3);
                int matchNum = LuaAPI.xlua_tointeger(L, 4);
                int matchCount = LuaAPI.xlua_tointeger(L, 5);
                int currStar = LuaAPI.xlua_tointeger(L, 6);
                int totalStar = LuaAPI.xlua_tointeger(L, 7);
                int maxStar = LuaAPI.xlua_tointeger(L, 8);
                // The call has no callbacks and returns nothing, so a Lua caller cannot tell
                // whether the report succeeded unless an error is raised.
                CourseData.MonitorMatchInteract(lab, sublab, labtime, matchNum, matchCount, currStar, totalStar, maxStar);
                return 0;
            }
            catch (Exception ex)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }

        /// <summary>
        /// This entry takes four integers, first, second, lesson and offset, at positions 1 to 4.
        /// It has no callbacks.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_ABProcess_xlua_st_(IntPtr L)
        {
            try
            {
                int first = LuaAPI.xlua_tointeger(L, 1);
                int second = LuaAPI.xlua_tointeger(L, 2);
                int lesson = LuaAPI.xlua_tointeger(L, 3);
                int offset = LuaAPI.xlua_tointeger(L, 4);
                CourseData.ABProcess(first, second, lesson, offset);
                return 0;
            }
            catch (Exception ex)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }

        /// <summary>
        /// This entry takes three strings: userId, userType and restrictState. It has no callbacks.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_VideoProcess_xlua_st_(IntPtr L)
        {
            try
            {
                string userId = LuaAPI.lua_tostring(L, 1);
                string userType = LuaAPI.lua_tostring(L, 2);
                string restrictState = LuaAPI.lua_tostring(L, 3);
                CourseData.VideoProcess(userId, userType, restrictState);
                return 0;
            }
            catch (Exception ex)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }

        /// <summary>
        /// This entry takes two strings, userId and userType. It is the only entry with just two
        /// arguments and no callbacks.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_ProjectionProcess_xlua_st_(IntPtr L)
        {
            try
            {
                string userId = LuaAPI.lua_tostring(L, 1);
                string userType = LuaAPI.lua_tostring(L, 2);
                CourseData.ProjectionProcess(userId, userType);
                return 0;
            }
            catch (Exception ex)
            {
                // As in every entry, a C# exception becomes a Lua error.
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }
    }
}
