// Stand-in for UnityEngine.Time: a fixed frame of 1/60 s of game time.
using System.Diagnostics;

namespace UnityEngine
{
    /// <summary>
    /// Game time moves only when Advance is called, by 1/60 s per frame.
    /// </summary>
    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        internal static double timeExact;

        public static float fixedDeltaTime => 1f / 60f;
        public static float deltaTime => 1f / 60f;
        public static float time => (float)timeExact;
        public static int frameCount { get; private set; }
        /// <summary>Real seconds since start.</summary>
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;

        internal static void Advance()
        {
            frameCount++;
            timeExact = frameCount / 60.0;
        }

        internal static void Clear()
        {
            frameCount = 0;
            timeExact = 0;
        }
    }
}
