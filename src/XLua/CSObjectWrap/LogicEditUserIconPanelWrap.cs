/*
 * Exposes Logic.EditUserIconPanel to Lua through xLua, binding three instance methods, six
 * readable fields, six writable fields and a constructor that takes no arguments. Lua calls arrive
 * as static callbacks that receive only the state pointer. Each callback finds that state's
 * ObjectTranslator, takes the panel from stack slot 1, performs one call, read or write, and
 * returns the number of values it left on the stack. The fields hold different types (Button,
 * CanvasGroup, GameObject and Texture2D), so each setter names its own target type when converting
 * the Lua value. Exceptions are caught in every callback and surface in Lua as errors.
 */
using System;
using XLua;

namespace XLua.CSObjectWrap
{
    public class LogicEditUserIconPanelWrap
    {
		public LogicEditUserIconPanelWrap()
		{
		}
		
		/// <summary>
		/// Object registration comes first and class registration second. Each phase must end
		/// before the next begins, because the registrations write into tables that the matching
		/// Begin call placed at fixed stack offsets.
		/// </summary>
		public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(Logic.EditUserIconPanel);
			// The counts 0, 3, 6, 6 presize the metamethod, method, getter and setter tables. They
			// equal the three methods, six getters and six setters registered below.
			Utils.BeginObjectRegister(type, L, translator, 0, 3, 6, 6, -1);
			Utils.RegisterFunc(L, -3, "Display", (XLua.LuaDLL.lua_CSFunction)_m_Display);
            Utils.RegisterFunc(L, -3, "Hiding", (XLua.LuaDLL.lua_CSFunction)_m_Hiding);
            // The method is bound under the exact name _OpenAlbun, so Lua scripts must call
            // panel:_OpenAlbun() with that spelling.
            Utils.RegisterFunc(L, -3, "_OpenAlbun", (XLua.LuaDLL.lua_CSFunction)_m__OpenAlbun);
            Utils.RegisterFunc(L, -2, "BackBtn", (XLua.LuaDLL.lua_CSFunction)_g_get_BackBtn);
            Utils.RegisterFunc(L, -2, "OpenCameraBtn", (XLua.LuaDLL.lua_CSFunction)_g_get_OpenCameraBtn);
            Utils.RegisterFunc(L, -2, "OpenAlbumBtn", (XLua.LuaDLL.lua_CSFunction)_g_get_OpenAlbumBtn);
            Utils.RegisterFunc(L, -2, "selfGo", (XLua.LuaDLL.lua_CSFunction)_g_get_selfGo);
            Utils.RegisterFunc(L, -2, "Mask", (XLua.LuaDLL.lua_CSFunction)_g_get_Mask);
            Utils.RegisterFunc(L, -2, "tex", (XLua.LuaDLL.lua_CSFunction)_g_get_tex);
            Utils.RegisterFunc(L, -1, "BackBtn", (XLua.LuaDLL.lua_CSFunction)_s_set_BackBtn);
            Utils.RegisterFunc(L, -1, "OpenCameraBtn", (XLua.LuaDLL.lua_CSFunction)_s_set_OpenCameraBtn);
            Utils.RegisterFunc(L, -1, "OpenAlbumBtn", (XLua.LuaDLL.lua_CSFunction)_s_set_OpenAlbumBtn);
            Utils.RegisterFunc(L, -1, "selfGo", (XLua.LuaDLL.lua_CSFunction)_s_set_selfGo);
            Utils.RegisterFunc(L, -1, "Mask", (XLua.LuaDLL.lua_CSFunction)_s_set_Mask);
            Utils.RegisterFunc(L, -1, "tex", (XLua.LuaDLL.lua_CSFunction)_s_set_tex);
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // Binds __CreateInstance as the handler for calling the class table from Lua.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			Utils.EndClassRegister(type, L, translator);

        }
		
		/// <summary>
		/// A top of 1 means only the class table is on the stack, so no user arguments were passed.
		/// Any other count skips the block and reaches the argument error below.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CreateInstance(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                if(XLua.LuaDLL.Lua.lua_gettop(L) == 1)
                {
                    Logic.EditUserIconPanel panel = new Logic.EditUserIconPanel();
                    translator.Push(L, panel);
                    
                    return 1;
                }
                
            }
            catch(System.Exception exc)
            {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
            // For example, CS.Logic.EditUserIconPanel(x) leaves a top of 2 and ends here with an
            // error instead of a panel.
            return XLua.LuaDLL.Lua.luaL_error(L, "invalid arguments to Logic.EditUserIconPanel constructor!");
        }
        
		/// <summary>
		/// Invoked as panel:Display(). The panel comes from slot 1, and 0 is returned because
		/// nothing is pushed.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m_Display(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A wrong object type in slot 1 makes this cast throw, which the catch reports to
                // Lua as an error.
                Logic.EditUserIconPanel panel = (Logic.EditUserIconPanel)translator.FastGetCSObj(L, 1);
				panel.Display(  );
				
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
                Logic.EditUserIconPanel panel = (Logic.EditUserIconPanel)translator.FastGetCSObj(L, 1);
				panel.Hiding(  );
				
				return 0;
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
        }
        
        /// <summary>
        /// Forwards to the panel's _OpenAlbun with no arguments and pushes no result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _m__OpenAlbun(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditUserIconPanel panel = (Logic.EditUserIconPanel)translator.FastGetCSObj(L, 1);
				panel._OpenAlbun(  );
				
				return 0;
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
        }
        
        
		/// <summary>
		/// Getter: it pushes the panel's BackBtn and reports one value. The return of 1 follows the
		/// try so that the error path can return its own value.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_BackBtn(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditUserIconPanel panel = (Logic.EditUserIconPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.BackBtn);
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
            
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_OpenCameraBtn(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditUserIconPanel panel = (Logic.EditUserIconPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.OpenCameraBtn);
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
            
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_OpenAlbumBtn(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditUserIconPanel panel = (Logic.EditUserIconPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.OpenAlbumBtn);
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
            
            return 1;
        }
        
        /// <summary>
        /// Pushes selfGo. The matching setter converts to UnityEngine.CanvasGroup, so scripts get a
        /// CanvasGroup here, not a GameObject.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_selfGo(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditUserIconPanel panel = (Logic.EditUserIconPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.selfGo);
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
            
            return 1;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_Mask(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditUserIconPanel panel = (Logic.EditUserIconPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.Mask);
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
            
            return 1;
        }
        
        /// <summary>
        /// Pushes the Texture2D held in tex as a single result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _g_get_tex(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditUserIconPanel panel = (Logic.EditUserIconPanel)translator.FastGetCSObj(L, 1);
                translator.Push(L, panel.tex);
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
            
            return 1;
        }
        
        /// <summary>
        /// Setter for panel.BackBtn = value: the value comes from slot 2 and is converted to a
        /// Button before assignment. No value is returned to Lua.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_BackBtn(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditUserIconPanel panel = (Logic.EditUserIconPanel)translator.FastGetCSObj(L, 1);
                panel.BackBtn = (UnityEngine.UI.Button)translator.GetObject(L, 2, typeof(UnityEngine.UI.Button));
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
            
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OpenCameraBtn(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditUserIconPanel panel = (Logic.EditUserIconPanel)translator.FastGetCSObj(L, 1);
                panel.OpenCameraBtn = (UnityEngine.UI.Button)translator.GetObject(L, 2, typeof(UnityEngine.UI.Button));
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
            
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_OpenAlbumBtn(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditUserIconPanel panel = (Logic.EditUserIconPanel)translator.FastGetCSObj(L, 1);
                panel.OpenAlbumBtn = (UnityEngine.UI.Button)translator.GetObject(L, 2, typeof(UnityEngine.UI.Button));
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
            
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_selfGo(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditUserIconPanel panel = (Logic.EditUserIconPanel)translator.FastGetCSObj(L, 1);
                // Slot 2 must convert to a CanvasGroup. Assigning a GameObject from Lua fails the
                // conversion or the cast here rather than storing it.
                panel.selfGo = (UnityEngine.CanvasGroup)translator.GetObject(L, 2, typeof(UnityEngine.CanvasGroup));
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
            
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_Mask(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditUserIconPanel panel = (Logic.EditUserIconPanel)translator.FastGetCSObj(L, 1);
                // Mask is stored as a GameObject, unlike selfGo, so the conversion here asks for
                // typeof(UnityEngine.GameObject).
                panel.Mask = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
            
            return 0;
        }
        
        [MonoPInvokeCallbackAttribute(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int _s_set_tex(System.IntPtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.EditUserIconPanel panel = (Logic.EditUserIconPanel)translator.FastGetCSObj(L, 1);
                // The texture from slot 2 is converted to Texture2D and stored in tex. Returning 0
                // means the assignment yields no values.
                panel.tex = (UnityEngine.Texture2D)translator.GetObject(L, 2, typeof(UnityEngine.Texture2D));
            } catch(System.Exception exc) {
                return XLua.LuaDLL.Lua.luaL_error(L, "c# exception:" + exc);
            }
            
            return 0;
        }
    }
}
