/*
 * Tilts the cab about its local z axis, spreading each input over about one second of fixed steps.
 * A tilt starts only while the elevation of the cab's negative x axis is within the limit for that
 * direction.
 */
using System.Collections;
using UnityEngine;

namespace GalraTix
{
    public class CabTiltControl : CraneControl
    {
        private float cabTiltSpeed = 1f;
        private float minCabAngle = 0;
        private float maxCabAngle = 20;

        public override void Move(float sensitivity)
        {
            float amount = 0;
            float currentAngle = GetAngleFromHorizontal(-transform.right);
            // Limits are checked only when a tilt starts, so a running tilt can carry past them,
            // and tilts started by repeated calls add together.
            if(sensitivity < 0 && currentAngle <= maxCabAngle)
            {
                amount = sensitivity * cabTiltSpeed;
            }
            else if(sensitivity > 0 && currentAngle >= minCabAngle)
            {
                amount = sensitivity * cabTiltSpeed;
            }

            if(amount != 0)
            {
                StartCoroutine(RotateCab(amount));
            }
        }

        private IEnumerator RotateCab(float amount)
        {
            // With a 0.02 step this is 50 steps of amount * 0.02, turning the full amount over one
            // second.
            int steps = Mathf.RoundToInt(1 / Time.fixedDeltaTime);
            for (int i = 0; i < steps; i++)
            {
                transform.Rotate(Vector3.forward, amount * Time.fixedDeltaTime);
                yield return new WaitForFixedUpdate();
            }
        }

        private float GetAngleFromHorizontal(Vector3 vector3)
        {
            return Vector3.Angle(GalraTixHelpers.RemoveY(vector3), vector3) * Mathf.Sign(vector3.y);
        }

        public void SetParameters(float tiltSpeed, float minCabAngle, float maxCabAngle)
        {
            cabTiltSpeed = tiltSpeed;
            this.minCabAngle = minCabAngle;
            this.maxCabAngle = maxCabAngle;
        }
    }
}
