/*
 * Keeps Unity objects in a singleton two-level dictionary, grouped first by a type string and then
 * by key, until RemoveCache or CleanCacheByType removes them. Each public method except
 * GetCacheofObject wraps its whole body in a try block and logs exceptions instead of throwing, so
 * a failed call only shows in the log.
 */
using Core;
using System;
using System.Collections.Generic;
using Tool;
using UnityEngine;

namespace ApplicationManager
{
    /// <summary>
    /// 需要全局缓存的类型， 比如常用的图片等， 在整个生命周期是一直储存， 不会被销毁
    /// </summary>
    public class CacheManager : Core.Singleton<CacheManager>
    {
        /// <summary>
        /// 以类型进行分类储存
        /// </summary>
        public Dictionary<string, Dictionary<string, UnityEngine.Object>> CacheListDic;

        public CacheManager()
        {
            CacheListDic = new Dictionary<string, Dictionary<string, UnityEngine.Object>>();
        }

        #region 添加操作
        /// <summary>
        /// Creates the inner dictionary the first time a type is used. The indexer assignment
        /// overwrites an existing entry with the same key instead of failing on duplicates.
        /// </summary>
        public void AddCacheofObject(string type, string key, UnityEngine.Object cache)
        {
            try
            {
                if (!CacheListDic.ContainsKey(type))
                {
                    CacheListDic.Add(type, new Dictionary<string, UnityEngine.Object>());
                }
                CacheListDic[type][key] = cache;
            }
            catch (Exception e)
            {
                LogHelper.LogError("CacheManager AddCacheofObject Exception:{0}", e.ToString());
            }
        }
        #endregion


        #region 访问操作
        /// <summary>
        /// 获取缓存对象
        /// </summary>
        /// <param name="type">资源类型</param>
        /// <param name="key">资源名称</param>
        /// <returns></returns>
        public UnityEngine.Object GetCacheofObject(string type, string key)
        {    
            // Returns null for an unknown type or key and also for an entry stored as null, so
            // callers cannot tell these cases apart.
            if (CacheListDic.ContainsKey(type)&& CacheListDic[type] != null && CacheListDic[type].ContainsKey(key))
            {
                try
                {
                    return CacheListDic[type][key];
                }
                catch (Exception)
                {
                    LogHelper.LogError("GetCacheofObject has error Exception", "[CacheManager]");
                    return null;
                }

            }
            return null;
        }
        #endregion

        #region 释放操作
        public void RemoveCache(string type, string key,bool needCollect = true)
        {
            try
            {
                // A missing type or key is a silent no-op, and no collection runs then.
                if (CacheListDic.ContainsKey(type) && CacheListDic[type].ContainsKey(key))
                {
                    CacheListDic[type][key] = null;
                    CacheListDic[type].Remove(key);
                    // needCollect defaults to true and runs Resources.UnloadUnusedAssets and a
                    // full GC.Collect for each removal; callers that remove many entries can pass
                    // false and collect once at the end.
                    if (needCollect)
                    {
                        // 调用垃圾回收
                        Resources.UnloadUnusedAssets();
                        GC.Collect();
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.LogError("RemoveCache has error Exception:{0}", e.ToString());
            }
         }

         /// <summary>
         /// 清理整个类型
         /// </summary>
         /// <param name="type"></param>
        public void CleanCacheByType(string type)
        {
            try
            {
                if (CacheListDic.ContainsKey(type))
                {
                    List<UnityEngine.Object> objList = new List<UnityEngine.Object>();
                    foreach (string key in CacheListDic[type].Keys)
                    {
                        objList.Add(CacheListDic[type][key]);
                    }
                    for (int i = 0; i < objList.Count; i++)
                    {
                        objList[i] = null;
                    }
                    objList.Clear();
                    objList = null;
                    // The whole type bucket is removed, so a later AddCacheofObject with this type
                    // starts a fresh inner dictionary. Unlike RemoveCache, this always calls
                    // DeviceHelper.CleanUnusedAssets.
                    CacheListDic[type].Clear();
                    CacheListDic[type] = null;
                    CacheListDic.Remove(type);
                DeviceHelper.CleanUnusedAssets();
                }
            }
            catch (Exception e)
            {
                LogHelper.LogError("CleadCacheByType has error Exception:{0}", e.ToString());
            }
        }
        #endregion

    }
}
