// Stands in for the Unity engine: Time, one virtual clock advanced by the frames EngineHost runs.
// Scaled time follows timeScale (0 pauses it and FixedUpdate); unscaled and real time always advance.
using System;

namespace UnityEngine
{
    public sealed class Time
    {
        internal static double s_time;
        internal static double s_fixedTime;
        internal static double s_unscaledTime;
        internal static float s_deltaTime;
        internal static float s_unscaledDeltaTime;
        internal static float s_smoothDeltaTime;
        internal static int s_frameCount;
        internal static int s_renderedFrameCount;
        internal static bool s_inFixedStep;
        static float s_timeScale = 1f;
        const float FixedStep = 0.02f;
        const float MaximumDeltaTime = 0.3333333f;

        public static float time { get { return (float)(s_inFixedStep ? s_fixedTime : s_time); } }
        public static float fixedTime { get { return (float)s_fixedTime; } }
        public static float unscaledTime { get { return (float)s_unscaledTime; } }
        public static float unscaledDeltaTime { get { return s_unscaledDeltaTime; } }
        // The virtual clock is the only clock: real time is unscaled time.
        public static float realtimeSinceStartup { get { return (float)s_unscaledTime; } }
        public static float smoothDeltaTime { get { return s_smoothDeltaTime; } }
        public static int frameCount { get { return s_frameCount; } }
        public static int renderedFrameCount { get { return s_renderedFrameCount; } }

        public static float fixedDeltaTime { get { return FixedStep; } }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = Math.Max(0f, value); }
        }

        internal static void Reset()
        {
            s_time = s_fixedTime = s_unscaledTime = 0;
            s_deltaTime = s_unscaledDeltaTime = s_smoothDeltaTime = 0f;
            s_frameCount = s_renderedFrameCount = 0;
            s_inFixedStep = false;
            s_timeScale = 1f;
        }

        internal static void BeginFrame(float frameTime)
        {
            s_frameCount++;
            s_unscaledDeltaTime = frameTime;
            s_unscaledTime += frameTime;
            s_deltaTime = Math.Min(frameTime, MaximumDeltaTime) * s_timeScale;
            s_time += s_deltaTime;
            s_smoothDeltaTime = s_frameCount == 1 ? s_deltaTime : s_smoothDeltaTime + (s_deltaTime - s_smoothDeltaTime) * 0.2f;
        }

        // Next FixedUpdate step if fixed time lags behind time; time reads fixedTime during the step.
        internal static bool BeginFixedStep()
        {
            if (s_fixedTime + FixedStep > s_time + 1e-6) return false;
            s_fixedTime += FixedStep;
            s_inFixedStep = true;
            return true;
        }

        internal static void EndFixedStep()
        {
            s_inFixedStep = false;
        }
    }
}
