/*
 * Keeps one Lua environment per hot-update key, each wrapped in a LuaData that reads scripts
 * through TextAssetLoader from ResourceLoadManager text assets. AddLuaFile creates the environment
 * on first use and records the key's script names. RequireLua and RequireLuaAtAll run scripts in
 * that environment. ReleaseLua hands the environment to a coroutine that detaches it at once and
 * retries disposal. Releasing a key drops its LuaData from luaEnvDic but leaves its recorded list
 * in LuaEnvListDic. The static members are small Unity raycast, UI coordinate and ScrollRect
 * helpers, with logging tagged "[LuaManager]".
 */
namespace ApplicationManager
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using Core;
    using Logic;
    using Tool;
    using UnityEngine;
    using UnityEngine.UI;
    using XLua;

    public class LuaManager : Singleton<LuaManager>
    {
        private List<string> LuaKeysList = new List<string>();
        /// <summary>
        /// Per key, the LuaData that owns the LuaEnv. GetLuaEnv, RequireLua and RequireLuaAtAll
        /// read it, and HoldToReleaseLua removes entries from it.
        /// </summary>
        private Dictionary<string, LuaData> luaEnvDic = new Dictionary<string, LuaData>();
        /// <summary>
        /// Per key, the script names recorded by AddLuaFile in the order first added, with no
        /// duplicates and no names containing "Dispose". RequireLuaAtAll replays this list.
        /// </summary>
        public Dictionary<string, List<string>> LuaEnvListDic = new Dictionary<string, List<string>>();
        /// <summary>
        /// One 3-second wait reused for every release retry, so HoldToReleaseLua creates no new
        /// yield object per attempt.
        /// </summary>
        private WaitForSeconds seconds = new WaitForSeconds(3f);

        public LuaManager() { }

        /// <summary>
        /// Safe to call repeatedly for the same key. The LuaData is built only on the first call,
        /// and a name that is already listed or contains "Dispose" is not recorded again, so
        /// RequireLuaAtAll runs each ordinary script once.
        /// </summary>
        public void AddLuaFile(string luaEnvKey, string fileName)
        {
            if (!this.luaEnvDic.ContainsKey(luaEnvKey))
            {
                this.luaEnvDic[luaEnvKey] = new LuaData(luaEnvKey, this.TextAssetLoader);
            }
            if (!LuaEnvListDic.ContainsKey(luaEnvKey))
            {
                LuaEnvListDic[luaEnvKey] = new List<string>();
            }
            if (!fileName.Contains("Dispose") && !LuaEnvListDic[luaEnvKey].Contains(fileName))
            {
                LuaEnvListDic[luaEnvKey].Add(fileName);
            }
        }

        /// <summary>
        /// Loader handed to each LuaData. A name such as "ui/main" becomes "ui/main.lua", and since
        /// name is passed by ref the caller sees the extended name. Returns the UTF-8 bytes of the
        /// asset text, or null when no asset has that name.
        /// </summary>
        private byte[] TextAssetLoader(ref string name)
        {
            if (!name.Contains(".lua"))
            {
                name = StringBuilderManager.getSingleton().AppendStrings(name, ".lua");
            }
            TextAsset asset = ResourceLoadManager.getSingleton().LoadTextAsset(name);
            return ((asset != null) ? Encoding.UTF8.GetBytes(asset.text) : null);
        }

        public void DoDisposeTextAsset(string key, string name)
        {
            // For example "Shop.lua" becomes "ShopDispose.lua", a name that AddLuaFile keeps out
            // of the reload list.
            name = name.Replace(".lua", "Dispose.lua");
            this.RequireLua(key, name);
        }

        public void ReleaseLua(string key)
        {
            LogHelper.LogWarning("ReleaseLua key = " + key);
            // Release is deferred to a coroutine because disposal may take several tries spaced
            // over time.
            Singleton<FastCoroutine>.getSingleton().AddCoroutine(this.HoldToReleaseLua(key), false);
        }

        private IEnumerator HoldToReleaseLua(string name)
        {
            bool released = false;
            int retryCount = 30;
            if (!this.luaEnvDic.ContainsKey(name))
            {
                LogHelper.Log("luaEnvDic not contain " + name);
                yield break;
            }
            LuaData luaData = this.luaEnvDic[name];
            // The entry is removed before disposal starts. GetLuaEnv therefore returns null for
            // this key at once, and a later AddLuaFile builds a fresh LuaData while the old one is
            // still being released.
            this.luaEnvDic.Remove(name);
            // Up to 30 attempts with a 3-second wait after each one, including the one that
            // succeeds, so the loop ends within about 90 seconds.
            while (!released && retryCount > 0)
            {
                released = luaData.ReleaseLua();
                retryCount--;
                yield return this.seconds;
            }
            if (released)
            {
                LogHelper.Log(name + "DisposeLua Success");
            }
            else
            {
                // Runs only after every attempt has failed. It calls the Lua util module's
                // print_func_ref_by_csharp inside the old environment before logging the failure.
                luaData._LuaEnv.DoString("\r\n                                            local util = require 'util'\r\n                                            util.print_func_ref_by_csharp()", "chunk", null);
                LogHelper.Log(name + "DisposeLua Failed");
            }
            luaData = null;
        }

        public void RequireLuaAtAll(string key, string name)
        {
            // Falls back to requiring every recorded file for the key only when the named entry
            // script has no text asset.
            if (!this.RequireLua(key, name) && LuaEnvListDic.ContainsKey(key))
            {
                for (int i = 0; i < LuaEnvListDic[key].Count; i++)
                {
                    // Each file is required in its own try block, so an error in one is logged and
                    // the remaining files still load.
                    try
                    {
                        luaEnvDic[key].RequireLua(LuaEnvListDic[key][i]);
                    }
                    catch (Exception e)
                    {
                        SendLog("require with error" + e);
                    }
                }
            }
        }

        /// <summary>
        /// 热更key的LuaEnv, 没有时为null
        /// </summary>
        public LuaEnv GetLuaEnv(string key)
        {
            return this.luaEnvDic.ContainsKey(key) ? this.luaEnvDic[key]._LuaEnv : null;
        }

        public bool RequireLua(string key, string name)
        {
            if (!name.Contains(".lua"))
            {
                name = StringBuilderManager.getSingleton().AppendStrings(name, ".lua");
            }
            // The asset is checked first, so a missing script returns false without reaching the
            // Lua environment. The key must already have a LuaData from AddLuaFile, because the
            // dictionary indexer throws otherwise.
            if (ResourceLoadManager.getSingleton().LoadTextAsset(name) != null)
            {
                this.luaEnvDic[key].RequireLua(name);
                return true;
            }
            return false;
        }

        public override void Destroy()
        {
            base.Destroy();
            // Each key gets its own scheduled release, and the actual disposal happens later in
            // HoldToReleaseLua.
            foreach (string key in this.luaEnvDic.Keys)
            {
                this.ReleaseLua(key);
            }
        }

        public static bool RayFunction(Ray ray, out RaycastHit hit, int length)
        {
            // length is the maximum ray distance in world units.
            return Physics.Raycast(ray, out hit, length);
        }

        public static bool ScreenPointToWorldPoint(RectTransform rect, float x, float y, Camera camera, out Vector3 worldPoint)
        {
            Vector2 screenPosition = new Vector2(x, y);
            return RectTransformUtility.ScreenPointToWorldPointInRectangle(rect, screenPosition, camera, out worldPoint);
        }

        public static bool ToUIPointFromScreenPoints(Transform transform, Vector3 position, Camera camera = null)
        {
            bool success = false;
            try
            {
                if (camera == null)
                {
                    camera = UIManager.GetInstance().mainCamera;
                }
                // The transform must be a RectTransform whose parent is also a RectTransform.
                // Otherwise the cast yields null, the resulting exception is caught, and false is
                // returned.
                RectTransform tempUIRect = transform as RectTransform;
                RectTransform canvasRect = tempUIRect.parent as RectTransform;
                Vector2 localPos;
                success = RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasRect, position, camera, out localPos);
                SendLog("localPoint" + localPos);
                // The out parameter writes localPos even when the conversion reports failure, and
                // the value is applied either way.
                tempUIRect.anchoredPosition = localPos;
            }
            catch (Exception ex)
            {
                SendLog("Error!!! ScreenPointToUI err:" + ex.ToString() + "   StackTrace:" + ex.StackTrace);
                SendLogError("Error!!! ScreenPointToUI");
            }
            return success;
        }

        public static Vector2 ToScreenPosFromWorldPos(Vector3 pos, Camera camera = null)
        {
            // Returned as (0, 0) when the conversion throws.
            Vector2 screenPos = new Vector2(0f, 0f);
            try
            {
                if (camera == null)
                {
                    camera = UIManager.GetInstance().mainCamera;
                }
                screenPos = RectTransformUtility.WorldToScreenPoint(camera, pos);
            }
            catch (Exception ex)
            {
                SendLog("Error!!! ScreenPointToUI:" + ex + "   ;" + ex.StackTrace);
                SendLogError("ToScreenPosFromWorldPos has error");
            }
            return screenPos;
        }

        public static void AddActionToScrollRect(UnityEngine.Object rect, Action action)
        {
            ScrollRect sr = rect as ScrollRect;
            // Passing an object that is not a ScrollRect, or a null action, leaves the existing
            // listeners untouched.
            if (sr != null && action != null)
            {
                // Existing listeners are removed first, so the ScrollRect keeps only the latest
                // action. That action ignores the scroll position it receives.
                sr.onValueChanged.RemoveAllListeners();
                sr.onValueChanged.AddListener(delegate(Vector2 v2)
                {
                    action();
                });
            }
        }

        /// <summary>
        /// All three log helpers prefix the text with "[LuaManager]" and pass the same tag to
        /// LogHelper.
        /// </summary>
        private static void SendLog(object log)
        {
            LogHelper.Log(string.Format("[LuaManager]:{0}", log), new string[]
            {
                "[LuaManager]"
            });
        }

        private static void SendWarning(object log)
        {
            LogHelper.LogWarning(string.Format("[LuaManager]:{0}", log), new string[]
            {
                "[LuaManager]"
            });
        }

        private static void SendLogError(object log)
        {
            LogHelper.LogError(string.Format("[LuaManager] has error:{0}", log), new string[]
            {
                "[LuaManager]"
            });
        }
    }
}
