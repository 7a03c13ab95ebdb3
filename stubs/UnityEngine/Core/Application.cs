// Stand-in for Unity's Application, Screen and SystemInfo (UnityEngine): one data folder, an Android phone on a local network, this machine.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        Android = 11,
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork,
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5,
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Application
    {
        static string dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Program");

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceivedThreaded;

        public static string persistentDataPath => Folder("files");
        public static string streamingAssetsPath => Folder("StreamingAssets");
        /// Where the program is installed (the APK's place on a phone).
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        /// <summary>
        /// This is fixed to Android, where Unity reports the platform that is actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        /// <summary>
        /// This is a fixed text, where Unity returns the version set in the player settings.
        /// </summary>
        public static string version => "1.0.0";
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        /// <summary>
        /// This is fixed, where Unity reports the device's current network state.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        /// No browser here: the address is logged.
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);

        static string Folder(string name)
        {
            string path = Path.Combine(dataFolder, name);
            Directory.CreateDirectory(path);
            return path;
        }

        internal static void SetDataFolder(string folder)
        {
            dataFolder = folder;
            PlayerPrefs.Unload();
        }

        internal static void Log(LogType type, object message)
        {
            string text = message is Exception e ? e.GetType().Name + ": " + e.Message : message?.ToString() ?? "Null";
            string trace = message is Exception ex ? ex.StackTrace ?? "" : type == LogType.Log || type == LogType.Warning ? "" : Environment.StackTrace;
            Console.Error.WriteLine(type == LogType.Log ? text : type + ": " + text);
            logMessageReceivedThreaded?.Invoke(text, trace, type);
        }
    }

    public static class Screen
    {
        static ScreenOrientation screenOrientation = ScreenOrientation.LandscapeLeft;
        static int longSide = 1920, shortSide = 1080;

        public static int width => Landscape ? longSide : shortSide;
        public static int height => Landscape ? shortSide : longSide;

        /// The device's screen, e.g. 2048x1536 for a pad; the orientation still turns it.
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The fullscreen flag is ignored here.
            longSide = Math.Max(width, height);
            shortSide = Math.Min(width, height);
        }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        /// Setting it turns the 1920x1080 screen at once.
        public static ScreenOrientation orientation
        {
            get { return screenOrientation; }
            set
            {
                // AutoRotation is dropped here and the last fixed orientation stays, whereas in
                // Unity it lets the device rotate the screen.
                if (value != ScreenOrientation.AutoRotation)
                {
                    screenOrientation = value;
                }
            }
        }

        static bool Landscape => screenOrientation == ScreenOrientation.LandscapeLeft || screenOrientation == ScreenOrientation.LandscapeRight;
    }

    public static class SystemInfo
    {
        /// Stable per machine: a hash of its machine id (or name).
        public static string deviceUniqueIdentifier { get; } = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(
            File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName))).ToLowerInvariant();

        public static string deviceModel => RuntimeInformation.OSArchitecture + " " + Environment.MachineName;
        public static string deviceName => Environment.MachineName;
        public static string operatingSystem => RuntimeInformation.OSDescription;
        /// <summary>
        /// This gives megabytes of the memory that the .NET garbage collector reports as available,
        /// not the device RAM that Unity reports.
        /// </summary>
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
    }
}
