// Stand-in of the Unity engine (UnityEngine.Screen): a fixed 1080 x 1920 portrait phone screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 1080;

        public static int height => 1920;

        public static Rect safeArea => new Rect(0f, 0f, width, height);
    }
}
