// Stand-in for UnityEngine.JointDrive (Unity engine): a joint's spring drive values.
namespace UnityEngine
{
    public struct JointDrive
    {
        public float positionDamper { get; set; }
    }
}
