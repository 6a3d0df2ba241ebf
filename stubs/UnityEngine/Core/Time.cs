// Stand-in for the Unity engine (UnityEngine), which can't be had here: Time, stepped by the host's loop.
using System.Diagnostics;

namespace UnityEngine
{
    public partial class Time
    {
        static float frameDelta;
        static float unscaledDelta;
        static float fixedNow;
        static bool inFixed;
        static float levelLoadTime;
        static readonly Stopwatch clock = Stopwatch.StartNew();

        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// Kept but never applied here: BeginFrame adds dt without a cap, whereas Unity limits
        /// deltaTime to this value.
        /// </summary>
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        /// <summary>
        /// Returns the raw scaled frame delta; Unity smooths this value over recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return frameDelta; } }
        public static float unscaledDeltaTime { get { return unscaledDelta; } }
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
        public static float fixedTime { get { return fixedNow; } }

        public static float deltaTime
        {
            get { return inFixed ? fixedDeltaTime * timeScale : frameDelta; }
        }

        internal static void ResetClock()
        {
            time = 0f;
            unscaledTime = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameDelta = 0f;
            unscaledDelta = 0f;
            fixedNow = 0f;
            inFixed = false;
            levelLoadTime = 0f;
        }

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDelta = dt;
            unscaledTime += dt;
            frameDelta = dt * timeScale;
            time += frameDelta;
        }

        internal static void BeginFixed()
        {
            inFixed = true;
            fixedNow += fixedDeltaTime;
        }

        internal static void EndFixed()
        {
            inFixed = false;
        }

        internal static void LevelLoaded()
        {
            levelLoadTime = time;
        }
    }
}
