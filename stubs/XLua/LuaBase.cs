// Stand-in for xLua's LuaBase, LuaTable and DelegateBridgeBase (XLua): Lua values held by registry reference.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using KeraLua;

namespace XLua
{
    /// <summary>
    /// Unlike xLua's LuaBase, nothing here is disposable, so the registry reference is never
    /// released.
    /// </summary>
    public abstract class LuaBase
    {
        public int luaReference;
        public LuaEnv luaEnv;
    }

    /// <summary>
    /// Empty here; xLua's LuaTable has Get, Set and other accessors.
    /// </summary>
    public class LuaTable : LuaBase
    {
    }

    /// <summary>A Lua function called from C#: as any delegate type (GetDelegateByType), or by the generated
    /// __Gen_Delegate_Imp methods of DelegateBridge.</summary>
    public class DelegateBridgeBase : LuaBase
    {
        public int errorFuncRef;
        readonly Dictionary<Type, Delegate> delegates = new Dictionary<Type, Delegate>();

        public void PCall(IntPtr L, int nArgs, int nResults, int errFunc)
        {
            KeraLua.Lua s = LuaDLL.Lua.S(L);
            if (s.PCall(nArgs, nResults, errFunc) != LuaStatus.OK)
            {
                string message = LuaDLL.Lua.lua_tostring(L, -1);
                s.SetTop(errFunc - 1);
                throw new LuaException(message);
            }
        }

        /// <summary>
        /// Any delegate type is built here; xLua's generated bridge throws for types not listed as
        /// CSharpCallLua.
        /// </summary>
        public Delegate GetDelegateByType(Type type)
        {
            Delegate d;
            if (!delegates.TryGetValue(type, out d))
            {
                MethodInfo invoke = type.GetMethod("Invoke");
                ParameterExpression[] ps = Array.ConvertAll(invoke.GetParameters(), p => Expression.Parameter(p.ParameterType, p.Name));
                Expression call = Expression.Call(Expression.Constant(this), typeof(DelegateBridgeBase).GetMethod("Call", BindingFlags.NonPublic | BindingFlags.Instance),
                    Expression.NewArrayInit(typeof(object), Array.ConvertAll(ps, p => (Expression)Expression.Convert(p, typeof(object)))),
                    Expression.Constant(invoke.ReturnType, typeof(Type)));
                Expression body = invoke.ReturnType == typeof(void) ? call : Expression.Convert(call, invoke.ReturnType);
                delegates[type] = d = Expression.Lambda(type, body, ps).Compile();
            }
            return d;
        }

        object Call(object[] args, Type returnType)
        {
            lock (luaEnv.luaEnvLock)
            {
                IntPtr L = luaEnv.rawL;
                if (L == IntPtr.Zero)
                {
                    throw new InvalidOperationException("the LuaEnv of this Lua function is disposed");
                }
                int errFunc = LuaDLL.Lua.pcall_prepare(L, errorFuncRef, luaReference);
                foreach (object arg in args)
                {
                    luaEnv.translator.PushAny(L, arg);
                }
                bool hasResult = returnType != typeof(void);
                PCall(L, args.Length, hasResult ? 1 : 0, errFunc);
                object result = hasResult ? luaEnv.translator.GetObject(L, errFunc + 1, returnType) : null;
                LuaDLL.Lua.lua_settop(L, errFunc - 1);
                if (result == null && hasResult && returnType.IsValueType)
                {
                    result = Activator.CreateInstance(returnType);
                }
                return result;
            }
        }
    }
}
