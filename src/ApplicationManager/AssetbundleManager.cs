/*
 * Keeps one registry of asset bundle data keyed by string. The create methods build an
 * AssetbundleData with a local save path and register it. Lookups and typed getters read objects
 * back out of a registered bundle. The release methods unload entries and drop them. Releasing a
 * key first releases its numbered sub-bundles, and releasing everything leaves only the Splish
 * entry.
 */
using System;
using System.Collections.Generic;
using Core;
using UnityEngine;
using Tool;
using XLua;

namespace ApplicationManager
{
	/// <summary>
	/// Assetbundle管理、全局唯一
	/// </summary>
	public class AssetbundleManager : Singleton<AssetbundleManager>
	{
		// Assetbundle 集合
		private Dictionary<string,AssetbundleData> assetbundleDic;

		public AssetbundleManager()
		{
			assetbundleDic = new Dictionary<string, AssetbundleData>();
		}

		/// <summary>
		/// 按需加载AB
		/// </summary>
		/// <param name="key"></param>
		/// <param name="url"></param>
		/// <param name="finishCallback"></param>
		/// <param name="failedCallback"></param>
		/// <param name="processCallback"></param>
		/// <param name="SubResCount">子包的个数,主包计算此项</param>
		public AssetbundleData CreateAssetbundleReturnObjs(string key,
		                                                   string url, Action<UnityEngine.Object[]> finishCallback,
		                                                   Action<string> failedCallback,
		                                                   Action<float> processCallback,
		                                                   int SubResCount)
		{
			LogHelper.Log ("key={0};url={1};",key,url);
			// The new data is registered under key before it is returned, so GetAssetbundle and
			// GetObject can see it at once; an entry already stored under the same key is
			// replaced.
			var data = new AssetbundleData(key, url, SavePath(key, url), finishCallback, failedCallback, processCallback,SubResCount);
			AddAssetbundle(data);
			return data;
		}

		/// <summary>
		/// 按需加载AB
		/// </summary>
		/// <param name="key"></param>
		/// <param name="url"></param>
		/// <param name="finishCallback"></param>
		/// <param name="failedCallback"></param>
		/// <param name="processCallback"></param>
		/// <param name="SubResCount">子包的个数,主包计算此项</param>
		public AssetbundleData CreateAssetbundle(string key,
			string url, Action finishCallback,
			Action<string> failedCallback, Action<float> processCallback, int SubResCount = 0)
		{
			// Adapts a parameterless finish callback to the object-array signature and drops the
			// loaded objects; a null callback becomes a no-op.
			return CreateAssetbundleReturnObjs (key, url, (objs) => {
								if(finishCallback == null)
								return;
			finishCallback();
			},failedCallback,processCallback,SubResCount);
		}
			

		/// <summary>
		/// ab包的本地保存路径
		/// </summary>
		public static string SavePath(string key, string url)
		{
			// The file name joins key and the url's hash code, so the same key requested from two
			// different urls maps to two different files.
			return HotFixDataManager.CourseResourceSavePath + "/" + key+"_"+url.GetHashCode();
		}

		/// <summary>
		/// 获取一个AB
		/// </summary>
		public AssetbundleData GetAssetbundle(string key)
		{
			if (assetbundleDic != null && assetbundleDic.ContainsKey (key)) {
				return assetbundleDic [key];
			}
			return null;
		}

		/// <summary>
		/// 保存一个AB
		/// </summary>
		public void AddAssetbundle(AssetbundleData data)
		{
			assetbundleDic [data.Key] = data;
		}

		/// <summary>
		/// 销毁AB
		/// </summary>
		public void ReleaseAssetbundle(string key)
		{
			if (assetbundleDic != null) {
				if(assetbundleDic.ContainsKey(key))
				{
					// Sub-bundles are looked up under keys built from the pattern
					// [SubRes]_key_index. For key Main with SubResCount 2, [SubRes]_Main_0 and
					// then [SubRes]_Main_1 are released, each recursively, before Main itself.
					if (assetbundleDic [key].SubResCount > 0){
						for (int i = 0; i < assetbundleDic[key].SubResCount; i++) {
							string subkey = Core.Singleton<StringBuilderManager>.getSingleton().AppendStringsFormat("[SubRes]_{0}_{1}",key,i+"");
							ReleaseAssetbundle(subkey);
						}
					}

					assetbundleDic [key].UnloadAssetbundle ();
					assetbundleDic.Remove (key);
				}
			}
		}

		/// <summary>
		/// 销毁AB
		/// </summary>
		public void ReleaseAllAssetbundle()
		{
			// 移除成功维护的ab包
			foreach (var key in new List<string>(assetbundleDic.Keys)) {
				// Keys are copied into a list first because ReleaseAssetbundle removes entries
				// during the loop; a sub-bundle already released through its parent is skipped by
				// the ContainsKey check.
				if (key != "Splish") {
					ReleaseAssetbundle (key);
				}
			}
			// A Splish entry must exist here, since the dictionary indexer throws
			// KeyNotFoundException otherwise; after clearing, it is put back as the only entry.
			var data = assetbundleDic ["Splish"];
			assetbundleDic.Clear ();
			assetbundleDic ["Splish"] = data;
		}

		/// <summary>
		/// 加载一个物体
		/// </summary>
		public T GetObject<T>(string abKey, string ObjName)
			where T
			: UnityEngine.Object
		{
            // Logs and returns null when no bundle is registered under abKey; otherwise the lookup
            // goes to that bundle's own GetObject.
            if (GetAssetbundle(abKey)!=null)
            {
                LogHelper.Log("GetObject  key={0}; name = {1}", abKey, ObjName);
                return GetAssetbundle(abKey).GetObject<T>(ObjName);
            }
            LogHelper.Log("GetObject is null key={0}; name = {1}", abKey, ObjName);
            return null;
        }

		/// <summary>
		/// The four typed getters below only fix the type argument of GetObject.
		/// </summary>
		public GameObject GetGameObject(string key, string name)
		{
			return GetObject<GameObject> (key, name);
		}

		public AudioClip GetAudioClip(string key,string name)
		{
			return GetObject<AudioClip> (key, name);
		}

		public Sprite GetSprite(string key,string name)
		{
			return GetObject<Sprite> (key, name);
		}

		public TextAsset GetTextAsset(string key,string name)
		{
			return GetObject<TextAsset> (key, name);
		}
	}
}
