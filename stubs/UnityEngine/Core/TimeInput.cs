// Stand-in for Unity's Time and Input (UnityEngine): real time per frame; keys pressed through Player.Key; no touches.
using System.Collections.Generic;
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();

        /// Seconds since startup at the start of this frame.
        public static float time { get; private set; }
        /// <summary>
        /// Raw real seconds between Advance calls. Unlike Unity, no timeScale or maximumDeltaTime
        /// cap applies, so a long pause gives one large step.
        /// </summary>
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            float now = realtimeSinceStartup;
            deltaTime = now - time;
            time = now;
            frameCount++;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        A = 97,
        B = 98,
        W = 119,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// Always false, and mousePosition is always zero. The stub has no mouse, while Unity
        /// reports the real pointer.
        /// </summary>
        public static bool GetMouseButtonUp(int button) => false;
        public static Vector3 mousePosition => Vector3.zero;
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new System.ArgumentException("Index out of bounds.");

        internal static void Press(KeyCode key) => pressed.Add(key);

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void Clear()
        {
            down.Clear();
            pressed.Clear();
        }
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }

    /// Prints to standard error and raises Application's log events.
    public static class Debug
    {
        public static void Log(object message) => Application.Log(LogType.Log, message);
        public static void LogWarning(object message) => Application.Log(LogType.Warning, message);
        public static void LogError(object message) => Application.Log(LogType.Error, message);
        public static void LogException(System.Exception exception) => Application.Log(LogType.Exception, exception);
    }
}
