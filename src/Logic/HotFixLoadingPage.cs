/*
 * Shows the process-loading form, fetches the user's info from the server and stores it in
 * LoginUserManager, then asks ScenesManager to load the main page with three callbacks. Progress
 * reports are forwarded to the loading form. On success the forms are reset and unused assets
 * cleared before the home page is entered.
 */
using ApplicationManager;
using Core;
using Tool;
using UIFrame;
using UnityEngine;
using UnityEngine.SceneManagement;
using HttpWrapper = ApplicationManager.HttpWrapper;

namespace Logic
{
    public class HotFixLoadingPage : BaseUIForm
    {
        /// <summary>
        /// Cached loading form, set by Init and fetched again by UpdateProcess if it is null.
        /// </summary>
        ProcessLoadingPage loadingPage = null;
        #region UIBaseForm Override API 

        public override void Display()
        {
            base.Display();

            this.Init();
        }        

        #endregion

        #region Init
        public void Init()
        {
            //显示页面
            loadingPage = UIManager.GetInstance().ShowAndGetUIForm(UIConstant.ProcessLoadingPage) as ProcessLoadingPage;

            //获取用户信息
            UserDataManager.GetUserInfo((msg) =>
            {
                LogHelper.Log(msg.result.ToJson());
                //获取系统信息成功
                LoginUserManager.getSingleton().UpdateUserInfo(msg.result);


                //加载基础资源
                ScenesManager.getSingleton().EnterMainPage(EnterHomePage, EnterFailed, UpdateProcess);

            },null);
        }

        /// <summary>
        /// 进入主页面
        /// </summary>
        void EnterHomePage()
        {
            // Clears the UI forms and unused assets first, then hands off to LoginUserManager to
            // enter the home page.
            UIManager.GetInstance().ResetForms();
            DeviceHelper.CleanUnusedAssets();

            LoginUserManager.getSingleton().EnterHomePage();//进入主页面           
        }

        void EnterFailed(string err)
        {
        }

        /// <summary>
        /// 进入主页面 更新进度
        /// </summary>
        /// <param name="process"></param>
        void UpdateProcess(float process)
        {
            // The form reference may be null when a progress report arrives, so the form is shown
            // again and cached before the value is forwarded.
            if (loadingPage == null)
            {
                loadingPage = UIManager.GetInstance().ShowAndGetUIForm(UIConstant.ProcessLoadingPage) as ProcessLoadingPage;
            }

            if (loadingPage != null)
            {
                loadingPage.UpdateProcess(process);
            }
        }
        #endregion
    }
}
