/*
 * Exposes Logic.SMSNumberPage to Lua scripts through xLua. __Register builds the instance table of
 * nine methods, seven field getters and seven field setters, then registers a class table whose
 * only extra entry is the constructor callback __CreateInstance. Every callback follows one
 * pattern: it finds the ObjectTranslator for the Lua state, reads the page object from stack slot
 * 1 and any arguments from later slots, calls the C# member, and returns the number of values it
 * pushed back. Any C# exception is caught inside the callback and turned into a Lua error, so none
 * crosses into native Lua code.
 */
using XLua;
using System;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;
namespace XLua.CSObjectWrap
{
    public class LogicSMSNumberPageWrap
    {
        /// <summary>
        /// Must run once per Lua state before scripts touch Logic.SMSNumberPage. Object
        /// registration has to be finished with EndObjectRegister before the class table is
        /// started.
        /// </summary>
        public static void __Register(RealStatePtr L)
        {
            // Each Lua state has its own translator, found from L, which maps between Lua values
            // and C# objects. Every callback below looks it up the same way rather than holding it
            // in a field.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            Type type = typeof(Logic.SMSNumberPage);

            // The four counts match the registrations that follow: no metamethods, nine methods,
            // seven getters and seven setters. If a RegisterFunc call is added or removed, the
            // matching count should change with it.
            Utils.BeginObjectRegister(type, L, translator, 0, 9, 7, 7);
            
            // The string is the name Lua code uses, so a script calls page:Display() and reaches
            // _m_Display with the page in slot 1.
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Display", _m_Display);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Redisplay", _m_Redisplay);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Freeze", _m_Freeze);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Hiding", _m_Hiding);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "InitSmSPage", _m_InitSmSPage);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "OnMobileInputChange", _m_OnMobileInputChange);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "BtnSelect", _m_BtnSelect);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoginByWechat", _m_LoginByWechat);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "LoginByMobile", _m_LoginByMobile);
            // Getter and setter names must match the C# member spelling exactly, including the
            // lowercase "geryimage", because Lua looks fields up by these strings.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "PhoneNumInput", _g_get_PhoneNumInput);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "geryimage", _g_get_geryimage);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "GetTxt", _g_get_GetTxt);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "GetCaptchaBtn", _g_get_GetCaptchaBtn);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "UserAgreementBtn", _g_get_UserAgreementBtn);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "BackBtn", _g_get_BackBtn);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "MyAgreement", _g_get_MyAgreement);
            // Each setter is keyed by the same name as its getter, so one Lua field is both
            // readable and writable, as in page.PhoneNumInput = someInput.
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "PhoneNumInput", _s_set_PhoneNumInput);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "geryimage", _s_set_geryimage);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "GetTxt", _s_set_GetTxt);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "GetCaptchaBtn", _s_set_GetCaptchaBtn);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "UserAgreementBtn", _s_set_UserAgreementBtn);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "BackBtn", _s_set_BackBtn);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "MyAgreement", _s_set_MyAgreement);
            
			// The nulls leave all of EndObjectRegister's optional extra hooks unset, so lookups on
			// an instance use only the tables filled in above.
			Utils.EndObjectRegister(type, L, translator, null, null,
			                        null, null, null);

			// __CreateInstance is the function run when Lua calls the class table itself. The
			// trailing zeros match the lack of static getter or setter registrations between here
			// and EndClassRegister.
			Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
			
            
			Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// MonoPInvokeCallback marks the static method as callable from native code, which
        /// ahead-of-time compiled builds need before Lua can call it back.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            // The try covers both the translator lookup and the constructor, so a failure in
            // either becomes a Lua error.
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Lua passes the class table as the first value when it is called, so a stack top
                // of exactly 1 means no constructor arguments. For example, Logic.SMSNumberPage()
                // gives top 1 and builds a page, while Logic.SMSNumberPage(5) gives top 2 and
                // falls through to the invalid-arguments error.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    Logic.SMSNumberPage gen_ret = new Logic.SMSNumberPage();
                    // Pushes the new object as a Lua value. Returning 1 tells Lua that this one
                    // value is the call's result.
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(Exception gen_e) {
                // Adding gen_e to the string calls Exception.ToString, so the Lua error text
                // includes the exception type, message and stack trace after the "c# exception:"
                // prefix.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Reached only when the argument count did not match the single parameterless form.
            return LuaAPI.luaL_error(L, "invalid arguments to Logic.SMSNumberPage constructor!");
            
        }
        
        
        /// <summary>
        /// Lua calls this for page:Display(). The call takes no arguments beyond the page object.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_Display(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // Slot 1 holds the object before the colon in the Lua call. If that value is not
			    // an SMSNumberPage, the cast throws and the catch below reports it as a Lua error;
			    // a missing object makes the member call fail the same way.
			    Logic.SMSNumberPage gen_to_be_invoked = (Logic.SMSNumberPage)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    // Runs the C# method on the object found in slot 1. Any arguments after slot 1
                    // are ignored.
                    gen_to_be_invoked.Display(  );
                    
                    
                    
                    // Zero results are pushed, so the Lua call evaluates to nothing.
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same shape as _m_Display, for page:Redisplay(). It reads only slot 1 and returns no
        /// values.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_Redisplay(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Logic.SMSNumberPage gen_to_be_invoked = (Logic.SMSNumberPage)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    gen_to_be_invoked.Redisplay(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same shape as _m_Display, for page:Freeze(). It reads only slot 1 and returns no values.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_Freeze(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Logic.SMSNumberPage gen_to_be_invoked = (Logic.SMSNumberPage)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    gen_to_be_invoked.Freeze(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same shape as _m_Display, for page:Hiding(). It reads only slot 1 and returns no values.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_Hiding(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Logic.SMSNumberPage gen_to_be_invoked = (Logic.SMSNumberPage)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    gen_to_be_invoked.Hiding(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same shape as _m_Display, for page:InitSmSPage(). It reads only slot 1 and returns no
        /// values.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_InitSmSPage(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Logic.SMSNumberPage gen_to_be_invoked = (Logic.SMSNumberPage)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    gen_to_be_invoked.InitSmSPage(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// The only method here that takes an argument. Lua code calls
        /// page:OnMobileInputChange(text), which puts the page in slot 1 and the text in slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_OnMobileInputChange(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Logic.SMSNumberPage gen_to_be_invoked = (Logic.SMSNumberPage)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    // lua_tostring reads slot 2 as a string. A Lua number is converted to its
                    // string form, so page:OnMobileInputChange(138) passes "138".
                    string _text = LuaAPI.lua_tostring(L, 2);
                    
                    // Argument count is not checked before this call, so extra Lua arguments after
                    // the text are ignored.
                    gen_to_be_invoked.OnMobileInputChange( _text );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same shape as _m_Display, for page:BtnSelect(). It reads only slot 1 and returns no
        /// values.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_BtnSelect(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Logic.SMSNumberPage gen_to_be_invoked = (Logic.SMSNumberPage)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    gen_to_be_invoked.BtnSelect(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same shape as _m_Display, for page:LoginByWechat(). It reads only slot 1 and returns no
        /// values.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_LoginByWechat(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Logic.SMSNumberPage gen_to_be_invoked = (Logic.SMSNumberPage)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    gen_to_be_invoked.LoginByWechat(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        /// <summary>
        /// Same shape as _m_Display, for page:LoginByMobile(). It reads only slot 1 and returns no
        /// values.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _m_LoginByMobile(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Logic.SMSNumberPage gen_to_be_invoked = (Logic.SMSNumberPage)translator.FastGetCSObj(L, 1);
            
            
                
                {
                    
                    gen_to_be_invoked.LoginByMobile(  );
                    
                    
                    
                    return 0;
                }
                
            }
            catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
        }
        
        
        /// <summary>
        /// Runs when Lua reads page.PhoneNumInput. Slot 1 is the page, and the field value is
        /// pushed as the single result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_PhoneNumInput(RealStatePtr L)
        {
            try {
                
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Logic.SMSNumberPage gen_to_be_invoked = (Logic.SMSNumberPage)translator.FastGetCSObj(L, 1);
                // translator.Push turns the field value into a Lua value, so a script reads the
                // field directly, as in local input = page.PhoneNumInput.
                translator.Push(L, gen_to_be_invoked.PhoneNumInput);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // The return sits outside the try because the value was already pushed inside it. On
            // exception, the catch returns first.
            return 1;
        }
        
        /// <summary>
        /// Getter for page.geryimage, pushing the page's geryimage field as the one result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_geryimage(RealStatePtr L)
        {
            try {
                
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Logic.SMSNumberPage gen_to_be_invoked = (Logic.SMSNumberPage)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.geryimage);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for page.GetTxt, pushing the page's GetTxt field as the one result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_GetTxt(RealStatePtr L)
        {
            try {
                
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Logic.SMSNumberPage gen_to_be_invoked = (Logic.SMSNumberPage)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.GetTxt);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for page.GetCaptchaBtn, pushing the page's GetCaptchaBtn field as the one result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_GetCaptchaBtn(RealStatePtr L)
        {
            try {
                
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Logic.SMSNumberPage gen_to_be_invoked = (Logic.SMSNumberPage)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.GetCaptchaBtn);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for page.UserAgreementBtn, pushing the page's UserAgreementBtn field as the one
        /// result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_UserAgreementBtn(RealStatePtr L)
        {
            try {
                
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Logic.SMSNumberPage gen_to_be_invoked = (Logic.SMSNumberPage)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.UserAgreementBtn);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for page.BackBtn, pushing the page's BackBtn field as the one result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_BackBtn(RealStatePtr L)
        {
            try {
                
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Logic.SMSNumberPage gen_to_be_invoked = (Logic.SMSNumberPage)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.BackBtn);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        /// <summary>
        /// Getter for page.MyAgreement, pushing the page's MyAgreement field as the one result.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _g_get_MyAgreement(RealStatePtr L)
        {
            try {
                
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Logic.SMSNumberPage gen_to_be_invoked = (Logic.SMSNumberPage)translator.FastGetCSObj(L, 1);
                translator.Push(L, gen_to_be_invoked.MyAgreement);
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        
        /// <summary>
        /// Runs when Lua assigns page.PhoneNumInput. Slot 1 is the page and slot 2 is the new
        /// value.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_PhoneNumInput(RealStatePtr L)
        {
            try {
                
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Logic.SMSNumberPage gen_to_be_invoked = (Logic.SMSNumberPage)translator.FastGetCSObj(L, 1);
                // GetObject converts slot 2 toward InputField, and the explicit cast enforces the
                // field type. A value of another component type makes the cast throw, which the
                // catch reports as a Lua error while the field keeps its old value.
                gen_to_be_invoked.PhoneNumInput = (UnityEngine.UI.InputField)translator.GetObject(L, 2, typeof(UnityEngine.UI.InputField));
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Assignments produce no Lua results, so zero values are returned.
            return 0;
        }
        
        /// <summary>
        /// Setter for page.geryimage. It converts slot 2 to UnityEngine.UI.Image before assigning,
        /// and a mismatched value becomes a Lua error.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_geryimage(RealStatePtr L)
        {
            try {
                
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Logic.SMSNumberPage gen_to_be_invoked = (Logic.SMSNumberPage)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.geryimage = (UnityEngine.UI.Image)translator.GetObject(L, 2, typeof(UnityEngine.UI.Image));
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for page.GetTxt. It converts slot 2 to UnityEngine.UI.Text before assigning.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_GetTxt(RealStatePtr L)
        {
            try {
                
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Logic.SMSNumberPage gen_to_be_invoked = (Logic.SMSNumberPage)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.GetTxt = (UnityEngine.UI.Text)translator.GetObject(L, 2, typeof(UnityEngine.UI.Text));
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for page.GetCaptchaBtn. It converts slot 2 to UnityEngine.UI.Button before
        /// assigning.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_GetCaptchaBtn(RealStatePtr L)
        {
            try {
                
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Logic.SMSNumberPage gen_to_be_invoked = (Logic.SMSNumberPage)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.GetCaptchaBtn = (UnityEngine.UI.Button)translator.GetObject(L, 2, typeof(UnityEngine.UI.Button));
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for page.UserAgreementBtn. It converts slot 2 to UnityEngine.UI.Button, the same
        /// target type as the other button fields.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_UserAgreementBtn(RealStatePtr L)
        {
            try {
                
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Logic.SMSNumberPage gen_to_be_invoked = (Logic.SMSNumberPage)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.UserAgreementBtn = (UnityEngine.UI.Button)translator.GetObject(L, 2, typeof(UnityEngine.UI.Button));
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for page.BackBtn. It converts slot 2 to UnityEngine.UI.Button before assigning.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_BackBtn(RealStatePtr L)
        {
            try {
                
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Logic.SMSNumberPage gen_to_be_invoked = (Logic.SMSNumberPage)translator.FastGetCSObj(L, 1);
                gen_to_be_invoked.BackBtn = (UnityEngine.UI.Button)translator.GetObject(L, 2, typeof(UnityEngine.UI.Button));
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        /// <summary>
        /// Setter for page.MyAgreement. It is the only field of type UnityEngine.UI.Toggle, so slot
        /// 2 must convert to a Toggle or the cast throws.
        /// </summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        static int _s_set_MyAgreement(RealStatePtr L)
        {
            try {
                
			    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    Logic.SMSNumberPage gen_to_be_invoked = (Logic.SMSNumberPage)translator.FastGetCSObj(L, 1);
                // The conversion happens before the assignment, so a failed cast leaves
                // MyAgreement unchanged.
                gen_to_be_invoked.MyAgreement = (UnityEngine.UI.Toggle)translator.GetObject(L, 2, typeof(UnityEngine.UI.Toggle));
            
            } catch(Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
