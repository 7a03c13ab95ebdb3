/*
 * Resolves Unity assets by name and type from two lookup tables: names registered from asset
 * bundles, mapped to the bundle key that holds them, and names read from per-type JSON path files
 * under Resources, mapped to a Resources path. Both tables are keyed first by the type name with
 * the "UnityEngine." prefix removed, so a Sprite is filed under "Sprite". LoadObject tries the
 * bundle table first and falls back to the Resources table, which is filled lazily the first time
 * a type is asked for. The typed Load helpers only fix the type argument.
 */
namespace ApplicationManager
{
    using Core;
    using LitJson;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Tool;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class ResourceLoadManager : Singleton<ResourceLoadManager>
    {
        /// <summary>
        /// Type name, then asset name, then bundle key. AddNameToAbDic adds entries and
        /// RemovNameFromAbDic removes them. The asset itself is fetched from AssetbundleManager
        /// only at lookup time.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> AssetbundleDic = new Dictionary<string, Dictionary<string, string>>();
        /// <summary>
        /// Type name, then code, then Resources path. LoadJson fills this from that type's JSON
        /// file, once per type.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> ResourceDic = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// The key is the object's runtime type, while lookups use typeof(T). A Texture2D
        /// registered here is found by GetResourceFromAbDic&lt;Texture2D&gt; but not by the Texture
        /// overload. Registering the same name again overwrites the earlier bundle key.
        /// </summary>
        public void AddNameToAbDic(UnityEngine.Object o, string key)
        {
            string str = string.Empty;
            str = o.GetType().ToString().Replace("UnityEngine.", string.Empty);
            LogHelper.LogInfo("AddNameToAbDic name :{0} type :{1}", new string[] { o.name, str });
            if (!this.AssetbundleDic.ContainsKey(str))
            {
                this.AssetbundleDic[str] = new Dictionary<string, string>();
            }
            this.AssetbundleDic[str][o.name] = key;
        }

        /// <summary>
        /// Returns null (default) when the type or the name is not registered, or when
        /// AssetbundleManager yields null for the stored bundle key and name.
        /// </summary>
        public T GetResourceFromAbDic<T>(string name) where T: UnityEngine.Object
        {
            string str = this.GetTypeStr<T>();
            if ((this.AssetbundleDic != null) && (this.AssetbundleDic.ContainsKey(str) && this.AssetbundleDic[str].ContainsKey(name)))
            {
                LogHelper.LogInfo("GetResourceFromAbDic name :{0}   type : {1} abName ={2}", new string[] { name, str, this.AssetbundleDic[str][name] });
                T obj = Singleton<AssetbundleManager>.getSingleton().GetObject<T>(this.AssetbundleDic[str][name], name);
                if (obj != null)
                {
                    return obj;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Removes only the name mapping and does not unload the bundle. An unknown type or name is
        /// ignored.
        /// </summary>
        public void RemovNameFromAbDic<T>(string name) where T: UnityEngine.Object
        {
            string str = this.GetTypeStr<T>();
            if ((this.AssetbundleDic != null) && (this.AssetbundleDic.ContainsKey(str) && this.AssetbundleDic[str].ContainsKey(name)))
            {
                this.AssetbundleDic[str].Remove(name);
            }
        }

        /// <summary>
        /// The ContainsKey guard skips any type already present in ResourceDic, so a type's file is
        /// parsed at most once after it loads successfully. A missing file adds nothing, so the
        /// load is tried again on every later call for that type.
        /// </summary>
        public void LoadJson(string type)
        {
            if (!this.ResourceDic.ContainsKey(type))
            {
                // For type "Sprite" this builds "Jsons/SpritePathJson", which is loaded through
                // Resources without a file extension.
                string path = Singleton<StringBuilderManager>.getSingleton().AppendStringsFormat("Jsons/{0}PathJson", new string[] { type });
                TextAsset asset = Resources.Load<TextAsset>(path);
                if (asset != null)
                {
                    string json = asset.text;
                    // The type is registered before parsing begins. Entries then come from the
                    // "UIPaths" array, and each one needs both a Code and a Path.
                    this.ResourceDic[type] = new Dictionary<string, string>();
                    JsonData data = JsonMapper.ToObject(json);
                    for (int i = 0; i < data["UIPaths"].Count; i++)
                    {
                        JsonData data2 = data["UIPaths"][i];
                        if (((string) data2["Code"] != null) && ((string) data2["Path"] != null))
                        {
                            // Dictionary.Add throws if the same Code appears twice in one file.
                            this.ResourceDic[type].Add((string) data2["Code"], (string) data2["Path"]);
                        }
                    }
                }
                else
                {
                    LogHelper.Log("{0} json file not find at path = {1}", new string[] { type, path });
                }
            }
        }

        /// <summary>
        /// Loads the type's JSON table on demand, then loads the mapped path with Resources.Load.
        /// It logs either success or failure, and returns null when the name is unknown or the
        /// asset is missing.
        /// </summary>
        public T GetResourceFromResourceDic<T>(string name) where T: UnityEngine.Object
        {
            if (this.ResourceDic == null)
            {
                this.ResourceDic = new Dictionary<string, Dictionary<string, string>>();
            }
            string typeStr = this.GetTypeStr<T>();
            this.LoadJson(typeStr);
            if (this.ResourceDic.ContainsKey(typeStr) && this.ResourceDic[typeStr].ContainsKey(name))
            {
                T obj = Resources.Load<T>(this.ResourceDic[typeStr][name]);
                if (obj != null)
                {
                    LogHelper.Log("从Resource中获取 name={0} 成功", new string[] { name });
                    return obj;
                }
            }
            LogHelper.Log("从Resource中获取 name={0} 失败", new string[] { name });
            return default(T);
        }

        /// <summary>
        /// Both tables use this so that their keys match: typeof(Sprite) gives
        /// "UnityEngine.Sprite", which is stored as "Sprite".
        /// </summary>
        private string GetTypeStr<T>() where T: UnityEngine.Object => 
            typeof(T).ToString().Replace("UnityEngine.", string.Empty);

        /// <summary>
        /// When a name exists in both tables, the bundle registration wins over the Resources path.
        /// </summary>
        public T LoadObject<T>(string name) where T: UnityEngine.Object
        {
            T obj = this.GetResourceFromAbDic<T>(name);
            if (obj != null)
            {
                return obj;
            }
            obj = this.GetResourceFromResourceDic<T>(name);
            if (obj != null)
            {
                return obj;
            }
            return default(T);
        }

        /// <summary>
        /// Like the wrappers after it, this only fixes T. Lookups match the exact type name, so a
        /// Sprite registration is not found by LoadTexture.
        /// </summary>
        public GameObject LoadGameObject(string name) => 
            this.LoadObject<GameObject>(name);

        public AudioClip LoadAudioClip(string name) => 
            this.LoadObject<AudioClip>(name);

        public Sprite LoadSprite(string name) => 
            this.LoadObject<Sprite>(name);

        public Texture2D LoadTexture(string name) => 
            this.LoadObject<Texture2D>(name);

        public TextAsset LoadTextAsset(string name) => 
            this.LoadObject<TextAsset>(name);
    }
}
