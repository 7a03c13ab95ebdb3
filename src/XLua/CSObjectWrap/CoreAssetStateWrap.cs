/*
 * Registers the Core.AssetState enum with a Lua state and provides a converter from Lua values.
 * __Register builds a class table with the six states and __CastFrom. __CastFrom reads argument 1,
 * picks the enum value by integer cast or by name, and pushes it. No instance members are exposed.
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
    public class CoreAssetStateWrap
    {
		public static void __Register(RealStatePtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			Utils.BeginObjectRegister(typeof(Core.AssetState), L, translator, 0, 0, 0, 0, -1);
			Utils.EndObjectRegister(typeof(Core.AssetState), L, translator, null, null, null,
				null, null);

			// The 7 given here covers the six states plus __CastFrom.
			Utils.BeginClassRegister(typeof(Core.AssetState), L, null, 7, 0, 0);
			// Each state is stored under its name, so a script reads it as a constant rather than
			// calling a function.
			Utils.RegisterObject(L, translator, -4, "None", Core.AssetState.None);
			Utils.RegisterObject(L, translator, -4, "Ready", Core.AssetState.Ready);
			Utils.RegisterObject(L, translator, -4, "DownLoad", Core.AssetState.DownLoad);
			Utils.RegisterObject(L, translator, -4, "Load", Core.AssetState.Load);
			Utils.RegisterObject(L, translator, -4, "Error", Core.AssetState.Error);
			Utils.RegisterObject(L, translator, -4, "Finish", Core.AssetState.Finish);
			Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
			Utils.EndClassRegister(typeof(Core.AssetState), L, translator);
		}
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CastFrom(RealStatePtr L)
		{
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaTypes lua_type = LuaAPI.lua_type(L, 1);
            // For a number the cast is direct: 0 becomes (AssetState)0 with no lookup by name.
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                translator.PushCoreAssetState(L, (Core.AssetState)LuaAPI.xlua_tointeger(L, 1));
            }
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
                // A string selects the member with that name; "Error" pushes AssetState.Error.
                if (LuaAPI.xlua_is_eq_str(L, 1, "None")) 
				{
                    translator.PushCoreAssetState(L, Core.AssetState.None);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "Ready")) 
				{
                    translator.PushCoreAssetState(L, Core.AssetState.Ready);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "DownLoad")) 
				{
                    translator.PushCoreAssetState(L, Core.AssetState.DownLoad);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "Load")) 
				{
                    translator.PushCoreAssetState(L, Core.AssetState.Load);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "Error")) 
				{
                    translator.PushCoreAssetState(L, Core.AssetState.Error);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "Finish")) 
				{
                    translator.PushCoreAssetState(L, Core.AssetState.Finish);
                }
                else
                {
                    // An unrecognized string ends the call with a Lua error, so nothing is pushed.
                    return LuaAPI.luaL_error(L, "invalid string for Core.AssetState!");
                }                    
            }
            else
            {
                return LuaAPI.luaL_error(L, "invalid lua type for Core.AssetState! Expect number or string, got + " + lua_type);
            }

            // Returning 1 tells Lua that the converted state is the single result.
            return 1;
        }
    }
}
