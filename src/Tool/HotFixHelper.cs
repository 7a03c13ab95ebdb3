/*
 * Downloads hotfix asset bundles by key. It looks up a resource descriptor through
 * HotFixDataManager and loads the bundles through AssetbundleManager. When the descriptor lists
 * sub-resources, their URLs are fetched, and every sub-bundle must finish before the main bundle
 * starts. Progress reports the sub-bundles as the first half and the main bundle as the second.
 * RequireHotFix also runs the main bundle's Lua once loading finishes, and ReleaseHotfix frees a
 * bundle by its key.
 */
using ApplicationManager;
using static ApplicationManager.HotFixDataManager;
using System;
using Core;
using XLua;

namespace Tool
{
    [Hotfix]
    public class HotFixHelper
    {
        #region framework

        /// <summary>
        /// 请求课程热更
        /// </summary>
        public void RequireCourseHotfix()
        {
        }

        /// <summary>
        /// 加载资源
        /// </summary>
        /// <param name="key"></param>
        public static void RequireHotFix(string key, Action finishCallback, Action<string> failedCallback, Action<float> processCallback = null, bool needToken = true)
        {
            // Three steps are chained: the descriptor request, then the bundle downloads, then the
            // Lua start. A failure at any step reaches failedCallback.
            HotFixDataManager.GetHotFixByKey(key, (HttpWrapper.HttpMsg msg) =>
            {
                GotHotFixAbByMsg(key, msg, () =>
                {
                    // The bundle's main Lua is loaded before finishCallback, so the caller resumes
                    // only after the script has started.
                    RequireHotfixFinishCallback(key);
                    if (finishCallback != null) finishCallback();
                }, failedCallback, processCallback);
            }, failedCallback, needToken);
           
        }

        /// <summary>
        /// 根据key读取子资源相关信息
        /// </summary>
        /// <param name="key"></param>
        /// <param name="finishCallback"></param>
        /// <param name="failedCallback"></param>
        public static void RequireSubRes(string key, Action<string[]> finishCallback, Action<string> failedCallback)
        {
            HotFixDataManager.GetSubResByKey(key, (HttpWrapper.HttpMsg msg) =>
            {

                // msg.result is read as an array. Entries with no resource URL leave a null slot,
                // so urls always has count entries but some may be null.
                int count = msg.result.Count;
                string[] urls = new string[count];
                if (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        HotFixAssetbundleResourceData data = new HotFixAssetbundleResourceData(msg.result[i]);
                        if (data != null && !string.IsNullOrEmpty(data.resourceUrl))
                        {
                            urls[i] = data.resourceUrl;
                        }
                    }
                }
                // No null check, so finishCallback must be supplied.
                finishCallback(urls);
            }, failedCallback);
        }

        public static void GotHotFixAbByMsg(string key, HttpWrapper.HttpMsg msg, Action finishCallback, Action<string> failedCallback, Action<float> processCallback = null)
        {
            HotFixAssetbundleResourceData hotfixData = new HotFixAssetbundleResourceData(msg.result);
            if (hotfixData != null && !string.IsNullOrEmpty(hotfixData.resourceUrl))
            {
                // A positive resource_count sends the flow through the sub-resource path before
                // the main bundle is fetched.
                if (hotfixData.resource_count > 0)
                {
                    RequireSubRes(key, (urls) =>
                    {
                        // processList keeps the latest progress of each sub-bundle, so repeated
                        // reports replace earlier ones instead of adding up.
                        float[] processList = new float[hotfixData.resource_count];
                        float subResProcessValue = 0f;
                        int subFinishCount = 0;
                        for (int i = 0; i < urls.Length; i++)
                        {
                            int index = i;
                            // Each sub-bundle gets its own key; for example key "math" with i 2
                            // gives "[SubRes]_math_2".
                            string tempKey = StringBuilderManager.getSingleton().AppendStringsFormat("[SubRes]_{0}_{1}", key, i.ToString());
                            GotHotFixAbByURL(tempKey, urls[i], () =>
                            {
                                subFinishCount++;
                                // The main bundle starts only once resource_count sub-bundle
                                // finishes have been counted.
                                if (subFinishCount == hotfixData.resource_count)
                                {
                                    GotHotFixAbByURL(key, hotfixData.resourceUrl, finishCallback, failedCallback, (value) =>
                                    {//此处加载进度：50% + 50% * 1
                                        // Main-bundle progress is mapped onto the second half: 0.4
                                        // becomes 0.4/2+0.5 = 0.7.
                                        if (processCallback != null) processCallback(value / 2 + 0.5f);
                                    }, hotfixData.resource_count);
                                }
                            }, failedCallback, (value) =>
                            {//此处加载进度： 1 * 1 / 2

                                // The old value is swapped for the new one in the running sum.
                                // With two sub-bundles at 1.0 and 0.5 the report is 1.5/2/2 =
                                // 0.375.
                                subResProcessValue -= processList[index];
                                processList[index] = value;
                                subResProcessValue += value;

                                if (processCallback != null) processCallback(subResProcessValue / hotfixData.resource_count / 2f);
                            }, 0);
                        }
                    }, failedCallback);
                }
                else
                {
                    // With no sub-resources the bundle's own progress is passed through unscaled.
                    GotHotFixAbByURL(key, hotfixData.resourceUrl, finishCallback, failedCallback, processCallback);
                }
            }
            else
            {
                if (failedCallback != null) failedCallback("资源获取失败");
            }
        }

        public static void GotHotFixAbByURL(string key, string url, Action finishCallback, Action<string> failedCallback, Action<float> processCallback = null, int SubResCount = 0)
        {
            AssetbundleManager.getSingleton().CreateAssetbundle(key, url, finishCallback, failedCallback, processCallback, SubResCount);
        }

        private static void RequireHotfixFinishCallback(string key)
        {
            // Looks the bundle up by the same key it was created with, so it must only run after
            // CreateAssetbundle has finished.
            AssetbundleManager.getSingleton().GetAssetbundle(key).LoadMainLua();
        }

        public static void ReleaseHotfix(string key)
        {

            AssetbundleManager.getSingleton().ReleaseAssetbundle(key);
        }
        #endregion
    }
}
