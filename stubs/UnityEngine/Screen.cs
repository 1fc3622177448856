// Stand-in for UnityEngine.Screen (Unity engine is not available here): a 640x1440 portrait screen.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 640; } }
        public static int height { get { return 1440; } }

        public static Rect safeArea
        {
            // This is always the whole screen, unlike Unity, which gives the device's safe area.
            get { return new Rect(0f, 0f, width, height); }
        }
    }
}
