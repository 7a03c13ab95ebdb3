/*
 * Exposes the Tool.QiniuWrapper.Bucket enum to Lua. __Register puts TestBucket, LogBucket and
 * ReleaseBucket plus a __CastFrom converter into a class table for the state. __CastFrom turns a
 * Lua number or one of those names into a Bucket value on the stack.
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
    public class ToolQiniuWrapperBucketWrap
    {
		public static void __Register(RealStatePtr L)
		{
			// Both registration stages use this translator, the one tied to the Lua state L.
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			Utils.BeginObjectRegister(typeof(Tool.QiniuWrapper.Bucket), L, translator, 0, 0, 0, 0, -1);
			Utils.EndObjectRegister(typeof(Tool.QiniuWrapper.Bucket), L, translator, null, null, null,
				null, null);

			// The 4 is the three buckets plus __CastFrom.
			Utils.BeginClassRegister(typeof(Tool.QiniuWrapper.Bucket), L, null, 4, 0, 0);
			Utils.RegisterObject(L, translator, -4, "TestBucket", Tool.QiniuWrapper.Bucket.TestBucket);
			Utils.RegisterObject(L, translator, -4, "LogBucket", Tool.QiniuWrapper.Bucket.LogBucket);
			Utils.RegisterObject(L, translator, -4, "ReleaseBucket", Tool.QiniuWrapper.Bucket.ReleaseBucket);
			Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
			Utils.EndClassRegister(typeof(Tool.QiniuWrapper.Bucket), L, translator);
		}
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CastFrom(RealStatePtr L)
		{
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaTypes lua_type = LuaAPI.lua_type(L, 1);
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                // A number is cast directly: 1 produces (Bucket)1 with no check against the named
                // buckets.
                translator.PushToolQiniuWrapperBucket(L, (Tool.QiniuWrapper.Bucket)LuaAPI.xlua_tointeger(L, 1));
            }
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
                // Each name is tested in turn until one matches; "LogBucket" pushes
                // Bucket.LogBucket.
                if (LuaAPI.xlua_is_eq_str(L, 1, "TestBucket")) 
				{
                    translator.PushToolQiniuWrapperBucket(L, Tool.QiniuWrapper.Bucket.TestBucket);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "LogBucket")) 
				{
                    translator.PushToolQiniuWrapperBucket(L, Tool.QiniuWrapper.Bucket.LogBucket);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "ReleaseBucket")) 
				{
                    translator.PushToolQiniuWrapperBucket(L, Tool.QiniuWrapper.Bucket.ReleaseBucket);
                }
                else
                {
                    return LuaAPI.luaL_error(L, "invalid string for Tool.QiniuWrapper.Bucket!");
                }                    
            }
            else
            {
                // Values that are neither numbers nor strings fail with a Lua error that names the
                // received type.
                return LuaAPI.luaL_error(L, "invalid lua type for Tool.QiniuWrapper.Bucket! Expect number or string, got + " + lua_type);
            }

            // The converted Bucket is the one value returned to Lua.
            return 1;
        }
    }
}
