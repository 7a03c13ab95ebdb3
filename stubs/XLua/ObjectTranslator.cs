// Stand-in for xLua's ObjectTranslator and ObjectTranslatorPool (XLua): C# objects as Lua userdata, wrap loading, delegates.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using KeraLua;

namespace XLua
{
    public class ObjectTranslatorPool
    {
        public static readonly ObjectTranslatorPool Instance = new ObjectTranslatorPool();
        readonly Dictionary<IntPtr, ObjectTranslator> translators = new Dictionary<IntPtr, ObjectTranslator>();

        public void Add(IntPtr L, ObjectTranslator translator)
        {
            lock (translators)
            {
                translators[L] = translator;
            }
        }

        public void Remove(IntPtr L)
        {
            lock (translators)
            {
                translators.Remove(L);
            }
        }

        /// <summary>The translator of L's state; L may be one of its coroutines.</summary>
        public ObjectTranslator Find(IntPtr L)
        {
            lock (translators)
            {
                ObjectTranslator translator;
                translators.TryGetValue(LuaDLL.Lua.S(L).MainThread.Handle, out translator);
                return translator;
            }
        }
    }

    /// <summary>A pushed C# object is a 4-byte userdata holding its slot in `objects`; a reference-type object
    /// keeps one userdata while Lua holds it (weak cache), and its slot is freed by __gc.</summary>
    public class ObjectTranslator
    {
        readonly LuaEnv luaEnv;
        internal int errorMarkRef;
        int wrapRef, mkmetaRef, mkclsRef, cacheRef, metasetRef, fnrefsRef, genericMetaRef;
        readonly List<LuaFunction> kept = new List<LuaFunction>();
        readonly Dictionary<Type, Action<IntPtr>> loaders = new Dictionary<Type, Action<IntPtr>>();
        readonly Dictionary<string, Type> loaderNames = new Dictionary<string, Type>();
        readonly Dictionary<Type, int> metas = new Dictionary<Type, int>();
        readonly List<object> objects = new List<object>();
        readonly Stack<int> freeSlots = new Stack<int>();
        readonly Dictionary<object, int> slotOf = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        readonly Dictionary<int, DelegateBridgeBase> bridges = new Dictionary<int, DelegateBridgeBase>();

        public ObjectTranslator(LuaEnv env)
        {
            luaEnv = env;
        }

        /// <summary>Takes the helpers the boot chunk returned (wrap, mkmeta, mkcls, cache, metaset, fnrefs, generic meta).</summary>
        internal void SetHelpers(KeraLua.Lua s)
        {
            genericMetaRef = s.Ref(LuaRegistry.Index);
            fnrefsRef = s.Ref(LuaRegistry.Index);
            metasetRef = s.Ref(LuaRegistry.Index);
            cacheRef = s.Ref(LuaRegistry.Index);
            mkclsRef = s.Ref(LuaRegistry.Index);
            mkmetaRef = s.Ref(LuaRegistry.Index);
            wrapRef = s.Ref(LuaRegistry.Index);
        }

        /// <summary>A KeraLua function kept alive with this state; a C# exception becomes a recorded Lua error.</summary>
        internal LuaFunction Adapt(LuaDLL.lua_CSFunction f)
        {
            LuaFunction adapter = L =>
            {
                try
                {
                    return f(L);
                }
                catch (Exception e)
                {
                    // Only the message is kept; xLua's generated wraps append the whole exception,
                    // stack trace included.
                    return LuaDLL.Lua.luaL_error(L, "c# exception:" + e.Message);
                }
            };
            kept.Add(adapter);
            return adapter;
        }

        /// <summary>Pushes f wrapped by the Lua function that raises its recorded errors.</summary>
        internal void PushFunction(IntPtr L, LuaDLL.lua_CSFunction f)
        {
            KeraLua.Lua s = LuaDLL.Lua.S(L);
            s.RawGetInteger(LuaRegistry.Index, wrapRef);
            s.PushCFunction(Adapt(f));
            LuaEnv.Call(s, 1, 1);
        }

        public void DelayWrapLoader(Type type, Action<IntPtr> loader)
        {
            loaders[type] = loader;
            loaderNames[type.FullName.Replace('+', '.')] = type;
        }

        void Load(IntPtr L, Type type)
        {
            Action<IntPtr> loader;
            if (loaders.TryGetValue(type, out loader))
            {
                loaders.Remove(type);
                loader(L);
            }
        }

        /// <summary>CS.&lt;full name&gt; asks for a type: runs its wrap's __Register if it has one.</summary>
        internal int LoadType(IntPtr L)
        {
            Type type;
            if (loaderNames.TryGetValue(LuaDLL.Lua.lua_tostring(L, 1), out type))
            {
                Load(L, type);
            }
            return 0;
        }

        /// <summary>Instance metatable of a type: its wrap's, else its nearest wrapped base type's, else a plain one.</summary>
        int MetaOf(IntPtr L, Type type)
        {
            int meta;
            if (!metas.TryGetValue(type, out meta))
            {
                Load(L, type);
                if (!metas.TryGetValue(type, out meta))
                {
                    // With no wrap, a type gets its nearest wrapped base's members or none; xLua
                    // would instead expose its members by reflection.
                    metas[type] = meta = type.BaseType == null ? genericMetaRef : MetaOf(L, type.BaseType);
                }
            }
            return meta;
        }

        /// <summary>Stack: meta, methods, getters, setters of a wrap's object registration; pops them.</summary>
        internal void EndObject(IntPtr L, Type type)
        {
            KeraLua.Lua s = LuaDLL.Lua.S(L);
            s.RawGetInteger(LuaRegistry.Index, mkmetaRef);
            s.Insert(-5);
            s.RawGetInteger(LuaRegistry.Index, type.BaseType == null ? genericMetaRef : MetaOf(L, type.BaseType));
            LuaEnv.Call(s, 5, 1);
            metas[type] = s.Ref(LuaRegistry.Index);
        }

        /// <summary>Stack: class table, its meta, static getters, static setters; pops them and publishes the class in CS.</summary>
        internal void EndClass(IntPtr L, Type type)
        {
            KeraLua.Lua s = LuaDLL.Lua.S(L);
            s.RawGetInteger(LuaRegistry.Index, mkclsRef);
            s.Insert(-5);
            LuaDLL.Lua.lua_pushstring(L, type.FullName.Replace('+', '.'));
            LuaEnv.Call(s, 5, 0);
        }

        internal int Collect(IntPtr L)
        {
            KeraLua.Lua s = LuaDLL.Lua.S(L);
            int slot = Marshal.ReadInt32(s.ToUserData(1));
            s.RawGetInteger(LuaRegistry.Index, cacheRef);
            bool cached = s.RawGetInteger(-1, slot) != LuaType.Nil;
            s.Pop(2);
            if (!cached)
            {
                if (objects[slot] != null && !objects[slot].GetType().IsValueType)
                {
                    slotOf.Remove(objects[slot]);
                }
                objects[slot] = null;
                freeSlots.Push(slot);
            }
            return 0;
        }

        internal int Equal(IntPtr L)
        {
            LuaDLL.Lua.S(L).PushBoolean(Equals(FastGetCSObj(L, 1), FastGetCSObj(L, 2)));
            return 1;
        }

        internal int Text(IntPtr L)
        {
            // Gives just ToString(), or "null"; xLua's __tostring also appends ": " and the
            // object's hash code.
            LuaDLL.Lua.lua_pushstring(L, (FastGetCSObj(L, 1) ?? "null").ToString());
            return 1;
        }

        public void Push(IntPtr L, object o)
        {
            PushAny(L, o);
        }

        public void PushAny(IntPtr L, object o)
        {
            KeraLua.Lua s = LuaDLL.Lua.S(L);
            switch (o)
            {
                case null:
                    s.PushNil();
                    return;
                case string text:
                    LuaDLL.Lua.lua_pushstring(L, text);
                    return;
                case bool b:
                    s.PushBoolean(b);
                    return;
                case byte[] bytes:
                    s.PushBuffer(bytes);
                    return;
                // A decimal becomes a plain Lua number here, so digits beyond a double's precision
                // are lost; xLua pushes decimal as its own userdata.
                case float or double or decimal:
                    s.PushNumber(Convert.ToDouble(o));
                    return;
                case LuaBase lb:
                    s.RawGetInteger(LuaRegistry.Index, lb.luaReference);
                    return;
            }
            if (o.GetType().IsPrimitive)
            {
                s.PushInteger(Convert.ToInt64(o));
                return;
            }
            Type type = o.GetType();
            bool byRef = !type.IsValueType;
            int slot;
            if (byRef && slotOf.TryGetValue(o, out slot))
            {
                s.RawGetInteger(LuaRegistry.Index, cacheRef);
                if (s.RawGetInteger(-1, slot) == LuaType.UserData)
                {
                    s.Remove(-2);
                    return;
                }
                s.Pop(2);
            }
            else
            {
                slot = freeSlots.Count > 0 ? freeSlots.Pop() : objects.Count;
                if (slot == objects.Count)
                {
                    objects.Add(o);
                }
                objects[slot] = o;
                if (byRef)
                {
                    slotOf[o] = slot;
                }
            }
            Marshal.WriteInt32(s.NewUserData(4), slot);
            s.RawGetInteger(LuaRegistry.Index, MetaOf(L, type));
            s.SetMetaTable(-2);
            if (byRef)
            {
                s.RawGetInteger(LuaRegistry.Index, cacheRef);
                s.PushCopy(-2);
                s.RawSetInteger(-2, slot);
                s.Pop(1);
            }
        }

        /// <summary>The C# object of a userdata pushed by this translator, else null.</summary>
        public object FastGetCSObj(IntPtr L, int index)
        {
            KeraLua.Lua s = LuaDLL.Lua.S(L);
            index = s.AbsIndex(index);
            if (s.Type(index) != LuaType.UserData)
            {
                return null;
            }
            s.RawGetInteger(LuaRegistry.Index, metasetRef);
            if (!s.GetMetaTable(index))
            {
                s.Pop(1);
                return null;
            }
            bool ours = s.RawGet(-2) == LuaType.Boolean;
            s.Pop(2);
            return ours ? objects[Marshal.ReadInt32(s.ToUserData(index))] : null;
        }

        public object GetObject(IntPtr L, int index, Type type)
        {
            KeraLua.Lua s = LuaDLL.Lua.S(L);
            switch (s.Type(index))
            {
                case LuaType.Boolean:
                    return s.ToBoolean(index);
                case LuaType.Number:
                    object n = s.IsInteger(index) ? (object)s.ToInteger(index) : s.ToNumber(index);
                    if (type.IsEnum)
                    {
                        return Enum.ToObject(type, Convert.ToInt64(n));
                    }
                    return type == typeof(object) ? n : Convert.ChangeType(n, type);
                case LuaType.String:
                    return type == typeof(byte[]) ? s.ToBuffer(index, false) : LuaDLL.Lua.lua_tostring(L, index);
                case LuaType.UserData:
                    return FastGetCSObj(L, index);
                case LuaType.Table:
                    // A table converts only to LuaTable or a type it can be assigned to; xLua also
                    // maps tables onto arrays, lists, dictionaries and plain classes.
                    if (!type.IsAssignableFrom(typeof(LuaTable)))
                    {
                        return null;
                    }
                    s.PushCopy(index);
                    return new LuaTable { luaReference = s.Ref(LuaRegistry.Index), luaEnv = luaEnv };
                case LuaType.Function:
                    // Only a delegate type gets a function here, so asking for object gives null;
                    // xLua returns its LuaFunction object then.
                    return typeof(Delegate).IsAssignableFrom(type) ? GetDelegate(L, index, type) : null;
                default:
                    return null;
            }
        }

        public bool Assignable<T>(IntPtr L, int index)
        {
            switch (LuaDLL.Lua.S(L).Type(index))
            {
                case LuaType.None:
                case LuaType.Nil:
                    return !typeof(T).IsValueType;
                case LuaType.Number:
                    // Any primitive type, bool included, accepts a number here; xLua's checker for
                    // bool wants a Lua boolean.
                    return typeof(T).IsPrimitive || typeof(T).IsEnum || typeof(T) == typeof(object);
                default:
                    return GetObject(L, index, typeof(T)) is T;
            }
        }

        public T GetDelegate<T>(IntPtr L, int index) where T : class
        {
            return GetDelegate(L, index, typeof(T)) as T;
        }

        /// <summary>A Lua function as a delegate of the given type; one bridge per function, one delegate per type.</summary>
        public Delegate GetDelegate(IntPtr L, int index, Type type)
        {
            KeraLua.Lua s = LuaDLL.Lua.S(L);
            if (s.Type(index) != LuaType.Function)
            {
                return FastGetCSObj(L, index) as Delegate;
            }
            index = s.AbsIndex(index);
            s.RawGetInteger(LuaRegistry.Index, fnrefsRef);
            s.PushCopy(index);
            int reference;
            if (s.RawGet(-2) == LuaType.Number)
            {
                reference = (int)s.ToInteger(-1);
                s.Pop(2);
            }
            else
            {
                s.Pop(1);
                s.PushCopy(index);
                reference = s.Ref(LuaRegistry.Index);
                s.PushCopy(index);
                s.PushInteger(reference);
                s.RawSet(-3);
                s.Pop(1);
            }
            DelegateBridgeBase bridge;
            // Bridges stay here for the life of the translator, so their registry references are
            // never released; xLua holds bridges weakly and frees the reference once one is
            // collected.
            if (!bridges.TryGetValue(reference, out bridge))
            {
                bridges[reference] = bridge = CreateDelegateBridge(reference);
            }
            return bridge.GetDelegateByType(type);
        }

        DelegateBridgeBase CreateDelegateBridge(int reference)
        {
            return new DelegateBridgeBase { luaReference = reference, luaEnv = luaEnv, errorFuncRef = luaEnv.errorFuncRef };
        }
    }
}
