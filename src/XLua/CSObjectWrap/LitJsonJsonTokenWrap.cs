/*
 * Makes the LitJson.JsonToken enum usable from Lua. __Register publishes each of the eleven named
 * tokens as a constant on the class table, along with a __CastFrom function, and leaves the
 * instance side empty. __CastFrom works in the opposite direction. It reads the first Lua
 * argument, maps a number or an exact member name to a JsonToken, pushes it with the translator
 * for that Lua state and reports one result.
 */
using System;
using XLua;
using RealStatePtr = System.IntPtr;


namespace XLua.CSObjectWrap
{
    public class LitJsonJsonTokenWrap
    {
		
		
		
		public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			Utils.BeginObjectRegister(typeof(LitJson.JsonToken), L, translator, 0, 0, 0, 0, -1);
			
			
			
			Utils.EndObjectRegister(typeof(LitJson.JsonToken), L, translator, null, null, 
			    null, null, null);

		    // 12 is the eleven token constants plus __CastFrom, so raise it whenever a
		    // RegisterObject line is added.
		    Utils.BeginClassRegister(typeof(LitJson.JsonToken), L, null, 12, 0, 0);
			Utils.RegisterObject(L, translator, -4, "None", LitJson.JsonToken.None);
			Utils.RegisterObject(L, translator, -4, "Null", LitJson.JsonToken.Null);
			Utils.RegisterObject(L, translator, -4, "ObjectStart", LitJson.JsonToken.ObjectStart);
			Utils.RegisterObject(L, translator, -4, "PropertyName", LitJson.JsonToken.PropertyName);
			Utils.RegisterObject(L, translator, -4, "ObjectEnd", LitJson.JsonToken.ObjectEnd);
			Utils.RegisterObject(L, translator, -4, "ArrayStart", LitJson.JsonToken.ArrayStart);
			Utils.RegisterObject(L, translator, -4, "ArrayEnd", LitJson.JsonToken.ArrayEnd);
			Utils.RegisterObject(L, translator, -4, "Real", LitJson.JsonToken.Real);
			Utils.RegisterObject(L, translator, -4, "Natural", LitJson.JsonToken.Natural);
			Utils.RegisterObject(L, translator, -4, "String", LitJson.JsonToken.String);
			Utils.RegisterObject(L, translator, -4, "Boolean", LitJson.JsonToken.Boolean);
			
            Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
            Utils.EndClassRegister(typeof(LitJson.JsonToken), L, translator);
		}
		
		
		/// <summary>
		/// The attribute lets native Lua code call this static method under ahead-of-time
		/// compilation, as in IL2CPP and iOS builds.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CastFrom(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			
			// Only argument 1 is examined, and any further arguments are ignored.
			LuaTypes lua_type = LuaDLL.Lua.lua_type(L, 1);
			if (lua_type == LuaTypes.LUA_TNUMBER)
			{
			    // The integer is cast without a range check, so any number becomes a JsonToken
			    // value, even one that names no member.
			    translator.PushLitJsonJsonToken(L, (LitJson.JsonToken)LuaDLL.Lua.xlua_tointeger(L, 1));
			}
            else if (lua_type == LuaTypes.LUA_TSTRING)
            {
				// Names must match a member name exactly. They are tested in declaration order.
				if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "None"))
				{
				    translator.PushLitJsonJsonToken(L, LitJson.JsonToken.None);
				}
				else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Null"))
				{
				    translator.PushLitJsonJsonToken(L, LitJson.JsonToken.Null);
				}
				else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "ObjectStart"))
				{
				    translator.PushLitJsonJsonToken(L, LitJson.JsonToken.ObjectStart);
				}
				else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "PropertyName"))
				{
				    translator.PushLitJsonJsonToken(L, LitJson.JsonToken.PropertyName);
				}
				else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "ObjectEnd"))
				{
				    translator.PushLitJsonJsonToken(L, LitJson.JsonToken.ObjectEnd);
				}
				else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "ArrayStart"))
				{
				    translator.PushLitJsonJsonToken(L, LitJson.JsonToken.ArrayStart);
				}
				else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "ArrayEnd"))
				{
				    translator.PushLitJsonJsonToken(L, LitJson.JsonToken.ArrayEnd);
				}
				else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Real"))
				{
				    translator.PushLitJsonJsonToken(L, LitJson.JsonToken.Real);
				}
				else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Natural"))
				{
				    translator.PushLitJsonJsonToken(L, LitJson.JsonToken.Natural);
				}
				else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "String"))
				{
				    translator.PushLitJsonJsonToken(L, LitJson.JsonToken.String);
				}
				else if (LuaDLL.Lua.xlua_is_eq_str(L, 1, "Boolean"))
				{
				    translator.PushLitJsonJsonToken(L, LitJson.JsonToken.Boolean);
				}
				else
				{
					// An unknown name raises a Lua error instead of producing a default token.
					return LuaDLL.Lua.luaL_error(L, "invalid string for LitJson.JsonToken!");
				}
			}
            else
            {
				// Any type other than a number or string, including nil or a table, is rejected,
				// and the Lua type is appended to the message.
				return LuaDLL.Lua.luaL_error(L, "invalid lua type for LitJson.JsonToken! Expect number or string, got + " +  lua_type);
			}
			// One value is returned to Lua: the token pushed above.
			return 1;
        }
	}
}
