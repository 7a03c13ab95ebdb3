/*
 * A video player with an on-screen controller, built on AVProMediaPlayerBase. Display and
 * Redisplay run Init, which binds the toggle button and resets the controller widgets. Each frame
 * Update moves the progress bar, time and buffer bar. Play, pause, show and finish post
 * ON_VIDEO_PLAYER_STATE_CHANGED with the codes "3", "1", "0" and "2". PausePlayLimit locks the
 * play and pause buttons for 0.3 seconds, then shows the button that fits the new state. Loading
 * shows and hides GlobalLoadingPage, and a player error opens a message window whose button
 * reloads mediaUrl and plays it.
 */
using Core;
using System.Collections;
using Tool;
using UnityEngine;

/// <summary>
/// 带控制器的视频player
/// </summary>
public class VideoPlayerWithController : AVProMediaPlayerBase
{
    /// <summary>
    /// 控制界面的父物件
    /// </summary>
    public RectTransform VideoPanel;

    public UnityEngine.UI.Button ContollerDisplayBtn;

    /// <summary>
    /// 控制组件
    /// </summary>
    public VideoControllerUI Controller;

    public Logic.CourseVideoSpeedControler SpeedControler;

    public float upSpeed = 4f;


    #region 状态属性

    /// <summary>
    /// 最后一次设置进度条的数值
    /// </summary>
    private float _setVideoSeekSliderValue = .0f;

    /// <summary>
    /// 拖动进度条时，记录开始暂停状态，用于拖动结束后判断恢复播放
    /// </summary>
    private bool _wasPlayingOnScrub = false;

    /// <summary>
    /// 最后设置声音组件数值
    /// </summary>
    private float _setAudioVolumeSliderValue = .0f;

    /// <summary>
    /// 是否在拖动进度条组件
    /// </summary>
    private bool _onProcessBarDraging = false;

    #endregion


    #region Init

    public override void Display()
    {
        base.Display();
        Init();
    }
    public override void Hiding()
    {
        base.Hiding();
    }

    public override void Freeze() { base.Freeze(); }
    public override void Redisplay()
    {
        base.Redisplay();
        Init();
    }

    public void ShowPlayerAndStartPlay(string title, string url)
    {
        Controller.SetTitle(title);

        // The old media is stopped before the new url is set and played. Since StartPlay posts
        // "3", listeners receive "3" and then the "0" posted below.
        Stop();
        SetVideoUrl(url);
        StartPlay();
        StartCoroutine(PausePlayLimit(true));
        this.gameObject.SetActive(true);
        LogHelper.Log("ShowPlayerAndStartPlay " + 0);
        Singleton<Notification>.getSingleton().Post(GameConstant.ON_VIDEO_PLAYER_STATE_CHANGED, "0"); 
    }
    public void ClosePlayerAndPause()
    {
        Pause();
        this.gameObject.SetActive(false);
    }

    public void OnControllerDisplayBtnClicked()
    {
        // blocksRaycasts serves as the controller's visible flag: on means shown, so the tap hides
        // it.
        if (Controller._CanvasGroup.blocksRaycasts)
        {
            Controller.Hiding();
        }
        else
        {
            Controller.Display();

            // On showing, the visible button follows the player's real state: Pause while it
            // plays, otherwise Play.
            if (mediaPlayer.Control.IsPlaying())
            {
                Controller.PauseBtn.gameObject.SetActive(true);
                Controller.PlayBtn.gameObject.SetActive(false);
            }
            else
            {
                Controller.PlayBtn.gameObject.SetActive(true);
                Controller.PauseBtn.gameObject.SetActive(false);
            }
        }
    }

    public override void Init()
    {
        base.Init();
        ApplicationHelper.AddBtnListener(ContollerDisplayBtn, OnControllerDisplayBtnClicked);
        ResetController();
    }

    /// <summary>
    /// 重置控件到初始状态
    /// </summary>
    public void ResetController()
    {
        LogHelper.Log("ResetController");

        Controller.Title.gameObject.SetActive(true);
        Controller.PlayedTimeText.gameObject.SetActive(true);
        Controller.ProcessValueBar.gameObject.SetActive(true);
        Controller.BufferedValueBar.gameObject.SetActive(true);

        Controller.SetPlayBtnAction(OnPlayBtnClicked);
        Controller.PlayBtn.gameObject.SetActive(false);

        Controller.SetPauseBtnAction(OnPauseBtnClicked);
        Controller.PauseBtn.gameObject.SetActive(false);

        Controller.SetAudioBtnAction(OnAudioBtnClicked);
        //初始化音量进度条的值 （默认为.5）
        if (mediaPlayer.Control != null)
        {
            float volume = mediaPlayer.Control.GetVolume();
            _setAudioVolumeSliderValue = volume;
            Controller.AudioVolumeControlScrollbar.value = volume;
        }

        Controller.AudioVolumPanel.SetActive(false);
        Controller.SetProcessScrollBarAction(OnProcessValueChanged);
        Controller.SetAudioVolumeControlScrollbarAction(OnAudioVolumeSlider);

        Controller.ProcessValueBar.fillAmount = 0;
        Controller.BufferedValueBar.fillAmount = 0;
        Controller.ProcessScrollbar.value = 0;

        // After a reset the controller is hidden until the toggle button is tapped.
        Controller.Hiding();
    }

    #endregion


    #region 更新控件

    /// <summary>
    /// 计算播放进度控制值，并设置到控件上。
    /// </summary>
    void Update()
    {
        // TotalMSecond above 0 keeps the division from running before the duration is known; for
        // example 30000 of 120000 ms gives 0.25, clamped into 0 to 1.
        if (mediaPlayer && mediaPlayer.Info != null && TotalMSecond > 0)
        {
            float curSliderValue = Mathf.Clamp(CurMSecond / TotalMSecond, 0.0f, 1.0f);
            _setVideoSeekSliderValue = curSliderValue;

            if (!_onProcessBarDraging)
                Controller.ProcessScrollbar.value = curSliderValue;

            Controller.SetTime(CurMSecond);

            if (Controller.BufferedValueBar != null)
            {
                //缓冲进度条 buffered progress back bar
                float start = 0f, end = 0f;
                end = mediaPlayer.Control.GetBufferingProgress();
                // When the player reports no buffering progress, the first buffered range is used
                // instead and turned from milliseconds into fractions of the duration, so 0 to
                // 60000 of 120000 ms gives 0 to 0.5.
                if (end <= 0.0f)
                {
                    if (mediaPlayer.Control.GetBufferedTimeRangeCount() > 0)
                    {
                        mediaPlayer.Control.GetBufferedTimeRange(0, ref start, ref end);

                        start = start / mediaPlayer.Info.GetDurationMs();
                        end = end / mediaPlayer.Info.GetDurationMs();
                    }
                }

                //收缩进度条Rect的Left、Right
                var _anchorMin = Vector2.zero;
                var _anchorMax = Vector2.one;
                // A Filled image shows the buffer through fillAmount with full-width anchors; any
                // other image type is stretched horizontally from start to end.
                if (Controller.BufferedValueBar != null && Controller.BufferedValueBar.type == UnityEngine.UI.Image.Type.Filled)
                {
                    Controller.BufferedValueBar.fillAmount = end;
                }
                else
                {
                    _anchorMin[0] = start;
                    _anchorMax[0] = end;
                }
                // The anchors are always written, so a Filled bar stays full size while its fill
                // shows progress.
                Controller.BufferedValueBar.rectTransform.anchorMin = _anchorMin;
                Controller.BufferedValueBar.rectTransform.anchorMax = _anchorMax;
            }
        }
    }

    #endregion

    public override void Release()
    {
        base.Release();
    }
    
    #region 播放器回调方法
    public override void Seek(float second)
    {
        base.Seek(second);
    }
    public override void SetSpeed(float rate)
    {
        base.SetSpeed(rate);

    }

    public override void SetVideoUrl(string url, bool loop = false)
    {
        base.SetVideoUrl(url, loop);
         
    }
    public override void StartPlay()
    {
        base.StartPlay();
        Singleton<Notification>.getSingleton().Post(GameConstant.ON_VIDEO_PLAYER_STATE_CHANGED, "3");
    }
    public override void Pause()
    {
        base.Pause();
        Singleton<Notification>.getSingleton().Post(GameConstant.ON_VIDEO_PLAYER_STATE_CHANGED, "1");

    }
    public override void Stop()
    {
        base.Stop();
    }
    #endregion

    /// <summary>
    /// One cached WaitForSeconds is shared by every PausePlayLimit run.
    /// </summary>
    private WaitForSeconds second = new WaitForSeconds(0.3f);

    bool couldControl = true;

    /// <summary>
    /// couldControl stays false for 0.3 seconds, which makes the tap handlers ignore taps. Then
    /// goPlay true shows Pause and false shows Play.
    /// </summary>
    IEnumerator PausePlayLimit(bool goPlay)
    {
        couldControl = false;
        yield return second;
        if (goPlay)
        {
            Controller.PlayBtn.gameObject.SetActive(false);
            Controller.PauseBtn.gameObject.SetActive(true);
        }
        else
        {
            Controller.PauseBtn.gameObject.SetActive(false);
            Controller.PlayBtn.gameObject.SetActive(true);
        }
        couldControl = true;
    }

    #region 触发回调（点触，拖动）

    /// <summary>
    /// 点击暂停播放
    /// </summary>
    public void OnPauseBtnClicked()
    {
        // Pausing also requires the player to be playing, so a tap while stopped does nothing.
        if (couldControl && mediaPlayer.Control.IsPlaying())
        {
            Pause();
            StartCoroutine(PausePlayLimit(false));
        }
    }

    /// <summary>
    /// 点击开始播放
    /// </summary>
    public void OnPlayBtnClicked()
    {
        if (couldControl)
        {
            StartPlay();
            StartCoroutine(PausePlayLimit(true));
        }

    }

    /// <summary>
    /// 进度值拖动改变
    /// </summary>
    /// <param name="value">0-1</param>
    public void OnVideoSeekSlider(float value)
    {
        Controller.ProcessValueBar.fillAmount = value;
        if (mediaPlayer)
        {
            // Seeks only when the scrollbar differs from the last frame value; 0.5 with
            // TotalMSecond 120000 passes 60000 to Seek.
            if (Controller.ProcessScrollbar && Controller.ProcessScrollbar.value != _setVideoSeekSliderValue)
            {
                Seek(Controller.ProcessScrollbar.value * TotalMSecond);
            }
        }
    }

    /// <summary>
    /// 解决进度条拖动动画卡顿的问题
    /// </summary>
    public void OnVideoSliderUp()
    {
        LogHelper.Log("OnVideoSliderUp");
        // The final position is applied before the drag flag clears, so Update resumes from the
        // new position rather than overwriting it.
        OnVideoSeekSlider(Controller.ProcessScrollbar.value); 
        
        _onProcessBarDraging = false;

    }

    public void OnVideoSliderDown()
    {
        LogHelper.Log("OnVideoSliderDown");
        _onProcessBarDraging = true;
    }

    public void OnProcessValueChanged(float value)
    {
        // Dragging only moves the fill; the actual seek happens on release in OnVideoSliderUp.
        Controller.ProcessValueBar.fillAmount = value;
    }


    /// <summary>
    /// 声音拖动改变
    /// </summary>
    /// <param name="value">0-1</param>
    public void OnAudioVolumeSlider(float value)
    {
        // The display bar always follows the slider, but SetVolum runs only when the value differs
        // from the last recorded volume.
        Controller.AudioVolumeDisplayScrollbar.size = value;
        if (Controller.AudioVolumeControlScrollbar)
        {
            if (value != _setAudioVolumeSliderValue)
                SetVolum(value);
        }
    }

    public void OnAudioBtnClicked()
    {
        // Whether it opens or closes the panel, both volume bars are refreshed from the player's
        // current volume.
        Controller.AudioVolumPanel.SetActive(!Controller.AudioVolumPanel.activeSelf);

        var panelScrollbar = Controller.AudioVolumeDisplayScrollbar;
        float volumeValue = mediaPlayer.Control.GetVolume();
        Controller.AudioVolumeControlScrollbar.value = volumeValue;
        panelScrollbar.size = volumeValue;
    }


    #endregion


    /// <summary>
    /// 播放器回调错误方法
    /// </summary>
    /// <param name="errorcode"></param>
    protected override void ErrorReceive(string errorcode)
    {
        base.ErrorReceive(errorcode);
        Singleton<ApplicationManager.MessageManager>.getSingleton().ShowMessageWindowSingleBtn(2, string.Empty, errorcode, "确定",
            true,
            () =>
            {
                // The retry button reloads the same mediaUrl without looping and starts it again.
                SetVideoUrl(mediaUrl, false);
                StartPlay();
            }, false);
    }

    /// <summary>
    /// 设置视频加载中动画
    /// </summary>
    protected override void StartLoading()
    {
        base.StartLoading();

        UIManager.GetInstance().ShowUIForms(UIConstant.GlobalLoadingPage);
    }

    /// <summary>
    /// 结束视频加载结束动画
    /// </summary>
    protected override void EndLoading()
    {
        base.EndLoading();

        UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.GlobalLoadingPage);
    }

    protected override void OnProcessChanged()
    {
        base.OnProcessChanged();
    }

    protected override void Started()
    {
        base.Started();
        // When playback actually starts, the controller switches to showing Pause after the 0.3
        // second lock.
        StartCoroutine(PausePlayLimit(true));
    }

    protected override void Finished()
    {
        // "2" is posted before the base handler runs. Afterwards Play is shown and the source is
        // set again to mediaUrl with the default loop value.
        Singleton<Notification>.getSingleton().Post(GameConstant.ON_VIDEO_PLAYER_STATE_CHANGED, "2");
        base.Finished();
        
        StartCoroutine(PausePlayLimit(false));
        SetVideoUrl(mediaUrl);
    }
}
