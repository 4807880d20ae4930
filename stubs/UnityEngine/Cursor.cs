// Stand-in for UnityEngine.Cursor (Unity engine core): the mouse cursor's state (no cursor to show headless).
namespace UnityEngine
{
    public class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }
}
