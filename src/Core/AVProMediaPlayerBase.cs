/*
 * Plays a video from a URL through an AVPro MediaPlayer on a UI form and watches playback with a
 * coroutine. Showing the form builds a fresh player from a prefab. SetVideoUrl reopens the source
 * without autoplay, and StartPlay launches PlayerObserver. PlayerObserver waits for metadata,
 * issues Play, then polls every 0.1 s to track progress, spot the end, detect stalls and react to
 * network loss. processSecond, fullLength and waitingCount are shared by the observer, the player
 * event handlers and the Check helpers. Events and errors end in empty virtual hooks such as
 * StartLoading, EndLoading and ErrorReceive, which subclasses override.
 */
using System;
using System.Collections;
using RenderHeads.Media.AVProVideo;
using UnityEngine;

namespace Core
{
    public class AVProMediaPlayerBase : BaseUIForm
    {
        /// <summary>
        /// Replaced on every GetMediaPlayer call, which destroys the instance held before.
        /// </summary>
        public MediaPlayer mediaPlayer;
        /// <summary>
        /// GetMediaPlayer writes each new player into this display, so it must be assigned before
        /// Display runs.
        /// </summary>
        public DisplayUGUI displayUGUI;

        /// <summary>
        /// Last URL given to SetVideoUrl; the restart paths reopen it.
        /// </summary>
        protected string mediaUrl;

        /// <summary>
        /// Handle to the running PlayerObserver; StartPlay stops it before starting another, so
        /// only one observer runs at a time.
        /// </summary>
        protected Coroutine playingCoroutine = null;

        /// <summary>
        /// Set by StartPlay and cleared by Pause, Stop and Release; the observer's monitoring loop
        /// runs only while it is true.
        /// </summary>
        protected bool playerPlaying;

        /// <summary>
        /// Highest playback position reached, in ms; Mathf.Max keeps it from going down. It
        /// survives SetVideoUrl for the same URL and is sought to on MetaDataReady, so reopening
        /// resumes there. It drops to 0 on a new URL or in Finished.
        /// </summary>
        private float processSecond = 0f;
        /// <summary>
        /// Largest duration reported so far, in ms; reset to 0 on each SetVideoUrl.
        /// </summary>
        private float fullLength = 0;

        /// <summary>
        /// Cached yield instructions, so the polling loops allocate nothing per tick.
        /// </summary>
        protected WaitForSeconds deciSecond = new WaitForSeconds(0.1f);
        protected WaitForSeconds onesecond = new WaitForSeconds(1f);
        protected WaitForSeconds tenSecond = new WaitForSeconds(10f);

        /// <summary>
        /// Timeouts count 0.1 s ticks. Before playback the limit is 2x (300 ticks, about 30 s);
        /// during playback it is 10x (1500 ticks, about 150 s). The Check helpers use 1x.
        /// </summary>
        protected int waitingLimitCount = 150;

        /// <summary>
        /// True once Play has been issued after metadata arrived; it tells "still loading" apart
        /// from "asked to play but not yet playing".
        /// </summary>
        private bool isStarted = false;
        /// <summary>
        /// Tolerance in ms used by CheckFinihed when the player has stopped; PlayerObserver uses
        /// its own 5000 ms.
        /// </summary>
        private float finishDuration = 3000;

        /// <summary>
        /// Ticks without progress; reset whenever progress is seen or a phase starts.
        /// </summary>
        private int waitingCount;
        
        /// <summary>
        /// Lets ToStartLoading and ToEndLoading fire each hook once per change. The observer calls
        /// StartLoading and EndLoading directly and bypasses it.
        /// </summary>
        private bool isloading;

        private int errorRetry = 0;
        private bool isFocus = true;
        private bool playOnResume;

        /// <summary>
        /// Returns 0 when there is no player or control. 0 is also processSecond's start value, so
        /// a missing control counts as "no progress".
        /// </summary>
        protected float CurMSecond
        {
            get
            {
                if (mediaPlayer && mediaPlayer.Control != null)
                {
                    return mediaPlayer.Control.GetCurrentTimeMs();
                }

                return 0;
            }
        }

        protected float TotalMSecond
        {
            get
            {
                if (mediaPlayer && mediaPlayer.Info != null)
                {
                    return mediaPlayer.Info.GetDurationMs();
                }

                return 0;
            }
        }

        #region Mono

        /// <summary>
        /// Every display calls Init, which destroys and rebuilds the player.
        /// </summary>
        public override void Display()
        {
            _SendLog("display");
            base.Display();

            Init();
        }

        /// <summary>
        /// Routes through Display, so redisplaying the form also builds a new player.
        /// </summary>
        public override void Redisplay()
        {
            _SendLog("Redisplay");
            Display();
        }

        public override void Freeze()
        {
            _SendLog("Freeze");
            base.Freeze();
        }

        public override void Hiding()
        {
            _SendLog("Hiding");
            base.Hiding();
            // Stops playback and the observer whenever the form is hidden.
            Release();
        }

        #endregion

        #region Public

        public virtual void Init()
        {
            GetMediaPlayer();
        }

        /// <summary>
        /// Clears listeners before destroying the old player, so the dying instance cannot call
        /// MediaEventHandler. Then it instantiates the prefab as a child, hooks its events and
        /// points the display at it.
        /// </summary>
        private void GetMediaPlayer()
        {
            if (mediaPlayer != null)
            {
                mediaPlayer.Events.RemoveAllListeners();
                Destroy(mediaPlayer.gameObject);
            }

            var go =
                Instantiate(Resources.Load("2.0/Prefabs/MediaPlayer"), transform) as GameObject;

            mediaPlayer = go.GetComponent<MediaPlayer>();
            mediaPlayer.m_ResampleBufferSize = 10;

            mediaPlayer.Events.AddListener(MediaEventHandler);

            displayUGUI._mediaPlayer = mediaPlayer;
        }

        /// <summary>
        /// Detaches listeners but keeps the instance; SetVideoUrl or Init replaces it later.
        /// </summary>
        public virtual void Release()
        {
            _SendLog("Release");
            playerPlaying = false;
            Stop();
            if (playingCoroutine != null)
            {
                StopCoroutine(playingCoroutine);
            }

            mediaPlayer.Events.RemoveAllListeners();
        }

        public virtual void SetLoop(bool loop)
        {
            mediaPlayer.m_Loop = loop;
        }

        /// <summary>
        /// Always builds a fresh player first, so loop, volume and rate settings from before are
        /// not kept. Passing the URL already held keeps processSecond, which resumes from the last
        /// position.
        /// </summary>
        public virtual void SetVideoUrl(string url, bool loop = false)
        {
            _SendLog("SetVideoUrl ：" + url);
            GetMediaPlayer();

            if (url != mediaUrl)
            {
                processSecond = 0;
            }

            mediaUrl = url;

            mediaPlayer.m_Loop = loop;

            // autoPlay is false; playback begins only after StartPlay's observer sees metadata and
            // calls Play.
            mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.AbsolutePathOrURL, url, false);
            fullLength = 0;
        }

        /// <summary>
        /// Clamps to 0..4, so 6 becomes 4 and -1 becomes 0. The rate is not stored, and it is
        /// dropped when playerPlaying is false.
        /// </summary>
        public virtual void SetSpeed(float rate)
        {
            if (rate > 4)
            {
                rate = 4;
            }

            if (rate < 0)
            {
                rate = 0;
            }

            if (playerPlaying)
            {
                mediaPlayer.Control.SetPlaybackRate(rate);
            }
        }

        public virtual void StartPlay()
        {
            if (playingCoroutine != null)
            {
                StopCoroutine(playingCoroutine);
            }

            _SendLog("播放");
            // Set before the coroutine starts, because the monitoring loop runs only while it is
            // true.
            playerPlaying = true;
            playingCoroutine = StartCoroutine(PlayerObserver());
        }

        public virtual void SetVolum(float volum)
        {
            if (mediaPlayer != null && mediaPlayer.Control != null)
            {
                mediaPlayer.Control.SetVolume(volum);
            }
        }

        /// <summary>
        /// Callers pass milliseconds; MetaDataReady passes processSecond.
        /// </summary>
        public virtual void Seek(float second)
        {
            mediaPlayer.Control.Seek(second);
        }

        /// <summary>
        /// Ends the observer, so resuming needs StartPlay to restart monitoring; EndLoading clears
        /// any loading indicator left on.
        /// </summary>
        public virtual void Pause()
        {
            playerPlaying = false;
            if (mediaPlayer != null && mediaPlayer.Control != null)
            {
                mediaPlayer.Pause();
            }

            if (playingCoroutine != null)
            {
                StopCoroutine(playingCoroutine);
            }
            EndLoading();
        }

        /// <summary>
        /// Closes the video as well, so playing again needs SetVideoUrl before StartPlay.
        /// </summary>
        public virtual void Stop()
        {
            _SendLog("Stop");
            if (playingCoroutine != null)
            {
                StopCoroutine(playingCoroutine);
            }

            playerPlaying = false;
            if (mediaPlayer != null && mediaPlayer.Control != null)
            {
                mediaPlayer.Control.Stop();
                mediaPlayer.Control.CloseVideo();
            }
        }

        #endregion

        #region Observer

        /// <summary>
        /// Three phases: wait for a control, wait until playback actually runs, then poll progress
        /// until stopped, finished or failed. Every failure path ends with Error, which calls Stop.
        /// </summary>
        private IEnumerator PlayerObserver()
        {
            // Control ready: clear the counters and loading state left by an earlier run.
            if (mediaPlayer.Control != null)
            {
                EndLoading();
                waitingCount = 0;
                isStarted = false;
            }
            else
            {
                // No control yet: show loading, wait 10 s once, then give up with OutTime if it is
                // still missing.
                print("Controler is null");
                StartLoading();
                yield return tenSecond;
                if (mediaPlayer.Control == null)
                {
                    EndLoading();
                    Error(PlayerErrorCode.OutTime);
                    yield break;
                }
            }

            // Each tick either issues Play once metadata exists or counts a wait of 0.1 s.
            while (!mediaPlayer.Control.IsPlaying())
            {
                if (mediaPlayer.Control.HasMetaData() && !isStarted)
                {
                    _SendLog("GOTOPlay");
                    // Issued only once per run thanks to isStarted; the 1 s wait gives the player
                    // time to start before the next check.
                    mediaPlayer.Control.Play();
                    isStarted = true;
                    waitingCount = 0;
                    yield return onesecond;
                }
                else
                {
                    _SendLog("NotPlay");
                    if (isStarted)
                    {
                        _SendLog("WaitingPlayStart");
                        // 100 ticks (about 10 s) after Play with no playback: reopen the same URL
                        // and start a new observer. processSecond is kept, so playback resumes
                        // where it was.
                        if (waitingCount >= 100)
                        {
                            _SendLog("Reset and play");
                            Stop();
                            EndLoading();
                            SetVideoUrl(mediaUrl);
                            StartPlay();
                            _SendLogError("一直没有开始播放,重启");
                            yield break;
                        }
                    }
                    else
                    {
                        _SendLog("Not Ready to start");
                        // Metadata never arrived within 300 ticks: report OutTime and leave a
                        // fresh, empty player in place.
                        if (waitingCount >= waitingLimitCount * 2)
                        {
                            Stop();
                            EndLoading();
                            GetMediaPlayer();
                            _SendLogError("一直没有开始播放,重启");
                            Error(PlayerErrorCode.OutTime);
                            yield break;
                        }
                    }

                    StartLoading();
                    waitingCount++;
                    yield return deciSecond;
                }
            }

            // Playback has begun; the counter now measures unchanged positions.
            waitingCount = 0;
            Started();
            EndLoading();

            while (playerPlaying)
            {
                // Checked every tick; losing the network ends playback with NetworkDisabled.
                if (!Tool.NetworkHelper.CheckNetwork())
                {
                    Stop();
                    GetMediaPlayer();
                    Error(PlayerErrorCode.NetworkDisabled);
                    yield break;
                }
                
                if (mediaPlayer.Control.IsPlaying())
                {
                    DoUpdateVideoProcess();
                    fullLength = Mathf.Max(fullLength, TotalMSecond);
                    // Both values must be nonzero, so an unknown duration or no progress never
                    // counts as finished.
                    if (processSecond != 0 && fullLength != 0 && processSecond >= fullLength)
                    {
                        Finished();
                        yield break;
                    }
                }
                else
                {
                    // Stopped within 5000 ms of the end counts as finished. For example,
                    // fullLength 600000 and processSecond 596000 pass, since 596000 ≥ 595000.
                    if (processSecond != 0 && fullLength != 0 && processSecond >= fullLength - 5000)
                    {
                        _SendLog($"player not playing  and finished={processSecond}.{fullLength}");
                        Finished();
                        yield break;
                    }
                    else
                    {
                       _SendLog($"player not playing  processSecond={processSecond}") ;
                    }
                }

                // Same position as last tick counts as a stall. After 5 ticks (about 0.5 s)
                // loading is shown; after 1500 ticks (about 150 s) playback fails with OutTime.
                if (CurMSecond == processSecond)
                {
                    _SendLog($"processSecond1=" + processSecond);
                    waitingCount++;

                    if (waitingCount >= 5)
                    {
                        StartLoading();
                    }

                    if (waitingCount >= waitingLimitCount * 10)
                    {
                        _SendLog($"processSecond2=" + processSecond);
                        _SendLog("GetCurrentTimeMs="+CurMSecond);
                        Stop();
                        EndLoading();
                        GetMediaPlayer();
                        _SendLogError("播放中超时");
                        Error(PlayerErrorCode.OutTime);
                        yield break;
                    }
                }
                else
                {
                    _SendLog("DoUpdateVideoProcess"+processSecond+CurMSecond);
                    // Max keeps the resume point from moving back when the position goes
                    // backwards.
                    processSecond = Mathf.Max(processSecond, CurMSecond);
                    EndLoading();
                    waitingCount = 0;
                }

                yield return deciSecond;
            }

            EndLoading();
            // Reached only when playerPlaying turns false without the coroutine being stopped;
            // clears the handle.
            playingCoroutine = null;
        }

        /// <summary>
        /// Reports NetworkDisabled through Error and returns false when the network check fails.
        /// </summary>
        protected virtual bool CheckNetwork()
        {
            if (!Tool.NetworkHelper.CheckNetwork())
            {
                Error(PlayerErrorCode.NetworkDisabled);
                return false;
            }

            return true;
        }

        /// <summary>
        /// True only while metadata exists and Play has not been issued yet.
        /// </summary>
        protected virtual bool CheckMetaData()
        {
            _SendLog("HasMetaData"+mediaPlayer.Control.HasMetaData());
            return mediaPlayer.Control.HasMetaData() && !isStarted;
        }

        /// <summary>
        /// Starts through mediaPlayer.Play and clears loading through the guarded ToEndLoading,
        /// unlike the observer's direct Control.Play.
        /// </summary>
        protected virtual void GoToPlay()
        {
            _SendLog("GOTOPlay");
            mediaPlayer.Play();
            isStarted = true;
            waitingCount = 0;
            ToEndLoading();
        }

        /// <summary>
        /// Returns true when it has ended the attempt: a restart after 100 ticks post-Play, or
        /// OutTime after waitingLimitCount (150) ticks before Play. Otherwise it counts one more
        /// tick and shows loading.
        /// </summary>
        protected virtual bool CheckPlayStartOutTime()
        {
            if (isStarted)
            {
                if (waitingCount >= 100)
                {
                    _SendLog("启动播放失败");
                    ResetAndPlay();
                    return true;
                }
            }
            else
            {
                if (waitingCount >= waitingLimitCount)
                {
                    _SendLog("播放预加载超时");
                    OnObserverGotError(PlayerErrorCode.OutTime);
                    return true;
                }
            }

            ToStartLoading();
            waitingCount++;
            return false;
        }

        /// <summary>
        /// Reopens mediaUrl with loop off and starts a new observer; processSecond is kept, so
        /// MetaDataReady seeks back to it.
        /// </summary>
        protected virtual void ResetAndPlay()
        {
            ToEndLoading();
            Stop();
            SetVideoUrl(mediaUrl);
            StartPlay();
        }

        protected virtual void OnObserverGotError(PlayerErrorCode errorCode)
        {
            ToEndLoading();
            Stop();
            Error(errorCode);
        }

        /// <summary>
        /// Posts the position in seconds, so 12500 ms is posted as 12.5, then calls
        /// OnProcessChanged.
        /// </summary>
        protected void DoUpdateVideoProcess()
        {
            Notification.getSingleton().Post(GameConstant.COURSE_VIDEO_CURRENT_TIME, CurMSecond / 1000);
            OnProcessChanged();
        }

        protected virtual bool CheckControlPlaying()
        {
            return mediaPlayer.Control.IsPlaying() == true;
        }

        /// <summary>
        /// If the player has stopped, the finish threshold drops by finishDuration. For example,
        /// with fullLength 600000 ms, any processSecond of at least 597000 finishes.
        /// </summary>
        protected virtual bool CheckFinihed()
        {
            fullLength = Mathf.Max(fullLength, TotalMSecond);

            var fullTime = fullLength;

            if (!CheckControlPlaying())
            {
                fullTime = fullLength - finishDuration;
            }

            if (processSecond != 0 && fullLength != 0 && processSecond >= fullTime)
            {
                Finished();
                return true;
            }

            return false;
        }

        protected virtual void Finished()
        {
            _SendLog("Finished");
            // Reset before Stop, so reopening the same URL starts from the beginning instead of
            // near the end.
            processSecond = 0;
            Stop();
        }

        /// <summary>
        /// Returns false only after reporting OutTime; on progress it updates position and duration
        /// and posts them.
        /// </summary>
        protected virtual bool CheckPlaying()
        {
            if (CurMSecond == processSecond)
            {
                waitingCount++;
                if (waitingCount >= 5)
                {
                    ToStartLoading();
                }

                if (waitingCount >= waitingLimitCount)
                {
                    OnObserverGotError(PlayerErrorCode.OutTime);
                    return false;
                }
            }
            else
            {
                ToEndLoading();
                UpdateProcess();
                DoUpdateVideoProcess();
                waitingCount = 0;
            }

            return true;
        }

        private void UpdateProcess()
        {
            processSecond = Mathf.Max(processSecond, CurMSecond);
            fullLength = Mathf.Max(fullLength, TotalMSecond);
        }

        /// <summary>
        /// The isloading guard means repeated stall ticks fire StartLoading only once until
        /// ToEndLoading runs.
        /// </summary>
        private void ToStartLoading()
        {
            if (!isloading)
            {
                isloading = true;
                StartLoading();
            }
        }

        private void ToEndLoading()
        {
            if (isloading)
            {
                isloading = false;
                EndLoading();
            }
        }

        /// <summary>
        /// Empty loading hooks for subclasses; called directly and through the guarded wrappers, so
        /// they may run more than once in a row.
        /// </summary>
        protected virtual void StartLoading()
        {
        }
        
        protected virtual void EndLoading()
        {
        }

        #endregion

        #region Event

        /// <summary>
        /// None maps to Unknow, which Error only stops on, and it returns before the error log.
        /// DecodeFailed moves the resume point 2500 ms ahead and reopens the same URL, so the
        /// MetaDataReady seek lands past the failing section.
        /// </summary>
        private void ErrorReceived(MediaPlayer player, ErrorCode message)
        {
            switch (message)
            {
                case ErrorCode.None:
                    Error(PlayerErrorCode.Unknow);
                    return;
                case ErrorCode.LoadFailed:
                    Error(PlayerErrorCode.LoadFailed);
                    break;
                case ErrorCode.DecodeFailed:
                    _SendLog("视频解析出错");
                    processSecond += 2500;
                    UIManager.GetInstance().ShowUIForms(UIConstant.GlobalLoadingPage);
                    Stop();
                    SetVideoUrl(mediaUrl);
                    StartPlay();
                    break;

                default:
                    break;
            }

            _SendLogError("Video Play ErrorReceived");
        }

        /// <summary>
        /// Translates player events into the virtual hooks. MetaDataReady instead seeks to
        /// processSecond, which is how a reopened URL resumes. Started is also called by the
        /// observer, so an override may run twice for one start.
        /// </summary>
        private void MediaEventHandler(MediaPlayer arg0, MediaPlayerEvent.EventType arg1, ErrorCode arg2)
        {
            switch (arg1)
            {
                case MediaPlayerEvent.EventType.Closing:
                    _SendLog("关闭播放器触发");
                    break;
                case MediaPlayerEvent.EventType.Error:
                    _SendLog("报错误时触发");
                    ErrorReceived(arg0, arg2);
                    break;
                case MediaPlayerEvent.EventType.FirstFrameReady:
                    _SendLog("准备完触发");
                    FirstFrameReady();
                    break;
                case MediaPlayerEvent.EventType.MetaDataReady:
                    _SendLog("媒体数据准备准备中触发");
                    Seek(processSecond);
                    break;
                case MediaPlayerEvent.EventType.ReadyToPlay:
                    _SendLog("准备去播放触发");
                    ReadyToPlay();
                    break;
                case MediaPlayerEvent.EventType.Started:
                    _SendLog("开始播放触发");
                    Started();
                    break;
                case MediaPlayerEvent.EventType.FinishedPlaying:
                    _SendLog("播放完成触发");
                    Finish();
                    break;
                case MediaPlayerEvent.EventType.StartedBuffering:
                    _SendLog("开始缓冲");
                    StartedBuffering();
                    break;
                case MediaPlayerEvent.EventType.FinishedBuffering:
                    _SendLog("结束缓冲");
                    FinishedBuffering();
                    break;
                case MediaPlayerEvent.EventType.Stalled:
                    _SendLog("卡顿");
                    Stalled();
                    break;
                case MediaPlayerEvent.EventType.Unstalled:
                    _SendLog("结束卡顿");
                    Unstalled();
                    break;
                case MediaPlayerEvent.EventType.StartedSeeking:
                    _SendLog("开始搜索");
                    StartedSeeking();
                    break;
                case MediaPlayerEvent.EventType.FinishedSeeking:
                    _SendLog("结束搜索");
                    FinishedSeeking();
                    break;
                case MediaPlayerEvent.EventType.ResolutionChanged:
                    _SendLog("分辨率变化");
                    ResolutionChanged();
                    break;
                case MediaPlayerEvent.EventType.SubtitleChange:
                    _SendLog("字幕变换");
                    SubtitleChange();
                    break;
                default:
                    _SendLog(arg1);
                    break;
            }
        }

        /// <summary>
        /// Unity message; the last focus state is read by OnApplicationPause.
        /// </summary>
        private void OnApplicationFocus(bool focus)
        {
            isFocus = focus;
        }

        private void OnApplicationPause(bool pause)
        {
            // A resume while the app has no focus is treated as a pause, so playback does not
            // restart in the background.
            if (!isFocus)
            {
                pause = true;
            }

            _OnApplicationPause(pause);
        }

        #endregion

        #region Imp

        protected virtual void SavePlayerPoint()
        {
        }

        protected virtual void GetPlayerPoint()
        {
        }

        protected virtual void DeletePlayerPoint()
        {
        }

        /// <summary>
        /// Stops first on every code. Unknow returns with no message; any other code hands its
        /// user-facing text to ErrorReceive.
        /// </summary>
        protected void Error(PlayerErrorCode errorcode)
        {
            Stop();

            string errorStr = string.Empty;
            switch (errorcode)
            {
                case PlayerErrorCode.Unknow:
                    return;
                case PlayerErrorCode.NetworkDisabled:
                    errorStr = "网络出错，请检查网络";
                    break;
                case PlayerErrorCode.OutTime:
                    errorStr = "加载超时，请检查网络";
                    break;
                case PlayerErrorCode.LoadFailed:
                    errorStr = "加载失败，请检查网络";
                    break;
                case PlayerErrorCode.DecodeFailed:
                    errorStr = "视频解析出错，请重试";
                    break;
            }

            ErrorReceive(errorStr);
        }

        protected virtual void ErrorReceive(string errorcode)
        {
        }

        protected virtual void Closing()
        {
        }

        protected virtual void FirstFrameReady()
        {
        }

        protected virtual void MetaDataReady()
        {
        }

        protected virtual void ReadyToPlay()
        {
        }

        protected virtual void Started()
        {
        }

        /// <summary>
        /// The FinishedPlaying event is accepted only if CheckFinihed agrees the position reached
        /// the end.
        /// </summary>
        protected virtual void Finish()
        {
            CheckFinihed();
        }

        protected virtual void StartedBuffering()
        {
        }

        protected virtual void FinishedBuffering()
        {
        }

        protected virtual void Stalled()
        {
        }

        protected virtual void Unstalled()
        {
        }

        protected virtual void StartedSeeking()
        {
        }

        protected virtual void FinishedSeeking()
        {
        }

        protected virtual void ResolutionChanged()
        {
        }

        protected virtual void SubtitleChange()
        {
        }

        protected virtual void OnProcessChanged()
        {
        }

        /// <summary>
        /// On pause, records whether playback was running and pauses, which also ends the observer.
        /// On resume, StartPlay restarts the observer only if it was playing before.
        /// </summary>
        protected virtual void _OnApplicationPause(bool pause)
        {
            if (mediaPlayer != null)
            {
                if (pause)
                {
                    playOnResume = playerPlaying;
                    Pause();
                }
                else if (playOnResume)
                {
                    StartPlay();
                }
            }
        }

        /// <summary>
        /// Codes Error maps to messages; Unknow produces none.
        /// </summary>
        public enum PlayerErrorCode : int
        {
            Unknow,
            LoadFailed,
            DecodeFailed,
            NetworkDisabled,
            OutTime
        }

        #endregion

        #region Log

        /// <summary>
        /// Every log line is prefixed and tagged with the class name for filtering.
        /// </summary>
        private void _SendLog(System.Object log)
        {
            Tool.LogHelper.Log($"[AVProMediaPlayerBase]:{log}", "[AVProMediaPlayerBase]");
        }

        private void _SendLogError(System.Object log)
        {
            Tool.LogHelper.LogError($"[AVProMediaPlayerBase] has error:{log}", "[AVProMediaPlayerBase]");
        }

        #endregion
    }
}
