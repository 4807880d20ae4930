/*
 * Turns the crane about its local up axis by the curved input times rotationSpeed degrees on each
 * call, which is 3 degrees at full input by default.
 */
using UnityEngine;

namespace GalraTix
{
    public class CraneRotate : CraneControl
    {
        private float rotationSpeed = 3f;

        public override void Move(float sensitivity)
        {
            sensitivity = controlCurve.GetControlValue(sensitivity);
            transform.Rotate(Vector3.up, sensitivity * rotationSpeed);
        }

        public void SetParameters(float rotationSpeed)
        {
            this.rotationSpeed = rotationSpeed;
        }
    }
}
