// Stand-in for UnityEngine.Application, Screen, SystemInfo and Debug (the log printed to standard output).
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        /// <summary>Settable by the host and tests.</summary>
        public static string version { get; set; } = "1.0";
        /// <summary>Settable by the host and tests (point it at a folder of their own).</summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "persistentData");
        /// <summary>Settable, to try the offline path.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// This gives only a desktop player chosen from the host's operating system, so it never
        /// reports Android or IPhonePlayer, which Unity does on those devices.
        /// </summary>
        public static RuntimePlatform platform =>
            OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        /// <summary>
        /// Here the URL is only written to the log; Unity opens it with the system's handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

        internal static void Raise(string condition, string stackTrace, LogType type) =>
            logMessageReceived?.Invoke(condition, stackTrace, type);

        internal static void ClearLogHandlers() => logMessageReceived = null;
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static float dpi { get; set; } = 420;
    }

    public static class SystemInfo
    {
        /// <summary>Stable for this machine.</summary>
        public static string deviceUniqueIdentifier { get; } =
            Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    }

    public static class Debug
    {
        public static void Log(object message) => Write(message, LogType.Log, "");
        public static void LogWarning(object message) => Write(message, LogType.Warning, "[W] ");
        public static void LogError(object message) => Write(message, LogType.Error, "[E] ");

        internal static void LogException(Exception ex)
        {
            Console.WriteLine("[E] " + ex);
            Application.Raise(ex.GetType().Name + ": " + ex.Message, ex.StackTrace ?? "", LogType.Exception);
        }

        static void Write(object message, LogType type, string prefix)
        {
            string text = message?.ToString() ?? "Null";
            Console.WriteLine(prefix + text);
            Application.Raise(text, type == LogType.Log ? "" : Environment.StackTrace, type);
        }
    }
}
