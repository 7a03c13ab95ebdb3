/*
 * Each method forwards one C# delegate signature to the Lua function that this bridge holds by
 * reference, and they all follow the same fixed sequence. Under the environment lock,
 * pcall_prepare pushes the error handler and the target function and returns the handler's stack
 * index. The arguments are then pushed left to right using a pusher chosen by static type, and
 * PCall runs the function asking for zero or one result. A result is converted from the slot the
 * function occupied, and lua_settop drops everything from the handler upward. The methods share
 * luaEnv, its translator, errorFuncRef and luaReference, and they differ only in argument types,
 * argument count and return type; a trailing array parameter is spread into separate Lua
 * arguments.
 */
namespace XLua
{
    using System.Collections.Generic;
    using System;
    
    public partial class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Two arbitrary values go in and one Lua result comes back, requested from the translator
        /// as a GameObject. PushAny picks each argument's Lua form from its runtime type, since the
        /// parameters are typed only as object.
        /// </summary>
        public UnityEngine.GameObject __Gen_Delegate_Imp90(object p0, object p1)
        {
            // The lock keeps other threads off the shared Lua state from pcall_prepare to
            // lua_settop; pushes from another thread in between would shift the absolute indices
            // that errFunc points at.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                // pcall_prepare pushes the error handler and then the referenced function, and
                // returns the handler's index. For example, with 3 slots already on the stack, the
                // handler lands at 4, the function at 5, and 4 is returned.
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                // Push order must match the Lua function's parameter order, because Lua binds the
                // values that follow the function positionally.
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                // Lua replaces the called function and its arguments with the requested results,
                // so the single result lands at errFunc + 1; in the example above that is slot 5.
                PCall(L, 2, 1, errFunc);
                
                
                
                // The value is converted and copied out before the stack is reset, because
                // lua_settop below lets Lua discard that slot.
                UnityEngine.GameObject __gen_ret = (UnityEngine.GameObject)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject));
                
                // Setting the top to errFunc - 1 removes the handler and the result together and
                // restores the height the stack had before pcall_prepare; in the example the top
                // returns to 3.
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Same two-argument, one-result shape as the GameObject bridge above; only the type asked
        /// of GetObject and the cast differ.
        /// </summary>
        public UnityEngine.Sprite __Gen_Delegate_Imp91(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                // The first number counts the pushed arguments and must equal the pushes above; a
                // mismatch would make Lua treat the function or an argument as the wrong slot.
                PCall(L, 2, 1, errFunc);
                
                
                
                UnityEngine.Sprite __gen_ret = (UnityEngine.Sprite)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.Sprite));
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two-argument bridge whose single result is converted toward Texture2D.
        /// </summary>
        public UnityEngine.Texture2D __Gen_Delegate_Imp92(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                PCall(L, 2, 1, errFunc);
                
                
                
                // errFunc + 1 holds the first result whenever exactly one result is requested,
                // regardless of how many values the Lua function itself returned.
                UnityEngine.Texture2D __gen_ret = (UnityEngine.Texture2D)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.Texture2D));
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two-argument bridge whose single result is converted toward TextAsset.
        /// </summary>
        public UnityEngine.TextAsset __Gen_Delegate_Imp93(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                PCall(L, 2, 1, errFunc);
                
                
                
                UnityEngine.TextAsset __gen_ret = (UnityEngine.TextAsset)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.TextAsset));
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One argument in, one result out, converted to the declared return type through the
        /// translator.
        /// </summary>
        public cn.sharesdk.unity3d.ShareSDK __Gen_Delegate_Imp94(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                // With one argument the function sits at errFunc + 1 and its argument at errFunc +
                // 2 before the call; afterwards the result occupies errFunc + 1.
                PCall(L, 1, 1, errFunc);
                
                
                
                cn.sharesdk.unity3d.ShareSDK __gen_ret = (cn.sharesdk.unity3d.ShareSDK)translator.GetObject(L, errFunc + 1, typeof(cn.sharesdk.unity3d.ShareSDK));
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Three values of any type followed by an int, with one result converted to the declared
        /// return type.
        /// </summary>
        public cn.sharesdk.unity3d.ShareContent __Gen_Delegate_Imp95(object p0, object p1, object p2, int p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                // The int is pushed with xlua_pushinteger instead of PushAny, so it is never boxed
                // to object and reaches Lua as an integer.
                LuaDLL.Lua.xlua_pushinteger(L, p3);
                
                // Four arguments: the three objects and the trailing int.
                PCall(L, 4, 1, errFunc);
                
                
                
                cn.sharesdk.unity3d.ShareContent __gen_ret = (cn.sharesdk.unity3d.ShareContent)translator.GetObject(L, errFunc + 1, typeof(cn.sharesdk.unity3d.ShareContent));
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// The int comes first here, so it is pushed first and Lua receives it as the first
        /// parameter; swapping the push order would silently reorder the Lua parameters.
        /// </summary>
        public cn.sharesdk.unity3d.ShareContent __Gen_Delegate_Imp96(int p0, object p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                LuaDLL.Lua.xlua_pushinteger(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                
                PCall(L, 3, 1, errFunc);
                
                
                
                cn.sharesdk.unity3d.ShareContent __gen_ret = (cn.sharesdk.unity3d.ShareContent)translator.GetObject(L, errFunc + 1, typeof(cn.sharesdk.unity3d.ShareContent));
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Void bridge with five arguments of mixed kinds; no result is read.
        /// </summary>
        public void __Gen_Delegate_Imp97(object p0, int p1, cn.sharesdk.unity3d.ResponseState p2, cn.sharesdk.unity3d.PlatformType p3, object p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaDLL.Lua.xlua_pushinteger(L, p1);
                // These two typed values use translator.Push overloads chosen by their static
                // types rather than PushAny, so their Lua form is decided by those overloads.
                translator.Push(L, p2);
                translator.Push(L, p3);
                translator.PushAny(L, p4);
                
                // Zero results are requested, so after the call nothing of the function remains
                // and the top equals errFunc.
                PCall(L, 5, 0, errFunc);
                
                
                // Even with no result this reset is needed, because the error handler pushed by
                // pcall_prepare is still on the stack and each call would otherwise leave one
                // extra slot behind.
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// One argument in, and the single result is converted to a StringBuilder.
        /// </summary>
        public System.Text.StringBuilder __Gen_Delegate_Imp98(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, errFunc);
                
                
                
                System.Text.StringBuilder __gen_ret = (System.Text.StringBuilder)translator.GetObject(L, errFunc + 1, typeof(System.Text.StringBuilder));
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two fixed values plus a string array that is spread into separate Lua arguments; one
        /// string result is returned.
        /// </summary>
        public string __Gen_Delegate_Imp99(object p0, object p1, string[] p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // A null array adds no arguments instead of throwing, and the count given to PCall
                // below makes the same choice, so the two stay in step.
                if (p2 != null)
                {
                for (int __gen_i = 0; __gen_i < p2.Length; __gen_i++)
			    {
					// Each element becomes its own Lua argument, so the Lua function receives the
					// strings as trailing parameters rather than as a single table.
					LuaDLL.Lua.lua_pushstring(L, p2[__gen_i]);
				}
                }
                
                // The argument count is the two fixed values plus the array length; for example an
                // array of three strings gives 2 + 3 = 5, and a null array gives 2.
                PCall(L, 2 + (p2 == null ? 0 : p2.Length), 1, errFunc);
                
                
                
                // lua_tostring converts the result into a C# string, and that must happen before
                // lua_settop lets Lua drop the value.
                string __gen_ret = LuaDLL.Lua.lua_tostring(L, errFunc + 1);
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Void bridge: two objects, an int in the middle, then two more objects, pushed in exactly
        /// that order.
        /// </summary>
        public void __Gen_Delegate_Imp100(object p0, object p1, int p2, object p3, object p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Only the int position uses xlua_pushinteger; the neighbouring objects still go
                // through PushAny.
                LuaDLL.Lua.xlua_pushinteger(L, p2);
                translator.PushAny(L, p3);
                translator.PushAny(L, p4);
                
                PCall(L, 5, 0, errFunc);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Void bridge taking two objects and two ints, which Lua receives as four positional
        /// parameters.
        /// </summary>
        public void __Gen_Delegate_Imp101(object p0, object p1, int p2, int p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaDLL.Lua.xlua_pushinteger(L, p2);
                LuaDLL.Lua.xlua_pushinteger(L, p3);
                
                PCall(L, 4, 0, errFunc);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Void bridge with six arguments; the ints sit at the third and sixth positions, and each
        /// is pushed directly as an integer.
        /// </summary>
        public void __Gen_Delegate_Imp102(object p0, object p1, int p2, object p3, object p4, int p5)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaDLL.Lua.xlua_pushinteger(L, p2);
                translator.PushAny(L, p3);
                translator.PushAny(L, p4);
                LuaDLL.Lua.xlua_pushinteger(L, p5);
                
                // Six pushes above match the count of 6; adding or removing a parameter means
                // changing both.
                PCall(L, 6, 0, errFunc);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Void bridge taking two objects followed by six ints, eight Lua arguments in all.
        /// </summary>
        public void __Gen_Delegate_Imp103(object p0, object p1, int p2, int p3, int p4, int p5, int p6, int p7)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaDLL.Lua.xlua_pushinteger(L, p2);
                LuaDLL.Lua.xlua_pushinteger(L, p3);
                LuaDLL.Lua.xlua_pushinteger(L, p4);
                LuaDLL.Lua.xlua_pushinteger(L, p5);
                LuaDLL.Lua.xlua_pushinteger(L, p6);
                LuaDLL.Lua.xlua_pushinteger(L, p7);
                
                // Eight arguments, zero results; afterwards only the error handler remains above
                // the stack's earlier height.
                PCall(L, 8, 0, errFunc);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Only ints are passed, so no translator is fetched; each value is pushed straight onto
        /// the Lua stack.
        /// </summary>
        public void __Gen_Delegate_Imp104(int p0, int p1, int p2, int p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                LuaDLL.Lua.xlua_pushinteger(L, p0);
                LuaDLL.Lua.xlua_pushinteger(L, p1);
                LuaDLL.Lua.xlua_pushinteger(L, p2);
                LuaDLL.Lua.xlua_pushinteger(L, p3);
                
                // Four integer arguments and no result; the reset below still pops the error
                // handler.
                PCall(L, 4, 0, errFunc);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Takes no arguments; the Lua function is called bare and its result is converted to the
        /// declared return type.
        /// </summary>
        public Logic.CourseManager __Gen_Delegate_Imp105()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                // The translator is needed here only to convert the result, since nothing is
                // pushed.
                ObjectTranslator translator = luaEnv.translator;
                
                // With zero arguments the function sits directly above the handler, and the result
                // still ends up at errFunc + 1.
                PCall(L, 0, 1, errFunc);
                
                
                
                Logic.CourseManager __gen_ret = (Logic.CourseManager)translator.GetObject(L, errFunc + 1, typeof(Logic.CourseManager));
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One argument in, and the result is requested from the translator as an IEnumerator.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp106(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, errFunc);
                
                
                
                // GetObject receives the target type so the translator can choose how to turn the
                // Lua value into an IEnumerator.
                System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Void bridge taking one value and a bool.
        /// </summary>
        public void __Gen_Delegate_Imp107(object p0, bool p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // lua_pushboolean gives Lua a real boolean, so the Lua side sees true or false
                // rather than a wrapped object.
                LuaDLL.Lua.lua_pushboolean(L, p1);
                
                PCall(L, 2, 0, errFunc);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Void bridge: three values of any type and a trailing int, four Lua arguments in all.
        /// </summary>
        public void __Gen_Delegate_Imp108(object p0, object p1, object p2, int p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                LuaDLL.Lua.xlua_pushinteger(L, p3);
                
                PCall(L, 4, 0, errFunc);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Void bridge: one value followed by five ints, six Lua arguments in all.
        /// </summary>
        public void __Gen_Delegate_Imp109(object p0, int p1, int p2, int p3, int p4, int p5)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaDLL.Lua.xlua_pushinteger(L, p1);
                LuaDLL.Lua.xlua_pushinteger(L, p2);
                LuaDLL.Lua.xlua_pushinteger(L, p3);
                LuaDLL.Lua.xlua_pushinteger(L, p4);
                LuaDLL.Lua.xlua_pushinteger(L, p5);
                
                // Six arguments and no result, matching the one PushAny and the five integer
                // pushes above.
                PCall(L, 6, 0, errFunc);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Two arguments in, one result out, typed only as object.
        /// </summary>
        public object __Gen_Delegate_Imp110(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                PCall(L, 2, 1, errFunc);
                
                
                
                // Asking GetObject for typeof(object) leaves the C# type of the result to the
                // translator's default mapping for that Lua value.
                object __gen_ret = (object)translator.GetObject(L, errFunc + 1, typeof(object));
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Void bridge: a value, a bool, then two more values, in that order.
        /// </summary>
        public void __Gen_Delegate_Imp111(object p0, bool p1, object p2, object p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaDLL.Lua.lua_pushboolean(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                
                PCall(L, 4, 0, errFunc);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Void bridge whose third argument uses the translator's dedicated pusher for that scene
        /// type instead of a generic overload.
        /// </summary>
        public void __Gen_Delegate_Imp112(object p0, object p1, ApplicationManager.WechatManager.WechatShareScene p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // A dedicated push method exists for this type, so the value goes through it
                // rather than through PushAny.
                translator.PushApplicationManagerWechatManagerWechatShareScene(L, p2);
                
                PCall(L, 3, 0, errFunc);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// One argument in, and the single result is converted to a GameObject.
        /// </summary>
        public UnityEngine.GameObject __Gen_Delegate_Imp113(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, errFunc);
                
                
                
                UnityEngine.GameObject __gen_ret = (UnityEngine.GameObject)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.GameObject));
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Void bridge: five values followed by a bool, six arguments in all.
        /// </summary>
        public void __Gen_Delegate_Imp114(object p0, object p1, object p2, object p3, object p4, bool p5)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                translator.PushAny(L, p4);
                LuaDLL.Lua.lua_pushboolean(L, p5);
                
                PCall(L, 6, 0, errFunc);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Three values and a bool go in, and one result is converted to ThreadPoolNode.
        /// </summary>
        public Core.ThreadPoolNode __Gen_Delegate_Imp115(object p0, object p1, object p2, bool p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                LuaDLL.Lua.lua_pushboolean(L, p3);
                
                // Four arguments and one result; the result slot is errFunc + 1 as in every
                // one-result bridge here.
                PCall(L, 4, 1, errFunc);
                
                
                
                Core.ThreadPoolNode __gen_ret = (Core.ThreadPoolNode)translator.GetObject(L, errFunc + 1, typeof(Core.ThreadPoolNode));
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Void bridge: a value, an int, then another value.
        /// </summary>
        public void __Gen_Delegate_Imp116(object p0, int p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaDLL.Lua.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                
                PCall(L, 3, 0, errFunc);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Two arguments in and an int out.
        /// </summary>
        public int __Gen_Delegate_Imp117(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                PCall(L, 2, 1, errFunc);
                
                
                
                // xlua_tointeger reads the result slot directly as an integer, without going
                // through the translator.
                int __gen_ret = LuaDLL.Lua.xlua_tointeger(L, errFunc + 1);
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Void bridge with a value, an int and an object array that is spread into separate
        /// trailing Lua arguments.
        /// </summary>
        public void __Gen_Delegate_Imp118(object p0, int p1, object[] p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaDLL.Lua.xlua_pushinteger(L, p1);
                // A null array contributes nothing, matching the count computed for PCall below.
                if (p2 != null)
                {
                for (int __gen_i = 0; __gen_i < p2.Length; __gen_i++)
			    {
					// Each element goes through PushAny on its own, so mixed element types are
					// each pushed by their runtime type.
					translator.PushAny(L, p2[__gen_i]);
				}
                }
                
                // The count is the two fixed arguments plus the array length; for example an array
                // of 4 gives 6 arguments, and a null array gives 2.
                PCall(L, 2 + (p2 == null ? 0 : p2.Length), 0, errFunc);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Five fixed arguments, two of them asset-type values, plus a spread object array; one
        /// string result is returned.
        /// </summary>
        public string __Gen_Delegate_Imp119(object p0, object p1, Core.AssetType p2, Core.AssetLoadType p3, object p4, object[] p5)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // The two asset-type values use their dedicated translator pushers rather than
                // PushAny.
                translator.PushCoreAssetType(L, p2);
                translator.PushCoreAssetLoadType(L, p3);
                translator.PushAny(L, p4);
                if (p5 != null)
                {
                for (int __gen_i = 0; __gen_i < p5.Length; __gen_i++)
			    {
					translator.PushAny(L, p5[__gen_i]);
				}
                }
                
                // For example, an array of 2 elements makes 5 + 2 = 7 arguments, and a null array
                // makes 5.
                PCall(L, 5 + (p5 == null ? 0 : p5.Length), 1, errFunc);
                
                
                
                // The result string is read before the reset discards its slot.
                string __gen_ret = LuaDLL.Lua.lua_tostring(L, errFunc + 1);
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Same leading arguments as the previous bridge but without a trailing array, so exactly
        /// four arguments are passed.
        /// </summary>
        public string __Gen_Delegate_Imp120(object p0, object p1, Core.AssetType p2, Core.AssetLoadType p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushCoreAssetType(L, p2);
                translator.PushCoreAssetLoadType(L, p3);
                
                PCall(L, 4, 1, errFunc);
                
                
                
                string __gen_ret = LuaDLL.Lua.lua_tostring(L, errFunc + 1);
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Ten fixed arguments of mixed kinds plus a spread object array; the single result is
        /// converted to AssetBundleNode.
        /// </summary>
        public Core.ResourceManager.AssetBundleNode __Gen_Delegate_Imp121(object p0, object p1, bool p2, bool p3, UnityEngine.Vector3 p4, UnityEngine.Quaternion p5, object p6, Core.AssetType p7, Core.AssetLoadType p8, object p9, object[] p10)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                LuaDLL.Lua.lua_pushboolean(L, p2);
                LuaDLL.Lua.lua_pushboolean(L, p3);
                // Vector3 and Quaternion each have a dedicated pusher, so these values are pushed
                // without passing through PushAny.
                translator.PushUnityEngineVector3(L, p4);
                translator.PushUnityEngineQuaternion(L, p5);
                translator.PushAny(L, p6);
                translator.PushCoreAssetType(L, p7);
                translator.PushCoreAssetLoadType(L, p8);
                translator.PushAny(L, p9);
                // A null p10 adds no arguments, matching the count passed to PCall below.
                if (p10 != null)
                {
                for (int __gen_i = 0; __gen_i < p10.Length; __gen_i++)
			    {
					translator.PushAny(L, p10[__gen_i]);
				}
                }
                
                // The fixed part counts p0 to p9; for example a p10 with 2 elements gives 10 + 2 =
                // 12 arguments.
                PCall(L, 10 + (p10 == null ? 0 : p10.Length), 1, errFunc);
                
                
                
                Core.ResourceManager.AssetBundleNode __gen_ret = (Core.ResourceManager.AssetBundleNode)translator.GetObject(L, errFunc + 1, typeof(Core.ResourceManager.AssetBundleNode));
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Three values and an SslPolicyErrors value go in, and a bool comes out.
        /// </summary>
        public bool __Gen_Delegate_Imp122(object p0, object p1, object p2, System.Net.Security.SslPolicyErrors p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                translator.Push(L, p3);
                
                PCall(L, 4, 1, errFunc);
                
                
                
                // lua_toboolean follows Lua truthiness: only nil and false give false, so any
                // other returned value, including 0, gives true.
                bool __gen_ret = LuaDLL.Lua.lua_toboolean(L, errFunc + 1);
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Three values in, and the result is converted to an IEnumerator.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp123(object p0, object p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                
                PCall(L, 3, 1, errFunc);
                
                
                
                System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Three values in, one result out, converted by the translator's default mapping for
        /// object.
        /// </summary>
        public object __Gen_Delegate_Imp124(object p0, object p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                
                PCall(L, 3, 1, errFunc);
                
                
                
                object __gen_ret = (object)translator.GetObject(L, errFunc + 1, typeof(object));
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// One value in, and the result is requested as a LuaTable.
        /// </summary>
        public LuaTable __Gen_Delegate_Imp125(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                
                PCall(L, 1, 1, errFunc);
                
                
                
                // The conversion happens before lua_settop, so the returned LuaTable does not
                // depend on the stack slot that the reset then frees.
                LuaTable __gen_ret = (LuaTable)translator.GetObject(L, errFunc + 1, typeof(LuaTable));
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Three values in, and the result is requested as a LuaTable.
        /// </summary>
        public LuaTable __Gen_Delegate_Imp126(object p0, object p1, object p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                
                PCall(L, 3, 1, errFunc);
                
                
                
                LuaTable __gen_ret = (LuaTable)translator.GetObject(L, errFunc + 1, typeof(LuaTable));
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two values in, and the result is requested as an object array.
        /// </summary>
        public object[] __Gen_Delegate_Imp127(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                PCall(L, 2, 1, errFunc);
                
                
                
                // The conversion to object[] is the translator's job, given the array type; this
                // method only casts what it returns.
                object[] __gen_ret = (object[])translator.GetObject(L, errFunc + 1, typeof(object[]));
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Two values in, and the result is requested as a list of Action&lt;object[]&gt;
        /// delegates.
        /// </summary>
        public System.Collections.Generic.List<System.Action<object[]>> __Gen_Delegate_Imp128(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                
                PCall(L, 2, 1, errFunc);
                
                
                
                System.Collections.Generic.List<System.Action<object[]>> __gen_ret = (System.Collections.Generic.List<System.Action<object[]>>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<System.Action<object[]>>));
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Void bridge: a value, a bool, four more values and a trailing int, seven arguments in
        /// all.
        /// </summary>
        public void __Gen_Delegate_Imp129(object p0, bool p1, object p2, object p3, object p4, object p5, int p6)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                LuaDLL.Lua.lua_pushboolean(L, p1);
                translator.PushAny(L, p2);
                translator.PushAny(L, p3);
                translator.PushAny(L, p4);
                translator.PushAny(L, p5);
                LuaDLL.Lua.xlua_pushinteger(L, p6);
                
                // Seven arguments and no result; the count must follow the seven pushes above.
                PCall(L, 7, 0, errFunc);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Three values and an int go in, and the result is converted to an IEnumerator.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp130(object p0, object p1, object p2, int p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                LuaDLL.Lua.xlua_pushinteger(L, p3);
                
                PCall(L, 4, 1, errFunc);
                
                
                
                System.Collections.IEnumerator __gen_ret = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return __gen_ret;
            }
        }
        
        /// <summary>
        /// Void bridge whose second argument goes through the translator's dedicated pusher for
        /// PlayerErrorCode.
        /// </summary>
        public void __Gen_Delegate_Imp131(object p0, Core.AVProMediaPlayerBase.PlayerErrorCode p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushCoreAVProMediaPlayerBasePlayerErrorCode(L, p1);
                
                PCall(L, 2, 0, errFunc);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
        /// <summary>
        /// Void bridge whose third argument goes through the generic translator.Push overload for
        /// its ErrorCode type.
        /// </summary>
        public void __Gen_Delegate_Imp132(object p0, object p1, RenderHeads.Media.AVProVideo.ErrorCode p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
				
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.Push(L, p2);
                
                // Three arguments and zero results; the reset below pops the error handler left by
                // pcall_prepare.
                PCall(L, 3, 0, errFunc);
                
                
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }
        
	}
}
