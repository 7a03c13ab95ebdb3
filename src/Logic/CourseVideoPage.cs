/*
 * Video player page for a course, built on an AVPro media player base. Init subscribes to the
 * COURSE_VIDEO_OPERATION notification, wires the exit, continue and quit buttons, and keeps the
 * page invisible until StartPlay shows it; Release undoes the subscription and hides it again.
 * When playback finishes, the module is reported complete to CourseManager. The exit button pauses
 * playback and opens a panel whose buttons either resume or quit the course. Loading and error
 * hooks show a global loading page or an error message that reloads the same URL.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ApplicationManager;
using Tool;

namespace Logic
{
    public class CourseVideoPage : AVProMediaPlayerBase
    {
        public RawImage VideoTexture;
        public GlobalSelectionWindowPage MediaWarnningWindow;
        public CourseVideoSpeedControler SpeedControler;
        public float upSpeed = 4f;


        public GameObject ExitPanel;
        public Button ExitPanelContinueBtn;
        public Button ExitPanelExitBtn;
        public Button ExitBtn;
        public override void Display()
        {
            base.Display();
        }
        public override void Init()
        {
            base.Init();
            // Paired with the RemoveObserver call in Release, which uses the same key and handler.
            Singleton<Notification>.getSingleton().AddObserver(GameConstant.COURSE_VIDEO_OPERATION, OperateVideo);
            ApplicationHelper.AddBtnListener(ExitBtn, OnExitBtnClicked, true, 1.05f, 0.1f);
            ApplicationHelper.AddBtnListener(ExitPanelContinueBtn, Continue, true, 1.05f, 0.1f);
            ApplicationHelper.AddBtnListener(ExitPanelExitBtn, ExitCourse, true, 1.05f, 0.1f);
            ExitBtn.gameObject.SetActive(true);
            ExitPanel.gameObject.SetActive(false);
            // Hidden until StartPlay calls Show, which sets alpha back to 1 and enables raycasts.
            _CanvasGroup.alpha = 0;
        }
        public override void Redisplay()
        {
            Display();
        }
        
        public override void Freeze()
        {
            base.Freeze();
        }
        public override void Hiding()
        {
            base.Hiding();
        }
        private void Update()
        {
            // Development-only shortcut: pressing W forces an OutTime error to exercise the
            // ErrorReceive path.
            if (StringConstant.IsDevelopmentEnvironment && Input.GetKeyDown(KeyCode.W))
            {
                Error(PlayerErrorCode.OutTime);
            }
        }
        public override void SetVideoUrl(string url, bool loop = false)
        {
            base.SetVideoUrl(url, loop);
        }

        public void SetSpeedControler(bool activity)
        {
            SpeedControler.gameObject.SetActive(activity);
            if (activity)
            {
                SpeedControler.ReSet();
                // The rate chosen in the speed menu is passed straight to the float SetSpeed
                // overload.
                SpeedControler.toggleAction = (f) =>
                {
                    SetSpeed(f);
                };
            }         
        }

        /// <summary>
        /// 设置测试时的快进速度
        /// </summary>
        public void SetSpeed()
        {
            if (StringConstant.IsDevelopmentEnvironment)
            {
                //根据当前速度进行判断
                if (mediaPlayer.Control.GetPlaybackRate() > 1f)
                {
                    //如果中途点击时处于快进速度，则变为1倍速
                    SetSpeed(1f);
                }
                else
                {
                    SetSpeed(upSpeed);
                }
            }
        }


        public override void StartPlay()
        {
            base.StartPlay();
            Show();
        }

        public override void Pause()
        {
            base.Pause();
        }

        private void OperateVideo(object operation)
        {
            SendLog("operationer" + operation + "type =" + operation.GetType());
            // The payload is cast to string, so a non-string payload throws here; "1" plays, "0"
            // pauses and anything else is ignored.
            switch ((string)operation)
            {
                case "1":
                    StartPlay();
                    break;

                case "0":
                    Pause();
                    break;
                default:
                    break;
            }
        }

        public void Show()
        {
            // Alpha and blocksRaycasts are changed together here and in Release, so the page takes
            // input only while it is visible.
            CheckCanvasGroup();
            _CanvasGroup.alpha = 1f;
            _CanvasGroup.blocksRaycasts = true;
        }

        protected override void ErrorReceive(string errorcode)
        {
            base.ErrorReceive(errorcode);
            
            // The confirm callback reloads the stored mediaUrl and restarts playback, so the same
            // video plays again after the message is closed.
            Singleton<MessageManager>.getSingleton().ShowMessageWindowSingleBtn(2, string.Empty, errorcode, "确定", true, () =>
            {
                SetVideoUrl(this.mediaUrl);
                StartPlay();
            },false);
        }

        protected override void StartLoading()
        {
            base.StartLoading();
            UIManager.GetInstance().ShowUIForms(UIConstant.GlobalLoadingPage);
        }
        protected override void EndLoading()
        {
            base.EndLoading();
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.GlobalLoadingPage);
        }

        public void JumpModules()
        {
            if (StringConstant.IsDevelopmentEnvironment)
            {
                CourseManager.GetInstance().OnModuleComplete();
            }
        }
        protected override void Finished()
        {
            base.Finished();
            CourseManager.GetInstance().OnModuleComplete();
        }

        public void ExitCourse()
        {
            // The video surface is turned black before the course is quit, and the pause alert
            // started by the exit button is stopped.
            VideoTexture.color = Color.black;
            ExitPanel.gameObject.SetActive(false);
            ExitBtn.gameObject.SetActive(true);
            CourseManager.GetInstance().QuitCourse();
            Singleton<AudioClipManager>.getSingleton().StopPlay("CoursePauseAlert");
        }
        public void Continue()
        {
            ExitPanel.gameObject.SetActive(false);
            ExitBtn.gameObject.SetActive(true);
            StartPlay();
            Singleton<AudioClipManager>.getSingleton().StopPlay("CoursePauseAlert");
        }
        private void OnExitBtnClicked()
        {
            // Playback pauses before the panel opens; Continue and ExitCourse both close the panel
            // again and stop the alert sound started here.
            Pause();
            ExitPanel.gameObject.SetActive(true);
            ExitBtn.gameObject.SetActive(false);
            Singleton<AudioClipManager>.getSingleton().PlayOnce("CoursePauseAlert");
        }
        private void OnApplicationPause(bool pause)
        {
            // The pause flag is not checked and only IsPlaying decides. Once one call has paused
            // playback, a later call, for example on resume, leaves the panel as it is.
            if (mediaPlayer != null&&mediaPlayer.Control.IsPlaying())
                OnExitBtnClicked();
        }
        public override void Release()
        {
            base.Release();
            Singleton<Notification>.getSingleton().RemoveObserver(GameConstant.COURSE_VIDEO_OPERATION, OperateVideo);
            CheckCanvasGroup();
            _CanvasGroup.alpha = 0;
            _CanvasGroup.blocksRaycasts = false;
            // Also closes the global loading page, in case a load was still in progress when the
            // page was released.
            EndLoading();
        }

        private void SendLog(object log)
        {
            LogHelper.Log(string.Format("[CourseVideoPage]:{0}", log), "[CourseVideoPage]");
        }
        private void SendLogError(object log)
        {
            LogHelper.LogError(string.Format("[CourseVideoPage] has error:{0}", log), "[CourseVideoPage]");
        }
    }
}
