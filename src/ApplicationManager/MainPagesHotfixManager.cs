/*
 * Opens hot-update UI pages by key. ShowHotfixUI shows a progress page and loads the key's asset
 * bundle, either from the URL cached after an earlier successful load or through
 * HotFixHelper.RequireHotFix. Progress updates go to the loading page. On success,
 * OnLoadHotfixComplete caches the bundle URL, runs the bundle's main Lua, closes the progress page
 * and shows the UI form named by the key. CloseHotfixUI and ReleaseAll unload bundles afterward.
 */
namespace ApplicationManager
{
    using Core;
    using Logic;
    using System;
    using System.Collections.Generic;
    using Tool;
    using UnityEngine;

    public class MainPagesHotfixManager : Singleton<MainPagesHotfixManager>
    {
        /// <summary>
        /// Maps each key to its bundle URL and is filled only after a successful load. ShowHotfixUI
        /// uses it to reload by URL, and ReleaseAll unloads every key in it.
        /// </summary>
        private Dictionary<string, string> hotfixResUrlDic = new Dictionary<string, string>();
        private ProcessLoadingPage loadingPage;

        public MainPagesHotfixManager() { }

        public void ShowHotfixUI(string key)
        {
            this.loadingPage = UIManager.GetInstance().ShowAndGetUIForm(UIConstant.ProcessLoadingPage) as ProcessLoadingPage;
            if (this.hotfixResUrlDic.ContainsKey(key) && !string.IsNullOrEmpty(this.hotfixResUrlDic[key]))
            {
                HotFixHelper.GotHotFixAbByURL(key, this.hotfixResUrlDic[key], () => this.OnLoadHotfixComplete(key), new Action<string>(this.OnLoadHotfixFailed), new Action<float>(this.OnLoadProcessUpdate), 0);
            }
            else
            {
                HotFixHelper.RequireHotFix(key, () => this.OnLoadHotfixComplete(key), new Action<string>(this.OnLoadHotfixFailed), new Action<float>(this.OnLoadProcessUpdate), true);
            }
        }

        public void OnLoadHotfixComplete(string key)
        {
            // The URL is cached before the main Lua runs, so the next ShowHotfixUI for this key
            // takes the by-URL path.
            this.hotfixResUrlDic[key] = Singleton<AssetbundleManager>.getSingleton().GetAssetbundle(key).abURL;
            Singleton<AssetbundleManager>.getSingleton().GetAssetbundle(key).LoadMainLua();
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.ProcessLoadingPage);
            UIManager.GetInstance().ShowAndGetUIForm(key);
            this.OnLoadHoitfixCompleteHotfix(key);
        }

        public void OnLoadHoitfixCompleteHotfix(string key)
        {
        }

        public void OnLoadHotfixFailed(string err)
        {
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.ProcessLoadingPage);
            // Cleared so that progress callbacks arriving after a failure no longer update the
            // closed page.
            this.loadingPage = null;
        }

        public void OnLoadProcessUpdate(float process)
        {
            if (this.loadingPage != null)
            {
                this.loadingPage.UpdateProcess(process);
            }
        }

        public void ReleaseAll()
        {
            foreach (KeyValuePair<string, string> item in this.hotfixResUrlDic)
            {
                Singleton<AssetbundleManager>.getSingleton().GetAssetbundle(item.Key).UnloadAssetbundle();
            }
        }

        public void CloseHotfixUI(string key)
        {
            UIManager.GetInstance().CloseAndDestroyUIForms(key);
            Singleton<AssetbundleManager>.getSingleton().GetAssetbundle(key).UnloadAssetbundle();
            // Closing returns the screen to portrait whatever orientation the page used.
            SceneHelper.SetScreeOrientation(ScreenOrientation.Portrait);
        }
    }
}
