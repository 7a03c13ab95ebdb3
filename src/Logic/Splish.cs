/*
 * Boots the app from a scene object. Start forces portrait orientation, optionally wipes stored
 * prefs and starts the on-screen debug console, shows the splash form, and passes
 * RequireSplishHotFix to ApplicationHelper.CheckNetwork as its callback. Init runs only after the
 * "Splish" hot fix request succeeds. It applies app-wide settings, registers notification
 * observers and shows LauncherPage. A failed request shows a retry dialog. The observers send
 * logout, nullified registration, home and course list requests through LoginUserManager and
 * UIManager, and Update maps keys to asset cleanup, a form reset and a logout post.
 */
using System.Collections;
using System.Collections.Generic;
using Core;
using ApplicationManager;
using Tool;
using DG.Tweening;
using UnityEngine;

namespace Logic
{
    public class Splish : MonoBehaviour
    {
        /// <summary>
        /// When ticked, Start deletes all stored prefs before the splash form appears.
        /// </summary>
        public bool ClearPlayerPrefs;
        public bool IsOpenScreenLog;

        private bool escapeOnce;
        /// <summary>
        /// A cached 0.3 second wait, reused by CountDownEscapeBtn so each run does not allocate a
        /// new one.
        /// </summary>
        private WaitForSeconds second = new WaitForSeconds(0.3f);
        
        private void Start()
        {
            SceneHelper.SetScreeOrientation(ScreenOrientation.Portrait);

            if(ClearPlayerPrefs)
            {
                DeviceHelper.DeleteAllPrefs();
            }

            if(IsOpenScreenLog)
            {
                SRDebug.Init();
            }

            UIManager.GetInstance().ShowUIForms(UIConstant.SplishPage);

            ApplicationHelper.CheckNetwork(RequireSplishHotFix);
        }

        private void ApplicationSetting()
        {
            // Keeps this object, and so the observers added in AddListener, alive across scene
            // loads.
            DontDestroyOnLoad(this.gameObject);
            CheckVersion();

            Application.targetFrameRate = 60;
            Application.runInBackground = true;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            UIManager.GetInstance().SetCanvasModel(RenderMode.ScreenSpaceCamera);
        }

        private void CheckVersion()
        {
            if(UserDataManager.GetVersion() != StringConstant.VERSION)
            {
                // Prefs are deleted before the current version is saved, so the saved version
                // survives and the wipe happens only once per new version.
                DeviceHelper.DeleteAllPrefs();

                UserDataManager.SaveVersion();
            }
        }

        private void AddListener()
        {
            // Observers are added from Init, so they exist only once the hot fix has succeeded.
            Singleton<Notification>.getSingleton().AddObserver(GameConstant.APP_CONTROL_LOGIN_OUT, LoginOut);
            Singleton<Notification>.getSingleton().AddObserver(GameConstant.APP_CONTROL_NULLIFY_REGISTRATION, NullifyRegistration);
            Singleton<Notification>.getSingleton().AddObserver(GameConstant.APP_CONTROL_ENTER_HOMEPAGE, EnterHome);
            Singleton<Notification>.getSingleton().AddObserver(GameConstant.APP_CONTROL_ENTER_COURSELISTPAGE, EnterCourseList);
        }

        /// <summary>
        /// 调用热更新
        /// </summary>
        private void RequireSplishHotFix()
        {
            HotFixHelper.RequireHotFix("Splish", Init, (err) => {
                // The dialog's button calls RequireSplishHotFix again, so the user can retry with
                // no limit.
                Singleton<MessageManager>.getSingleton().ShowMessageWindowSingleBtn(MessageType.Confirm, string.Empty, "启动出错,请点击重试", "确定", true, RequireSplishHotFix);
            });
        }

        /// <summary>
        /// init player and init splish
        /// </summary>
        private void Init()
        {
            this.ApplicationSetting();

            this.AddListener();

            var splishPage = UIManager.GetInstance().ShowAndGetUIForm(UIConstant.LauncherPage) as LauncherPage;

            splishPage.Init();
        }

        private void LoginOut(object o)
        {
			// Forms are reset and user info cleared before LauncherPage is shown, so the
			// launcher's Init starts from a cleared UI and no logged-in user.
			UIManager.GetInstance().ResetForms();
            Singleton<LoginUserManager>.getSingleton().ClearUserInfo();
            LauncherPage splishPage = UIManager.GetInstance().ShowAndGetUIForm(UIConstant.LauncherPage) as LauncherPage;
            splishPage.Init();        
        }
        
        private void NullifyRegistration(object o)
        {
            // A nullified registration is handled exactly like a logout.
            LoginOut(o);
        }

        private void EnterHome(object o)
        {
            Singleton<LoginUserManager>.getSingleton().EnterHomePage();
        }

        private void EnterCourseList(object o)
        {
            // The home page is entered first so the course list form is opened on top of it.
            Singleton<LoginUserManager>.getSingleton().EnterHomePage();
            UIManager.GetInstance().ShowUIForms(UIConstant.CourseListPage);
        }

        private void Update()
        {
            // Escape frees unused assets before handing off to the escape handler.
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                DeviceHelper.CleanUnusedAssets();
                this.OnEscapeBtnClicked();
            }
            if (Input.GetKeyDown(KeyCode.Space))
            {
                DeviceHelper.CleanUnusedAssets();
            }

            if (Input.GetKeyDown(KeyCode.A))
            {
                UIManager.GetInstance().ResetForms();
                // Passing false unloads the bundles but keeps assets already loaded from them in
                // memory.
                AssetBundle.UnloadAllAssetBundles(false);
            }

            if (Input.GetKeyDown(KeyCode.B))
            {
                // Closing the web view first, then posting the logout notification, which this
                // object's LoginOut observer handles.
                UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.WebViewPage);
                Singleton<Notification>.getSingleton().Post(GameConstant.APP_CONTROL_LOGIN_OUT, null);
            }
        }

        private void OnEscapeBtnClicked()
        {
        }

        /// <summary>
        /// Clears escapeOnce after the cached 0.3 second wait.
        /// </summary>
        private IEnumerator CountDownEscapeBtn()
        {
            yield return second;
            escapeOnce=false;
        }
    }
}
