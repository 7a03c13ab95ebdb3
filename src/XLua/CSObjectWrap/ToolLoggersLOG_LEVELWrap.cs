/*
 * Exposes Tool.Loggers.LOG_LEVEL to Lua. __Register places NONE, ERROR and LOG plus a __CastFrom
 * converter into a class table. __CastFrom produces a LOG_LEVEL from a Lua number or a member name
 * and raises a Lua error for anything else.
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
    public class ToolLoggersLOG_LEVELWrap
    {
		public static void __Register(RealStatePtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// All-zero counts register no instance members for LOG_LEVEL values.
			Utils.BeginObjectRegister(typeof(Tool.Loggers.LOG_LEVEL), L, translator, 0, 0, 0, 0, -1);
			Utils.EndObjectRegister(typeof(Tool.Loggers.LOG_LEVEL), L, translator, null, null, null,
				null, null);

			// The 4 matches the three levels and __CastFrom.
			Utils.BeginClassRegister(typeof(Tool.Loggers.LOG_LEVEL), L, null, 4, 0, 0);
			Utils.RegisterObject(L, translator, -4, "NONE", Tool.Loggers.LOG_LEVEL.NONE);
			Utils.RegisterObject(L, translator, -4, "ERROR", Tool.Loggers.LOG_LEVEL.ERROR);
			Utils.RegisterObject(L, translator, -4, "LOG", Tool.Loggers.LOG_LEVEL.LOG);
			Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
			Utils.EndClassRegister(typeof(Tool.Loggers.LOG_LEVEL), L, translator);
		}
        
        /// <summary>
        /// The callback attribute keeps this method callable from native Lua in AOT builds.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CastFrom(RealStatePtr L)
		{
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaTypes lua_type = LuaAPI.lua_type(L, 1);
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                // Numbers are cast directly, so 2 gives (LOG_LEVEL)2 without a name lookup.
                translator.PushToolLoggersLOG_LEVEL(L, (Tool.Loggers.LOG_LEVEL)LuaAPI.xlua_tointeger(L, 1));
            }
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
                // Strings must equal a member name; "ERROR" pushes LOG_LEVEL.ERROR.
                if (LuaAPI.xlua_is_eq_str(L, 1, "NONE")) 
				{
                    translator.PushToolLoggersLOG_LEVEL(L, Tool.Loggers.LOG_LEVEL.NONE);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "ERROR")) 
				{
                    translator.PushToolLoggersLOG_LEVEL(L, Tool.Loggers.LOG_LEVEL.ERROR);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "LOG")) 
				{
                    translator.PushToolLoggersLOG_LEVEL(L, Tool.Loggers.LOG_LEVEL.LOG);
                }
                else
                {
                    // An unknown name stops the call with a Lua error instead of a result.
                    return LuaAPI.luaL_error(L, "invalid string for Tool.Loggers.LOG_LEVEL!");
                }                    
            }
            else
            {
                return LuaAPI.luaL_error(L, "invalid lua type for Tool.Loggers.LOG_LEVEL! Expect number or string, got + " + lua_type);
            }

            return 1;
        }
    }
}
