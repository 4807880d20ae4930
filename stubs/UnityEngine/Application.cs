// Stand-in for UnityEngine.Application (Unity engine core): paths, platform facts, Quit and OpenURL for a headless player.
using System;
using System.IO;

namespace UnityEngine
{
    public class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        public static event Action quitting;
        public static event Func<bool> wantsToQuit;

        // persistentDataPath: the folder named by UNITY_PERSISTENT_DATA_PATH, else "data" in the current directory.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string dataPath { get { return Directory.GetCurrentDirectory(); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        public static string temporaryCachePath { get { return Path.Combine(Path.GetTempPath(), "unity-standin"); } }

        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isFocused { get { return true; } }
        public static bool isMobilePlatform { get { return false; } }
        /// <summary>
        /// Always WindowsPlayer here, whatever the host; Unity reports the real platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static string version { get; set; } = "1.0";
        public static string unityVersion { get { return "stand-in"; } }
        public static string productName { get; set; } = "LiftPlan";
        public static string companyName { get; set; } = "";
        public static string identifier { get; set; } = "";
        public static string absoluteURL { get; set; } = "";
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; } = true;

        public static void Quit() { Quit(0); }

        /// <summary>
        /// exitCode is unused here, unlike Unity, where it becomes the process's exit code.
        /// </summary>
        public static void Quit(int exitCode)
        {
            if (wantsToQuit != null)
            {
                foreach (Func<bool> f in wantsToQuit.GetInvocationList())
                {
                    if (!f()) return;
                }
            }
            foreach (MonoBehaviour mb in Object.FindObjectsOfType<MonoBehaviour>()) ScriptMethods.Call(mb, "OnApplicationQuit");
            quitting?.Invoke();
            EngineHost.QuitRequested = true;
        }

        // No browser headless: the address is logged and kept in EngineHost.OpenedUrls.
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
            EngineHost.OpenedUrls.Add(url);
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }
    }
}
