/*
 * Switches the app between the course scene and the main scene. A JumpScene flag drops any enter
 * request made while a switch is still running. Entering a course stores the class and product ids
 * in PlayerPrefs and loads the "Course" scene through FastCoroutine, with a callback that clears
 * caches, UI and audio, starts the course and releases the main hotfix bundle. Entering the main
 * page first loads the hotfix bundle through HotFixHelper, then can load the "Main" scene.
 * MainHotFixKey records which bundle key was used, so the release frees the same one.
 */
namespace ApplicationManager
{
    using static CourseDataManager;
    using Core;
    using Logic;
    using System;
    using System.Runtime.CompilerServices;
    using Tool;
    using UnityEngine;
    using XLua;

    [Hotfix]
    public class ScenesManager : Singleton<ScenesManager>
    {
        /// <summary>
        /// Set by LoadMainHotfixAB and read by ReleaseMainHotfixAB. It is null until a load has
        /// run.
        /// </summary>
        public string MainHotFixKey;
        /// <summary>
        /// True from the start of a switch until its success or failure callback runs. While it is
        /// true, EnterCourse and EnterMainPage return without doing anything.
        /// </summary>
        private bool JumpScene;

        public void EnterCourse(TouchCourseDatas.CourseData courseData)
        {
            if (!this.JumpScene)
            {
                // Both ids must be non-empty and must not be "0". If either fails this check, a
                // toast is shown and the flag stays false.
                if (!string.IsNullOrEmpty(courseData.class_id) && ((courseData.class_id != "0") && (!string.IsNullOrEmpty(courseData.product_id) && (courseData.product_id != "0"))))
                {
                    this.JumpScene = true;
                    PlayerPrefs.SetString("CurCourseCID", courseData.class_id);
                    PlayerPrefs.SetString("CurCoursePID", courseData.product_id);
                    // The callback given to SceneHelper.LoadScene cleans up state from the main
                    // page in the order shown, then initialises the course. It clears JumpScene
                    // only as its last step.
                    Singleton<FastCoroutine>.getSingleton().AddCoroutine(SceneHelper.LoadScene("Course", null, delegate {
                        Singleton<CacheManager>.getSingleton().CleanCacheByType("Texture");
                        UIManager.GetInstance().ResetForms();
                        Singleton<AudioClipManager>.getSingleton().Clear();
                        SceneHelper.SetScreeOrientation(ScreenOrientation.LandscapeLeft);
                        CourseManager.GetInstance().InitCourse(courseData);
                        this.ReleaseMainHotfixAB();
                        Singleton<MainPagesHotfixManager>.getSingleton().ReleaseAll();
                        DeviceHelper.CleanUnusedAssets();
                        this.JumpScene = false;
                    }), false);
                }
                else
                {
                    Singleton<MessageManager>.getSingleton().ShowToast("进入失败,请重新刷新页面", 2f, false);
                }
            }
        }

        /// <summary>
        /// Wraps loose ids into a CourseData; EnterCourse does all the validation.
        /// </summary>
        public void EnterCourseByKeys(string class_id, string product_id, string product_name, string product_type)
        {
            TouchCourseDatas.CourseData courseData = new TouchCourseDatas.CourseData {
                class_id = class_id,
                product_id = product_id,
                product_name = product_name,
                product_type = product_type
            };
            this.EnterCourse(courseData);
        }

        /// <summary>
        /// FinishCallback fires from the scene-load callback, or right away when LoadScene is
        /// false. FailedCallback receives the hotfix error text, and ProcessCallback receives
        /// hotfix load progress. JumpScene is cleared on both paths before the caller's callback
        /// runs.
        /// </summary>
        public void EnterMainPage(Action FinishCallback = null, Action<string> FailedCallback = null, Action<float> ProcessCallback = null, bool LoadScene = true)
        {
            if (!this.JumpScene)
            {
                this.JumpScene = true;
                this.LoadMainHotfixAB(delegate {
                    Action action = delegate {
                        Singleton<AudioClipManager>.getSingleton().Clear();
                        SceneHelper.SetScreeOrientation(ScreenOrientation.Portrait);
                        this.JumpScene = false;
                        if (FinishCallback != null)
                        {
                            FinishCallback();
                        }
                    };
                    if (LoadScene)
                    {
                        Singleton<FastCoroutine>.getSingleton().AddCoroutine(SceneHelper.LoadScene("Main", null, action), false);
                    }
                    else if (action != null)
                    {
                        action();
                    }
                }, ProcessCallback, delegate (string err) {
                    this.JumpScene = false;
                    if (FailedCallback != null)
                    {
                        FailedCallback(err);
                    }
                });
            }
        }

        public void LoadMainHotfixAB(Action callback, Action<float> processCallback, Action<string> errCallback)
        {
            // This flag chooses between the "TrialMain" and "Main" hotfix keys, and the choice is
            // kept for the later release.
            if (Singleton<LoginUserManager>.getSingleton().iosFakeVersion)
            {
                this.MainHotFixKey = "TrialMain";
            }
            else
            {
                this.MainHotFixKey = "Main";
            }
            HotFixHelper.RequireHotFix(this.MainHotFixKey, callback, errCallback, processCallback, true);
        }

        public void ReleaseMainHotfixAB()
        {
            Singleton<AssetbundleManager>.getSingleton().ReleaseAssetbundle(this.MainHotFixKey);
        }
    }
}
