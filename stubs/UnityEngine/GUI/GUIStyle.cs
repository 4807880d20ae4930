// Stand-in for UnityEngine.GUIStyle (Unity engine, immediate-mode GUI): look of a GUI element (held only).
namespace UnityEngine
{
    public sealed class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public int fontSize { get; set; }
    }
}
