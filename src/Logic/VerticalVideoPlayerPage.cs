/*
 * Plays course videos locally in landscape and reports viewing progress. Init hooks the buttons
 * and two notifications, starts a 30-second reporting coroutine and prepares the player component.
 * Picking a video stores it in BundleManager under CurVideoCourseData, where the projection panel
 * reads it, and then starts playback. Each player state change is forwarded to VideoProcess with
 * its state string. The cast button tries a one-step cast to the last device, and Freeze and
 * Hiding call Release to drop the notifications and stop the coroutine.
 */
using static ApplicationManager.CourseDataManager.VideoCourseDatas;
using Core;
using System.Collections;
using Tool;
using UnityEngine;
using UnityEngine.UI;

namespace Logic
{
    /// <summary>
    /// 视频播放器页面
    /// </summary>
    public class VerticalVideoPlayerPage : BaseUIForm
    {
        /// <summary>
        /// 视频播放器
        /// </summary>
        public VideoPlayerWithController Videoplayer;
        //返回按钮
        public Button BackBtn;
        //投屏按钮
        public Button ProjectionIcon;
        //列表按钮
        public Button ListIcon;

        /// <summary>
        /// Kept so Release can stop the coroutine; each Init starts a new one.
        /// </summary>
        private Coroutine observerCoroutine;
        /// <summary>
        /// Null until a video is picked or a state change loads it from the bundle.
        /// </summary>
        private CourseData CurCourseData;
        /// <summary>
        /// The latest state string from the player; PostObserver skips its report while it equals
        /// "1" or "2".
        /// </summary>
        private string state;
        #region 界面重写
        /// <summary>
        /// Call this function when user enter
        /// </summary>
        public override void Display()
        {
            base.Display();
            Init();
            // Orientation is forced only on first display, not on Redisplay.
            SceneHelper.SetScreeOrientation(ScreenOrientation.LandscapeLeft);
        }

        /// <summary>
        /// Call this function when user enter
        /// </summary>
        public override void Redisplay()
        {
            base.Redisplay();
            Init();
        }

        /// <summary>
        /// Call this function when user exit
        /// </summary>
        public override void Freeze()
        {
            Release();
            base.Freeze();
        }

        /// <summary>
        /// 界面隐藏
        /// </summary>
        public override void Hiding()
        {
            Release();
            base.Hiding();
        }

        #endregion

        #region 基础功能函数

        /// <summary>
        /// 页面初始化
        /// </summary>
        public void Init()
        {
            AddListener();
            transform.SetAsLastSibling();
            observerCoroutine = StartCoroutine(PostObserver());

            Videoplayer.Init();
        }

        /// <summary>
        /// 增加事件监听
        /// </summary>
        private void AddListener()
        {
            Tool.ApplicationHelper.AddBtnListener(BackBtn, OnCloseBtnClicked);
            Tool.ApplicationHelper.AddBtnListener(ListIcon, OnListBtnClicked);
            Tool.ApplicationHelper.AddBtnListener(ProjectionIcon, OnProjectionBtnClicked);
            Singleton<Notification>.getSingleton().AddObserver(GameConstant.ON_VIDEO_LIST_ITEM_CLICKED, VideoGotoPlay);
            Singleton<Notification>.getSingleton().AddObserver(GameConstant.ON_VIDEO_PLAYER_STATE_CHANGED, OnVideoPlayerStateChanged);
        }

        /// <summary>
        /// Release Resounces
        /// </summary>
        public void Release()
        {
            RemoveListener();
            // Guards the case where Release runs before Init has started any coroutine.
            if (null != observerCoroutine)
            {
                StopCoroutine(observerCoroutine);
            }
        }

        /// <summary>
        /// 移除事件监听
        /// </summary>
        private void RemoveListener()
        {
            Singleton<Notification>.getSingleton().RemoveObserver(GameConstant.ON_VIDEO_LIST_ITEM_CLICKED, VideoGotoPlay);
            Singleton<Notification>.getSingleton().RemoveObserver(GameConstant.ON_VIDEO_PLAYER_STATE_CHANGED, OnVideoPlayerStateChanged);
        }

        /// <summary>
        /// 接收点击课程列表点击后回调事件
        /// </summary>
        /// <param name="o"></param>
        public void VideoGotoPlay(object o)
        {
            CurCourseData = (CourseData)o;
            // Shared through the bundle so ProjectionPlayerPanel.Init and
            // OnVideoPlayerStateChanged can pick up the current course.
            Singleton<Core.BundleManager>.getSingleton().AddBundle(GameConstant.CurVideoCourseData, CurCourseData);
            Videoplayer.ResetController();
            Videoplayer.ShowPlayerAndStartPlay(CurCourseData.name, CurCourseData.video_url);
        }

        /// <summary>
        /// 接收视频播放状态
        /// </summary>
        /// <param name="o"></param>
        private void OnVideoPlayerStateChanged(object o)
        {
            // State changes can arrive before VideoGotoPlay has run on this instance, so the
            // course is recovered from the bundle.
            if(CurCourseData == null)
            {
                CurCourseData = Singleton<Core.BundleManager>.getSingleton().GetBundle(GameConstant.CurVideoCourseData) as CourseData;
            }
            if (CurCourseData != null)
            {
                // A direct cast, so the notification payload must be a string.
                state = (string)o;
                LogHelper.Log("OnVideoPlayerStateChanged " + state + "id =" + CurCourseData.id + "packageid =" + CurCourseData.package_id);
                ApplicationManager.CourseDataManager.VideoProcess(CurCourseData.id, CurCourseData.package_id, state);
            }
            
        }


        /// <summary>
        /// 关闭按钮点击后回调
        /// </summary>
        public void OnCloseBtnClicked()
        {
            UIManager.GetInstance().CloseAndDestroyUIForms(UIConstant.VerticalVideoPlayerPage);
        }

        /// <summary>
        /// 投屏按钮点击后回调
        /// </summary>
        public void OnProjectionBtnClicked()
        {
            // Casting needs a video URL, so nothing happens before a course is chosen.
            if (CurCourseData == null)
                return;
            // Both callbacks stop browsing first; success opens the projection panel, failure
            // opens the device list.
            ApplicationManager.LeLinkManager leLink = Singleton<ApplicationManager.LeLinkManager>.getSingleton();
            //先尝试连接上一次的设备, 否则打开设备列表
            leLink.OneStepToPlay(CurCourseData.video_url, () => { leLink.StopBrowse(); UIManager.GetInstance().ShowUIForms(UIConstant.ProjectionPanel); },
                () => { leLink.StopBrowse(); UIManager.GetInstance().ShowAndGetUIForm(UIConstant.ProjectionListPanel); });
        }

        /// <summary>
        /// 列表按钮点击后回调
        /// </summary>
        public void OnListBtnClicked()
        {
            UIManager.GetInstance().ShowAndGetUIForm(UIConstant.VideoListPanel);
        }


        private IEnumerator PostObserver()
        {
            // One wait object is reused, so a report runs as soon as the coroutine starts and then
            // about every 30 seconds.
            var waitForSeconds = new WaitForSeconds(30);
            // The loop has no other exit; it ends when Release stops the coroutine or the object
            // is destroyed.
            while (gameObject != null)
            {
                // Example: before any state arrives, state is null, so the report runs; once the
                // player reports "2", later ticks skip it.
                if (CurCourseData != null && state != "2" && state != "1")
                {
                    Tool.DeviceHelper.UpdateUserNetworkState(CurCourseData.id, 1);
                    Tool.LogHelper.Log("PostObserver" + CurCourseData.id + ":" + CurCourseData.package_id);
                    ApplicationManager.CourseDataManager.VideoProcess(CurCourseData.id, CurCourseData.package_id, "3");
                }
                yield return waitForSeconds;
            }
        }

        #endregion

    }


}
