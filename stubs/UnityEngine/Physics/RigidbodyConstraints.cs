// Stand-in for UnityEngine.RigidbodyConstraints (Unity engine): frozen axes of a Rigidbody.
namespace UnityEngine
{
    [System.Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeRotation = 112
    }
}
