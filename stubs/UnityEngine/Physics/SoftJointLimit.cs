// Stand-in for UnityEngine.SoftJointLimit (Unity engine): a joint's distance or angle limit.
namespace UnityEngine
{
    public struct SoftJointLimit
    {
        public float limit { get; set; }
    }
}
