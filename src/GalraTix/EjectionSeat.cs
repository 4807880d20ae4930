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
            // A Rigidbody is added on the first full press and reused afterwards, since AddComponent
            // returns null once one already exists.
            Rigidbody body = newParent.GetComponent<Rigidbody>();
            if (body == null)
            {
                body = newParent.AddComponent<Rigidbody>();
            }
            body.AddForce(Vector3.up * 100, ForceMode.Impulse);
        }
    }
}
