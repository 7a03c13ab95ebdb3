// Stand-in for AVPro Video 1.x's MediaPlayer, IMediaControl and IMediaInfo (RenderHeads.Media.AVProVideo).
// Opening checks the file (or the URL over HTTP: an error status or no answer is LoadFailed), then playback runs at its
// rate on player-loop time. The decoder is not rebuilt: a media's duration is a stand-in setting, Durations[path] in
// seconds for the path or URL as opened, else DefaultDurationSeconds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
    public interface IMediaControl
    {
        void Play();
        void Pause();
        void Stop();
        void CloseVideo();
        void Seek(float timeMs);
        bool IsPlaying();
        bool HasMetaData();
        float GetCurrentTimeMs();
        void SetPlaybackRate(float rate);
        float GetPlaybackRate();
        void SetVolume(float volume);
        float GetVolume();
        float GetBufferingProgress();
        int GetBufferedTimeRangeCount();
        bool GetBufferedTimeRange(int index, ref float startTimeMs, ref float endTimeMs);
    }

    public interface IMediaInfo
    {
        float GetDurationMs();
    }

    public class MediaPlayer : MonoBehaviour, IMediaControl, IMediaInfo
    {
        public enum FileLocation
        {
            AbsolutePathOrURL,
        }

        /// <summary>Stand-in setting: the duration of a media that Durations does not name.</summary>
        public static float DefaultDurationSeconds = 60f;

        /// <summary>Stand-in setting: durations in seconds by path or URL.</summary>
        public static readonly Dictionary<string, float> Durations = new Dictionary<string, float>();

        private static readonly HttpClient http = new HttpClient();

        public bool m_Loop;
        public int m_ResampleBufferSize = 5;

        private MediaPlayerEvent events;
        private List<(MediaPlayerEvent.EventType type, ErrorCode code)> pending;
        private string path;
        private Task<bool> opening;
        private bool remote, hasMetaData, playing, playWhenReady, startRaised;
        private float timeMs, durationMs, rate = 1f, volume = 1f;

        public IMediaControl Control => this;

        public IMediaInfo Info => this;

        public MediaPlayerEvent Events => events ??= new MediaPlayerEvent();

        internal static float DurationMs(string path)
        {
            return 1000f * (path != null && Durations.TryGetValue(path, out float seconds) ? seconds : DefaultDurationSeconds);
        }

        /// <summary>
        /// The location argument is ignored and the path is used as given; AbsolutePathOrURL is the
        /// only location here. AVPro instead resolves the path against the chosen folder, such as
        /// StreamingAssets.
        /// </summary>
        public bool OpenVideoFromFile(FileLocation location, string path, bool autoPlay)
        {
            CloseVideo();
            this.path = path;
            playWhenReady = autoPlay;
            remote = path.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || path.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
            if (remote)
            {
                Raise(MediaPlayerEvent.EventType.StartedBuffering);
                opening = Reachable(path);
            }
            else
            {
                string file = path.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(path).LocalPath : path;
                opening = Task.FromResult(File.Exists(file));
            }
            return true;
        }

        private static async Task<bool> Reachable(string url)
        {
            using (HttpResponseMessage response = await http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
            {
                return response.IsSuccessStatusCode;
            }
        }

        public void Play()
        {
            if (!hasMetaData)
            {
                playWhenReady = path != null;
                return;
            }
            if (timeMs >= durationMs)
            {
                timeMs = 0;
            }
            playing = true;
            if (!startRaised)
            {
                startRaised = true;
                Raise(MediaPlayerEvent.EventType.Started);
            }
        }

        public void Pause()
        {
            playing = false;
            playWhenReady = false;
        }

        public void Stop()
        {
            Pause();
        }

        public void CloseVideo()
        {
            if (path != null)
            {
                Raise(MediaPlayerEvent.EventType.Closing);
            }
            path = null;
            opening = null;
            hasMetaData = playing = playWhenReady = startRaised = false;
            timeMs = durationMs = 0;
        }

        void IMediaControl.Seek(float timeMs)
        {
            if (!hasMetaData)
            {
                return;
            }
            Raise(MediaPlayerEvent.EventType.StartedSeeking);
            this.timeMs = Mathf.Clamp(timeMs, 0, durationMs);
            Raise(MediaPlayerEvent.EventType.FinishedSeeking);
        }

        bool IMediaControl.IsPlaying() => playing;

        bool IMediaControl.HasMetaData() => hasMetaData;

        float IMediaControl.GetCurrentTimeMs() => timeMs;

        void IMediaControl.SetPlaybackRate(float rate) => this.rate = rate;

        float IMediaControl.GetPlaybackRate() => rate;

        /// <summary>
        /// Volume is only stored, because nothing plays audio here, unlike AVPro, where it sets the
        /// playback volume.
        /// </summary>
        void IMediaControl.SetVolume(float volume) => this.volume = volume;

        float IMediaControl.GetVolume() => volume;

        /// <summary>
        /// Progress is only 0 before metadata and 1 after it, unlike AVPro, which reports how much
        /// the platform player has really buffered.
        /// </summary>
        float IMediaControl.GetBufferingProgress() => hasMetaData ? 1f : 0f;

        int IMediaControl.GetBufferedTimeRangeCount() => hasMetaData ? 1 : 0;

        /// <summary>
        /// Reports one range covering the whole duration once metadata is ready, unlike AVPro,
        /// which reports the ranges actually buffered.
        /// </summary>
        bool IMediaControl.GetBufferedTimeRange(int index, ref float startTimeMs, ref float endTimeMs)
        {
            if (!hasMetaData || index != 0)
            {
                return false;
            }
            startTimeMs = 0;
            endTimeMs = durationMs;
            return true;
        }

        float IMediaInfo.GetDurationMs() => durationMs;

        private void Update()
        {
            if (opening != null && opening.IsCompleted)
            {
                bool found = opening.Status == TaskStatus.RanToCompletion && opening.Result;
                opening = null;
                if (remote)
                {
                    Raise(MediaPlayerEvent.EventType.FinishedBuffering);
                }
                if (found)
                {
                    hasMetaData = true;
                    durationMs = DurationMs(path);
                    Raise(MediaPlayerEvent.EventType.MetaDataReady);
                    Raise(MediaPlayerEvent.EventType.ReadyToPlay);
                    Raise(MediaPlayerEvent.EventType.FirstFrameReady);
                    if (playWhenReady)
                    {
                        Play();
                    }
                }
                else
                {
                    Raise(MediaPlayerEvent.EventType.Error, ErrorCode.LoadFailed);
                }
            }
            else if (playing)
            {
                timeMs += Time.deltaTime * 1000f * rate;
                if (timeMs >= durationMs)
                {
                    if (m_Loop && durationMs > 0)
                    {
                        timeMs %= durationMs;
                    }
                    else
                    {
                        timeMs = durationMs;
                        playing = false;
                        Raise(MediaPlayerEvent.EventType.FinishedPlaying);
                    }
                }
            }

            // Listeners run here, on the player loop; they may raise more events (a seek) that follow in order.
            for (int i = 0; pending != null && i < pending.Count; i++)
            {
                Events.Invoke(this, pending[i].type, pending[i].code);
            }
            pending?.Clear();
        }

        private void Raise(MediaPlayerEvent.EventType type, ErrorCode code = ErrorCode.None)
        {
            (pending ??= new List<(MediaPlayerEvent.EventType, ErrorCode)>()).Add((type, code));
        }
    }
}
