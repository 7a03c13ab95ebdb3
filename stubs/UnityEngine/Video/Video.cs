// Stand-in for Unity's video types (UnityEngine.Video): placeholder clips of a set length and a player that plays them on player-loop time.
namespace UnityEngine.Video
{
    public enum VideoSource
    {
        VideoClip = 0,
        Url = 1,
    }

    public sealed class VideoClip : Object
    {
        /// Seconds; placeholder clips last one second.
        public double length { get; internal set; } = 1;
    }

    public sealed class VideoPlayer : Behaviour
    {
        float startTime = float.NaN;

        public delegate void EventHandler(VideoPlayer source);

        /// Raised on the frame after Play.
        public event EventHandler started;

        public VideoSource source { get; set; }
        public VideoClip clip { get; set; }
        public bool isLooping { get; set; }
        /// A scene's video player draws into a render texture; the stand-in gives each one its own.
        public RenderTexture targetTexture { get; set; } = new RenderTexture(1920, 1080, 0);
        public bool isPlaying => clip is not null && Time.time >= startTime && (isLooping || Time.time < startTime + clip.length);

        public void Play()
        {
            startTime = Time.time;
            Player.context.Post(_ => started?.Invoke(this), null);
        }

        public void Stop() => startTime = float.NaN;
    }
}
