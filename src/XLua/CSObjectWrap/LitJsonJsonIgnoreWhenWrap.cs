/*
 * Exposes the LitJson.JsonIgnoreWhen enum to Lua. __Register gives the class table each named
 * value plus a __CastFrom converter, and registers no instance members. __CastFrom maps a Lua
 * number or member-name string back to the enum through the translator for the same Lua state.
 */
using System;
using XLua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    public class LitJsonJsonIgnoreWhenWrap
    {
		
		
		
		public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// All counts are zero because an enum value exposes no methods, getters or setters on
			// the Lua side.
			Utils.BeginObjectRegister(typeof(LitJson.JsonIgnoreWhen), L, translator, 0, 0, 0, 0, -1);
			
			
			
			Utils.EndObjectRegister(typeof(LitJson.JsonIgnoreWhen), L, translator, null, null, 
			    null, null, null);

		    // The 4 matches the three constants plus __CastFrom added below. Each -4 in those
		    // calls reaches the class table that this call set up, so they must stay before
		    // EndClassRegister.
		    Utils.BeginClassRegister(typeof(LitJson.JsonIgnoreWhen), L, null, 4, 0, 0);
			Utils.RegisterObject(L, translator, -4, "Never", LitJson.JsonIgnoreWhen.Never);
			Utils.RegisterObject(L, translator, -4, "Serializing", LitJson.JsonIgnoreWhen.Serializing);
			Utils.RegisterObject(L, translator, -4, "Deserializing", LitJson.JsonIgnoreWhen.Deserializing);
			
            Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
            Utils.EndClassRegister(typeof(LitJson.JsonIgnoreWhen), L, translator);
		}
		
		
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CastFrom(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			LuaTypes lua_type = LuaDLL.Lua.lua_type(L, 1);
			if (lua_type == LuaTypes.LUA_TNUMBER)
			{
			    // The number is cast directly, so an integer that matches no member still becomes
			    // a JsonIgnoreWhen value.
			    translator.PushLitJsonJsonIgnoreWhen(L, (LitJson.JsonIgnoreWhen)LuaDLL.Lua.xlua_tointeger(L, 1));
			}
            else if (lua_type == LuaTypes.LUA_TSTRING)
            {
				if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Never"))
				{
				    translator.PushLitJsonJsonIgnoreWhen(L, LitJson.JsonIgnoreWhen.Never);
				}
				else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Serializing"))
				{
				    translator.PushLitJsonJsonIgnoreWhen(L, LitJson.JsonIgnoreWhen.Serializing);
				}
				else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Deserializing"))
				{
				    translator.PushLitJsonJsonIgnoreWhen(L, LitJson.JsonIgnoreWhen.Deserializing);
				}
				else
				{
					return LuaDLL.Lua.luaL_error(L, "invalid string for LitJson.JsonIgnoreWhen!");
				}
			}
            else
            {
				return LuaDLL.Lua.luaL_error(L, "invalid lua type for LitJson.JsonIgnoreWhen! Expect number or string, got + " +  lua_type);
			}
			return 1;
        }
	}
}
