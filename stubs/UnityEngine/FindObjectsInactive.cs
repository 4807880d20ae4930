// Stand-in for UnityEngine.FindObjectsInactive (Unity engine core).
namespace UnityEngine
{
    public enum FindObjectsInactive
    {
        Exclude = 0,
        Include = 1
    }
}
