/*
 * Exposes the Logic.WebViewState enum to Lua scripts. __Register places the five named states and
 * a __CastFrom function in a class table for the given Lua state. __CastFrom turns a number or a
 * state name from Lua into the enum and pushes it. Both methods find their ObjectTranslator
 * through the pool, keyed by that state.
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
    public class LogicWebViewStateWrap
    {
		public static void __Register(RealStatePtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			// No instance methods, getters or setters are registered, so instances of the enum get
			// no members of their own in Lua.
			Utils.BeginObjectRegister(typeof(Logic.WebViewState), L, translator, 0, 0, 0, 0, -1);
			Utils.EndObjectRegister(typeof(Logic.WebViewState), L, translator, null, null, null,
				null, null);

			// The 6 counts the five states and __CastFrom added below.
			Utils.BeginClassRegister(typeof(Logic.WebViewState), L, null, 6, 0, 0);
			Utils.RegisterObject(L, translator, -4, "OnPageStarted", Logic.WebViewState.OnPageStarted);
			Utils.RegisterObject(L, translator, -4, "OnPageFinished", Logic.WebViewState.OnPageFinished);
			Utils.RegisterObject(L, translator, -4, "OnPageErrorReceived", Logic.WebViewState.OnPageErrorReceived);
			Utils.RegisterObject(L, translator, -4, "OnWebContentProcessTerminated", Logic.WebViewState.OnWebContentProcessTerminated);
			Utils.RegisterObject(L, translator, -4, "OnShouldClose", Logic.WebViewState.OnShouldClose);
			Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
			Utils.EndClassRegister(typeof(Logic.WebViewState), L, translator);
		}
        
        /// <summary>
        /// Marked as a Lua C function callback so native code can call it in AOT builds.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CastFrom(RealStatePtr L)
		{
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            LuaTypes lua_type = LuaAPI.lua_type(L, 1);
            // Integers are cast directly; 1 yields (WebViewState)1 without being checked against
            // the named states.
            if (lua_type == LuaTypes.LUA_TNUMBER)
            {
                translator.PushLogicWebViewState(L, (Logic.WebViewState)LuaAPI.xlua_tointeger(L, 1));
            }
            else if(lua_type == LuaTypes.LUA_TSTRING)
            {
                // Names are checked one by one; "OnPageFinished" pushes
                // WebViewState.OnPageFinished.
                if (LuaAPI.xlua_is_eq_str(L, 1, "OnPageStarted")) 
				{
                    translator.PushLogicWebViewState(L, Logic.WebViewState.OnPageStarted);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "OnPageFinished")) 
				{
                    translator.PushLogicWebViewState(L, Logic.WebViewState.OnPageFinished);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "OnPageErrorReceived")) 
				{
                    translator.PushLogicWebViewState(L, Logic.WebViewState.OnPageErrorReceived);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "OnWebContentProcessTerminated")) 
				{
                    translator.PushLogicWebViewState(L, Logic.WebViewState.OnWebContentProcessTerminated);
                }
                else if (LuaAPI.xlua_is_eq_str(L, 1, "OnShouldClose")) 
				{
                    translator.PushLogicWebViewState(L, Logic.WebViewState.OnShouldClose);
                }
                else
                {
                    return LuaAPI.luaL_error(L, "invalid string for Logic.WebViewState!");
                }                    
            }
            else
            {
                // Arguments that are neither number nor string fail with a Lua error that includes
                // the received type.
                return LuaAPI.luaL_error(L, "invalid lua type for Logic.WebViewState! Expect number or string, got + " + lua_type);
            }

            return 1;
        }
    }
}
