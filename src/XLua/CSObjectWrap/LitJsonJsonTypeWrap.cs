/*
 * Binds LitJson.JsonType for Lua in the same shape as the other enum wraps. __Register fills the
 * class table with the seven type names and a __CastFrom function, and leaves the object side
 * empty. __CastFrom converts a Lua number or name string into a JsonType, pushes it through the
 * state's translator and raises an error on anything else.
 */
using System;
using XLua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    public class LitJsonJsonTypeWrap
    {
		
		
		
		public static void __Register(RealStatePtr L)
        {
			// The translator is the one paired with this Lua state, and RegisterObject receives it
			// to push each enum value.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			Utils.BeginObjectRegister(typeof(LitJson.JsonType), L, translator, 0, 0, 0, 0, -1);
			
			
			
			Utils.EndObjectRegister(typeof(LitJson.JsonType), L, translator, null, null, 
			    null, null, null);

		    // 8 counts the seven values plus __CastFrom. Every -4 below addresses the class table
		    // prepared here, so the registrations must sit between this call and EndClassRegister.
		    Utils.BeginClassRegister(typeof(LitJson.JsonType), L, null, 8, 0, 0);
			Utils.RegisterObject(L, translator, -4, "None", LitJson.JsonType.None);
			Utils.RegisterObject(L, translator, -4, "Object", LitJson.JsonType.Object);
			Utils.RegisterObject(L, translator, -4, "Array", LitJson.JsonType.Array);
			Utils.RegisterObject(L, translator, -4, "String", LitJson.JsonType.String);
			Utils.RegisterObject(L, translator, -4, "Natural", LitJson.JsonType.Natural);
			Utils.RegisterObject(L, translator, -4, "Real", LitJson.JsonType.Real);
			Utils.RegisterObject(L, translator, -4, "Boolean", LitJson.JsonType.Boolean);
			
            Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
            Utils.EndClassRegister(typeof(LitJson.JsonType), L, translator);
		}
		
		
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CastFrom(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			LuaTypes lua_type = LuaDLL.Lua.lua_type(L, 1);
			if (lua_type == LuaTypes.LUA_TNUMBER)
			{
			    // The number is cast directly with no range check, so a value outside the declared
			    // members still produces a JsonType.
			    translator.PushLitJsonJsonType(L, (LitJson.JsonType)LuaDLL.Lua.xlua_tointeger(L, 1));
			}
            else if (lua_type == LuaTypes.LUA_TSTRING)
            {
				if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "None"))
				{
				    translator.PushLitJsonJsonType(L, LitJson.JsonType.None);
				}
				else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Object"))
				{
				    translator.PushLitJsonJsonType(L, LitJson.JsonType.Object);
				}
				else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Array"))
				{
				    translator.PushLitJsonJsonType(L, LitJson.JsonType.Array);
				}
				else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "String"))
				{
				    translator.PushLitJsonJsonType(L, LitJson.JsonType.String);
				}
				else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Natural"))
				{
				    translator.PushLitJsonJsonType(L, LitJson.JsonType.Natural);
				}
				else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Real"))
				{
				    translator.PushLitJsonJsonType(L, LitJson.JsonType.Real);
				}
				else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Boolean"))
				{
				    translator.PushLitJsonJsonType(L, LitJson.JsonType.Boolean);
				}
				else
				{
					// A string that matches none of the seven names raises a Lua error.
					return LuaDLL.Lua.luaL_error(L, "invalid string for LitJson.JsonType!");
				}
			}
            else
            {
				return LuaDLL.Lua.luaL_error(L, "invalid lua type for LitJson.JsonType! Expect number or string, got + " +  lua_type);
			}
			return 1;
        }
	}
}
