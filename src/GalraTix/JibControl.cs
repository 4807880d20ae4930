/*
 * Luffs a jib by rotating its transform about local Z by speed × shaped input on each Move call,
 * and rejects any step that would leave the local Z range [minAngle, maxAngle], 270–360 by
 * default. Crane data can shift both bounds as offsets from 270. If Init finds the jib already
 * outside the range, canMoveOutOfRange allows only steps that bring it nearer a bound, until one
 * lands inside and normal limits resume.
 */
using UnityEngine;

namespace GalraTix
{
    public class JibControl : CraneControl
    {
        private float luffingUpSpeed = .8f;
        private float luffingDownSpeed = 1f / 1.5f;
        private float maxAngle = 360f;
        private float minAngle = 270f;

        private bool canMoveOutOfRange = false;

        private void OnEnable()
        {
            LVCraneData.CraneDataRecieved += UpdateData;

        }

        private void OnDisable()
        {
            LVCraneData.CraneDataRecieved -= UpdateData;
        }

        public void Init()
        {
            canMoveOutOfRange = MoveIsOutOfRange(0);
        }

        public override void Move(float sensitivity)
        {
            sensitivity = controlCurve.GetControlValue(sensitivity * Time.fixedDeltaTime, true) / Time.fixedDeltaTime;
            // Positive input uses luffingUpSpeed and other input uses luffingDownSpeed, so the
            // product sets both the step size in degrees and its direction.
            float speed = sensitivity > 0 ? luffingUpSpeed : luffingDownSpeed;
            if (!CanMoveBoom(speed * sensitivity))
                return;
            transform.Rotate(Vector3.forward, speed * sensitivity);

        }


        public void SetParameters(float upSpeed, float downSpeed)
        {
            luffingUpSpeed = upSpeed;
            luffingDownSpeed = downSpeed;
        }

        public void SetParameters(float upSpeed, float downSpeed, float maxAngle, float minAngle)
        {
            luffingUpSpeed = upSpeed;
            luffingDownSpeed = downSpeed;
        }

        protected override void UpdateData(int craneID, MyCraneDetailsParameter craneData)
        {
            if (this.craneID != craneID) return;
            if (craneData.minLuffingOffset != 0)
                minAngle = 270 + craneData.minLuffingOffset;
            if (craneData.maxLuffingOffset != 0)
                maxAngle = 270 + craneData.maxLuffingOffset;
        }

        /// <summary>
        /// While recovering from out of range, a step must reduce the distance to a bound; the
        /// first step that ends in range clears the flag, and after that out-of-range steps are
        /// refused.
        /// </summary>
        private bool CanMoveBoom(float nextRotation)
        {
            if (canMoveOutOfRange)
            {
                if(!MoveIsCloserToRange(nextRotation))
                    return false;
            }

            if (canMoveOutOfRange)
            {
                if (!MoveIsOutOfRange(nextRotation))
                {
                    canMoveOutOfRange = false;
                    return true;
                }

                return true;
            }


            if (MoveIsOutOfRange(nextRotation))
            {
                return false;
            }

            return true;
        }


        private bool MoveIsCloserToRange(float nextRotation)
        {
            float closeToMax = Mathf.Abs(maxAngle - transform.localEulerAngles.z);
            float closeToMin = Mathf.Abs(minAngle - transform.localEulerAngles.z);

            // Compares raw, unwrapped distances and tests the bound with the larger one; for
            // example, at z 200 with bounds 270 and 360, max is used and +10 passes because 150 is
            // less than 160.
            if (closeToMax > closeToMin)
            {
                return closeToMax > Mathf.Abs(maxAngle - transform.localEulerAngles.z - nextRotation);
            }
            else
            {
                return closeToMin > Mathf.Abs(minAngle - transform.localEulerAngles.z - nextRotation);
            }
        }

        private bool MoveIsOutOfRange(float nextRotation)
        {
            // Euler angles lie in [0, 360), so angles below minAngle get 360 added: with bounds
            // 270–360, z 0 becomes 360 and is in range, while z 10 becomes 370 and is out.
            float angle = transform.localEulerAngles.z < minAngle ? transform.localEulerAngles.z + 360 : transform.localEulerAngles.z;
            if (angle + nextRotation < minAngle || angle + nextRotation > maxAngle)
            {
                return true;
            }

            return false;
        }


    }
}
