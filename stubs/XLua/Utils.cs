// Stand-in for xLua's Utils (XLua): the registration calls of the generated wraps.
using System;
using KeraLua;
using XLua.LuaDLL;

namespace XLua
{
    /// <summary>An object registration works on four tables: meta (-4), methods (-3), getters (-2), setters (-1);
    /// a class registration on: class table (-4), its meta (-3), static getters (-2), static setters (-1).
    /// Methods and getters get the object as argument 1; class functions get their arguments from 1.</summary>
    public static class Utils
    {
        public const int METHOD_IDX = -3;
        public const int GETTER_IDX = -2;
        public const int SETTER_IDX = -1;

        static void PushTables(IntPtr L, int count)
        {
            for (int i = 0; i < count; i++)
            {
                LuaDLL.Lua.S(L).NewTable();
            }
        }

        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count,
            int getter_count, int setter_count, int type_id = -1)
        {
            PushTables(L, 4);
        }

        /// <summary>The indexers and base type are not used (the wraps pass null); the base type's wrap is found by reflection.</summary>
        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, lua_CSFunction csIndexer,
            lua_CSFunction csNewIndexer, Type base_type, lua_CSFunction arrayIndexer, lua_CSFunction arrayNewIndexer)
        {
            translator.EndObject(L, type);
        }

        /// <summary>creator, if any, is the class table's __call: CS.X(...) gets the class table as argument 1.</summary>
        public static void BeginClassRegister(Type type, IntPtr L, lua_CSFunction creator, int class_field_count,
            int static_getter_count, int static_setter_count)
        {
            PushTables(L, 2);
            if (creator != null)
            {
                RegisterFunc(L, -1, "__call", creator);
            }
            PushTables(L, 2);
        }

        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            translator.EndClass(L, type);
        }

        public static void RegisterFunc(IntPtr L, int idx, string name, lua_CSFunction func)
        {
            KeraLua.Lua s = LuaDLL.Lua.S(L);
            idx = s.AbsIndex(idx);
            LuaDLL.Lua.lua_pushstring(L, name);
            ObjectTranslatorPool.Instance.Find(L).PushFunction(L, func);
            s.RawSet(idx);
        }

        public static void RegisterObject(IntPtr L, ObjectTranslator translator, int idx, string name, object obj)
        {
            KeraLua.Lua s = LuaDLL.Lua.S(L);
            idx = s.AbsIndex(idx);
            LuaDLL.Lua.lua_pushstring(L, name);
            translator.PushAny(L, obj);
            s.RawSet(idx);
        }
    }
}
