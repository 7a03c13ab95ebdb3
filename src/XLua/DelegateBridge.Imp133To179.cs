/*
 * Forwards calls made through C# delegate signatures into one Lua function held by the bridge,
 * with one method per shape of parameters and return type. Every method follows the same sequence
 * while holding luaEnv.luaEnvLock. First, pcall_prepare places the error function and the function
 * referenced by luaReference on the shared Lua stack and returns the handler's index. The
 * arguments are then pushed left to right, and PCall runs the function with the pushed count and
 * an expected result count of zero or one. Any single result is read from the slot just above the
 * handler, and lua_settop trims the stack back to below the handler. The count given to PCall must
 * equal the number of values pushed, and the result must be converted before the trim pops it.
 */
using XLua;

namespace XLua
{
    public partial class DelegateBridge : DelegateBridgeBase
    {
        /// <summary>
        /// Calls the Lua function with four arguments and keeps no result. The two object values go
        /// through PushAny, while the two typed values use the translator's Push overload chosen by
        /// their static types.
        /// </summary>
        public void __Gen_Delegate_Imp133(object p0, object p1, RenderHeads.Media.AVProVideo.MediaPlayerEvent.EventType p2, RenderHeads.Media.AVProVideo.ErrorCode p3)
        {
            // Locking luaEnvLock keeps other threads that lock the same object off the Lua stack
            // between the prepare, push, call and trim steps. The lock statement releases it even
            // if an exception leaves the block.
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                // errFunc is the stack index of the error handler. It anchors both reading a
                // result at errFunc + 1 and restoring the stack at errFunc - 1.
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                // Lua receives arguments in push order, so p2 becomes the third parameter on the
                // Lua side and p3 the fourth.
                translator.Push(L, p2);
                translator.Push(L, p3);
                // The 4 must equal the four pushes above. A result count of 0 means there is
                // nothing to read afterwards.
                PCall(L, 4, 0, errFunc);
                // Setting the top to errFunc - 1 drops the handler and everything above it. For
                // example, if errFunc is 5, the stack goes back to 4 entries, the height it had
                // before pcall_prepare ran.
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Sends one object and returns the function's single result as a RectTransform.
        /// </summary>
        public UnityEngine.RectTransform __Gen_Delegate_Imp134(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // One argument in, one result requested. After the call that result sits at
                // errFunc + 1, because the function and its arguments above the handler are
                // replaced by the results.
                PCall(L, 1, 1, errFunc);
                // The value must be converted here, before lua_settop below pops it. If GetObject
                // yields null, the cast passes null through; a non-null object of another type
                // makes the cast throw InvalidCastException.
                UnityEngine.RectTransform result = (UnityEngine.RectTransform)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.RectTransform));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Same shape as Imp134 with an extra int, and the result is cast to Logic.BaseUIItem.
        /// </summary>
        public Logic.BaseUIItem __Gen_Delegate_Imp135(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // xlua_pushinteger gives Lua an integer value, not a float number, for p1.
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p1);
                PCall(L, 2, 1, errFunc);
                Logic.BaseUIItem result = (Logic.BaseUIItem)translator.GetObject(L, errFunc + 1, typeof(Logic.BaseUIItem));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Passes an object and two floats and keeps no result.
        /// </summary>
        public void __Gen_Delegate_Imp136(object p0, float p1, float p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // lua_pushnumber takes the float widened to double, so a value such as 0.1f
                // reaches Lua as 0.100000001490116..., not as exactly 0.1.
                XLua.LuaDLL.Lua.lua_pushnumber(L, p1);
                XLua.LuaDLL.Lua.lua_pushnumber(L, p2);
                // Three values pushed, none expected back.
                PCall(L, 3, 0, errFunc);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Mixes four argument kinds, each pushed with the call that fits its static type, in the
        /// order p0 to p3 that Lua sees.
        /// </summary>
        public void __Gen_Delegate_Imp137(object p0, int p1, object p2, bool p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p1);
                translator.PushAny(L, p2);
                // lua_pushboolean gives Lua a real boolean, not the number 0 or 1.
                XLua.LuaDLL.Lua.lua_pushboolean(L, p3);
                PCall(L, 4, 0, errFunc);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Five arguments, no result. The count 5 at PCall covers the four PushAny values plus the
        /// boolean in fourth place.
        /// </summary>
        public void __Gen_Delegate_Imp138(object p0, object p1, object p2, bool p3, object p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                XLua.LuaDLL.Lua.lua_pushboolean(L, p3);
                translator.PushAny(L, p4);
                PCall(L, 5, 0, errFunc);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Four arguments with the boolean third, between object values pushed with PushAny;
        /// nothing is returned.
        /// </summary>
        public void __Gen_Delegate_Imp139(object p0, object p1, bool p2, object p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                XLua.LuaDLL.Lua.lua_pushboolean(L, p2);
                translator.PushAny(L, p3);
                PCall(L, 4, 0, errFunc);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Two objects followed by a UniWebViewMessage value. The third value goes through
        /// translator.Push rather than PushAny.
        /// </summary>
        public void __Gen_Delegate_Imp140(object p0, object p1, UniWebViewMessage p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.Push(L, p2);
                PCall(L, 3, 0, errFunc);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Two objects, an int, then an object: four pushes matching the 4 given to PCall.
        /// </summary>
        public void __Gen_Delegate_Imp141(object p0, object p1, int p2, object p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p2);
                translator.PushAny(L, p3);
                PCall(L, 4, 0, errFunc);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Three arguments ending in an integer; nothing comes back to C#.
        /// </summary>
        public void __Gen_Delegate_Imp142(object p0, object p1, int p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p2);
                PCall(L, 3, 0, errFunc);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// The ScreenOrientation enum value is pushed through translator.Push, after two objects
        /// pushed with PushAny.
        /// </summary>
        public void __Gen_Delegate_Imp143(object p0, object p1, UnityEngine.ScreenOrientation p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.Push(L, p2);
                PCall(L, 3, 0, errFunc);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Returns the enumerator the Lua function produces, taken from the result slot and cast to
        /// System.Collections.IEnumerator. A null from GetObject is returned as null.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp144(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p1);
                PCall(L, 2, 1, errFunc);
                System.Collections.IEnumerator result = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Same as Imp144 except the second argument is a float, pushed with lua_pushnumber as a
        /// double.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp145(object p0, float p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                XLua.LuaDLL.Lua.lua_pushnumber(L, p1);
                PCall(L, 2, 1, errFunc);
                System.Collections.IEnumerator result = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Five arguments with the integer in fourth position, so the count passed to PCall is 5.
        /// </summary>
        public void __Gen_Delegate_Imp146(object p0, object p1, object p2, int p3, object p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p3);
                translator.PushAny(L, p4);
                PCall(L, 5, 0, errFunc);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Pushes an object and then three ints in order, which Lua sees as arguments 2 to 4.
        /// </summary>
        public void __Gen_Delegate_Imp147(object p0, int p1, int p2, int p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p1);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p2);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p3);
                PCall(L, 4, 0, errFunc);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Fetches the result as List&lt;object&gt;. The cast throws InvalidCastException if
        /// GetObject hands back a non-null object of another type.
        /// </summary>
        public System.Collections.Generic.List<object> __Gen_Delegate_Imp148(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                System.Collections.Generic.List<object> result = (System.Collections.Generic.List<object>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<object>));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Like Imp148 but with two ints pushed after the object, so PCall gets 3 arguments.
        /// </summary>
        public System.Collections.Generic.List<object> __Gen_Delegate_Imp149(object p0, int p1, int p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p1);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p2);
                PCall(L, 3, 1, errFunc);
                System.Collections.Generic.List<object> result = (System.Collections.Generic.List<object>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<object>));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Two objects and an int produce an IEnumerator, which is read from errFunc + 1 before the
        /// trim.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp150(object p0, object p1, int p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p2);
                PCall(L, 3, 1, errFunc);
                System.Collections.IEnumerator result = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Object, two ints, object, in that order; no result.
        /// </summary>
        public void __Gen_Delegate_Imp151(object p0, int p1, int p2, object p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p1);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p2);
                translator.PushAny(L, p3);
                PCall(L, 4, 0, errFunc);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// An object followed by two Lua booleans; nothing is returned.
        /// </summary>
        public void __Gen_Delegate_Imp152(object p0, bool p1, bool p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                XLua.LuaDLL.Lua.lua_pushboolean(L, p1);
                XLua.LuaDLL.Lua.lua_pushboolean(L, p2);
                PCall(L, 3, 0, errFunc);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Five arguments: two objects, a bool, and two floats widened to double by lua_pushnumber.
        /// </summary>
        public void __Gen_Delegate_Imp153(object p0, object p1, bool p2, float p3, float p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                XLua.LuaDLL.Lua.lua_pushboolean(L, p2);
                XLua.LuaDLL.Lua.lua_pushnumber(L, p3);
                XLua.LuaDLL.Lua.lua_pushnumber(L, p4);
                PCall(L, 5, 0, errFunc);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// Six arguments with the float fourth; the single result is read back as a C# bool.
        /// </summary>
        public bool __Gen_Delegate_Imp154(object p0, object p1, object p2, float p3, object p4, object p5)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                translator.PushAny(L, p2);
                XLua.LuaDLL.Lua.lua_pushnumber(L, p3);
                translator.PushAny(L, p4);
                translator.PushAny(L, p5);
                PCall(L, 6, 1, errFunc);
                // lua_toboolean follows Lua's truth rules: nil and false give false, and any other
                // value, including the number 0 or an empty string, gives true.
                bool result = XLua.LuaDLL.Lua.lua_toboolean(L, errFunc + 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Same result handling as Imp154 but with five arguments, the float third.
        /// </summary>
        public bool __Gen_Delegate_Imp155(object p0, object p1, float p2, object p3, object p4)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                XLua.LuaDLL.Lua.lua_pushnumber(L, p2);
                translator.PushAny(L, p3);
                translator.PushAny(L, p4);
                PCall(L, 5, 1, errFunc);
                bool result = XLua.LuaDLL.Lua.lua_toboolean(L, errFunc + 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Object and int in, string out. The string is taken before lua_settop removes the value
        /// from the stack.
        /// </summary>
        public string __Gen_Delegate_Imp156(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p1);
                PCall(L, 2, 1, errFunc);
                // lua_tostring also accepts a Lua number and converts it, so a returned 42 becomes
                // "42".
                string result = XLua.LuaDLL.Lua.lua_tostring(L, errFunc + 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Float first, then an object. The float reaches Lua as a double and no result is read.
        /// </summary>
        public void __Gen_Delegate_Imp157(float p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                XLua.LuaDLL.Lua.lua_pushnumber(L, p0);
                translator.PushAny(L, p1);
                PCall(L, 2, 0, errFunc);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
            }
        }

        /// <summary>
        /// A single object in, and GetObject's result is cast to AssetBundle.
        /// </summary>
        public UnityEngine.AssetBundle __Gen_Delegate_Imp158(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                UnityEngine.AssetBundle result = (UnityEngine.AssetBundle)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.AssetBundle));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// GetObject is asked for the array type UnityEngine.Object[], and the cast then checks the
        /// returned reference.
        /// </summary>
        public UnityEngine.Object[] __Gen_Delegate_Imp159(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                UnityEngine.Object[] result = (UnityEngine.Object[])translator.GetObject(L, errFunc + 1, typeof(UnityEngine.Object[]));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Same one-argument pattern, with the result requested as List&lt;AssetBundle&gt;.
        /// </summary>
        public System.Collections.Generic.List<UnityEngine.AssetBundle> __Gen_Delegate_Imp160(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                System.Collections.Generic.List<UnityEngine.AssetBundle> result = (System.Collections.Generic.List<UnityEngine.AssetBundle>)translator.GetObject(L, errFunc + 1, typeof(System.Collections.Generic.List<UnityEngine.AssetBundle>));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Same one-argument pattern, with the result cast to ScrollRect.
        /// </summary>
        public UnityEngine.UI.ScrollRect __Gen_Delegate_Imp161(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                UnityEngine.UI.ScrollRect result = (UnityEngine.UI.ScrollRect)translator.GetObject(L, errFunc + 1, typeof(UnityEngine.UI.ScrollRect));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// No translator is fetched, because only a primitive is pushed and only a boolean is read.
        /// </summary>
        public bool __Gen_Delegate_Imp162(char p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                // The char converts implicitly to its numeric code, so 'A' arrives in Lua as the
                // integer 65, not as a one-letter string.
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p0);
                PCall(L, 1, 1, errFunc);
                bool result = XLua.LuaDLL.Lua.lua_toboolean(L, errFunc + 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Int in, bool out, with the result following the same truth rules as Imp154.
        /// </summary>
        public bool __Gen_Delegate_Imp163(int p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p0);
                PCall(L, 1, 1, errFunc);
                bool result = XLua.LuaDLL.Lua.lua_toboolean(L, errFunc + 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Takes an object plus a variable number of strings and returns JsonData.
        /// </summary>
        public LitJson.JsonData __Gen_Delegate_Imp164(object p0, string[] p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                // A null array pushes no strings, so Lua receives only p0.
                if (p1 != null)
                {
                    for (int i = 0; i < p1.Length; i++)
                    {
                        // Each element becomes its own Lua argument rather than being packed into
                        // one table.
                        XLua.LuaDLL.Lua.lua_pushstring(L, p1[i]);
                    }
                }
                // The argument count comes from the same null check as the loop. Three strings
                // give 1 + 3 = 4, and a null or empty array gives 1.
                PCall(L, 1 + (p1 == null ? 0 : p1.Length), 1, errFunc);
                LitJson.JsonData result = (LitJson.JsonData)translator.GetObject(L, errFunc + 1, typeof(LitJson.JsonData));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Two objects in, JsonData out.
        /// </summary>
        public LitJson.JsonData __Gen_Delegate_Imp165(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                PCall(L, 2, 1, errFunc);
                LitJson.JsonData result = (LitJson.JsonData)translator.GetObject(L, errFunc + 1, typeof(LitJson.JsonData));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Returns a string array that GetObject builds from the Lua result. The cast throws only
        /// for a non-null object of another type.
        /// </summary>
        public string[] __Gen_Delegate_Imp166(object p0, object p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                translator.PushAny(L, p1);
                PCall(L, 2, 1, errFunc);
                string[] result = (string[])translator.GetObject(L, errFunc + 1, typeof(string[]));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Object and int in, JsonData out.
        /// </summary>
        public LitJson.JsonData __Gen_Delegate_Imp167(object p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p1);
                PCall(L, 2, 1, errFunc);
                LitJson.JsonData result = (LitJson.JsonData)translator.GetObject(L, errFunc + 1, typeof(LitJson.JsonData));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// The double goes to lua_pushnumber with no widening, unlike the float overloads, and no
        /// translator is needed.
        /// </summary>
        public string __Gen_Delegate_Imp168(double p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                XLua.LuaDLL.Lua.lua_pushnumber(L, p0);
                PCall(L, 1, 1, errFunc);
                string result = XLua.LuaDLL.Lua.lua_tostring(L, errFunc + 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Reads the single result with lua_tonumber as a double.
        /// </summary>
        public double __Gen_Delegate_Imp169(object p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                PCall(L, 1, 1, errFunc);
                double result = XLua.LuaDLL.Lua.lua_tonumber(L, errFunc + 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Object plus three ints in, with the result read back as an int through xlua_tointeger.
        /// </summary>
        public int __Gen_Delegate_Imp170(object p0, int p1, int p2, int p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p1);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p2);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p3);
                PCall(L, 4, 1, errFunc);
                int result = XLua.LuaDLL.Lua.xlua_tointeger(L, errFunc + 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Returns an enumerator from object, int, float, int. The float is the only value pushed
        /// with lua_pushnumber.
        /// </summary>
        public System.Collections.IEnumerator __Gen_Delegate_Imp171(object p0, int p1, float p2, int p3)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushAny(L, p0);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p1);
                XLua.LuaDLL.Lua.lua_pushnumber(L, p2);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p3);
                PCall(L, 4, 1, errFunc);
                System.Collections.IEnumerator result = (System.Collections.IEnumerator)translator.GetObject(L, errFunc + 1, typeof(System.Collections.IEnumerator));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Only ints are pushed and read, so the translator is never fetched: three arguments, one
        /// integer result.
        /// </summary>
        public int __Gen_Delegate_Imp172(int p0, int p1, int p2)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p0);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p1);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p2);
                PCall(L, 3, 1, errFunc);
                int result = XLua.LuaDLL.Lua.xlua_tointeger(L, errFunc + 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Bool in, 64-bit integer out. The result is read through lua_toint64 rather than the
        /// xlua_tointeger used by the int-returning methods.
        /// </summary>
        public long __Gen_Delegate_Imp173(bool p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                XLua.LuaDLL.Lua.lua_pushboolean(L, p0);
                PCall(L, 1, 1, errFunc);
                long result = XLua.LuaDLL.Lua.lua_toint64(L, errFunc + 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Int in, string out, converted before the trim.
        /// </summary>
        public string __Gen_Delegate_Imp174(int p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p0);
                PCall(L, 1, 1, errFunc);
                string result = XLua.LuaDLL.Lua.lua_tostring(L, errFunc + 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Two ints in, one int out, with no translator involved.
        /// </summary>
        public int __Gen_Delegate_Imp175(int p0, int p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p0);
                XLua.LuaDLL.Lua.xlua_pushinteger(L, p1);
                PCall(L, 2, 1, errFunc);
                int result = XLua.LuaDLL.Lua.xlua_tointeger(L, errFunc + 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Both DateTime values go through translator.Push, the overload for their static type,
        /// before the string result is read.
        /// </summary>
        public string __Gen_Delegate_Imp176(System.DateTime p0, System.DateTime p1)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.Push(L, p0);
                translator.Push(L, p1);
                PCall(L, 2, 1, errFunc);
                string result = XLua.LuaDLL.Lua.lua_tostring(L, errFunc + 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Float widened to double in, string out.
        /// </summary>
        public string __Gen_Delegate_Imp177(float p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                XLua.LuaDLL.Lua.lua_pushnumber(L, p0);
                PCall(L, 1, 1, errFunc);
                string result = XLua.LuaDLL.Lua.lua_tostring(L, errFunc + 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// The argument uses the dedicated pusher PushToolDeviceHelperADDRESSFAM rather than the
        /// general Push or PushAny.
        /// </summary>
        public string __Gen_Delegate_Imp178(Tool.DeviceHelper.ADDRESSFAM p0)
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                translator.PushToolDeviceHelperADDRESSFAM(L, p0);
                PCall(L, 1, 1, errFunc);
                string result = XLua.LuaDLL.Lua.lua_tostring(L, errFunc + 1);
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }

        /// <summary>
        /// Calls the Lua function with no arguments. The translator is fetched only to convert the
        /// result to string[].
        /// </summary>
        public string[] __Gen_Delegate_Imp179()
        {
            lock (luaEnv.luaEnvLock)
            {
                System.IntPtr L = luaEnv.rawL;
                int errFunc = XLua.LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                ObjectTranslator translator = luaEnv.translator;
                // With 0 arguments the function is called directly above the handler, and its
                // result still lands at errFunc + 1.
                PCall(L, 0, 1, errFunc);
                string[] result = (string[])translator.GetObject(L, errFunc + 1, typeof(string[]));
                XLua.LuaDLL.Lua.lua_settop(L, errFunc - 1);
                return result;
            }
        }
    }
}
