/*
 * Drives the panel shown while a course video is cast to a LeLink device. Init reads the current
 * course from BundleManager, hooks the buttons, the LeLink play listener and the video-list
 * notification, raises the panel and refreshes its labels. Picking a video in the list re-casts it
 * to the connected device behind a loading page, or opens the device list if no device is
 * connected. A successful connection refreshes the labels and reports projection progress, while a
 * failed one reopens the device list. Stopping the cast closes this panel and the player page,
 * then reopens the local player on the same course.
 */
using static ApplicationManager.CourseDataManager.VideoCourseDatas;
using Core;
using Tool;
using UnityEngine;
using UnityEngine.UI;

namespace Logic
{
    /// <summary>
    /// 视频播放器面板页面
    /// </summary>

    public class ProjectionPlayerPanel : BaseUIForm
    {
        //返回按钮
        public Button BackBtn;
        //投屏按钮
        public Button ProjectionIcon;
        //列表按钮
        public Button ListIcon;
        //停止投屏按键
        public Button StopConnectBtn;
        //标题
        public Text TitleText;
        //设备名
        public Text DeviceNameText;
        //状态
        public Text StateText;

        /// <summary>
        /// Set from the bundle in Init and replaced by VideoGotoPlay; ResetController and
        /// PostProjectionProcess read its fields, so it must be non-null when they run.
        /// </summary>
        private CourseData curCourseData;


        /// <summary>
        /// Call this function when user enter
        /// </summary>
        public override void Display()
        {
            base.Display();
            // Redisplay also calls Init, so listeners are added on every showing; Freeze and
            // Hiding remove the observer and play listener to pair each add with one removal.
            Init();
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
            // Only the notification observer and play listener are detached here; the button
            // handlers stay on the buttons.
            RemoveListener();
            base.Freeze();
        }

        /// <summary>
        /// 界面隐藏
        /// </summary>
        public override void Hiding()
        {
            RemoveListener();
            base.Hiding();
        }

        /// <summary>
        /// 增加事件监听
        /// </summary>
        private void AddListener()
        {
            Tool.ApplicationHelper.AddBtnListener(StopConnectBtn, StopConnect);
            Tool.ApplicationHelper.AddBtnListener(BackBtn, ClosePage);
            Tool.ApplicationHelper.AddBtnListener(ProjectionIcon, ShowDeviceListPanel);
            Tool.ApplicationHelper.AddBtnListener(ListIcon, OpenVidelList);
            // RemoveListener passes null to this same setter to detach the panel.
            Singleton<ApplicationManager.LeLinkManager>.getSingleton().SetPlayListener(PlayerListener);
            Singleton<Notification>.getSingleton().AddObserver(GameConstant.ON_VIDEO_LIST_ITEM_CLICKED, VideoGotoPlay);
        }

        /// <summary>
        /// 接收点击课程列表点击后回调事件
        /// </summary>
        /// <param name="o"></param>
        private void VideoGotoPlay(object o)
        {
            // A direct cast, so a non-CourseData argument throws InvalidCastException, and a null
            // one fails at the next line.
            curCourseData = (CourseData)o;
            Debug.Log("VideoGotoPlay " + curCourseData.name);
            //调用投屏接口
            if (Singleton<ApplicationManager.LeLinkManager>.getSingleton().currentConnectedDeviceInfo != null)
            {
                // The loading page shown here is closed by both ConnectSuccess and ConnectFailed.
                UIManager.GetInstance().ShowUIForms(UIConstant.GlobalLoadingPage);
                // Re-casts to the device that is already connected, identified by its index, with
                // the newly picked course's URL.
                Singleton<ApplicationManager.LeLinkManager>.getSingleton().ConnectDeviceAndStartPlay(Singleton<ApplicationManager.LeLinkManager>.getSingleton().currentConnectedDeviceInfo.index, curCourseData.video_url,  ConnectSuccess, ConnectFailed);
            }
            else
            {
                // curCourseData is already updated here, so a later connection from the device
                // list plays the new course.
                ShowDeviceListPanel();
            }
        }

        /// <summary>
        /// 移除事件监听
        /// </summary>
        private void RemoveListener()
        {
            Singleton<Notification>.getSingleton().RemoveObserver(GameConstant.ON_VIDEO_LIST_ITEM_CLICKED, VideoGotoPlay);
            Singleton<ApplicationManager.LeLinkManager>.getSingleton().SetPlayListener(null);
        }


        /// <summary>
        /// 初始化投屏信息
        /// </summary>
        public void Init()
        {
            // The as-cast yields null when the bundle holds no CourseData, and ResetController
            // then throws on the title.
            curCourseData = Singleton<Core.BundleManager>.getSingleton().GetBundle(GameConstant.CurVideoCourseData) as CourseData;
            AddListener();
            // Moving to last sibling draws the panel above the other UI under the same parent.
            transform.SetAsLastSibling();
            ResetController();
        }

        /// <summary>
        /// Registered in AddListener and cleared in RemoveListener, so it receives messages only
        /// while the panel is active.
        /// </summary>
        private void PlayerListener(string msg, object args)
        {
            switch (msg)
            {
                case "onLoading":
                    {
                    }
                    break;
                case "onStart":
                    {

                    }
                    break;

                case "onPause":
                    {

                    }
                    break;

                case "onCompletion":
                    {

                    }
                    break;

                case "onStop":
                    {

                    }
                    break;

                case "onSeekComplete":
                    {

                    }
                    break;

                case "onInfo":
                    {

                    }
                    break;

                case "onError":
                    {

                    }
                    break;

                case "onVolumeChanged":
                    {

                    }
                    break;

                case "onPositionUpdate":
                    {

                    }
                    break;
            }
        }

        //连接成功
        private void ConnectSuccess()
        {
            LogHelper.Log("投屏 ConnectSuccess");
            // Closes the loading page that VideoGotoPlay opened before connecting.
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.GlobalLoadingPage);
            ResetController();
            // Runs after the labels are refreshed and reports against the course that is now being
            // cast.
            PostProjectionProcess();
        }

        //上报开始投屏状态
        private void PostProjectionProcess()
        {
            ApplicationManager.CourseDataManager.ProjectionProcess(curCourseData.id, curCourseData.package_id);
        }

        //连接失败
        private void ConnectFailed()
        {
            LogHelper.Log("投屏 ConnectFailed");
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.GlobalLoadingPage);
            // Sends the user back to the device list so another device can be chosen.
            ShowDeviceListPanel();
        }

        /// <summary>
        /// 刷新控件显示
        /// </summary>
        private void ResetController()
        {
            // A null device means none is connected yet; DeviceNameText then keeps whatever text
            // it had before.
            ApplicationManager.LeLinkManager.LeLinkDeviceInfo conndevice = Singleton<ApplicationManager.LeLinkManager>.getSingleton().GetCurrentConnectedDevice();

            if (conndevice != null)
            {
                DeviceNameText.text = conndevice.name;
                StateText.text = "已连接";
            }
            else
            {
                StateText.text = "连接中";
            }

            // Needs curCourseData set, which is why Init loads it before calling this method.
            TitleText.text = curCourseData.name;
         
        }

        /// <summary>
        /// 停止投屏
        /// </summary>
        private void StopConnect()
        {
            // Playback is stopped before the connection is dropped; no completion callback is
            // passed.
            Singleton<ApplicationManager.LeLinkManager>.getSingleton().StopPlayer();
            Singleton<ApplicationManager.LeLinkManager>.getSingleton().StopConnect(null);
            // Both this panel and the player page are destroyed, and a fresh player page is then
            // shown and told to play the same course locally.
            ClosePage();
            ((VerticalVideoPlayerPage)UIManager.GetInstance().ShowAndGetUIForm(UIConstant.VerticalVideoPlayerPage)).VideoGotoPlay(curCourseData);
        }

        /// <summary>
        /// 显示设备列表
        /// </summary>
        public void ShowDeviceListPanel()
        {
            UIManager.GetInstance().ShowAndGetUIForm(UIConstant.ProjectionListPanel);
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        private void ClosePage()
        {
            // ProjectionPanel is the form the player page opens after a successful one-step cast,
            // and the player page goes with it.
            UIManager.GetInstance().CloseAndDestroyUIForms(UIConstant.ProjectionPanel);
            UIManager.GetInstance().CloseAndDestroyUIForms(UIConstant.VerticalVideoPlayerPage);
        }

        /// <summary>
        /// 打开视频列表
        /// </summary>
        public void OpenVidelList()
        {
            UIManager.GetInstance().ShowUIForms(UIConstant.VideoListPanel);
        }

    }
}
