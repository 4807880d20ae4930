using UnityEngine;

namespace GalraTix
{
    /// <summary>
    /// On full input, detaches the VR camera from the operator and launches the operator's parent
    /// upward with a physics impulse.
    /// </summary>
    public class EjectionSeat : CraneControl
    {
        private LVCranesManager craneManager;

        public override void Move(float sensitivity)
        {
            if(sensitivity < 1)
            {
                return;
            }
            GameObject newParent = GameObject.Find("GalraTix_Operator").transform.parent.gameObject;
            VRCameraController.FindObjectOfType<VRCameraController>().gameObject.transform.SetParent(newParent.transform, true);
            // A new Rigidbody is added on each full press, and AddComponent returns null once one
            // already exists.
            newParent.AddComponent<Rigidbody>().AddForce(Vector3.up * 100, ForceMode.Impulse);
        }
    }
}
