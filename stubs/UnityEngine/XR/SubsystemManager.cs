// Stand-in for UnityEngine.SubsystemManager (Unity engine): lists running subsystems (XR display ...); none
// exist headless.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class SubsystemManager
    {
        public static void GetSubsystems<T>(List<T> subsystems)
        {
            subsystems.Clear();
        }
    }
}
