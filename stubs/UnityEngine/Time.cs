// Stand-in for UnityEngine.Time (Unity engine core): a frame clock the engine host advances by 1/60 s a frame.
namespace UnityEngine
{
    public class Time
    {
        static float s_Time;
        static float s_UnscaledTime;
        static float s_LevelLoadTime;
        static int s_FrameCount;
        internal static bool s_InFixedUpdate;

        public static float time { get { return s_Time; } }
        public static double timeAsDouble { get { return s_Time; } }
        public static float fixedTime { get { return s_Time; } }
        public static float unscaledTime { get { return s_UnscaledTime; } }
        public static float fixedUnscaledTime { get { return s_UnscaledTime; } }
        /// <summary>
        /// Advances once a frame with the frame clock; Unity's reads real time and changes within a
        /// frame.
        /// </summary>
        public static float realtimeSinceStartup { get { return s_UnscaledTime; } }
        public static double realtimeSinceStartupAsDouble { get { return s_UnscaledTime; } }
        public static float timeSinceLevelLoad { get { return s_Time - s_LevelLoadTime; } }
        public static int frameCount { get { return s_FrameCount; } }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float deltaTime { get { return s_InFixedUpdate ? fixedDeltaTime : EngineHost.FrameDelta * timeScale; } }
        public static float unscaledDeltaTime { get { return EngineHost.FrameDelta; } }
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static bool inFixedTimeStep { get { return s_InFixedUpdate; } }

        internal static void BeginFrame() { s_FrameCount++; }

        internal static void EndFrame()
        {
            s_Time += EngineHost.FrameDelta * timeScale;
            s_UnscaledTime += EngineHost.FrameDelta;
        }

        internal static void LevelLoaded() { s_LevelLoadTime = s_Time; }

        internal static void ResetAll()
        {
            s_Time = 0f;
            s_UnscaledTime = 0f;
            s_LevelLoadTime = 0f;
            s_FrameCount = 0;
            s_InFixedUpdate = false;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
