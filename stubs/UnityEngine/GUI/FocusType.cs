// Stand-in for UnityEngine.FocusType (Unity engine, immediate-mode GUI): whether a control takes keyboard focus.
namespace UnityEngine
{
    public enum FocusType
    {
        Passive = 2
    }
}
