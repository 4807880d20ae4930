// Stand-in for UnityEngine.FindObjectsSortMode (Unity engine core): results come in creation order either way.
namespace UnityEngine
{
    public enum FindObjectsSortMode
    {
        None = 0,
        InstanceID = 1
    }
}
