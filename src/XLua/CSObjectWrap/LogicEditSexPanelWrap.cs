/*
 * Exposes Logic.EditSexPanel to Lua through xLua. __Register fills the instance method, getter and
 * setter tables and installs a constructor. After that, each static callback serves one member.
 * Every callback takes the same path: it finds the ObjectTranslator for the Lua state, reads the
 * panel from stack slot 1, reads any further arguments from slot 2 upward, calls or accesses the
 * C# member, and returns how many values it pushed. Any C# exception is caught and raised into Lua
 * as an error carrying the exception text, so failures show up as Lua errors and do not escape the
 * callback.
 */
using System;
using XLua;

namespace XLua.CSObjectWrap
{
    public class LogicEditSexPanelWrap
    {
		public LogicEditSexPanelWrap()
		{
		}
		
		/// <summary>
		/// Builds the Lua-side metadata for the panel in two phases: an object phase for instance
		/// members, then a class phase for the constructor. Each Begin call is paired with its End
		/// call. The RegisterFunc calls between them depend on the tables that the Begin call left
		/// on the stack.
		/// </summary>
		public static void __Register(System.IntPtr L)
        {
            // Every callback repeats this lookup for its own L instead of caching a translator,
            // because the translator found for L is the one that converts objects for that state.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(Logic.EditSexPanel);
			// The counts 0, 5, 4, 4 presize the metamethod, method, getter and setter tables. They
			// match what follows: five methods, four getters and four setters. Keep these numbers
			// in step when a member is added or removed.
			Utils.BeginObjectRegister(type, L, translator, 0, 5, 4, 4, -1);
			// Index -3 is the method table pushed by BeginObjectRegister; -2 and -1 below are the
			// getter and setter tables.
			Utils.RegisterFunc(L, -3, "Display", (XLua.LuaDLL.lua_CSFunction)_m_Display);
            Utils.RegisterFunc(L, -3, "AddBtnListener", (XLua.LuaDLL.lua_CSFunction)_m_AddBtnListener);
            Utils.RegisterFunc(L, -3, "GetImage", (XLua.LuaDLL.lua_CSFunction)_m_GetImage);
            Utils.RegisterFunc(L, -3, "ClosePanel", (XLua.LuaDLL.lua_CSFunction)_m_ClosePanel);
            Utils.RegisterFunc(L, -3, "Hiding", (XLua.LuaDLL.lua_CSFunction)_m_Hiding);
            // Field names appear twice, once among the getters and once among the setters. Reads
            // go through the getter table and assignments through the setter table.
            Utils.RegisterFunc(L, -2, "boyBtn", (XLua.LuaDLL.lua_CSFunction)_g_get_boyBtn);
            Utils.RegisterFunc(L, -2, "girlBtn", (XLua.LuaDLL.lua_CSFunction)_g_get_girlBtn);
            Utils.RegisterFunc(L, -2, "boyImage", (XLua.LuaDLL.lua_CSFunction)_g_get_boyImage);
            Utils.RegisterFunc(L, -2, "girlImage", (XLua.LuaDLL.lua_CSFunction)_g_get_girlImage);
            Utils.RegisterFunc(L, -1, "boyBtn", (XLua.LuaDLL.lua_CSFunction)_s_set_boyBtn);
            Utils.RegisterFunc(L, -1, "girlBtn", (XLua.LuaDLL.lua_CSFunction)_s_set_girlBtn);
            Utils.RegisterFunc(L, -1, "boyImage", (XLua.LuaDLL.lua_CSFunction)_s_set_boyImage);
            Utils.RegisterFunc(L, -1, "girlImage", (XLua.LuaDLL.lua_CSFunction)_s_set_girlImage);
            // All optional hooks are passed as null; this call only finishes the instance metadata
            // from the tables filled above.
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // Installs __CreateInstance as what runs when Lua calls the class itself, as in
            // CS.Logic.EditSexPanel().
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			Utils.EndClassRegister(type, L, translator);

        }
		
		/// <summary>
		/// The class table arrives as the first argument, so a stack top of exactly 1 means the
		/// caller gave no arguments. Only that case builds a panel.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                if(XLua.LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    Logic.EditSexPanel panel = new Logic.EditSexPanel();
                    // The new panel is pushed to Lua, and returning 1 reports one result on the
                    // stack.
                    translator.Push(L, panel);
                    
                    return 1;
                }
                
            }
            catch(System.Exception exc)
            {
                // luaL_error raises a Lua error instead of returning normally; its value is
                // returned only to fit the callback signature.
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
            // Reached whenever arguments are supplied. For example, CS.Logic.EditSexPanel(1) gives
            // a top of 2 and lands here.
            return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to Logic.EditSexPanel constructor!");
        }
        
		/// <summary>
		/// Called as panel:Display() from Lua, so slot 1 holds the panel. Nothing is pushed back,
		/// hence the 0.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Display(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // If slot 1 holds an object of another type, this cast throws, and the catch turns
                // that into a Lua error.
                Logic.EditSexPanel panel = (Logic.EditSexPanel)translator.FastGetCSObj(L, 1);
				panel.Display(  );
				
				return 0;
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
        }
        
		/// <summary>
		/// Expects panel:AddBtnListener(button, fn). Slot 2 is converted to a Button and slot 3 to
		/// an Action. The bool the panel returns is pushed as the single result.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_AddBtnListener(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditSexPanel panel = (Logic.EditSexPanel)translator.FastGetCSObj(L, 1);
                UnityEngine.UI.Button button = (UnityEngine.UI.Button)translator.GetObject(L, 2, typeof(UnityEngine.UI.Button));
                // The Lua function is wrapped as a System.Action, so C# code can invoke it even
                // after this callback has returned.
                System.Action callback = translator.GetDelegate<System.Action>(L, 3);
                
                bool ret = panel.AddBtnListener( button, callback );
                XLua.LuaDLL.Lua.lua_pushboolean(L, ret);
                
                
                
                return 1;
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
        }
        
		/// <summary>
		/// Slot 2 is read as an integer and forwarded as the index. No value is pushed, so the Lua
		/// call yields nothing.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_GetImage(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditSexPanel panel = (Logic.EditSexPanel)translator.FastGetCSObj(L, 1);
                int index = XLua.LuaDLL.Lua.xlua_tointeger(L, 2);
                
                panel.GetImage( index );
                
                
                
                return 0;
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_ClosePanel(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditSexPanel panel = (Logic.EditSexPanel)translator.FastGetCSObj(L, 1);
				panel.ClosePanel(  );
				
				return 0;
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
        }
        
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Hiding(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditSexPanel panel = (Logic.EditSexPanel)translator.FastGetCSObj(L, 1);
				panel.Hiding(  );
				
				return 0;
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
        }
        
        
		/// <summary>
		/// Field getter: self is at slot 1 and the field value is pushed. The return of 1 sits
		/// after the try, so it applies whenever no exception occurred.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_boyBtn(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditSexPanel panel = (Logic.EditSexPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.boyBtn);
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
            
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_girlBtn(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditSexPanel panel = (Logic.EditSexPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.girlBtn);
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
            
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_boyImage(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditSexPanel panel = (Logic.EditSexPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.boyImage);
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
            
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_girlImage(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditSexPanel panel = (Logic.EditSexPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.girlImage);
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
            
            return 1;
        }
        
        
        /// <summary>
        /// Field setter: in an assignment such as panel.boyBtn = b, the new value is in slot 2. It
        /// is converted to a Button before being stored, and a setter leaves nothing on the stack,
        /// so it returns 0.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_boyBtn(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditSexPanel panel = (Logic.EditSexPanel)translator.FastGetCSObj(L, 1);
                panel.boyBtn = (UnityEngine.UI.Button)translator.GetObject(L, 2, typeof(UnityEngine.UI.Button));
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
            
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_girlBtn(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditSexPanel panel = (Logic.EditSexPanel)translator.FastGetCSObj(L, 1);
                panel.girlBtn = (UnityEngine.UI.Button)translator.GetObject(L, 2, typeof(UnityEngine.UI.Button));
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
            
            return 0;
        }
        
        /// <summary>
        /// Same pattern as the button setters, but slot 2 is converted to UnityEngine.UI.Image to
        /// match the image fields.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_boyImage(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditSexPanel panel = (Logic.EditSexPanel)translator.FastGetCSObj(L, 1);
                panel.boyImage = (UnityEngine.UI.Image)translator.GetObject(L, 2, typeof(UnityEngine.UI.Image));
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
            
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_girlImage(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditSexPanel panel = (Logic.EditSexPanel)translator.FastGetCSObj(L, 1);
                panel.girlImage = (UnityEngine.UI.Image)translator.GetObject(L, 2, typeof(UnityEngine.UI.Image));
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
            
            return 0;
        }
    }
}
