// Stand-in for UnityEngine.Screen (Unity engine core): a virtual 1920x1080 screen whose size the host may set.
namespace UnityEngine
{
    public class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static float dpi { get; set; } = 96f;
        public static bool fullScreen { get; set; } = true;

        public static Resolution currentResolution
        {
            get
            {
                Resolution r = new Resolution();
                r.width = width;
                r.height = height;
                // Fixed at 60 here; Unity reports the display's rate.
                r.refreshRate = 60;
                return r;
            }
        }

        public static Resolution[] resolutions { get { return new[] { currentResolution }; } }

        public static Rect safeArea { get { return new Rect(0f, 0f, width, height); } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }
}
