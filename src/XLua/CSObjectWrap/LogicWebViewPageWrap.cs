/*
 * Exposes Logic.WebViewPage to Lua through XLua. __Register puts the instance methods, getters and
 * setters into the type's Lua tables and sets __CreateInstance as the constructor. Each wrapper
 * then finds the ObjectTranslator for the calling Lua state, takes the page from stack slot 1,
 * reads any further arguments, calls the matching C# member and pushes any result back. Because
 * the page is always slot 1, Lua must call the methods with colon syntax, as in page:Load(url).
 * Any C# exception is caught and raised as a Lua error carrying the exception text.
 */
using System;
using XLua;
using XLua.LuaDLL;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

namespace XLua.CSObjectWrap
{
    public class LogicWebViewPageWrap
    {
        public static void __Register(RealStatePtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(Logic.WebViewPage);
            // The counts 12, 4 and 4 match the method, getter and setter registrations that
            // follow. Keep them in step when a member is added or removed; the leading 0 means no
            // metamethods are registered.
            Utils.BeginObjectRegister(type, L, translator, 0, 12, 4, 4, -1);

            // Each name is the key Lua uses to look the method up, so it must stay spelled exactly
            // as shown, including the names of the C# members it wraps.
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Display", _m_Display);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Redisplay", _m_Redisplay);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Hiding", _m_Hiding);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Freeze", _m_Freeze);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "ShowWebViewPanel", _m_ShowWebViewPanel);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Load", _m_Load);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "HideWebViewPanel", _m_HideWebViewPanel);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "CloseWebViewPage", _m_CloseWebViewPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "UnityCallWebView", _m_UnityCallWebView);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnPageErrorReceived", _m_OnPageErrorReceived);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnShouldClose", _m_OnShouldClose);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "CloseWebView", _m_CloseWebView);

            // Each getter shares its name with a setter below, so page.webView on the Lua side
            // reads through the getter and page.webView = x writes through the setter.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "BackBtn", _g_get_BackBtn);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "webView", _g_get_webView);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "webViewPre", _g_get_webViewPre);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ViewContenet", _g_get_ViewContenet);

            Utils.RegisterFunc(L, Utils.SETTER_IDX, "BackBtn", _s_set_BackBtn);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "webView", _s_set_webView);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "webViewPre", _s_set_webViewPre);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ViewContenet", _s_set_ViewContenet);

            // Null is passed for every optional hook, so lookups on a page use only the tables
            // filled above.
            Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

            // __CreateInstance becomes the function run when Lua calls the class table; no static
            // getters or setters are registered.
            Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
            Utils.EndClassRegister(type, L, translator);
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int __CreateInstance(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // A call on the class table passes the table itself as slot 1, so a top of 1 means
                // no constructor arguments. For example, WebViewPage() gives 1 and builds an
                // instance, while WebViewPage(x) gives 2 and falls through to the error below.
                if (LuaAPI.lua_gettop(L) == 1)
                {
                    Logic.WebViewPage instance = new Logic.WebViewPage();
                    // Push hands the new object to Lua through the translator, so later wrappers
                    // can get it back from slot 1; the 1 returned tells Lua one value was pushed.
                    translator.Push(L, instance);
                    return 1;
                }
            }
            catch (Exception e)
            {
                // Concatenating the exception uses its ToString, so the Lua error text carries the
                // exception type, message and stack trace.
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // Reached only when the argument count is not 1; no other constructor overload is
            // offered.
            return LuaAPI.luaL_error(L, "invalid arguments to Logic.WebViewPage constructor!");
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_Display(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // FastGetCSObj reads slot 1 without a type check. If that slot is not a
                // WebViewPage, the cast or the call throws, and the catch turns it into a Lua
                // error.
                Logic.WebViewPage page = (Logic.WebViewPage)translator.FastGetCSObj(L, 1);
                page.Display();
                // Display returns nothing, so 0 results go back to Lua; any extra Lua arguments
                // are ignored.
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_Redisplay(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.WebViewPage page = (Logic.WebViewPage)translator.FastGetCSObj(L, 1);
                // Same shape as Display: only the page is read and nothing is returned.
                page.Redisplay();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_Hiding(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.WebViewPage page = (Logic.WebViewPage)translator.FastGetCSObj(L, 1);
                // Same shape as Display; only slot 1 is read.
                page.Hiding();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_Freeze(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.WebViewPage page = (Logic.WebViewPage)translator.FastGetCSObj(L, 1);
                // Same shape as Display; only slot 1 is read.
                page.Freeze();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_ShowWebViewPanel(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.WebViewPage page = (Logic.WebViewPage)translator.FastGetCSObj(L, 1);
                // lua_tostring gives a Lua number as its text form and gives null for nil or other
                // types. The value is passed to ShowWebViewPanel without any check.
                string url = LuaAPI.lua_tostring(L, 2);
                page.ShowWebViewPanel(url);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_Load(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.WebViewPage page = (Logic.WebViewPage)translator.FastGetCSObj(L, 1);
                // Read exactly as in ShowWebViewPanel; only slots 1 and 2 are used, so arguments
                // past the URL are dropped.
                string url = LuaAPI.lua_tostring(L, 2);
                page.Load(url);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_HideWebViewPanel(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.WebViewPage page = (Logic.WebViewPage)translator.FastGetCSObj(L, 1);
                // Takes no arguments past the page and returns nothing to Lua.
                page.HideWebViewPanel();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_CloseWebViewPage(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.WebViewPage page = (Logic.WebViewPage)translator.FastGetCSObj(L, 1);
                // Takes no arguments past the page and returns nothing to Lua.
                page.CloseWebViewPage();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_UnityCallWebView(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.WebViewPage page = (Logic.WebViewPage)translator.FastGetCSObj(L, 1);
                // Asking for typeof(object) lets any Lua value through. The translator's default
                // conversion decides what C# form the page receives.
                object data = translator.GetObject(L, 2, typeof(object));
                page.UnityCallWebView(data);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_OnPageErrorReceived(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.WebViewPage page = (Logic.WebViewPage)translator.FastGetCSObj(L, 1);
                // Arguments are read strictly by position (view, code, message), so a Lua caller
                // must keep this order even when forwarding an error event.
                UniWebView view = (UniWebView)translator.GetObject(L, 2, typeof(UniWebView));
                // Slot 3 is read as an integer without a type check, so a missing or non-numeric
                // code is not rejected here.
                int errorCode = LuaAPI.xlua_tointeger(L, 3);
                string errorMessage = LuaAPI.lua_tostring(L, 4);
                page.OnPageErrorReceived(view, errorCode, errorMessage);
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_OnShouldClose(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.WebViewPage page = (Logic.WebViewPage)translator.FastGetCSObj(L, 1);
                // The count includes the page in slot 1, so 2 means one real argument and 1 means
                // none.
                int argCount = LuaAPI.lua_gettop(L);
                // Chosen for page:OnShouldClose(view) when slot 2 passes the translator's
                // UniWebView assignability check. The boolean result is pushed as one Lua value.
                if (argCount == 2 && translator.Assignable<UniWebView>(L, 2))
                {
                    UniWebView view = (UniWebView)translator.GetObject(L, 2, typeof(UniWebView));
                    bool result = page.OnShouldClose(view);
                    LuaAPI.lua_pushboolean(L, result);
                    return 1;
                }
                // With no argument, the call goes ahead with a null view, so the C# method must
                // allow that case.
                if (argCount == 1)
                {
                    bool result = page.OnShouldClose(null);
                    LuaAPI.lua_pushboolean(L, result);
                    return 1;
                }
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // Reached when neither branch matched, for example a count of 3 or a non-view value in
            // slot 2.
            return LuaAPI.luaL_error(L, "invalid arguments to Logic.WebViewPage.OnShouldClose!");
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _m_CloseWebView(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.WebViewPage page = (Logic.WebViewPage)translator.FastGetCSObj(L, 1);
                // Takes no arguments past the page and returns nothing to Lua.
                page.CloseWebView();
                return 0;
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _g_get_BackBtn(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.WebViewPage page = (Logic.WebViewPage)translator.FastGetCSObj(L, 1);
                // Push hands the current field value to Lua; no copy or conversion is made here
                // beyond what the translator does.
                translator.Push(L, page.BackBtn);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // This return sits outside the try, so it is reached only when the push succeeded. It
            // reports exactly one result.
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _g_get_webView(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.WebViewPage page = (Logic.WebViewPage)translator.FastGetCSObj(L, 1);
                // Same pattern as BackBtn: the current webView value is pushed as the single
                // result.
                translator.Push(L, page.webView);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _g_get_webViewPre(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.WebViewPage page = (Logic.WebViewPage)translator.FastGetCSObj(L, 1);
                // Same pattern as BackBtn: the current webViewPre value is pushed as the single
                // result.
                translator.Push(L, page.webViewPre);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _g_get_ViewContenet(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.WebViewPage page = (Logic.WebViewPage)translator.FastGetCSObj(L, 1);
                // Same pattern as BackBtn: the current ViewContenet value is pushed as the single
                // result.
                translator.Push(L, page.ViewContenet);
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _s_set_BackBtn(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.WebViewPage page = (Logic.WebViewPage)translator.FastGetCSObj(L, 1);
                // Slot 2 holds the value being assigned. If GetObject cannot supply it as a
                // Button, the cast throws and becomes a Lua error, leaving the field unchanged.
                page.BackBtn = (UnityEngine.UI.Button)translator.GetObject(L, 2, typeof(UnityEngine.UI.Button));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // A setter leaves no results for Lua, so 0 is returned once the assignment has been
            // made.
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _s_set_webView(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.WebViewPage page = (Logic.WebViewPage)translator.FastGetCSObj(L, 1);
                // Same pattern as the BackBtn setter, converting slot 2 to UniWebView before it is
                // stored.
                page.webView = (UniWebView)translator.GetObject(L, 2, typeof(UniWebView));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _s_set_webViewPre(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.WebViewPage page = (Logic.WebViewPage)translator.FastGetCSObj(L, 1);
                // Same pattern as the webView setter; the two fields are set on their own, and
                // nothing here keeps them in step.
                page.webViewPre = (UniWebView)translator.GetObject(L, 2, typeof(UniWebView));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _s_set_ViewContenet(RealStatePtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.WebViewPage page = (Logic.WebViewPage)translator.FastGetCSObj(L, 1);
                // Converts slot 2 to a RectTransform before storing it; a wrong type throws inside
                // the try and is reported to Lua.
                page.ViewContenet = (UnityEngine.RectTransform)translator.GetObject(L, 2, typeof(UnityEngine.RectTransform));
            }
            catch (Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // Returns 0 because the assignment produces no Lua results.
            return 0;
        }
    }
}
