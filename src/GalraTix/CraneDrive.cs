/*
 * Moves the crane along its negative local x axis by the curved input times driveSpeed on each
 * call, so full input moves it 0.1 units by default.
 */
using UnityEngine;

namespace GalraTix
{
    public class CraneDrive : CraneControl
    {
        private float driveSpeed = 0.1f;

        public override void Move(float sensitivity)
        {
            sensitivity = controlCurve.GetControlValue(sensitivity);
            transform.position -= transform.right * sensitivity * driveSpeed;
        }

        public void SetParameters(float driveSpeed)
        {
            this.driveSpeed = driveSpeed;
        }
    }
}
