// Stand-in for xLua's LuaEnv (XLua): a Lua 5.4 state (KeraLua) with `CS`, custom loaders for require, and errors as LuaException.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using KeraLua;

namespace XLua
{
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }

    public class LuaEnv : IDisposable
    {
        public delegate byte[] CustomLoader(ref string filepath);

        static readonly List<Action<LuaEnv, ObjectTranslator>> initers = new List<Action<LuaEnv, ObjectTranslator>>();

        /// <summary>Lua side of the bridge. Arguments: the error mark and the raw C# functions; returns the helpers
        /// the translator keeps. Every C# function is wrapped so that a recorded luaL_error becomes error().</summary>
        const string Boot = @"
local ERR, load_type, gc, eq, tostr, searcher, log = ...
local classes, metaset, fnrefs = {}, {}, {}
local cache = setmetatable({}, {__mode = 'v'})
local function chk(...)
    if rawequal((...), ERR) then error((select(2, ...)), 2) end
    return ...
end
local function wrap(f) return function(...) return chk(f(...)) end end
load_type, gc, eq, tostr = wrap(load_type), wrap(gc), wrap(eq), wrap(tostr)
table.insert(package.searchers, 2, wrap(searcher))
print = function(...)
    local t = {}
    for i = 1, select('#', ...) do t[i] = tostring((select(i, ...))) end
    log(table.concat(t, '\t'))
end
local function mkmeta(meta, methods, getters, setters, base)
    local bi, bn = base and base.__index, base and base.__newindex
    meta.__index = function(o, k)
        local m = methods[k]
        if m ~= nil then return m end
        local g = getters[k]
        if g then return g(o) end
        if bi then return bi(o, k) end
    end
    meta.__newindex = function(o, k, v)
        local s = setters[k]
        if s then return s(o, v) end
        if bn then return bn(o, k, v) end
        error('no writable member ' .. tostring(k), 2)
    end
    meta.__gc, meta.__eq, meta.__tostring = gc, eq, meta.__tostring or tostr
    metaset[meta] = true
    return meta
end
local ns
local function mkcls(cls, meta, getters, setters, name)
    meta.__index = function(t, k)
        local g = getters[k]
        if g then return g() end
        return ns(name)[k]
    end
    meta.__newindex = function(t, k, v)
        local s = setters[k]
        if s then s(v) else rawset(t, k, v) end
    end
    classes[name] = setmetatable(cls, meta)
end
function ns(path)
    return setmetatable({}, {__index = function(t, k)
        if type(k) ~= 'string' then return nil end
        local full = path and path .. '.' .. k or k
        if classes[full] == nil then load_type(full) end
        local c = classes[full] or ns(full)
        rawset(t, k, c)
        return c
    end})
end
CS = ns(nil)
return wrap, mkmeta, mkcls, cache, metaset, fnrefs, mkmeta({}, {}, {}, {})
";

        public readonly object luaEnvLock = new object();
        public IntPtr rawL;
        public ObjectTranslator translator;
        public int errorFuncRef;
        readonly KeraLua.Lua state;
        readonly List<CustomLoader> loaders = new List<CustomLoader>();

        public static void AddIniter(Action<LuaEnv, ObjectTranslator> initer)
        {
            initers.Add(initer);
        }

        public LuaEnv()
        {
            state = new KeraLua.Lua(true);
            rawL = state.Handle;
            translator = new ObjectTranslator(this);
            ObjectTranslatorPool.Instance.Add(rawL, translator);
            state.NewTable();
            translator.errorMarkRef = state.Ref(LuaRegistry.Index);
            state.LoadString("return tostring((...))", "errfunc");
            errorFuncRef = state.Ref(LuaRegistry.Index);

            state.LoadString(Boot, "xlua");
            state.RawGetInteger(LuaRegistry.Index, translator.errorMarkRef);
            foreach (LuaDLL.lua_CSFunction f in new LuaDLL.lua_CSFunction[] { translator.LoadType, translator.Collect, translator.Equal, translator.Text, Search, Print })
            {
                state.PushCFunction(translator.Adapt(f));
            }
            Call(state, 7, 7);
            translator.SetHelpers(state);

            // As xLua's own ObjectTranslator does: the generated initer registers the wraps' DelayWrapLoader lines.
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType("XLua.CSObjectWrap.XLua_Gen_Initer_Register__");
                if (t != null)
                {
                    RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                }
            }
            foreach (Action<LuaEnv, ObjectTranslator> initer in initers)
            {
                initer(this, translator);
            }
        }

        /// <summary>pcall; an error becomes a LuaException with the Lua message.</summary>
        public static void Call(KeraLua.Lua s, int nargs, int nresults)
        {
            if (s.PCall(nargs, nresults, 0) != LuaStatus.OK)
            {
                string message = LuaDLL.Lua.lua_tostring(s.Handle, -1) ?? "error object is a " + s.TypeName(-1) + " value";
                s.Pop(1);
                throw new LuaException(message);
            }
        }

        public object[] DoString(string chunk, string chunkName = "chunk", LuaTable env = null)
        {
            // Locks on every call; xLua takes luaEnvLock only when built with THREAD_SAFE or
            // HOTFIX_ENABLE.
            lock (luaEnvLock)
            {
                int top = state.GetTop();
                if (state.LoadBuffer(Encoding.UTF8.GetBytes(chunk), chunkName) != LuaStatus.OK)
                {
                    string message = LuaDLL.Lua.lua_tostring(rawL, -1);
                    state.SetTop(top);
                    throw new LuaException(message);
                }
                if (env != null)
                {
                    state.RawGetInteger(LuaRegistry.Index, env.luaReference);
                    state.SetUpValue(-2, 1);
                }
                state.RawGetInteger(LuaRegistry.Index, errorFuncRef);
                state.Insert(top + 1);
                if (state.PCall(0, -1, top + 1) != LuaStatus.OK)
                {
                    string message = LuaDLL.Lua.lua_tostring(rawL, -1);
                    state.SetTop(top);
                    throw new LuaException(message);
                }
                object[] results = new object[state.GetTop() - top - 1];
                for (int i = 0; i < results.Length; i++)
                {
                    results[i] = translator.GetObject(rawL, top + 2 + i, typeof(object));
                }
                state.SetTop(top);
                return results;
            }
        }

        public void AddLoader(CustomLoader loader)
        {
            loaders.Add(loader);
        }

        /// <summary>Lua's print goes to the Unity log, as in xLua.</summary>
        static int Print(IntPtr L)
        {
            UnityEngine.Debug.Log("LUA: " + LuaDLL.Lua.lua_tostring(L, 1));
            return 0;
        }

        /// <summary>package.searchers entry: the first custom loader that returns bytes gives the chunk.</summary>
        int Search(IntPtr L)
        {
            KeraLua.Lua s = LuaDLL.Lua.S(L);
            string name = LuaDLL.Lua.lua_tostring(L, 1);
            foreach (CustomLoader loader in loaders)
            {
                string path = name;
                byte[] bytes = loader(ref path);
                if (bytes != null)
                {
                    if (s.LoadBuffer(bytes, "@" + path) != LuaStatus.OK)
                    {
                        return LuaDLL.Lua.luaL_error(L, "error loading module '" + name + "': " + LuaDLL.Lua.lua_tostring(L, -1));
                    }
                    LuaDLL.Lua.lua_pushstring(L, path);
                    return 2;
                }
            }
            LuaDLL.Lua.lua_pushstring(L, "no file '" + name + "' in custom loaders");
            return 1;
        }

        /// <summary>Runs a step of Lua's garbage collector, which releases the C# objects Lua no longer holds.</summary>
        public void Tick()
        {
            // Steps Lua's collector; xLua's Tick instead releases queued Lua references and checks
            // pooled objects for destroyed Unity objects.
            lock (luaEnvLock)
            {
                if (rawL != IntPtr.Zero)
                {
                    state.GarbageCollector(LuaGC.Step, 0);
                }
            }
        }

        public void Dispose()
        {
            lock (luaEnvLock)
            {
                if (rawL == IntPtr.Zero)
                {
                    return;
                }
                // Closes at once; xLua's Dispose throws if C# still holds delegates bound to this
                // state.
                state.Close();
                ObjectTranslatorPool.Instance.Remove(rawL);
                rawL = IntPtr.Zero;
            }
        }
    }
}
