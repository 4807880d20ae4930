// Stand-in for UnityEngine.EventModifiers (Unity engine, immediate-mode GUI): keys held during a GUI event.
namespace UnityEngine
{
    [System.Flags]
    public enum EventModifiers
    {
        None = 0,
        Shift = 1,
        Command = 8
    }
}
