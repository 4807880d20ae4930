// Stand-in for AlmostEngine.Screenshot.ScreenshotTaker (screenshot asset): no capture ever runs, so it is never running.
namespace AlmostEngine.Screenshot
{
    public class ScreenshotTaker
    {
        public static bool m_IsRunning;
    }
}
