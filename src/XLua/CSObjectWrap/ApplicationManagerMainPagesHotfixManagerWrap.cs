/*
 * Exposes ApplicationManager.MainPagesHotfixManager to Lua through xLua. __Register binds seven
 * Lua method names to static callbacks and sets __CreateInstance as the constructor. Each callback
 * finds the ObjectTranslator for the Lua state, takes the target object from stack slot 1 and any
 * argument from slot 2, calls the C# method, and returns how many values it left on the Lua stack.
 * C# exceptions are turned into Lua errors with luaL_error rather than being let through the
 * native call boundary. __Register must run for a Lua state before Lua code in that state uses
 * these names.
 */
using System;
using XLua;
namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    using LuaAPI = XLua.LuaDLL.Lua;
    public class ApplicationManagerMainPagesHotfixManagerWrap 
    {
        
		public ApplicationManagerMainPagesHotfixManagerWrap()
		{
		}
		
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(ApplicationManager.MainPagesHotfixManager);
			// The 7 is the size of the instance method table and matches the seven RegisterFunc
			// calls below, so adding or removing a binding means changing this count as well.
			Utils.BeginObjectRegister(type, L, translator, 0, 7, 0, 0,-1);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowHotfixUI", _m_ShowHotfixUI);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnLoadHotfixComplete", _m_OnLoadHotfixComplete);
			// Lua scripts must use this exact registered name, with its spelling as written,
			// because lookup is by this string.
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnLoadHoitfixCompleteHotfix", _m_OnLoadHoitfixCompleteHotfix);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnLoadHotfixFailed", _m_OnLoadHotfixFailed);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnLoadProcessUpdate", _m_OnLoadProcessUpdate);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "ReleaseAll", _m_ReleaseAll);
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "CloseHotfixUI", _m_CloseHotfixUI);
			
			
			// Ends the instance registration without passing any custom indexing functions, so Lua
			// sees only the seven methods above.
			Utils.EndObjectRegister(type, L, translator, null, null, 
			    null, null, null);

            // Registers __CreateInstance as the function Lua runs when it calls the type table; no
            // static methods or fields are added before EndClassRegister.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            Utils.EndClassRegister(type, L, translator);
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
			try {
				ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Calling the type through __call passes the type table itself as argument 1, so a
                // call with no arguments from Lua gives a top of 1. A call with one argument gives
                // 2, skips this branch and reaches the invalid-arguments error.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    ApplicationManager.MainPagesHotfixManager obj = new ApplicationManager.MainPagesHotfixManager();
                    translator.Push(L, obj);
                    // One result is returned, the new object that was just pushed.
                    return 1;
                }
                
            }
            catch(System.Exception e)
            {
                // The message holds the full exception text, including its stack trace. luaL_error
                // raises the Lua error itself, so the returned value only satisfies the C#
                // signature.
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to ApplicationManager.MainPagesHotfixManager constructor!");
            
        }
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ShowHotfixUI(System.IntPtr L)
        {
            try {
            
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                // Colon-syntax calls in Lua put self in slot 1. If that slot holds another type,
                // the cast throws InvalidCastException. If it holds null, the method call throws
                // NullReferenceException. The catch below turns both into Lua errors.
                ApplicationManager.MainPagesHotfixManager gen_to_be_invoked = (ApplicationManager.MainPagesHotfixManager)translator.FastGetCSObj(L, 1);
                    
                
                {
                    // A Lua number in slot 2 comes through in string form, and nil or a missing
                    // argument gives null, which is passed on unchanged.
                    string name = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.ShowHotfixUI( name );
                    
                    
                    
                    // The C# method returns void, so no values are pushed and 0 is returned.
                    return 0;
                }
                
                
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnLoadHotfixComplete(System.IntPtr L)
        {
            try {
            
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                ApplicationManager.MainPagesHotfixManager gen_to_be_invoked = (ApplicationManager.MainPagesHotfixManager)translator.FastGetCSObj(L, 1);
                    
                
                {
                    string name = LuaAPI.lua_tostring(L, 2);
                    
                    // The argument from Lua is passed straight through, with no check on its
                    // value.
                    gen_to_be_invoked.OnLoadHotfixComplete( name );
                    
                    
                    
                    return 0;
                }
                
                
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnLoadHoitfixCompleteHotfix(System.IntPtr L)
        {
            try {
            
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                ApplicationManager.MainPagesHotfixManager gen_to_be_invoked = (ApplicationManager.MainPagesHotfixManager)translator.FastGetCSObj(L, 1);
                    
                
                {
                    // Read in the same way as the name argument of the other callbacks; only the
                    // parameter name differs.
                    string url = LuaAPI.lua_tostring(L, 2);
                    
                    gen_to_be_invoked.OnLoadHoitfixCompleteHotfix( url );
                    
                    
                    
                    return 0;
                }
                
                
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnLoadHotfixFailed(System.IntPtr L)
        {
            try {
            
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                ApplicationManager.MainPagesHotfixManager gen_to_be_invoked = (ApplicationManager.MainPagesHotfixManager)translator.FastGetCSObj(L, 1);
                    
                
                {
                    string name = LuaAPI.lua_tostring(L, 2);
                    
                    // Any exception this call raises on the C# side reaches Lua as a "c#
                    // exception:" error from the catch block.
                    gen_to_be_invoked.OnLoadHotfixFailed( name );
                    
                    
                    
                    return 0;
                }
                
                
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_OnLoadProcessUpdate(System.IntPtr L)
        {
            try {
            
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                ApplicationManager.MainPagesHotfixManager gen_to_be_invoked = (ApplicationManager.MainPagesHotfixManager)translator.FastGetCSObj(L, 1);
                    
                
                {
                    // lua_tonumber returns 0 for a value that is not a number and cannot be
                    // converted, so a missing argument reports progress as 0. The double is
                    // narrowed to float: 0.1 from Lua becomes the nearest float, about
                    // 0.100000001.
                    float value = (float)LuaAPI.lua_tonumber(L, 2);
                    
                    gen_to_be_invoked.OnLoadProcessUpdate( value );
                    
                    
                    
                    return 0;
                }
                
                
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ReleaseAll(System.IntPtr L)
        {
            try {
            
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                ApplicationManager.MainPagesHotfixManager gen_to_be_invoked = (ApplicationManager.MainPagesHotfixManager)translator.FastGetCSObj(L, 1);
                    
                
                {
                    
                    // The C# method takes no parameters, so nothing past self is read and any
                    // extra Lua arguments are ignored.
                    gen_to_be_invoked.ReleaseAll(  );
                    
                    
                    
                    return 0;
                }
                
                
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_CloseHotfixUI(System.IntPtr L)
        {
            try {
            
			
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            
                ApplicationManager.MainPagesHotfixManager gen_to_be_invoked = (ApplicationManager.MainPagesHotfixManager)translator.FastGetCSObj(L, 1);
                    
                
                {
                    string name = LuaAPI.lua_tostring(L, 2);
                    
                    // Lua receives nothing back from this call; the 0 below means no return
                    // values.
                    gen_to_be_invoked.CloseHotfixUI( name );
                    
                    
                    
                    return 0;
                }
                
                
                
            } catch (System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
		
		
		
		
    }
}
