// Stand-in for xLua's configuration attributes (XLua): markers only, nothing is generated from them here.
using System;

namespace XLua
{
    public enum HotfixFlag
    {
        Stateless
    }

    public enum GenFlag
    {
        No
    }

    public class HotfixAttribute : Attribute
    {
        public HotfixAttribute()
        {
        }

        public HotfixAttribute(HotfixFlag flag)
        {
        }
    }

    public class LuaCallCSharpAttribute : Attribute
    {
        public LuaCallCSharpAttribute()
        {
        }

        public LuaCallCSharpAttribute(GenFlag flag)
        {
        }
    }

    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }
}
