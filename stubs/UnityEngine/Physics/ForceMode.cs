// Stand-in for UnityEngine.ForceMode (Unity engine): how Rigidbody.AddForce reads its vector.
namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1
    }
}
