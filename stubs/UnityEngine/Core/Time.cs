// Stand-in of the Unity engine (UnityEngine.Time): a fixed 60 frames per second game clock.
namespace UnityEngine
{
    public static class Time
    {
        internal static double exactTime;

        public static float deltaTime => 1f / 60f;

        public static float time => (float)exactTime;

        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            exactTime = frameCount / 60.0;
        }

        internal static void Reset()
        {
            frameCount = 0;
            exactTime = 0;
        }
    }
}
