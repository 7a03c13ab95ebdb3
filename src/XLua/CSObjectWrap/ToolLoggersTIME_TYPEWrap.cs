/*
 * Binds the Tool.Loggers.TIME_TYPE enum into a Lua state. __Register stores the five named members
 * and a __CastFrom function in a class table. __CastFrom accepts either a number, which is cast
 * straight to the enum, or a member name, which is matched against the five names, and pushes the
 * resulting value. Scripts get no instance members for these values.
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
    public class ToolLoggersTIME_TYPEWrap
    {
		public static void __Register(RealStatePtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// Object registration with zero counts and null handlers leaves TIME_TYPE values with
			// no methods or properties in Lua.
			Utils.BeginObjectRegister(typeof(Tool.Loggers.TIME_TYPE), L, translator, 0, 0, 0, 0, -1);
			Utils.EndObjectRegister(typeof(Tool.Loggers.TIME_TYPE), L, translator, null, null, null,
				null, null);

			// The 6 equals the five members plus __CastFrom.
			Utils.BeginClassRegister(typeof(Tool.Loggers.TIME_TYPE), L, null, 6, 0, 0);
			Utils.RegisterObject(L, translator, -4, "None", Tool.Loggers.TIME_TYPE.None);
			Utils.RegisterObject(L, translator, -4, "YMDHMSF", Tool.Loggers.TIME_TYPE.YMDHMSF);
			Utils.RegisterObject(L, translator, -4, "YMHHMS", Tool.Loggers.TIME_TYPE.YMHHMS);
			Utils.RegisterObject(L, translator, -4, "HMSF", Tool.Loggers.TIME_TYPE.HMSF);
			Utils.RegisterObject(L, translator, -4, "HMS", Tool.Loggers.TIME_TYPE.HMS);
			Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
			Utils.EndClassRegister(typeof(Tool.Loggers.TIME_TYPE), L, translator);
		}
        
        /// <summary>
        /// Marked as a native Lua callback so AOT builds keep an entry point that Lua can call.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CastFrom(RealStatePtr L)
		{
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaTypes lua_type = LuaAPI.lua_type(L, 1);
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                // For numeric input the value is cast directly, so 4 becomes (TIME_TYPE)4 without
                // any name being checked.
                translator.PushToolLoggersTIME_TYPE(L, (Tool.Loggers.TIME_TYPE)LuaAPI.xlua_tointeger(L, 1));
            }
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
                // The name checks run in order and the first equal one is pushed; "HMS" pushes
                // TIME_TYPE.HMS.
                if (LuaAPI.xlua_is_eq_str(L, 1, "None")) 
				{
                    translator.PushToolLoggersTIME_TYPE(L, Tool.Loggers.TIME_TYPE.None);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "YMDHMSF")) 
				{
                    translator.PushToolLoggersTIME_TYPE(L, Tool.Loggers.TIME_TYPE.YMDHMSF);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "YMHHMS")) 
				{
                    translator.PushToolLoggersTIME_TYPE(L, Tool.Loggers.TIME_TYPE.YMHHMS);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "HMSF")) 
				{
                    translator.PushToolLoggersTIME_TYPE(L, Tool.Loggers.TIME_TYPE.HMSF);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "HMS")) 
				{
                    translator.PushToolLoggersTIME_TYPE(L, Tool.Loggers.TIME_TYPE.HMS);
                }
                else
                {
                    // A string that matches none of the five names produces a Lua error and no
                    // result.
                    return LuaAPI.luaL_error(L, "invalid string for Tool.Loggers.TIME_TYPE!");
                }                    
            }
            else
            {
                return LuaAPI.luaL_error(L, "invalid lua type for Tool.Loggers.TIME_TYPE! Expect number or string, got + " + lua_type);
            }

            return 1;
        }
    }
}
