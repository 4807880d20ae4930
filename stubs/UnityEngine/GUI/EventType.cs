// Stand-in for UnityEngine.EventType (Unity engine, immediate-mode GUI): kinds of GUI events.
namespace UnityEngine
{
    public enum EventType
    {
        MouseDown = 0,
        MouseUp = 1,
        MouseDrag = 3,
        Repaint = 7,
        Used = 12
    }
}
