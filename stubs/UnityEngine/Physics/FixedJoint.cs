// Stand-in for UnityEngine.FixedJoint (Unity engine): a joint holding two bodies together (held only).
namespace UnityEngine
{
    public class FixedJoint : Joint
    {
    }
}
