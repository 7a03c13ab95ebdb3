/*
 * Wraps one xLua environment built around a custom loader and tracks which modules it has
 * required. Repeated RequireLua calls run a module once, DisposeLua runs a paired teardown module,
 * and ReleaseLua shuts the environment down.
 */
using XLua;
using System.Collections.Generic;
using System;

namespace ApplicationManager
{
    public class LuaData
    {
        public string _Name;
        public XLua.LuaEnv _LuaEnv;
        public List<string> _LoadedFileList;

        public LuaData(string name, LuaEnv.CustomLoader loader)
        {
            if (string.IsNullOrEmpty(_Name))
            {
                _Name = name;
                _LuaEnv = new LuaEnv();
                _LuaEnv.AddLoader(loader);
                _LoadedFileList = new List<string>();//当前Lua文件加载后的文件记录，主要用来解决lua文件require时重复覆盖的问题。
            }
        }

        public void RequireLua(string name)
        {
            if (!_LoadedFileList.Contains(name))
            {
                _LoadedFileList.Add(name);//记录加载过的文件
                // The module name doubles as the chunk name, so Lua errors from this call are
                // reported under it.
                _LuaEnv.DoString(string.Format("require'{0}'", name), name);
            }
        }

        public void DisposeLua(string name)
        {
            if (_LoadedFileList.Contains(name))//移除已加载的文件记录
            {
                _LoadedFileList.Remove(name);
            }
            // Teardown lives in a sibling module: DisposeLua("Shop") requires "ShopDispose",
            // whether or not "Shop" was loaded.
            name += "Dispose";
            _LuaEnv.DoString(string.Format("require'{0}'", name), name);
        }

        public bool ReleaseLua()
        {
            try
            {
                // If Tick or Dispose throws, false is returned and the fields keep their values.
                _LuaEnv.Tick();
                _LuaEnv.Dispose();
            }
            catch (Exception)
            {
                return false;
            }
            _Name = null;
            _LuaEnv = null;
            _LoadedFileList.Clear();
            return true;
        }
    }
}
