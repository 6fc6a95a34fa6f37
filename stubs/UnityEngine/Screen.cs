// Stand-in for UnityEngine.Screen and Resolution: the display's resolutions and the window's size
// and mode, as the host gives them; SetResolution changes them.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        public static Resolution[] resolutions =
        {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1920, height = 1080 }
        };

        public static int width = 1280;
        public static int height = 720;
        public static bool fullScreen;

        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
            fullScreen = fullscreen;
        }
    }
}
