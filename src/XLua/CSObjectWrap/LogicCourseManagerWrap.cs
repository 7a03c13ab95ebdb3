/*
 * Registers Logic.CourseManager with an xLua state: OnModuleComplete as an instance method and
 * GetInstance as a static on the class table. Each bridge looks up the ObjectTranslator for the
 * calling state, moves values across, and turns any C# exception into a Lua error.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua.CSObjectWrap
{
    /// <summary>
    /// The members of Logic.CourseManager that a course module's script calls: GetInstance and OnModuleComplete.
    /// </summary>
    public class LogicCourseManagerWrap
    {
        public static void __Register(IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(Logic.CourseManager);
            // The counts are table size hints: no metamethods, one method, and no getters or
            // setters.
            Utils.BeginObjectRegister(type, L, translator, 0, 1, 0, 0, -1);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnModuleComplete", _m_OnModuleComplete);
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            Utils.BeginClassRegister(type, L, null, 2, 0, 0);
            Utils.RegisterFunc(L, -4, "GetInstance", _m_GetInstance_xlua_st_);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_GetInstance_xlua_st_(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                translator.Push(L, Logic.CourseManager.GetInstance());
                // Returns 1 because one value, the instance, is left on the Lua stack.
                return 1;
            }
            catch (Exception ex)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_OnModuleComplete(IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Stack slot 1 is self, so scripts call this with a colon, as in
                // mgr:OnModuleComplete(). A wrong or missing self ends in an exception, which the
                // catch turns into a Lua error.
                Logic.CourseManager manager = (Logic.CourseManager)translator.FastGetCSObj(L, 1);
                manager.OnModuleComplete();
                return 0;
            }
            catch (Exception ex)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + ex);
            }
        }
    }
}
