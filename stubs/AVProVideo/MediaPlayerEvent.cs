// Stand-in for AVPro Video 1.x's MediaPlayerEvent and ErrorCode (RenderHeads.Media.AVProVideo): the player's event list.
using UnityEngine.Events;

namespace RenderHeads.Media.AVProVideo
{
    public enum ErrorCode
    {
        None,
        LoadFailed,
        DecodeFailed,
    }

    /// <summary>
    /// This is a plain class, unlike AVPro, where MediaPlayerEvent is a UnityEvent with
    /// RemoveListener and listeners set in the inspector.
    /// </summary>
    public class MediaPlayerEvent
    {
        public enum EventType
        {
            MetaDataReady,
            ReadyToPlay,
            Started,
            FirstFrameReady,
            FinishedPlaying,
            Closing,
            Error,
            SubtitleChange,
            Stalled,
            Unstalled,
            ResolutionChanged,
            StartedSeeking,
            FinishedSeeking,
            StartedBuffering,
            FinishedBuffering,
        }

        private UnityAction<MediaPlayer, EventType, ErrorCode> listeners;

        public void AddListener(UnityAction<MediaPlayer, EventType, ErrorCode> call)
        {
            listeners += call;
        }

        public void RemoveAllListeners()
        {
            listeners = null;
        }

        internal void Invoke(MediaPlayer player, EventType type, ErrorCode code)
        {
            listeners?.Invoke(player, type, code);
        }
    }
}
