/*
 * Makes the Core.AssetLoadType enum usable from Lua. __Register fills a class table with the seven
 * named values and a __CastFrom converter. __CastFrom maps a Lua number or member-name string to
 * an enum value and pushes it back. Both methods fetch the ObjectTranslator bound to the given Lua
 * state, so registration has to happen on the state scripts will use.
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
    public class CoreAssetLoadTypeWrap
    {
		public static void __Register(RealStatePtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// With every count at zero and every handler null, AssetLoadType values carry no
			// per-instance members on the Lua side.
			Utils.BeginObjectRegister(typeof(Core.AssetLoadType), L, translator, 0, 0, 0, 0, -1);
			Utils.EndObjectRegister(typeof(Core.AssetLoadType), L, translator, null, null, null,
				null, null);

			// The field count of 8 equals the seven values registered next plus the __CastFrom
			// function.
			Utils.BeginClassRegister(typeof(Core.AssetLoadType), L, null, 8, 0, 0);
			Utils.RegisterObject(L, translator, -4, "AsyncResource", Core.AssetLoadType.AsyncResource);
			Utils.RegisterObject(L, translator, -4, "AssetBundle", Core.AssetLoadType.AssetBundle);
			Utils.RegisterObject(L, translator, -4, "StreamingAsset", Core.AssetLoadType.StreamingAsset);
			Utils.RegisterObject(L, translator, -4, "Local", Core.AssetLoadType.Local);
			Utils.RegisterObject(L, translator, -4, "SynResource", Core.AssetLoadType.SynResource);
			Utils.RegisterObject(L, translator, -4, "Other", Core.AssetLoadType.Other);
			Utils.RegisterObject(L, translator, -4, "None", Core.AssetLoadType.None);
			// __CastFrom sits in the same class table as the constants.
			Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
			Utils.EndClassRegister(typeof(Core.AssetLoadType), L, translator);
		}
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CastFrom(RealStatePtr L)
		{
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaTypes lua_type = LuaAPI.lua_type(L, 1);
            // Numeric input is cast without consulting the member list, so 4 yields
            // (AssetLoadType)4.
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                translator.PushCoreAssetLoadType(L, (Core.AssetLoadType)LuaAPI.xlua_tointeger(L, 1));
            }
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
                // Strings are compared to each member name in the order of these checks; "Local"
                // pushes AssetLoadType.Local.
                if (LuaAPI.xlua_is_eq_str(L, 1, "AsyncResource")) 
				{
                    translator.PushCoreAssetLoadType(L, Core.AssetLoadType.AsyncResource);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "AssetBundle")) 
				{
                    translator.PushCoreAssetLoadType(L, Core.AssetLoadType.AssetBundle);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "StreamingAsset")) 
				{
                    translator.PushCoreAssetLoadType(L, Core.AssetLoadType.StreamingAsset);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "Local")) 
				{
                    translator.PushCoreAssetLoadType(L, Core.AssetLoadType.Local);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "SynResource")) 
				{
                    translator.PushCoreAssetLoadType(L, Core.AssetLoadType.SynResource);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "Other")) 
				{
                    translator.PushCoreAssetLoadType(L, Core.AssetLoadType.Other);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "None")) 
				{
                    translator.PushCoreAssetLoadType(L, Core.AssetLoadType.None);
                }
                else
                {
                    return LuaAPI.luaL_error(L, "invalid string for Core.AssetLoadType!");
                }                    
            }
            else
            {
                // Any type other than number or string, such as a table or nil, is rejected with a
                // Lua error that names the type received.
                return LuaAPI.luaL_error(L, "invalid lua type for Core.AssetLoadType! Expect number or string, got + " + lua_type);
            }

            return 1;
        }
    }
}
