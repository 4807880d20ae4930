// Stand-in for Battlehub.RTCommon.LockAxes (runtime-editor asset): the axes the handles may not move or turn an object along.
using UnityEngine;

namespace Battlehub.RTCommon
{
    public class LockAxes : MonoBehaviour
    {
        public bool PositionY;
        public bool RotationX;
        public bool RotationY;
        public bool RotationZ;
        public bool RotationFree;
    }
}
