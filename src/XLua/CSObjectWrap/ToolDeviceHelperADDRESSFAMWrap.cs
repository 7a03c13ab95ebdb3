/*
 * Lets Lua use the Tool.DeviceHelper.ADDRESSFAM enum: __Register publishes its two values, IPv4
 * and IPv6, plus a __CastFrom converter in a class table, and __CastFrom maps a number or member
 * name to the enum value.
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
    public class ToolDeviceHelperADDRESSFAMWrap
    {
		public static void __Register(RealStatePtr L)
		{
			// The translator found for this Lua state is the one that stores the registered enum
			// values.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			Utils.BeginObjectRegister(typeof(Tool.DeviceHelper.ADDRESSFAM), L, translator, 0, 0, 0, 0, -1);
			Utils.EndObjectRegister(typeof(Tool.DeviceHelper.ADDRESSFAM), L, translator, null, null, null,
				null, null);

			// The count of 3 is the two values plus __CastFrom.
			Utils.BeginClassRegister(typeof(Tool.DeviceHelper.ADDRESSFAM), L, null, 3, 0, 0);
			Utils.RegisterObject(L, translator, -4, "IPv4", Tool.DeviceHelper.ADDRESSFAM.IPv4);
			Utils.RegisterObject(L, translator, -4, "IPv6", Tool.DeviceHelper.ADDRESSFAM.IPv6);
			Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
			Utils.EndClassRegister(typeof(Tool.DeviceHelper.ADDRESSFAM), L, translator);
		}
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CastFrom(RealStatePtr L)
		{
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaTypes lua_type = LuaAPI.lua_type(L, 1);
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                // A number is cast as is, so 0 becomes (ADDRESSFAM)0.
                translator.PushToolDeviceHelperADDRESSFAM(L, (Tool.DeviceHelper.ADDRESSFAM)LuaAPI.xlua_tointeger(L, 1));
            }
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
                // "IPv4" and "IPv6" are the only accepted strings; any other string reaches the
                // error below.
                if (LuaAPI.xlua_is_eq_str(L, 1, "IPv4")) 
				{
                    translator.PushToolDeviceHelperADDRESSFAM(L, Tool.DeviceHelper.ADDRESSFAM.IPv4);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "IPv6")) 
				{
                    translator.PushToolDeviceHelperADDRESSFAM(L, Tool.DeviceHelper.ADDRESSFAM.IPv6);
                }
                else
                {
                    return LuaAPI.luaL_error(L, "invalid string for Tool.DeviceHelper.ADDRESSFAM!");
                }                    
            }
            else
            {
                // Other Lua types, nil included, raise an error that names the type.
                return LuaAPI.luaL_error(L, "invalid lua type for Tool.DeviceHelper.ADDRESSFAM! Expect number or string, got + " + lua_type);
            }

            // One converted value is returned on the Lua stack.
            return 1;
        }
    }
}
