/*
 * Exposes the CourseData class to Lua through xLua, so Lua scripts can construct instances and
 * read or assign its eleven fields by name. __Register runs against one Lua state. It fills a
 * getter table and a setter table that map each field name to its own static callback, then
 * installs __CreateInstance as the constructor. Each callback looks up the ObjectTranslator for
 * the calling state, takes the target object from stack slot 1, and moves one value between the
 * Lua stack and the C# field. Every callback wraps its work in try/catch, so a C# exception
 * reaches Lua as an error message.
 */
namespace XLua.CSObjectWrap
{
    using LuaAPI = XLua.LuaDLL.Lua;
    using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;


    /// <summary>
    /// Only static members: xLua reaches them through __Register, which hands the private callbacks
    /// to Lua as C functions.
    /// </summary>
    public class ApplicationManagerCourseDataManagerVideoCourseDatasCourseDataWrap 
    {
        /// <summary>
        /// Registers instance accessors first and the class table second; each Begin/End pair
        /// brackets the calls that work on the tables it sets up, and the RegisterFunc calls
        /// address those tables by relative stack index.
        /// </summary>
        public static void __Register(System.IntPtr L)
        {
            // The translator maps between Lua values and C# objects for this state, and the
            // registration calls need it to attach the tables to tType.
            ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
            System.Type tType = typeof(ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData);
            // The numbers after translator are xLua's counts of metamethods, methods, getters and
            // setters: 0, 0, 11, 11. The last two match the eleven names registered into each
            // table below. Adding a field means adding both callbacks and raising both counts.
            Utils.BeginObjectRegister(tType, L, translator, 0, 0, 11, 11, -1);
            
            // Index -2 is the getter table, read when Lua evaluates a field such as obj.video_url;
            // the string key is the name Lua code must write, and it maps to exactly one callback.
            Utils.RegisterFunc(L, -2, "_JsonData", _g_get__JsonData);
            Utils.RegisterFunc(L, -2, "id", _g_get_id);
            Utils.RegisterFunc(L, -2, "package_id", _g_get_package_id);
            Utils.RegisterFunc(L, -2, "package_type", _g_get_package_type);
            Utils.RegisterFunc(L, -2, "name", _g_get_name);
            Utils.RegisterFunc(L, -2, "video_url", _g_get_video_url);
            Utils.RegisterFunc(L, -2, "showStatus", _g_get_showStatus);
            Utils.RegisterFunc(L, -2, "backup_1", _g_get_backup_1);
            Utils.RegisterFunc(L, -2, "backup_2", _g_get_backup_2);
            Utils.RegisterFunc(L, -2, "backup_3", _g_get_backup_3);
            Utils.RegisterFunc(L, -2, "backup_4", _g_get_backup_4);
            
            // Index -1 is the setter table, consulted on assignments such as obj.name = "x"; a
            // name registered as a getter but left out here would be read-only from Lua.
            Utils.RegisterFunc(L, -1, "_JsonData", _s_set__JsonData);
            Utils.RegisterFunc(L, -1, "id", _s_set_id);
            Utils.RegisterFunc(L, -1, "package_id", _s_set_package_id);
            Utils.RegisterFunc(L, -1, "package_type", _s_set_package_type);
            Utils.RegisterFunc(L, -1, "name", _s_set_name);
            Utils.RegisterFunc(L, -1, "video_url", _s_set_video_url);
            Utils.RegisterFunc(L, -1, "showStatus", _s_set_showStatus);
            Utils.RegisterFunc(L, -1, "backup_1", _s_set_backup_1);
            Utils.RegisterFunc(L, -1, "backup_2", _s_set_backup_2);
            Utils.RegisterFunc(L, -1, "backup_3", _s_set_backup_3);
            Utils.RegisterFunc(L, -1, "backup_4", _s_set_backup_4);
            
            // Closes the object registration begun above, attaching the getter and setter tables
            // to tType; the null arguments supply no extra index handlers.
            Utils.EndObjectRegister(tType, L, translator, null, 
                null, null,
                null, null);

            // Creates the class table Lua sees for this type, with __CreateInstance as its
            // constructor; the zero static getter and setter counts mean no static members are
            // exposed.
            Utils.BeginClassRegister(tType, L, __CreateInstance, 1, 0, 0);
            
            // Must follow BeginClassRegister, pairing with it the way EndObjectRegister pairs with
            // BeginObjectRegister.
            Utils.EndClassRegister(tType,L, translator);
        }
        
        /// <summary>
        /// The attribute marks the method as a native callback so ahead-of-time compiled builds can
        /// pass it to Lua. Lua constructs by calling the class table, for example CourseData(json).
        /// That call passes the class table itself as argument 1, so each stack count here is one
        /// higher than the constructor's parameter count.
        /// </summary>
        [XLua.MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        private static int __CreateInstance(System.IntPtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                // Two slots means one real argument, and it must be assignable to JsonData or this
                // branch is skipped; CourseData(json) lands here.
                if(LuaAPI.lua_gettop(L) == 2 && translator.Assignable<LitJson.JsonData>(L, 2))
                {
                    // Converts the Lua value in slot 2 into the JsonData the constructor needs.
                    LitJson.JsonData __JsonData = (LitJson.JsonData)translator.GetObject(L, 2, typeof(LitJson.JsonData));
                    
                    var gen_ret = new ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData(__JsonData);
                    // Push hands the new object to Lua as a value; returning 1 tells Lua one
                    // result is on the stack.
                    translator.Push(L, gen_ret);
                    return 1;
                }
                // One slot is only the class table, so CourseData() with no arguments reaches the
                // parameterless constructor.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                    var gen_ret = new ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData();
                    translator.Push(L, gen_ret);
                    return 1;
                }
                
            }
            catch(System.Exception gen_e) {
                // Exceptions from either constructor or from argument conversion become a Lua
                // error carrying the exception text, prefixed so Lua code can tell it came from
                // C#.
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            
            // Reached when no branch matched, for example CourseData(1, 2) giving three slots, or
            // one argument that is not a JsonData.
            return LuaAPI.luaL_error(L, "invalid arguments to ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData constructor!");
            
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _g_get__JsonData(System.IntPtr L)
        {
            try {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                // Slot 1 holds the object whose field is read; if it is not a CourseData the cast
                // throws and the catch below reports it to Lua.
                ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData gen_to_be_invoked = (ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData)translator.FastGetCSObj(L, 1);
                // Unlike the string fields, _JsonData goes through translator.Push because it is a
                // C# object rather than a Lua primitive.
                translator.Push(L, gen_to_be_invoked._JsonData);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Getters return 1: exactly one value, the field, is left on the stack.
            return 1;
        }
        
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _g_get_id(System.IntPtr L)
        {
            try {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData gen_to_be_invoked = (ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData)translator.FastGetCSObj(L, 1);
                // id is a string, so it is pushed directly as a Lua string without going through
                // the translator.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.id);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _g_get_package_id(System.IntPtr L)
        {
            try {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData gen_to_be_invoked = (ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData)translator.FastGetCSObj(L, 1);
                // Each string field needs its own callback because the getter table maps one name
                // to one function; the body differs only in the field read.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.package_id);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _g_get_package_type(System.IntPtr L)
        {
            try {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData gen_to_be_invoked = (ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData)translator.FastGetCSObj(L, 1);
                // package_type is handed to Lua as a string.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.package_type);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _g_get_name(System.IntPtr L)
        {
            try {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData gen_to_be_invoked = (ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData)translator.FastGetCSObj(L, 1);
                // The name field is pushed the same way; Lua code reads it as obj.name.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.name);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _g_get_video_url(System.IntPtr L)
        {
            try {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData gen_to_be_invoked = (ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData)translator.FastGetCSObj(L, 1);
                // video_url reaches Lua as a plain string value.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.video_url);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _g_get_showStatus(System.IntPtr L)
        {
            try {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData gen_to_be_invoked = (ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData)translator.FastGetCSObj(L, 1);
                // showStatus is read as a string and handed to Lua unchanged.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.showStatus);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _g_get_backup_1(System.IntPtr L)
        {
            try {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData gen_to_be_invoked = (ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData)translator.FastGetCSObj(L, 1);
                // The four backup fields follow the same string pattern as id.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.backup_1);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _g_get_backup_2(System.IntPtr L)
        {
            try {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData gen_to_be_invoked = (ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData)translator.FastGetCSObj(L, 1);
                // backup_2 reaches Lua through the same path as backup_1.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.backup_2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _g_get_backup_3(System.IntPtr L)
        {
            try {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData gen_to_be_invoked = (ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData)translator.FastGetCSObj(L, 1);
                // backup_3 reaches Lua through the same path as backup_1.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.backup_3);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _g_get_backup_4(System.IntPtr L)
        {
            try {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData gen_to_be_invoked = (ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData)translator.FastGetCSObj(L, 1);
                // The last getter; its name must stay in step with the eleventh RegisterFunc at
                // index -2.
                LuaAPI.lua_pushstring(L, gen_to_be_invoked.backup_4);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 1;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _s_set__JsonData(System.IntPtr L)
        {
            try {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                // For a setter, slot 1 is the object being assigned to and slot 2 is the new
                // value.
                ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData gen_to_be_invoked = (ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData)translator.FastGetCSObj(L, 1);
                // GetObject converts slot 2 to JsonData; a value that cannot become one makes the
                // cast throw, and the catch reports it as a Lua error.
                gen_to_be_invoked._JsonData = (LitJson.JsonData)translator.GetObject(L, 2, typeof(LitJson.JsonData));
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            // Setters return 0 because an assignment yields no Lua value.
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _s_set_id(System.IntPtr L)
        {
            try {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData gen_to_be_invoked = (ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData)translator.FastGetCSObj(L, 1);
                // lua_tostring reads the assigned value; under Lua's conversion rules a number
                // becomes its string form, so obj.id = 42 stores "42".
                gen_to_be_invoked.id = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _s_set_package_id(System.IntPtr L)
        {
            try {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData gen_to_be_invoked = (ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData)translator.FastGetCSObj(L, 1);
                // package_id takes the same string conversion as id.
                gen_to_be_invoked.package_id = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _s_set_package_type(System.IntPtr L)
        {
            try {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData gen_to_be_invoked = (ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData)translator.FastGetCSObj(L, 1);
                // package_type is assigned from the string form of slot 2.
                gen_to_be_invoked.package_type = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _s_set_name(System.IntPtr L)
        {
            try {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData gen_to_be_invoked = (ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData)translator.FastGetCSObj(L, 1);
                // The name setter pairs with the name getter, so a value written from Lua reads
                // back through _g_get_name.
                gen_to_be_invoked.name = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _s_set_video_url(System.IntPtr L)
        {
            try {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData gen_to_be_invoked = (ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData)translator.FastGetCSObj(L, 1);
                // video_url is stored from slot 2 as a string.
                gen_to_be_invoked.video_url = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _s_set_showStatus(System.IntPtr L)
        {
            try {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData gen_to_be_invoked = (ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData)translator.FastGetCSObj(L, 1);
                // showStatus takes whatever string lua_tostring produces from slot 2.
                gen_to_be_invoked.showStatus = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _s_set_backup_1(System.IntPtr L)
        {
            try {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData gen_to_be_invoked = (ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData)translator.FastGetCSObj(L, 1);
                // The four backup setters mirror their getters one to one.
                gen_to_be_invoked.backup_1 = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _s_set_backup_2(System.IntPtr L)
        {
            try {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData gen_to_be_invoked = (ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData)translator.FastGetCSObj(L, 1);
                // backup_2 is assigned from the string in slot 2.
                gen_to_be_invoked.backup_2 = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _s_set_backup_3(System.IntPtr L)
        {
            try {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData gen_to_be_invoked = (ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData)translator.FastGetCSObj(L, 1);
                // backup_3 is assigned from the string in slot 2.
                gen_to_be_invoked.backup_3 = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        private static int _s_set_backup_4(System.IntPtr L)
        {
            try {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
				
                ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData gen_to_be_invoked = (ApplicationManager.CourseDataManager.VideoCourseDatas.CourseData)translator.FastGetCSObj(L, 1);
                // The last setter; its name must stay in step with the eleventh RegisterFunc at
                // index -1.
                gen_to_be_invoked.backup_4 = LuaAPI.lua_tostring(L, 2);
            } catch(System.Exception gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + gen_e);
            }
            return 0;
        }
    }
}
