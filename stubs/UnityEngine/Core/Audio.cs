// Stand-in for Unity's audio and animation types (UnityEngine): silent clips of a set length, sources that keep their settings and play on time, a microphone that records silence, animators that run nothing.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        /// Seconds; placeholder clips last one second.
        public float length { get; internal set; } = 1;
    }

    public sealed class AudioSource : Behaviour
    {
        float startTime = float.NaN;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public float spatialBlend { get; set; }
        public float minDistance { get; set; } = 1;
        public float maxDistance { get; set; } = 500;
        public bool loop { get; set; }
        public int priority { get; set; } = 128;

        /// True from the (delayed) start until the clip's length has passed, or until Stop for a loop.
        public bool isPlaying => clip is not null && Time.time >= startTime && (loop || Time.time < startTime + clip.length / Mathf.Max(pitch, 0.01f));

        public void PlayDelayed(float delay) => startTime = Time.time + delay;
        public void Stop() => startTime = float.NaN;
    }

    /// This machine has no microphone: a recording is a silent clip of the asked length.
    public static class Microphone
    {
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency) => new AudioClip { length = lengthSec };

        public static void End(string deviceName)
        {
        }
    }

    /// No animation runs here: parameters are accepted and nothing moves.
    public sealed class Animator : Behaviour
    {
        public void SetInteger(string name, int value)
        {
        }
    }
}
