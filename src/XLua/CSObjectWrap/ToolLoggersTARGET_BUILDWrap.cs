/*
 * Makes Tool.Loggers.TARGET_BUILD available to Lua: __Register adds DEBUG, RELEASE and a
 * __CastFrom converter to a class table, and __CastFrom converts a Lua number or one of those two
 * names into the enum.
 */
using System;
using XLua;
using UnityEngine;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public class ToolLoggersTARGET_BUILDWrap
    {
		public static void __Register(RealStatePtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			Utils.BeginObjectRegister(typeof(Tool.Loggers.TARGET_BUILD), L, translator, 0, 0, 0, 0, -1);
			Utils.EndObjectRegister(typeof(Tool.Loggers.TARGET_BUILD), L, translator, null, null, null,
				null, null);

			// The count of 3 covers DEBUG, RELEASE and __CastFrom.
			Utils.BeginClassRegister(typeof(Tool.Loggers.TARGET_BUILD), L, null, 3, 0, 0);
			// Each member is stored by name, so scripts read it as a constant.
			Utils.RegisterObject(L, translator, -4, "DEBUG", Tool.Loggers.TARGET_BUILD.DEBUG);
			Utils.RegisterObject(L, translator, -4, "RELEASE", Tool.Loggers.TARGET_BUILD.RELEASE);
			Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
			Utils.EndClassRegister(typeof(Tool.Loggers.TARGET_BUILD), L, translator);
		}
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CastFrom(RealStatePtr L)
		{
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaTypes lua_type = LuaAPI.lua_type(L, 1);
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                // Integers are cast as they are: 1 gives (TARGET_BUILD)1.
                translator.PushToolLoggersTARGET_BUILD(L, (Tool.Loggers.TARGET_BUILD)LuaAPI.xlua_tointeger(L, 1));
            }
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
                // "DEBUG" pushes TARGET_BUILD.DEBUG and "RELEASE" pushes TARGET_BUILD.RELEASE;
                // other strings fall to the error.
                if (LuaAPI.xlua_is_eq_str(L, 1, "DEBUG")) 
				{
                    translator.PushToolLoggersTARGET_BUILD(L, Tool.Loggers.TARGET_BUILD.DEBUG);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "RELEASE")) 
				{
                    translator.PushToolLoggersTARGET_BUILD(L, Tool.Loggers.TARGET_BUILD.RELEASE);
                }
                else
                {
                    return LuaAPI.luaL_error(L, "invalid string for Tool.Loggers.TARGET_BUILD!");
                }                    
            }
            else
            {
                // Booleans, tables, nil and any other non-number, non-string values are rejected
                // with a Lua error.
                return LuaAPI.luaL_error(L, "invalid lua type for Tool.Loggers.TARGET_BUILD! Expect number or string, got + " + lua_type);
            }

            // The single pushed enum value is the call's one result.
            return 1;
        }
    }
}
