/*
 * Checks once per run whether any XR display subsystem exists and caches the answer in static
 * fields. On Awake, when one exists, it spawns the VR waiting room prefab from Resources.
 */
using UnityEngine;
using UnityEngine.SubsystemsImplementation;
using UnityEngine.XR;

namespace GalraTix
{
    public class VRHeadSetManager : MonoBehaviour
    {
        private static bool oculusChecked;
        private static bool oculusConnected;

        public static bool OculusConnected
        {
            get
            {
                if (oculusChecked)
                    return oculusConnected;

                //Check device for Oculus support
                System.Collections.Generic.List<XRDisplaySubsystem> subsystems = new();
                SubsystemManager.GetSubsystems(subsystems);
                // Any display subsystem counts, whether it is running or not. Because the result
                // is cached, a headset connected later is not detected.
                oculusConnected = subsystems.Count > 0;
                oculusChecked = true;

                return oculusConnected;
            }
        }

        private void Awake()
        {
            if (OculusConnected)
                Instantiate(Resources.Load("VRWaitingRoom") as GameObject);
        }
    }
}
