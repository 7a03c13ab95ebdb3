/*
 * Makes a set of game, tool and LitJson types reachable from Lua scripts run through xLua. A
 * static constructor passes Init to LuaEnv.AddIniter. When Init is called with an environment's
 * ObjectTranslator, it runs wrapInit0 through wrapInit5 in sequence. Each of those pairs a type
 * with the __Register method of its generated wrapper class by calling DelayWrapLoader. No state
 * is kept here; the translator holds the pairs it is given.
 */
using System;
using System.Collections.Generic;
using XLua;

namespace XLua.CSObjectWrap
{
    public class XLua_Gen_Initer_Register__
    {
        /// <summary>
        /// The runtime runs this once per application domain, on first instance creation or static
        /// member access, so Init is passed to AddIniter exactly once however often the class is
        /// touched.
        /// </summary>
        static XLua_Gen_Initer_Register__()
        {
            XLua.LuaEnv.AddIniter(Init);
        }
        /// <summary>
        /// Creating an instance is enough to trigger the static constructor above; this constructor
        /// itself does nothing.
        /// </summary>
        public XLua_Gen_Initer_Register__()
        {
        }
        static void wrapInit0(LuaEnv luaenv, ObjectTranslator translator)
        {
        }
        static void wrapInit1(LuaEnv luaenv, ObjectTranslator translator)
        {
                    // The register method is passed as a delegate rather than called, so
                    // __Register does not run at this point.
                    translator.DelayWrapLoader(typeof(ApplicationManager.MainPagesHotfixManager), ApplicationManagerMainPagesHotfixManagerWrap.__Register);
        }
        static void wrapInit2(LuaEnv luaenv, ObjectTranslator translator)
        {
                    // Nested types such as CourseData get their own entry and wrapper, keyed by
                    // the nested type itself.
                    translator.DelayWrapLoader(typeof(ApplicationManager.CourseDataManager), ApplicationManagerCourseDataManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData), ApplicationManagerCourseDataManagerVideoCourseDatasCourseDataWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.CourseManager), LogicCourseManagerWrap.__Register);
                    translator.DelayWrapLoader(typeof(Core.AssetState), CoreAssetStateWrap.__Register);
                    translator.DelayWrapLoader(typeof(Core.AssetLoadType), CoreAssetLoadTypeWrap.__Register);
        }
        static void wrapInit3(LuaEnv luaenv, ObjectTranslator translator)
        {
                    translator.DelayWrapLoader(typeof(Core.AVProMediaPlayerBase.PlayerErrorCode), CoreAVProMediaPlayerBasePlayerErrorCodeWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.WebViewState), LogicWebViewStateWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.WebViewPage), LogicWebViewPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.SMSNumberPage), LogicSMSNumberPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.CourseVideoPage), LogicCourseVideoPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.CourseRankingPage), LogicCourseRankingPageWrap.__Register);
                    translator.DelayWrapLoader(typeof(Logic.EditSexPanel), LogicEditSexPanelWrap.__Register);
        }
        static void wrapInit4(LuaEnv luaenv, ObjectTranslator translator)
        {
                    translator.DelayWrapLoader(typeof(Logic.EditUserIconPanel), LogicEditUserIconPanelWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.DeviceHelper.ADDRESSFAM), ToolDeviceHelperADDRESSFAMWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.Loggers.TARGET_BUILD), ToolLoggersTARGET_BUILDWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.Loggers.LOG_LEVEL), ToolLoggersLOG_LEVELWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.Loggers.TIME_TYPE), ToolLoggersTIME_TYPEWrap.__Register);
                    translator.DelayWrapLoader(typeof(Tool.QiniuWrapper.Bucket), ToolQiniuWrapperBucketWrap.__Register);
                    translator.DelayWrapLoader(typeof(LitJson.JsonType), LitJsonJsonTypeWrap.__Register);
        }
        static void wrapInit5(LuaEnv luaenv, ObjectTranslator translator)
        {
                    translator.DelayWrapLoader(typeof(LitJson.JsonIgnoreWhen), LitJsonJsonIgnoreWhenWrap.__Register);
                    translator.DelayWrapLoader(typeof(LitJson.JsonToken), LitJsonJsonTokenWrap.__Register);
        }
        /// <summary>
        /// The signature matches what AddIniter accepts. No type appears twice, so the order of the
        /// wrapInit calls only sets the order in which entries reach the translator.
        /// </summary>
        static void Init(XLua.LuaEnv luaenv, ObjectTranslator translator)
        {
            wrapInit0(luaenv, translator);
            wrapInit1(luaenv, translator);
            wrapInit2(luaenv, translator);
            wrapInit3(luaenv, translator);
            wrapInit4(luaenv, translator);
            wrapInit5(luaenv, translator);
        }
    }
}
