// Stand-in for the Unity engine's Time: frame times on a fixed step set by the frame loop.
using System;

namespace UnityEngine
{
    public static class Time
    {
        private static float scale = 1f;

        internal static double timeExact;
        internal static double unscaledExact;

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; private set; }

        public static float time
        {
            get { return (float)timeExact; }
        }

        public static float unscaledTime
        {
            get { return (float)unscaledExact; }
        }

        public static float timeScale
        {
            get { return scale; }
            set { scale = Math.Max(0f, value); }
        }

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            // deltaTime is not capped in this stub, while Unity limits it by
            // Time.maximumDeltaTime.
            deltaTime = step * scale;
            unscaledExact += step;
            timeExact += (double)step * scale;
        }

        internal static void Reset()
        {
            scale = 1f;
            timeExact = unscaledExact = 0;
            deltaTime = unscaledDeltaTime = 0f;
            frameCount = 0;
        }
    }
}
