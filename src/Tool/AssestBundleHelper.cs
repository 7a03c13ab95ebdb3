/*
 * Coroutine wrappers that load an asset bundle from bytes and then load all of its assets. They
 * report progress each frame and report errors through callbacks. A synchronous file load is also
 * offered.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Tool
{
    /// <summary>
    /// ab包加载
    /// </summary>
    public class AssestBundleHelper
    {
        public static AssetBundle LoadFromFileSync(string path)
        {
            return AssetBundle.LoadFromFile(path);
        }

        /// <summary>
        /// 从内存异步加载ab包
        /// </summary>
        public static IEnumerator LoadFromMemoryAsyn(byte[] data, Action<AssetBundle> finishCallback, Action<float> processCallback, Action<string> errorCallback)
        {
            AssetBundleCreateRequest request = AssetBundle.LoadFromMemoryAsync(data);
            // Progress is reported once per frame while loading. It is not reported again with the
            // final value after isDone.
            while (!request.isDone)
            {
                processCallback?.Invoke(request.progress);
                yield return null;
            }
            // A finished request with no bundle means the bytes could not be parsed. The error
            // callback gets the message and finish is not called.
            if (request.assetBundle == null)
            {
                errorCallback?.Invoke("ab包解析失败");
                yield break;
            }
            finishCallback?.Invoke(request.assetBundle);
        }

        /// <summary>
        /// 异步加载ab包中所有资源
        /// </summary>
        public static IEnumerator LoadAllAssetsAsync(AssetBundle assetBundle, Action<Object[]> finishCallback, Action<float> processCallback, Action<string> errorCallback)
        {
            if (assetBundle == null)
            {
                errorCallback?.Invoke("ab包为空");
                yield break;
            }
            AssetBundleRequest request = assetBundle.LoadAllAssetsAsync();
            while (!request.isDone)
            {
                processCallback?.Invoke(request.progress);
                yield return null;
            }
            finishCallback?.Invoke(request.allAssets);
        }
    }
}
