/*
 * Exposes the PlayerErrorCode enum to Lua. __Register builds a class table that holds each named
 * value plus a __CastFrom function. __CastFrom turns a Lua number or a member-name string into
 * that enum value. Both methods look up the same ObjectTranslator for the given Lua state, so
 * registration must run on the state that scripts will use.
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
    public class CoreAVProMediaPlayerBasePlayerErrorCodeWrap
    {
		public static void __Register(RealStatePtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// Zero counts and null handlers mean the enum's instances get no methods, getters or
			// setters of their own in Lua.
			Utils.BeginObjectRegister(typeof(Core.AVProMediaPlayerBase.PlayerErrorCode), L, translator, 0, 0, 0, 0, -1);
			Utils.EndObjectRegister(typeof(Core.AVProMediaPlayerBase.PlayerErrorCode), L, translator, null, null, null,
				null, null);

			// The count of 6 matches the entries added below: five named values plus __CastFrom.
			Utils.BeginClassRegister(typeof(Core.AVProMediaPlayerBase.PlayerErrorCode), L, null, 6, 0, 0);
			// Each value goes into the class table under its member name, so Lua can read it as a
			// constant.
			Utils.RegisterObject(L, translator, -4, "Unknow", Core.AVProMediaPlayerBase.PlayerErrorCode.Unknow);
			Utils.RegisterObject(L, translator, -4, "LoadFailed", Core.AVProMediaPlayerBase.PlayerErrorCode.LoadFailed);
			Utils.RegisterObject(L, translator, -4, "DecodeFailed", Core.AVProMediaPlayerBase.PlayerErrorCode.DecodeFailed);
			Utils.RegisterObject(L, translator, -4, "NetworkDisabled", Core.AVProMediaPlayerBase.PlayerErrorCode.NetworkDisabled);
			Utils.RegisterObject(L, translator, -4, "OutTime", Core.AVProMediaPlayerBase.PlayerErrorCode.OutTime);
			Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
			Utils.EndClassRegister(typeof(Core.AVProMediaPlayerBase.PlayerErrorCode), L, translator);
		}
        
        /// <summary>
        /// The attribute marks this static method as a native callback, so Lua can invoke it in AOT
        /// builds.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CastFrom(RealStatePtr L)
		{
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaTypes lua_type = LuaAPI.lua_type(L, 1);
            // A number is cast straight to the enum, so 3 becomes (PlayerErrorCode)3 whether or
            // not a member is named for it.
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                translator.PushCoreAVProMediaPlayerBasePlayerErrorCode(L, (Core.AVProMediaPlayerBase.PlayerErrorCode)LuaAPI.xlua_tointeger(L, 1));
            }
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
                // The string is checked against each member name in turn; "LoadFailed" pushes
                // PlayerErrorCode.LoadFailed.
                if (LuaAPI.xlua_is_eq_str(L, 1, "Unknow")) 
				{
                    translator.PushCoreAVProMediaPlayerBasePlayerErrorCode(L, Core.AVProMediaPlayerBase.PlayerErrorCode.Unknow);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "LoadFailed")) 
				{
                    translator.PushCoreAVProMediaPlayerBasePlayerErrorCode(L, Core.AVProMediaPlayerBase.PlayerErrorCode.LoadFailed);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "DecodeFailed")) 
				{
                    translator.PushCoreAVProMediaPlayerBasePlayerErrorCode(L, Core.AVProMediaPlayerBase.PlayerErrorCode.DecodeFailed);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "NetworkDisabled")) 
				{
                    translator.PushCoreAVProMediaPlayerBasePlayerErrorCode(L, Core.AVProMediaPlayerBase.PlayerErrorCode.NetworkDisabled);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "OutTime")) 
				{
                    translator.PushCoreAVProMediaPlayerBasePlayerErrorCode(L, Core.AVProMediaPlayerBase.PlayerErrorCode.OutTime);
                }
                else
                {
                    // A string that names no member reports a Lua error instead of pushing a
                    // value.
                    return LuaAPI.luaL_error(L, "invalid string for Core.AVProMediaPlayerBase.PlayerErrorCode!");
                }                    
            }
            else
            {
                return LuaAPI.luaL_error(L, "invalid lua type for Core.AVProMediaPlayerBase.PlayerErrorCode! Expect number or string, got + " + lua_type);
            }

            // One result, the converted enum, is left on the Lua stack.
            return 1;
        }
    }
}
