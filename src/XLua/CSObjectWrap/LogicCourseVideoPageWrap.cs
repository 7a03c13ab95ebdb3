/*
 * Exposes Logic.CourseVideoPage to Lua through xLua. __Register fills the type's instance tables
 * with method, getter and setter callbacks, and sets __CreateInstance as the class constructor.
 * Every callback follows the same path: find the ObjectTranslator for the Lua state, read the page
 * from stack slot 1, convert any further arguments, call the member or touch the field, push any
 * result, and return how many values were pushed. Exceptions are caught and raised in Lua as
 * errors carrying the exception text. The callbacks are reachable only through the tables
 * __Register fills, so registration must run before Lua uses the type.
 */
namespace XLua.CSObjectWrap
{
    using System;
    using UnityEngine;
    using XLua;
    using LuaAPI = XLua.LuaDLL.Lua;

    /// <summary>
    /// Holds only static callbacks and keeps no state of its own; all per-call data arrives on the
    /// Lua stack passed as L.
    /// </summary>
    public class LogicCourseVideoPageWrap
    {
        /// <summary>
        /// Registers the wrapper so that Lua field lookups on a CourseVideoPage instance reach the
        /// callbacks below. The name strings are the keys Lua code uses, so renaming one here
        /// changes the Lua-visible API even if the C# member keeps its name.
        /// </summary>
        public static void __Register(IntPtr L)
        {
            // The translator is looked up by Lua state, and the callbacks later find it the same
            // way from the L they receive.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type to = typeof(Logic.CourseVideoPage);
            // After the translator come the metamethod count (0), method count (15), getter count
            // (8), setter count (8) and a type id of -1. The three middle counts match the
            // registrations below, 15 methods, 8 getters and 8 setters, so adding or removing a
            // registration should change them too.
            Utils.BeginObjectRegister(to, L, translator, 0, 15, 8, 8, -1);
            // Method entries are called with colon syntax, such as page:StartPlay(), which puts
            // the page in stack slot 1 where every callback reads it.
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Display", m_Display_xlua_st_);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Init", m_Init_xlua_st_);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Redisplay", m_Redisplay_xlua_st_);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Freeze", m_Freeze_xlua_st_);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Hiding", m_Hiding_xlua_st_);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetVideoUrl", m_SetVideoUrl_xlua_st_);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetSpeedControler", m_SetSpeedControler_xlua_st_);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "SetSpeed", m_SetSpeed_xlua_st_);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "StartPlay", m_StartPlay_xlua_st_);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Pause", m_Pause_xlua_st_);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Show", m_Show_xlua_st_);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "JumpModules", m_JumpModules_xlua_st_);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ExitCourse", m_ExitCourse_xlua_st_);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Continue", m_Continue_xlua_st_);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Release", m_Release_xlua_st_);
            // Getter entries make a read such as page.VideoTexture run the matching get_ callback;
            // upSpeed keeps its lowercase name, so Lua must spell it that way.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "VideoTexture", get_VideoTexture_xlua_st_);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "MediaWarnningWindow", get_MediaWarnningWindow_xlua_st_);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "SpeedControler", get_SpeedControler_xlua_st_);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ExitPanel", get_ExitPanel_xlua_st_);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ExitPanelContinueBtn", get_ExitPanelContinueBtn_xlua_st_);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ExitPanelExitBtn", get_ExitPanelExitBtn_xlua_st_);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ExitBtn", get_ExitBtn_xlua_st_);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "upSpeed", get_upSpeed_xlua_st_);
            // Setter entries make an assignment such as page.ExitBtn = b run the matching set_
            // callback with the page in slot 1 and the new value in slot 2.
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "VideoTexture", set_VideoTexture_xlua_st_);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "MediaWarnningWindow", set_MediaWarnningWindow_xlua_st_);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "SpeedControler", set_SpeedControler_xlua_st_);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ExitPanel", set_ExitPanel_xlua_st_);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ExitPanelContinueBtn", set_ExitPanelContinueBtn_xlua_st_);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ExitPanelExitBtn", set_ExitPanelExitBtn_xlua_st_);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ExitBtn", set_ExitBtn_xlua_st_);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "upSpeed", set_upSpeed_xlua_st_);
            // Closes the instance registration opened by BeginObjectRegister; the two calls must
            // stay paired and in this order.
            Utils.EndObjectRegister(to, L, translator, null, null, null, null, null);
            // Calling the class table from Lua now runs __CreateInstance; the trailing counts
            // cover class-level fields and static getters and setters, and no static members are
            // registered here.
            Utils.BeginClassRegister(to, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(to, L, translator);
        }

        /// <summary>
        /// Marks the method as a native Lua callback so it can be handed to the Lua runtime as a
        /// function pointer, which ahead-of-time builds such as IL2CPP need.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // When Lua calls the class table, the table itself arrives in slot 1, so exactly
                // one value means a call with no arguments, for example
                // CS.Logic.CourseVideoPage(). Any extra argument skips this branch and reaches the
                // invalid-arguments error below.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    Logic.CourseVideoPage courseVideoPage = new Logic.CourseVideoPage();
                    // The new page is pushed as userdata, and 1 tells Lua that one value is
                    // returned.
                    translator.Push(L, courseVideoPage);
                    return 1;
                }
            }
            catch (Exception exception)
            {
                // Exceptions are not allowed to unwind into the native Lua frames, so they become
                // a Lua error whose message is the exception's full ToString text, stack trace
                // included.
                return LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            // Reached only when the argument count did not match.
            return LuaAPI.luaL_error(L, "invalid arguments to Logic.CourseVideoPage constructor!");
        }

        /// <summary>
        /// Wrapper for page:Display(). It reads nothing past slot 1, so extra Lua arguments are
        /// ignored, and it pushes nothing, so Lua gets no return values.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int m_Display_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                // FastGetCSObj reads the C# object behind slot 1. If that object is of another
                // type, the cast throws. If it is null, the call below throws. Either exception is
                // turned into a Lua error by the catch.
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                courseVideoPage.Display();
                // 0 is the count of values pushed for Lua, not a status code.
                result = 0;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Same shape as Display: only slot 1 is read. This wrapper imposes no order between Init
        /// and the other calls; Lua code decides when it runs.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int m_Init_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                courseVideoPage.Init();
                result = 0;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Forwards to Redisplay with no arguments. Any exception it throws reaches Lua as an error
        /// message prefixed with "c# exception:".
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int m_Redisplay_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                courseVideoPage.Redisplay();
                result = 0;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Forwards to Freeze. The wrapper keeps no state, so each call goes straight through.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int m_Freeze_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                courseVideoPage.Freeze();
                result = 0;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Forwards to Hiding. Like the other no-argument wrappers, it ignores extra Lua arguments
        /// instead of rejecting them.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int m_Hiding_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                courseVideoPage.Hiding();
                result = 0;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Maps two Lua call shapes onto one C# method: page:SetVideoUrl(url, flag) and
        /// page:SetVideoUrl(url). The second shape passes false for the flag.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int m_SetVideoUrl_xlua_st_(IntPtr L)
        {
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                // num counts the page in slot 1, so 3 means two real arguments and 2 means one.
                int num = LuaAPI.lua_gettop(L);
                // Slot 2 must be nil or a string, and slot 3 a real boolean. lua_type does not
                // coerce, so page:SetVideoUrl(5, true) or page:SetVideoUrl("a.mp4", 1) matches
                // neither branch and ends in the invalid-arguments error.
                if (num == 3 && (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING) && LuaAPI.lua_type(L, 3) == LuaTypes.LUA_TBOOLEAN)
                {
                    // When slot 2 is nil, lua_tostring yields null, so SetVideoUrl can receive a
                    // null url.
                    string videoUrl = LuaAPI.lua_tostring(L, 2);
                    bool learn = LuaAPI.lua_toboolean(L, 3);
                    courseVideoPage.SetVideoUrl(videoUrl, learn);
                    return 0;
                }
                // Example: page:SetVideoUrl("a.mp4") leaves two values on the stack and calls
                // SetVideoUrl("a.mp4", false).
                if (num == 2 && (LuaAPI.lua_isnil(L, 2) || LuaAPI.lua_type(L, 2) == LuaTypes.LUA_TSTRING))
                {
                    string videoUrl2 = LuaAPI.lua_tostring(L, 2);
                    courseVideoPage.SetVideoUrl(videoUrl2, false);
                    return 0;
                }
            }
            catch (Exception exception)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            // Reached when the count is neither 2 nor 3, or a type check failed, for example
            // page:SetVideoUrl() with no url at all.
            return LuaAPI.luaL_error(L, "invalid arguments to Logic.CourseVideoPage.SetVideoUrl!");
        }

        /// <summary>
        /// Takes one Lua value and converts it by Lua truthiness: nil and false become false, and
        /// any other value, including the number 0, becomes true.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int m_SetSpeedControler_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                // There is no count or type check, so a missing argument reads as false instead of
                // raising an error.
                bool isFreeSpeedControl = LuaAPI.lua_toboolean(L, 2);
                courseVideoPage.SetSpeedControler(isFreeSpeedControl);
                result = 0;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// SetSpeed is called with no parameters, so any value Lua passes after the page is
        /// ignored.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int m_SetSpeed_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                courseVideoPage.SetSpeed();
                result = 0;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Forwards to StartPlay. A failure during the call reaches Lua as one error string, not as
        /// a return value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int m_StartPlay_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                courseVideoPage.StartPlay();
                result = 0;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Forwards to Pause with no arguments and returns nothing to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int m_Pause_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                courseVideoPage.Pause();
                result = 0;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Forwards to Show. It is registered under its own name, separate from Display, so Lua
        /// calls each one explicitly.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int m_Show_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                courseVideoPage.Show();
                result = 0;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Forwards to JumpModules. No argument from Lua is passed on.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int m_JumpModules_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                courseVideoPage.JumpModules();
                result = 0;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Forwards to ExitCourse. The wrapper itself releases nothing and leaves the page in slot
        /// 1 as it was.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int m_ExitCourse_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                courseVideoPage.ExitCourse();
                result = 0;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Forwards to Continue with no arguments.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int m_Continue_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                courseVideoPage.Continue();
                result = 0;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// The Lua userdata for the page stays valid after this call, so Lua can still call methods
        /// on it. What those calls do afterwards depends on Release itself.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int m_Release_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                courseVideoPage.Release();
                result = 0;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Pushes the RawImage held in VideoTexture and returns 1. A null field is pushed as nil.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int get_VideoTexture_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, courseVideoPage.VideoTexture);
                result = 1;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Pushes the GlobalSelectionWindowPage held in the field. Lua must use the name exactly as
        /// registered, MediaWarnningWindow.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int get_MediaWarnningWindow_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, courseVideoPage.MediaWarnningWindow);
                result = 1;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Pushes the Logic.CourseVideoSpeedControler held by the page.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int get_SpeedControler_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, courseVideoPage.SpeedControler);
                result = 1;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Pushes the GameObject held in ExitPanel.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int get_ExitPanel_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, courseVideoPage.ExitPanel);
                result = 1;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Pushes the Button held in ExitPanelContinueBtn.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int get_ExitPanelContinueBtn_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, courseVideoPage.ExitPanelContinueBtn);
                result = 1;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Pushes the Button held in ExitPanelExitBtn.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int get_ExitPanelExitBtn_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, courseVideoPage.ExitPanelExitBtn);
                result = 1;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Pushes the Button held in ExitBtn.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int get_ExitBtn_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                objectTranslator.Push(L, courseVideoPage.ExitBtn);
                result = 1;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Lua numbers are doubles here, so the float is widened before pushing. For example, a
        /// stored 0.1f reads back in Lua as about 0.100000001490116.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int get_upSpeed_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                LuaAPI.lua_pushnumber(L, (double)courseVideoPage.upSpeed);
                result = 1;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Converts slot 2 to a RawImage through the translator. A non-null object of another type
        /// makes the cast throw, and the catch reports it to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int set_VideoTexture_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                courseVideoPage.VideoTexture = (UnityEngine.UI.RawImage)objectTranslator.GetObject(L, 2, typeof(UnityEngine.UI.RawImage));
                result = 0;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// The new value must convert to GlobalSelectionWindowPage. Otherwise the cast throws and
        /// Lua gets the exception text as an error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int set_MediaWarnningWindow_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                courseVideoPage.MediaWarnningWindow = (GlobalSelectionWindowPage)objectTranslator.GetObject(L, 2, typeof(GlobalSelectionWindowPage));
                result = 0;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Slot 2 is converted to Logic.CourseVideoSpeedControler before assignment. This setter
        /// only stores it and calls nothing on the page.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int set_SpeedControler_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                courseVideoPage.SpeedControler = (Logic.CourseVideoSpeedControler)objectTranslator.GetObject(L, 2, typeof(Logic.CourseVideoSpeedControler));
                result = 0;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Slot 2 must convert to a GameObject. A component such as a Button is a different type,
        /// so the cast fails.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int set_ExitPanel_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                courseVideoPage.ExitPanel = (GameObject)objectTranslator.GetObject(L, 2, typeof(GameObject));
                result = 0;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Slot 2 is converted to a UnityEngine.UI.Button and stored in ExitPanelContinueBtn.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int set_ExitPanelContinueBtn_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                courseVideoPage.ExitPanelContinueBtn = (UnityEngine.UI.Button)objectTranslator.GetObject(L, 2, typeof(UnityEngine.UI.Button));
                result = 0;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Slot 2 is converted to a UnityEngine.UI.Button and stored in ExitPanelExitBtn.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int set_ExitPanelExitBtn_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                courseVideoPage.ExitPanelExitBtn = (UnityEngine.UI.Button)objectTranslator.GetObject(L, 2, typeof(UnityEngine.UI.Button));
                result = 0;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// Slot 2 is converted to a UnityEngine.UI.Button and stored in ExitBtn.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int set_ExitBtn_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                courseVideoPage.ExitBtn = (UnityEngine.UI.Button)objectTranslator.GetObject(L, 2, typeof(UnityEngine.UI.Button));
                result = 0;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }

        /// <summary>
        /// lua_tonumber accepts numbers and numeric strings, so page.upSpeed = "2" stores 2, and a
        /// non-numeric value stores 0 without an error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        private static int set_upSpeed_xlua_st_(IntPtr L)
        {
            int result;
            try
            {
                ObjectTranslator objectTranslator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseVideoPage courseVideoPage = (Logic.CourseVideoPage)objectTranslator.FastGetCSObj(L, 1);
                // Narrowing the double to float keeps 1.5 exactly but drops precision past about
                // seven significant digits.
                courseVideoPage.upSpeed = (float)LuaAPI.lua_tonumber(L, 2);
                result = 0;
            }
            catch (Exception exception)
            {
                result = LuaAPI.luaL_error(L, "c# exception:" + exception);
            }
            return result;
        }
    }
}
