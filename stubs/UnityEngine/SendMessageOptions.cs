// Stand-in for UnityEngine.SendMessageOptions (Unity engine core).
namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }
}
