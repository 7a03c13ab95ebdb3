/*
 * Downloads an asset bundle to a local path, loads it from memory, then loads and processes every
 * asset in it, registering each one with the resource, Lua and UI managers so it can be released
 * later. GetAsserbundleData chains DownloadToLocal, LoadAssetBundle and LoadObjects. Download
 * progress maps to the first half of the reported range and per-asset processing to the second
 * half. While assets are processed, release actions collect in releaseActionList.
 * UnloadAssetbundle runs them, releases the Lua entries for Key and unloads the bundle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Core;
using DG.Tweening;
using Tool;
using UnityEngine;
using UnityEngine.Video;
using Object = UnityEngine.Object;

namespace ApplicationManager
{
    public class AssetbundleData
    {

        /// <summary>
        /// Progress of whichever phase last reported, from 0 to 1 and unscaled; LoadAssetBundle
        /// resets it to 0 when it starts.
        /// </summary>
        public float process;
        //ab包名
        public string Key;
        public string abURL;
        public string localPath;
        //下下来的ab包数据
        public byte[] assetbundleData;
        //ab包
        public AssetBundle assetBundle;

        public Object[] objects;

        //子ab包数量
        public int SubResCount = -1;

        //ab包引用的资源释放委托列表
        public List<Action> releaseActionList = new List<Action>();

        /// <summary>
        /// Seconds of Time.time from StartTime to EndTime. LoadAssetBundle resets StartTime, so
        /// after the full chain this covers loading and per-asset processing but not the download.
        /// </summary>
        public float curProcessDuration;
        public float StartTime;
        public float EndTime;

        public AssetbundleData(string key)
        {
            Key = key;
        }

        /// <summary>
        /// Starts the whole download, load and processing chain during construction; SubResCount
        /// stays -1 only with the key-only constructor.
        /// </summary>
        public AssetbundleData(string key, string url, string savePath,
            Action<Object[]> finishCallback, Action<string> failedCallback, Action<float> processCallback, int subResCount)
        {
            
             Key = key;
             SubResCount = subResCount;
            GetAsserbundleData(url, savePath, finishCallback, processCallback, failedCallback);
        }

        /// <summary>
        /// LoadAssetBundle gets no progress callback, so nothing is reported between the download
        /// phase and per-asset processing; errorCallback is shared by all three steps.
        /// </summary>
        public void GetAsserbundleData(string url, string savePath, Action<Object[]> CompleteCallback, Action<float> processCallback = null, Action<string> errorCallback = null)
        {
            abURL = url;
            localPath = savePath;
            DownloadToLocal(url, savePath, () =>
            {
                LoadAssetBundle((objs) =>
                {
                    LoadObjects(objs, CompleteCallback, f => {
                        // Maps per-asset progress into 0.5..1, e.g. 0.4 becomes 0.7.
                        processCallback?.Invoke(GetProcessValue(f, 2));
                    });
                },
                null, errorCallback);
            }, f =>
            {
                // Maps download and in-memory load progress into 0..0.5, e.g. 0.4 becomes 0.2 and
                // 1 becomes 0.5.
                processCallback?.Invoke(GetProcessValue(f, 1));
            }, errorCallback);
        }
        //step 从1开始
        float GetProcessValue(float process, float step, float stepCount = 2)
        {
            // Splits 0..1 into stepCount equal bands and places process inside the band for step;
            // with the default of 2, step 1 covers 0..0.5 and step 2 covers 0.5..1.
            return process / stepCount + (step-1) / stepCount;
        }

        /// <summary>
        /// Reads from the bundle already held if there is one. Otherwise it loads the bundle
        /// synchronously from localPath and keeps it in assetBundle for later calls. Returns null
        /// when the name is empty or no bundle loads.
        /// </summary>
        public T GetObject<T>(string name) where T : UnityEngine.Object
         {
            if (assetBundle != null && !string.IsNullOrEmpty(name))
            {
                LogHelper.Log("从缓存ab包中获取 ab KEY = {0}, obj name = {1} ", Key, name);
                return assetBundle.LoadAsset<T>(name);
            }
            else
            {
                if (!string.IsNullOrEmpty(localPath))
                {
                    LogHelper.Log("从本地ab包中获取 ab KEY = {0}, obj name = {1} ", Key, name);
                    assetBundle = Tool.AssestBundleHelper.LoadFromFileSync(localPath);
                    if (assetBundle != null && !string.IsNullOrEmpty(name))
                    {
                        return assetBundle.LoadAsset<T>(name);
                    }
                }
            }
            LogHelper.Log("获取失败 name = {0}", name);
            return null;
        }

        /// <summary>
        /// 将ab包存到本地
        /// </summary>
        public void DownloadToLocal(string url, string savePath, Action CompleteCallback,
            Action<float> processCallback = null, Action<string> ErrorCallback = null)
        {
            abURL = url;
            localPath = savePath;
            StartTime = Time.time;
            // The download progress and the later in-memory load progress both go to the same
            // processCallback and process field, so the reported value can restart lower after the
            // download ends.
            DownloadManager.getSingleton().DownloadAndGetFileByKey(Key, url, savePath,
            (float value) =>
            {
                processCallback?.Invoke(value);
                this.process = value;
            }, (abByteData) =>
            {
                this.assetbundleData = abByteData;
                  FastCoroutine.getSingleton().AddCoroutine(Tool.AssestBundleHelper.LoadFromMemoryAsyn(assetbundleData,
                      (ab) =>
                      {
                          processCallback?.Invoke(1);
                          this.process = 1;
                          this.assetBundle = ab;
                          CompleteCallback?.Invoke();
                          // EndTime is taken after CompleteCallback returns, so the measured
                          // duration includes that callback.
                          EndTime = Time.time;
                          curProcessDuration = EndTime - StartTime;
                      },
                      (f) =>
                      {
                          processCallback?.Invoke(f);
                          this.process = f;
                      }, (err) =>
                      {
                          ErrorCallback?.Invoke(err);
                      }), false);
            },
            (err) =>
            {
                ErrorCallback?.Invoke(err);
            }, 30f, 3);
        }

        /// <summary>
        /// 根据ab包数据获取资源
        /// </summary>
        public void LoadAssetBundle(Action<Object[]> completeCallback, Action<float> processCallback = null, Action<string> ErrorCallback = null)
        {
            LogHelper.Log("LoadAssetBundle 开始加载ab包 key :{0};", Key);
            // Needs assetBundle to be set already, as DownloadToLocal does before its completion
            // callback; the reset here makes curProcessDuration measure from this point.
            process = 0;
            StartTime = Time.time;
            FastCoroutine.getSingleton().AddCoroutine(Tool.AssestBundleHelper.LoadAllAssetsAsync(assetBundle, (objs) =>
            {
                processCallback?.Invoke(1);
                this.process = 1;
                    completeCallback(objs);
            }, (f) =>
            {
                processCallback?.Invoke(f);
                this.process = f;
            }, (err) =>
            {
                LogHelper.LogError("LoadAssetBundle 解析ab包出错 key :{0};err : {1}", Key, err);
                ErrorCallback?.Invoke(err);
            }), false);
        }

        /// <summary>
        /// 分帧获取ab包中所有资源
        /// </summary>
        /// <param name="objects"></param>
        /// <param name="doneCallback"></param>
        public void LoadObjects(Object[] objects, Action<Object[]> doneCallback, Action<float> processCallback = null)
        {
            // Runs LoadObjectsIE as a coroutine, so doneCallback arrives frames later, after at
            // least one frame per non-null object.
            FastCoroutine.getSingleton().AddCoroutine(LoadObjectsIE(objects, doneCallback, processCallback), false);
        }


        //加载lua文件
        public void LoadMainLua()
        {
            LuaManager.getSingleton().RequireLuaAtAll(Key, Key);
        }

        //需要GC的时候，掉用卸载资源文件
        public void ReleaseUnusedAbRes()
        {
            LogHelper.LogInfo("ReleaseUnusedAbRes Key:{0}", Key);
            // Unload(true) also destroys assets already loaded from the bundle. Unlike
            // UnloadAssetbundle, this runs no release actions and leaves Lua entries and manager
            // registrations in place.
            if (assetBundle != null)
            {
                assetBundle.Unload(true);
                assetBundle = null;
            }
            DeviceHelper.CleanUnusedAssets();
        }


        public void UnloadAssetbundle()
        {
            LogHelper.LogInfo("UnloadAssetbundle Key:{0}",Key);

            if (releaseActionList != null)
            {
                for (int i = 0; i < releaseActionList.Count; i++)
                {
                    // Each action is isolated so that one throwing action still lets the rest run;
                    // clearing the list afterwards keeps a second call from repeating them.
                    try
                    {
                        releaseActionList[i]?.Invoke();
                    }
                    catch (Exception e)
                    {
                         LogHelper.LogError(string.Format("UnloadAssetbundle has exception:{0}", e.ToString()));
                    }
                }
                releaseActionList.Clear();
            }
            
            LuaManager.getSingleton().ReleaseLua(Key);

            // Unload(true) destroys every asset loaded from the bundle, which is why the manager
            // entries pointing at them are removed first.
            if (assetBundle != null)
            {
                assetBundle.Unload(true);
                assetBundle = null;
            }
            DeviceHelper.CleanUnusedAssets();
        }

        
        #region 分帧处理资源文件
        IEnumerator LoadObjectsIE(Object[] objects, Action<Object[]> doneCallback, Action<float> processCallback = null)
        {
            var logs = new StringBuilder();
            // Null entries are skipped entirely: they get no handler, no frame yield and no
            // progress report.
            for (int i = 0; i < objects.Length; i++)
            {
                if (objects[i] != null)
                {          
                    var curObj = objects[i];
                    logs.Append(curObj.name + ";");
                    
                    // Types are matched exactly, so subclasses such as Texture2D do not reach
                    // HandleTexture and go to HandleOthers instead.
                    if (curObj.GetType() == typeof(TextAsset))
                    {
                        HandleTextAsset((TextAsset)curObj);
                    }
                    else if (curObj.GetType() == typeof(GameObject))
                    {
                        HandleGameObject((GameObject)curObj);
                    }
                    else if (curObj.GetType() == typeof(AudioClip))
                    {
                        HandleAudioClip((AudioClip)curObj);
                    }
                    else if (curObj.GetType() == typeof(Texture))
                    {
                        HandleTexture((Texture)curObj);
                    }
                    else if (curObj.GetType() == typeof(Sprite))
                    {
                        HandleSprite((Sprite)curObj);
                    }
                    else if (curObj.GetType() == typeof(Material))
                    {
                        HandleMaterial((Material)curObj);
                    }
                    else
                    {
                        HandleOthers(curObj);
                    }
                    
                    yield return null;

                    // Reports about every tenth of the array plus each of the last nine indices,
                    // and each report costs an extra frame. With 50 objects the step is ceil(5)=5,
                    // so i = 0, 5, …, 40 report, and so does every i from 41 to 49. With fewer
                    // than ten objects the step is 1 and every index reports. Values are i/Length,
                    // so 1 is only sent after the loop.
                    if (processCallback != null && (i > objects.Length-10 ||  (i % Mathf.Max(Mathf.CeilToInt(objects.Length / 10f), 1)) == 0))
                    {
                        processCallback?.Invoke((float)i / objects.Length);
                        this.process = (float)i / objects.Length;
                        yield return null ;
                    }
                }
            }
            LogHelper.Log("LoadObjects 解析资源 Count = {0}; Names={1}", objects.Length.ToString(), logs.ToString());
            logs.Clear();
            processCallback?.Invoke(1);
            doneCallback?.Invoke(objects);
            EndTime = Time.time;
            curProcessDuration = EndTime - StartTime;
            objects = null;
            //立即释放，加快内存回收速度
            if (assetBundle != null)
            {
                // Unload(false) frees the bundle's own data but keeps the assets already loaded
                // from it.
                assetBundle.Unload(false);
            }
            DeviceHelper.CleanUnusedAssets();
        }

        /// <summary>
        /// 对lua持久化文件特殊处理
        /// </summary>
        private void HandleTextAsset(TextAsset asset)
        {
            // Only assets whose name contains lua are registered under Key. A companion whose name
            // also contains Dispose is registered but gets no release action of its own, because
            // its main file's action removes both the name and the name plus Dispose.
            string name = asset.name;
            if (name.Contains("lua"))//最后保留到Lua中，暂时保留持有引用
            {
                ResourceLoadManager.getSingleton().AddNameToAbDic(asset, Key);
                if (!name.Contains("Dispose"))//将lua文件跟dispose文件关联起来
                {
                    LuaManager.getSingleton().AddLuaFile(Key, name);
                    releaseActionList.Add(() =>
                    {
                        LuaManager.getSingleton().DoDisposeTextAsset(Key, name);
                        ResourceLoadManager.getSingleton().RemovNameFromAbDic<TextAsset>(name);
                        ResourceLoadManager.getSingleton().RemovNameFromAbDic<TextAsset>(StringBuilderManager.getSingleton().AppendStrings(name, "Dispose"));
                    });
                }
            }
        }

        private void HandleAudioClip(AudioClip clip)
        {
            var _name = clip.name;
            releaseActionList.Add(() =>
            {
                ResourceLoadManager.getSingleton().RemovNameFromAbDic<AudioClip>(_name);
            });
            ResourceLoadManager.getSingleton().AddNameToAbDic(clip, Key);
            clip = null;
        }

        private void HandleMaterial(Material mat)
        {
            // Replaces the bundle's shader reference with the shader of the same name found
            // through Shader.Find in the running player.
            mat.shader = Shader.Find(mat.shader.name);
        }
        /// <summary>
        /// Every GameObject is registered. One that carries a BaseUIForm component also gets an
        /// action that removes its form from UIManager on unload.
        /// </summary>
        private void HandleGameObject(GameObject obj)
        {
            ResourceLoadManager.getSingleton().AddNameToAbDic(obj, Key);

            var _name = obj.name;
            if (obj.GetComponent<BaseUIForm>() != null)
            {
                releaseActionList.Add(() =>
                {
                    UIManager.GetInstance().RemoveAssesetbundleForm(_name);
                });
            }

            releaseActionList.Add(() =>
            {
                ResourceLoadManager.getSingleton().RemovNameFromAbDic<GameObject>(_name);
            });
            obj = null;
        }

        private void HandleTexture(Texture tex)
        {
        }

        /// <summary>
        /// Only sprites from a key containing [SubRes], or whose names contain [ABRes] or
        /// PictureNeedCache, are registered and get release actions; all other sprites stay
        /// untracked.
        /// </summary>
        private void HandleSprite(Sprite sprite)
        {
            string name = sprite.name;
            if (Key.Contains("[SubRes]") 
                || name.Contains("[ABRes]") 
                || name.Contains("PictureNeedCache"))//[宣传图缓存]
            {
                ResourceLoadManager.getSingleton().AddNameToAbDic(sprite, Key);
                releaseActionList.Add(() =>
                {
                    ResourceLoadManager.getSingleton().RemovNameFromAbDic<Sprite>(name);
                });
            }

        }


        private void HandleOthers(Object obj)
        {
        }

        #endregion


        #region 检测下载完成后的包文件是否完整
        /// <summary>
        /// Returns true when the byte count is at least the size converted from the readable
        /// string, so a larger payload also passes.
        /// </summary>
        public static bool CheckAbSize( byte[] assetbundleData, string size)
        {
            var dataSize = assetbundleData.Length;
            var readableSize = size;
            if (dataSize >= CodeHelper.ReadableSizeToFileSize(readableSize))
            {
                return true;
            }
            return false;
        }
        #endregion
    }

}
