// Stand-in for UnityEngine.GUIUtility (Unity engine, immediate-mode GUI): control ids, the hot control and the
// clipboard (held in memory headless).
namespace UnityEngine
{
    public class GUIUtility
    {
        static int s_NextControlID;

        public static int hotControl { get; set; }
        public static string systemCopyBuffer { get; set; } = "";

        public static int GetControlID(int hint, FocusType focus) { return ++s_NextControlID; }
    }
}
