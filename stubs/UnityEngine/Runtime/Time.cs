// Part of the Unity engine stand-in: game time, advanced by the frame loop at 30 frames a second.
namespace UnityEngine
{
    public static class Time
    {
        const float Step = 1f / 30f;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime => Step * timeScale;
        public static float unscaledDeltaTime => Step;
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad => time - levelLoadTime;
        public static int frameCount { get; private set; }
        static float levelLoadTime;

        internal static void Advance()
        {
            frameCount++;
            time += deltaTime;
            // In this stub realtimeSinceStartup counts fixed steps, like deltaTime, while Unity
            // reads the real clock.
            realtimeSinceStartup += Step;
        }
        internal static void LevelLoaded() => levelLoadTime = time;
        internal static void Reset()
        {
            timeScale = 1f; time = 0f; realtimeSinceStartup = 0f; frameCount = 0; levelLoadTime = 0f;
        }
    }
}
