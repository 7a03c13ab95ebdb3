/*
 * Exposes Logic.CourseRankingPage to Lua scripts through xLua. __Register fills the Lua tables for
 * the type with three instance methods, eleven field getters and eleven matching setters, and
 * installs CreateInstance as the constructor. Every callback follows one pattern: it finds the
 * ObjectTranslator bound to the Lua state, reads self from stack slot 1 and any argument from slot
 * 2, calls or assigns on the C# object, and returns how many values it left on the Lua stack. Any
 * C# exception inside a callback is caught and raised in Lua as an error instead of unwinding
 * through native frames. The accessors become reachable from a Lua state only after __Register has
 * run against it.
 */
using System;
using XLua;
using System.Collections.Generic;
using UnityEngine.UI;
using LuaAPI = XLua.LuaDLL.Lua;
namespace XLua.CSObjectWrap
{
    /// <summary>
    /// Holds no state. Apart from the empty constructor every member is static, and the private
    /// callbacks reach Lua through the function pointers that __Register passes to RegisterFunc and
    /// BeginClassRegister.
    /// </summary>
    public class LogicCourseRankingPageWrap
    {
        public LogicCourseRankingPageWrap() { }

        /// <summary>
        /// Registers the bindings for one Lua state L in two phases. BeginObjectRegister opens the
        /// per-instance tables, the RegisterFunc calls fill the method, getter and setter slots,
        /// and EndObjectRegister closes them. Class registration then attaches the constructor.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type type = typeof(Logic.CourseRankingPage);
            // The counts 0, 3, 11, 11 are the metamethod, method, getter and setter totals, and
            // they equal the RegisterFunc calls below. Adding or removing a binding means updating
            // these numbers as well.
            Utils.BeginObjectRegister(type, L, translator, 0, 3, 11, 11, -1);

            // Methods are bound under their exact C# names, so Lua calls them with colon syntax.
            // For example, page:GetUserInfo(3) places page in slot 1 and 3 in slot 2.
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Display", _m_Display);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "GetUserInfo", _m_GetUserInfo);
            Utils.RegisterFunc(L, Utils.METHOD_IDX, "Init", _m_Init);

            // Each getter name matches a setter name below and the C# field name. So page.ranking
            // reads through _g_get_ranking, and page.ranking = x writes through _s_set_ranking.
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "iconList", _g_get_iconList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "nameList", _g_get_nameList);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "ranking", _g_get_ranking);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "title_rank", _g_get_title_rank);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "hint_rank", _g_get_hint_rank);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "title_icon", _g_get_title_icon);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "hint_icon", _g_get_hint_icon);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "hint_name", _g_get_hint_name);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Hint", _g_get_Hint);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "BG_Rank", _g_get_BG_Rank);
            Utils.RegisterFunc(L, Utils.GETTER_IDX, "Title", _g_get_Title);

            Utils.RegisterFunc(L, Utils.SETTER_IDX, "iconList", _s_set_iconList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "nameList", _s_set_nameList);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "ranking", _s_set_ranking);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "title_rank", _s_set_title_rank);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "hint_rank", _s_set_hint_rank);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "title_icon", _s_set_title_icon);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "hint_icon", _s_set_hint_icon);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "hint_name", _s_set_hint_name);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Hint", _s_set_Hint);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "BG_Rank", _s_set_BG_Rank);
            Utils.RegisterFunc(L, Utils.SETTER_IDX, "Title", _s_set_Title);

            // All five optional arguments are null, so no custom indexer handlers or base type are
            // supplied for instances.
            Utils.EndObjectRegister(type, L, translator, null, null,
                null, null, null);

            // CreateInstance runs when Lua calls the class table, as in
            // CS.Logic.CourseRankingPage(). No static members are bound, hence the two zero
            // counts.
            Utils.BeginClassRegister(type, L, CreateInstance, 1, 0, 0);

            Utils.EndClassRegister(type, L, translator);
        }

        /// <summary>
        /// Marks the method as a native callback so it can be handed to the Lua runtime as a
        /// function pointer, which ahead-of-time compiled builds require.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int CreateInstance(System.IntPtr L)
        {
            // A C# exception must not escape into the Lua runtime, so each callback converts it
            // into a Lua error in the catch below.
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // When the class table is called, it occupies slot 1 itself. A top of exactly 1
                // therefore means the script passed no arguments. Only this parameterless form is
                // supported, and any other count falls through to the error below.
                if (LuaAPI.lua_gettop(L) == 1)
                {

                    Logic.CourseRankingPage result = new Logic.CourseRankingPage();
                    // Push hands the new object to Lua, and returning 1 tells Lua that one result
                    // is on the stack.
                    translator.Push(L, result);
                    return 1;
                }

            }

            catch (System.Exception e)
            {
                // luaL_error raises the error in the calling script. The message is the
                // exception's ToString, which includes its type, message and stack trace.
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }

            // This is reached whenever arguments were passed. For example,
            // CS.Logic.CourseRankingPage(5) leaves two values on the stack and ends here.
            return LuaAPI.luaL_error(L, "invalid arguments to Logic.CourseRankingPage constructor!");
        }


        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Display(System.IntPtr L)
        {
            try
            {
                // The translator is looked up on each call from the state pointer, because a
                // static callback receives nothing else to find it by.
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Slot 1 is self. If Lua uses a dot call such as page.Display() without passing
                // page, slot 1 does not hold the page, so the cast or the call below throws and
                // the catch reports it as a Lua error.
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                obj.Display();

                // Display returns nothing, so zero results are reported to Lua.
                return 0;
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_GetUserInfo(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                // Slot 2 is converted to an int with no type check here. For example,
                // page:GetUserInfo(4) passes 4 to the C# method.
                int arg = LuaAPI.xlua_tointeger(L, 2);
                obj.GetUserInfo(arg);

                return 0;
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _m_Init(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                // CreateInstance never calls Init. A Lua script that constructs a page gets an
                // object on which Init has not run until it calls page:Init() itself.
                obj.Init();

                return 0;
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
        }

        /// <summary>
        /// Getters run for reads such as page.iconList. The registration has already resolved the
        /// field name, so the callback only needs the object in slot 1 and pushes one value.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_iconList(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                // The field is pushed as it stands, with no null check. Push receives it typed as
                // object and picks the Lua representation itself.
                translator.Push(L, obj.iconList);
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // The return of 1 sits after the try because the catch already leaves through
            // luaL_error. Reaching this line means the push succeeded.
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_nameList(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.nameList);
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_ranking(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                // ranking holds UnityEngine.Texture objects, unlike the component lists read
                // above.
                translator.Push(L, obj.ranking);
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_title_rank(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                // title_rank and hint_rank are both RawImage references, and their getters differ
                // only in the field they read.
                translator.Push(L, obj.title_rank);
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_hint_rank(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.hint_rank);
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_title_icon(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                // title_icon and hint_icon have the same CircleImage type as the elements of
                // iconList.
                translator.Push(L, obj.title_icon);
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_hint_icon(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.hint_icon);
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_hint_name(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                // hint_name is a single UnityEngine.UI.Text, the same element type as nameList.
                translator.Push(L, obj.hint_name);
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Hint(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                // Hint is a GameObject rather than a component, so Lua receives the object itself.
                translator.Push(L, obj.Hint);
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_BG_Rank(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                // BG_Rank and Title are RectTransforms, pushed the same way as the UI components
                // above.
                translator.Push(L, obj.BG_Rank);
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _g_get_Title(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                translator.Push(L, obj.Title);
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 1;
        }

        /// <summary>
        /// Setters run for assignments such as page.iconList = list. Lua leaves the object in slot
        /// 1 and the assigned value in slot 2.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_iconList(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                // GetObject converts slot 2 toward List<CircleImage>, and the result is then cast.
                // A throw in either step happens before the assignment, so the field keeps its old
                // value and the catch reports the error.
                obj.iconList = (System.Collections.Generic.List<CircleImage>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<CircleImage>));
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            // An assignment produces no Lua results, hence zero.
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_nameList(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                // The value is cast to the closed generic type List<Text>, with Text resolved
                // through the UnityEngine.UI using. A list with any other element type fails this
                // cast.
                obj.nameList = (System.Collections.Generic.List<Text>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<Text>));
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_ranking(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                // Generic lists are invariant in C#. A List<Texture2D> is therefore a different
                // type from List<UnityEngine.Texture> and fails the cast, even though Texture2D
                // derives from Texture.
                obj.ranking = (System.Collections.Generic.List<UnityEngine.Texture>)translator.GetObject(L, 2, typeof(System.Collections.Generic.List<UnityEngine.Texture>));
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_title_rank(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                // The conversion target comes from typeof, so it has to stay in step with the
                // field's declared type. If the field type changes and this line does not,
                // assignments from Lua fail.
                obj.title_rank = (UnityEngine.UI.RawImage)translator.GetObject(L, 2, typeof(UnityEngine.UI.RawImage));
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_hint_rank(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                obj.hint_rank = (UnityEngine.UI.RawImage)translator.GetObject(L, 2, typeof(UnityEngine.UI.RawImage));
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_title_icon(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                // title_icon and hint_icon both take CircleImage, the same type as the iconList
                // elements.
                obj.title_icon = (CircleImage)translator.GetObject(L, 2, typeof(CircleImage));
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_hint_icon(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                obj.hint_icon = (CircleImage)translator.GetObject(L, 2, typeof(CircleImage));
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_hint_name(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                // hint_name is converted with the fully qualified UnityEngine.UI.Text, which is
                // the same type as the Text used by nameList.
                obj.hint_name = (UnityEngine.UI.Text)translator.GetObject(L, 2, typeof(UnityEngine.UI.Text));
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Hint(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                // Hint takes a GameObject, so a value that GetObject cannot convert to GameObject
                // ends in the catch rather than in the field.
                obj.Hint = (UnityEngine.GameObject)translator.GetObject(L, 2, typeof(UnityEngine.GameObject));
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_BG_Rank(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                // BG_Rank and Title share the RectTransform target type, so either setter accepts
                // the same kind of value.
                obj.BG_Rank = (UnityEngine.RectTransform)translator.GetObject(L, 2, typeof(UnityEngine.RectTransform));
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(LuaDLL.lua_CSFunction))]
        static int _s_set_Title(System.IntPtr L)
        {
            try
            {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                Logic.CourseRankingPage obj = (Logic.CourseRankingPage)translator.FastGetCSObj(L, 1);
                // Only the field is assigned here. Nothing in this setter, or in any setter above,
                // calls Display or Init afterwards.
                obj.Title = (UnityEngine.RectTransform)translator.GetObject(L, 2, typeof(UnityEngine.RectTransform));
            }
            catch (System.Exception e)
            {
                return LuaAPI.luaL_error(L, "c# exception:" + e);
            }
            return 0;
        }

    }
}
