using System;
using Tool;
using UnityEngine;
using UnityEngine.UI;
using Core;

/// <summary>
/// 视频播放器控制界面
/// </summary>
public class VideoControllerUI : BaseUIForm
{
    #region 界面重写

    /// <summary>
    /// Call this function when user enter
    /// </summary>
    public override void Display()
    {
        // Visibility is driven only through the CanvasGroup, and base.Display is not called. The
        // object stays active throughout.
        CheckCanvasGroup();
        _CanvasGroup.alpha = 1f;
        _CanvasGroup.blocksRaycasts = true;
    }
    /// <summary>
    /// 界面隐藏
    /// </summary>
    public override void Hiding()
    {
        CheckCanvasGroup();
        // Alpha 0 together with blocksRaycasts false makes the controls invisible and lets clicks
        // pass through to what lies below.
        _CanvasGroup.alpha = 0f;
        _CanvasGroup.blocksRaycasts = false;
    }

    #endregion


    #region 界面设置
    /// <summary>
    /// 视频名称
    /// </summary>
    public Text Title;
    /// <summary>
    /// 播放按钮
    /// </summary>
    public Button PlayBtn;
    /// <summary>
    /// 暂停按钮
    /// </summary>
    public Button PauseBtn;
    /// <summary>
    /// 声音设置
    /// </summary>
    public Button AudioBtn;
    /// <summary>
    /// 播放时间文本
    /// </summary>
    public Text PlayedTimeText;
    /// <summary>
    /// 播放进度条
    /// </summary>
    public Scrollbar ProcessScrollbar;
    /// <summary>
    /// 播放进度
    /// </summary>
    public Image ProcessValueBar;
    /// <summary>
    /// 缓冲进度
    /// </summary>
    public Image BufferedValueBar;
    /// <summary>
    /// 音量调节界面
    /// </summary>
    public GameObject AudioVolumPanel;
    /// <summary>
    /// 音量调节条
    /// </summary>
    public Scrollbar AudioVolumeControlScrollbar;
    /// <summary>
    /// 音量显示条
    /// </summary>
    public Scrollbar AudioVolumeDisplayScrollbar;


    /// <summary>
    /// 播放按钮点击后响应
    /// </summary>
    /// <param name="action"></param>
    public void SetPlayBtnAction(Action action)
    {
        Tool.ApplicationHelper.AddBtnListener(PlayBtn, action);
    }

    /// <summary>
    /// 暂停按钮点击响应
    /// </summary>
    /// <param name="action"></param>
    public void SetPauseBtnAction(Action action)
    {
        Tool.ApplicationHelper.AddBtnListener(PauseBtn, action);
    }

    /// <summary>
    /// 声音按钮响应
    /// </summary>
    /// <param name="action"></param>
    public void SetAudioBtnAction(Action action)
    {
        // A null action deactivates the button rather than leaving it without a handler. A later
        // non-null call never reactivates it.
        if(action != null)
        {
            // Clearing first keeps a single handler when this is called repeatedly.
            AudioBtn.onClick.RemoveAllListeners();
            AudioBtn.onClick.AddListener(() => { action(); });
        }else
        {
            AudioBtn.gameObject.SetActive(false);
        }
        
    }

    /// <summary>
    /// 进度拖动响应
    /// </summary>
    /// <param name="action"></param>
    public void SetProcessScrollBarAction(Action<float> action)
    {
        if (action != null)
        {
            // The value passed is the scrollbar position; mapping it to a playback position is
            // left to the action.
            ProcessScrollbar.onValueChanged.RemoveAllListeners();
            ProcessScrollbar.onValueChanged.AddListener((float value) => { action(value); });
        }else
        {
            // As with the audio button, a null action hides the progress bar for good.
            ProcessScrollbar.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 音量进度条响应
    /// </summary>
    /// <param name="action"></param>
    public void SetAudioVolumeControlScrollbarAction(Action<float> action)
    {
        if (action != null)
        {
            AudioVolumeControlScrollbar.onValueChanged.RemoveAllListeners();
            AudioVolumeControlScrollbar.onValueChanged.AddListener((float value) => { action(value); });
        }else
        {
            AudioVolumeControlScrollbar.gameObject.SetActive(false);
        }
    }
    #endregion

    #region  数据设置
    /// <summary>
    /// 设置视频名字
    /// </summary>
    /// <param name="title"></param>
    public void SetTitle(string title)
    {
        if(title != null)
        {
            Title.text = title;
        }
        else
        {
            Title.text = string.Empty;
        }
    }

    /// <summary>
    /// 设置视频时间进度
    /// </summary>
    /// <param name="CurMSecond"> 当前播放时间(毫秒)</param>
    public void SetTime(float CurMSecond)
    {
        // Any negative value clears the text instead of showing a time.
        if (CurMSecond >= 0)
        {
            // Converts milliseconds to seconds with float division. For example, 65500 ms becomes
            // 65.5 s.
            PlayedTimeText.text = DateHelper.GetTime00_00FromSecond(CurMSecond / 1000);
        }
        else
        {
            PlayedTimeText.text = string.Empty;
        }
    }
    #endregion



}
