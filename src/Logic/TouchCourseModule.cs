/*
 * Takes one course module through download, preload, execute, finish and release. A module without
 * a resource URL skips the asset bundle work but still reports completion and runs the given
 * actions. Preload and Excute may arrive in either order. Excute stores its run step in
 * runAfterPreload, which runs at once if the bundle is already loaded, or otherwise from Preload's
 * callback. The form name found during preload is reused to show the module's window and later to
 * close it.
 */
using System;
using System.Linq;
using ApplicationManager;
using Tool;
using static ApplicationManager.CourseDataManager;

namespace Logic
{
    /// <summary>
    /// 课程模块 资源下载、预加载、执行、结束与释放
    /// 模块资源是ab包,执行时运行其中的lua并显示其中的窗体
    /// </summary>
    public class TouchCourseModule
    {
        public float _DownloadProcess;
        public CourseModule _CourseModuleData;
        //模块ab包中的窗体
        private string formName;
        private bool preloaded;
        //预加载完成前执行的模块 预加载完成后运行
        private Action runAfterPreload;

        public TouchCourseModule(CourseModule module)
        {
            _CourseModuleData = module;
        }

        /// <summary>
        /// Cache key for the module's bundle; id 12 gives "CourseModule_12". Download, load, run
        /// and release all use this key.
        /// </summary>
        private string AbKey
        {
            get { return "CourseModule_" + _CourseModuleData.id; }
        }

        private bool HasRes
        {
            get { return !string.IsNullOrEmpty(_CourseModuleData.ResUrl); }
        }

        /// <summary>
        /// 下载模块资源
        /// </summary>
        public void Download(Action finishCallback, Action<float> processCallback, Action<string> errorCallback)
        {
            // With no resource, progress jumps to 1 and finish fires at once.
            if (!HasRes)
            {
                _DownloadProcess = 1;
                processCallback?.Invoke(1);
                finishCallback?.Invoke();
                return;
            }
            DownloadManager.getSingleton().DownloadFileByKey(AbKey, _CourseModuleData.ResUrl, AssetbundleManager.SavePath(AbKey, _CourseModuleData.ResUrl), (value) =>
            {
                _DownloadProcess = value;
                processCallback?.Invoke(value);
            }, finishCallback, errorCallback);
        }

        /// <summary>
        /// 预加载 加载资源ab包
        /// </summary>
        public void Preload(Action<CourseModule> preloadAction, Action finishCallback, Action<float> processCallback, Action<string> errorCallback)
        {
            preloadAction?.Invoke(_CourseModuleData);
            if (!HasRes)
            {
                finishCallback?.Invoke();
                return;
            }
            AssetbundleManager.getSingleton().CreateAssetbundleReturnObjs(AbKey, _CourseModuleData.ResUrl, (objs) =>
            {
                // Takes the first loaded GameObject that carries a BaseUIForm. If none does,
                // formName stays null and no window is shown or closed.
                UnityEngine.GameObject form = objs.OfType<UnityEngine.GameObject>().FirstOrDefault(o => o.GetComponent<BaseUIForm>() != null);
                formName = form == null ? null : form.name;
                preloaded = true;
                finishCallback?.Invoke();
                // Runs any Excute that arrived before loading finished, after the finish callback
                // has run.
                runAfterPreload?.Invoke();
            }, errorCallback, processCallback, 0);
        }

        /// <summary>
        /// 执行模块 运行资源中的lua并显示窗体
        /// </summary>
        public void Excute(Action<CourseModule> excuteAction)
        {
            excuteAction?.Invoke(_CourseModuleData);
            if (!HasRes)
            {
                return;
            }
            runAfterPreload = () =>
            {
                // The step clears itself first, so it runs once whether it is triggered here or by
                // Preload.
                runAfterPreload = null;
                AssetbundleManager.getSingleton().GetAssetbundle(AbKey).LoadMainLua();
                if (formName != null)
                {
                    UIManager.GetInstance().ShowUIForms(formName);
                }
            };
            if (preloaded)
            {
                runAfterPreload();
            }
        }

        public void Finish(Action<CourseModule> releaseAction)
        {
            // Dropping the pending step stops a late preload from starting a module that has
            // already finished.
            runAfterPreload = null;
            releaseAction?.Invoke(_CourseModuleData);
            if (formName != null)
            {
                UIManager.GetInstance().CloseOrReturnUIForms(formName);
            }
        }

        public void Release()
        {
            HotFixHelper.ReleaseHotfix(AbKey);
        }
    }
}
