// Stand-in for Unity's audio and animation types (UnityEngine): silent clips of a set length, sources that keep their settings and play on time, a microphone that records silence, animators that run nothing.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        /// Seconds; placeholder clips last one second.
        public float length { get; internal set; } = 1;
        public int channels { get; internal set; } = 1;
        public int frequency { get; internal set; } = 44100;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name, length = (float)lengthSamples / frequency, channels = channels, frequency = frequency };

        /// Silence: the samples stay zero.
        public bool GetData(float[] data, int offsetSamples) => true;

        /// <summary>
        /// The data is dropped here, so the clip stays silent, whereas Unity writes these samples
        /// into the clip.
        /// </summary>
        public bool SetData(float[] data, int offsetSamples) => true;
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
        static AudioClip recording;
        static float startTime;

        /// <summary>
        /// The loop argument is ignored here, whereas in Unity a looping recording wraps back to
        /// the start of the clip when it is full.
        /// </summary>
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            startTime = Time.time;
            return recording = new AudioClip { length = lengthSec, frequency = frequency };
        }

        /// Samples recorded so far; 0 when not recording (ended, or a clip that is not looped is full).
        public static int GetPosition(string deviceName) => recording == null || Time.time - startTime >= recording.length ? 0 : (int)((Time.time - startTime) * recording.frequency);

        public static void End(string deviceName)
        {
            recording = null;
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
