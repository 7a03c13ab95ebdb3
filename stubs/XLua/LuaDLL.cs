// Stand-in for xLua's LuaDLL (XLua.LuaDLL): the Lua C API calls of the generated code, over KeraLua's Lua 5.4.
using System;
using System.Text;
using KeraLua;

namespace XLua
{
    public enum LuaTypes
    {
        LUA_TBOOLEAN = 1,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4
    }
}

namespace XLua.LuaDLL
{
    /// <summary>A C# function callable from Lua; it reports errors through Lua.luaL_error, never by raising.</summary>
    public delegate int lua_CSFunction(IntPtr L);

    public static class Lua
    {
        internal static KeraLua.Lua S(IntPtr L)
        {
            return KeraLua.Lua.FromIntPtr(L);
        }

        public static int lua_gettop(IntPtr L)
        {
            return S(L).GetTop();
        }

        public static void lua_settop(IntPtr L, int top)
        {
            S(L).SetTop(top);
        }

        public static LuaTypes lua_type(IntPtr L, int index)
        {
            return (LuaTypes)S(L).Type(index);
        }

        public static bool lua_isnil(IntPtr L, int index)
        {
            return S(L).IsNil(index);
        }

        public static void lua_pushboolean(IntPtr L, bool value)
        {
            S(L).PushBoolean(value);
        }

        public static void lua_pushnumber(IntPtr L, double value)
        {
            S(L).PushNumber(value);
        }

        public static void xlua_pushinteger(IntPtr L, int value)
        {
            S(L).PushInteger(value);
        }

        public static void lua_pushstring(IntPtr L, string value)
        {
            if (value == null)
            {
                S(L).PushNil();
            }
            else
            {
                S(L).PushBuffer(Encoding.UTF8.GetBytes(value));
            }
        }

        public static bool lua_toboolean(IntPtr L, int index)
        {
            return S(L).ToBoolean(index);
        }

        public static double lua_tonumber(IntPtr L, int index)
        {
            return S(L).ToNumber(index);
        }

        public static long lua_toint64(IntPtr L, int index)
        {
            KeraLua.Lua s = S(L);
            return s.IsInteger(index) ? s.ToInteger(index) : (long)s.ToNumber(index);
        }

        public static int xlua_tointeger(IntPtr L, int index)
        {
            return (int)lua_toint64(L, index);
        }

        /// <summary>The string (or number as text) at index, else null.</summary>
        public static string lua_tostring(IntPtr L, int index)
        {
            KeraLua.Lua s = S(L);
            LuaType t = s.Type(index);
            if (t != LuaType.String && t != LuaType.Number)
            {
                return null;
            }
            return Encoding.UTF8.GetString(s.ToBuffer(index, false));
        }

        public static bool xlua_is_eq_str(IntPtr L, int index, string value)
        {
            return S(L).Type(index) == LuaType.String && lua_tostring(L, index) == value;
        }

        /// <summary>Records the error: pushes the error mark and the message, which the Lua-side wrapper of every
        /// C# function turns into error(). Return its result from the C# function.</summary>
        public static int luaL_error(IntPtr L, string message)
        {
            S(L).RawGetInteger(LuaRegistry.Index, ObjectTranslatorPool.Instance.Find(L).errorMarkRef);
            lua_pushstring(L, message);
            return 2;
        }

        /// <summary>Pushes the error handler and the referenced function; returns the handler's index.</summary>
        public static int pcall_prepare(IntPtr L, int errorFuncRef, int funcRef)
        {
            KeraLua.Lua s = S(L);
            s.RawGetInteger(LuaRegistry.Index, errorFuncRef);
            int errFunc = s.GetTop();
            s.RawGetInteger(LuaRegistry.Index, funcRef);
            return errFunc;
        }
    }
}
