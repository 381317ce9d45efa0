// Stand-in for the Unity engine (Time): advances by the host's frames, not by the clock.
namespace UnityEngine
{
    /// <summary>
    /// Advance adds timeScale-scaled seconds to time and unscaled ones to realtimeSinceStartup;
    /// Reset restores starting values.
    /// </summary>
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = Host.FrameTime;

        internal static void Advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            time += deltaTime;
            realtimeSinceStartup += seconds;
            frameCount++;
        }

        internal static void Reset()
        {
            time = deltaTime = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = Host.FrameTime;
        }
    }
}
