// Stand-in for Battlehub.RTCommon.LockAxes (runtime-editor asset): the rotation axes the handles may not turn an object about.
using UnityEngine;

namespace Battlehub.RTCommon
{
    public class LockAxes : MonoBehaviour
    {
        public bool RotationX;
        public bool RotationY;
        public bool RotationZ;
        public bool RotationFree;
    }
}
