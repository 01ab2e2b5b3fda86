// Stand-in for UnityEngine.Time (Unity engine): game time advances a fixed step a frame; unscaledTime and
// realtimeSinceStartup follow the real clock, as in Unity.
using System.Diagnostics;

namespace UnityEngine
{
    public static partial class Time
    {
        static readonly Stopwatch s_Clock = Stopwatch.StartNew();
        static double s_Start;

        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get { return (float)s_Clock.Elapsed.TotalSeconds; } }

        // The real time of this frame since the last Reset.
        internal static void NextFrame()
        {
            float now = (float)(s_Clock.Elapsed.TotalSeconds - s_Start);
            unscaledDeltaTime = now - unscaledTime;
            unscaledTime = now;
        }

        internal static void Reset()
        {
            s_Start = s_Clock.Elapsed.TotalSeconds;
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }
}
