// Stand-in for UnityEngine.XR.XRNode (Unity engine, XR): tracked places of an XR rig.
namespace UnityEngine.XR
{
    public enum XRNode
    {
        LeftHand = 4,
        RightHand = 5
    }
}
