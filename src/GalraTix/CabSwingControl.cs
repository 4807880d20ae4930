/*
 * Swings the cab about its local y axis with a speed and an acceleration instead of direct
 * rotation. Move records the shaped input as a speed cap, an acceleration and whether input is
 * active. FixedUpdate then adds that acceleration or coasts under glide friction or stops, blocks
 * steps past the swing limits while raising limit warnings, turns the cab and may sound the swing
 * alarm. The last Move values stay in use until Move is called again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GalraTix
{
    public class CabSwingControl : CraneControl
    {
        /// <summary>
        /// Degrees per second at full input, about 10.3 by default.
        /// </summary>
        private float maxCabSwingSpeed = 36 / 3.5f;
        private float maxCabAcceleration = 5f;
        private float currentMaxSpeed;
        private float currentSwingVelocity;
        private float currentCabAcceleration;
        private float glideFriction;
        private bool useFreeSwing;
        private bool currentUserInput;

        private bool useCabSwingAlarm = true;

        [SerializeField]
        private float minSwingAngle = 0;
        [SerializeField]
        private float maxSwingAngle = 360;
        private float delayedAlarmThreshold = float.MaxValue;

        private float lastCabSwingInput;
        private LVAudioManager audioManager;

        private bool angleAtLimit;

        public static event Action<int, bool> cabAngleWarning;
        public static event Action<int> clearCabAngleWarning;

        private void Awake()
        {
            // Replaces the base identity curve with one that is steep near zero: 0.1 maps to about
            // 0.33 and 0.15 to 0.5.
            controlCurve = new ControlCurve(new List<Vector2>(){
            new Vector2(0, 0),
            new Vector2(0.15f, 0.5f),
            new Vector2(0.5f, 0.72f),
            new Vector2(0.6f, 0.75f),
            new Vector2(0.7f, 0.77f),
            new Vector2(0.95f, 0.9f),
            new Vector2(1, 1)
        });
            audioManager = FindObjectOfType<LVAudioManager>();
        }

        private void OnEnable()
        {
            LVCraneData.CraneDataRecieved += UpdateData;
            LVCraneControlManager.craneControlLoaded += SetControls;
        }

        private void OnDisable()
        {
            LVCraneData.CraneDataRecieved -= UpdateData;
            LVCraneControlManager.craneControlLoaded -= SetControls;
        }

        public override void Move(float sensitivity)
        {
            // Here the per-step input is turned into a rate before the curve and back into a
            // per-step amount after it: with a 0.02 step, 0.002 becomes 0.1, then 0.333, then
            // about 0.0067.
            sensitivity = controlCurve.GetControlValue(sensitivity / Time.fixedDeltaTime) * Time.fixedDeltaTime;

            currentMaxSpeed = Mathf.Abs(sensitivity) / Time.fixedDeltaTime * maxCabSwingSpeed;

            if (Mathf.Abs(sensitivity) < LVCraneController.pqcZero)
            {
                currentUserInput = false;
            }
            else
            {
                // Input counts as active below the speed cap or when pushing against the current
                // swing; above the cap in the same direction, the cab coasts or stops as if
                // released.
                currentUserInput = Mathf.Abs(currentSwingVelocity) <= Mathf.Abs(currentMaxSpeed);
                currentUserInput |= Mathf.Sign(currentSwingVelocity) != Mathf.Sign(sensitivity);
            }


            if (Mathf.Abs(currentSwingVelocity) < currentMaxSpeed)
            {
                // sensitivity is already a per-step amount, so maxCabAcceleration is in degrees
                // per second squared: full input with a 0.02 step adds 0.1 per step, which is 5
                // per second. The cap is checked before adding, so the speed can pass it by up to
                // one step.
                currentCabAcceleration = sensitivity * maxCabAcceleration;
            }
            else
            {
                currentCabAcceleration = 0f;
            }
        }

        private void DoCabSwing()
        {
            Vector3 localEuler = transform.localEulerAngles;
            if (currentUserInput)
            {
                currentSwingVelocity += currentCabAcceleration;
            }
            else if (useFreeSwing)
            {
                int sign = (int)Mathf.Sign(currentSwingVelocity);
                // Coasting loses glideFriction degrees per second every second, and the speed
                // snaps to 0 below 0.05 or when friction would reverse the swing.
                currentSwingVelocity -= glideFriction * sign * Time.fixedDeltaTime;

                if (Mathf.Abs(currentSwingVelocity) < 0.05f || sign != (int)Mathf.Sign(currentSwingVelocity))
                {
                    currentSwingVelocity = 0f;
                }
            }
            else
            {
                currentSwingVelocity = 0f;
            }

            // The step is tested before it is taken, and a blocked step zeroes the speed, so the
            // cab stops where it is.
            if(MoveIsOutOfRange(currentSwingVelocity * Time.fixedDeltaTime))
            {
                currentSwingVelocity = 0;
            }

            transform.localEulerAngles = new Vector3(localEuler.x, localEuler.y + currentSwingVelocity * Time.fixedDeltaTime, localEuler.z);
            // Checked every fixed step, so the alarm is requested on each step while input is
            // active.
            if (PlayCabSwingAlarm())
            {
                audioManager.PlaySwingAlarm();
            }
        }

        private bool PlayCabSwingAlarm()
        {
            if (!useCabSwingAlarm)
            {
                return false;
            }
            if (currentUserInput)
            {
                return true;
            }
            if (Mathf.Abs(currentSwingVelocity) < 0.1f * maxCabSwingSpeed)
            {
                return false;
            }
            return Mathf.Abs(currentSwingVelocity) > delayedAlarmThreshold;
        }

        private void FixedUpdate()
        {
            DoCabSwing();
        }

        private bool MoveIsOutOfRange(float nextRotation)
        {
            // A span that is a whole number of turns, including the default 0 to 360 or equal
            // limits, means no limits and no warnings; the int casts drop fractions first.
            if (((int)maxSwingAngle - (int)minSwingAngle) % 360 == 0)
            {
                return false;
            }

            // The angle is wrapped into the 360-degree window centred on the middle of the swing range.
            float swingCenter = (minSwingAngle + maxSwingAngle) / 2f;
            // For limits -90 and 90 the centre is 0, so a y angle of 270 is read as -90, which is
            // on the lower limit.
            float yRotation = Mathf.Repeat(transform.localEulerAngles.y - swingCenter + 180f, 360f) + swingCenter - 180f;
            if(angleAtLimit && Mathf.Abs(nextRotation) < LVCraneController.pqcZero)
            {
                angleAtLimit = false;
                clearCabAngleWarning?.Invoke(craneID);
            }
            else if(yRotation + nextRotation <= minSwingAngle)
            {
                angleAtLimit = true;
                cabAngleWarning?.Invoke(craneID, false);
            }
            else if(yRotation + nextRotation >= maxSwingAngle)
            {
                angleAtLimit = true;
                cabAngleWarning?.Invoke(craneID, true);
            }

            return (yRotation + nextRotation < minSwingAngle || yRotation + nextRotation > maxSwingAngle);
        }

        public void SetParameters(float maxSwingSpeed, float maxCabAcceleration, float glideFriction, bool useFreeSwing, bool useCabSwingAlarm)
        {
            maxCabSwingSpeed = maxSwingSpeed;
            this.maxCabAcceleration = maxCabAcceleration;
            this.glideFriction = glideFriction;
            this.useFreeSwing = useFreeSwing;
            this.useCabSwingAlarm = useCabSwingAlarm;
        }

        private void SetControls(CraneControlsParameter parameter, int loadedCraneID)
        {
            if (loadedCraneID != craneID) return;
            useFreeSwing = parameter.cabFreeSwing;
            useCabSwingAlarm = parameter.cabSwingAlarm;
        }

        protected override void UpdateData(int craneID, MyCraneDetailsParameter craneData)
        {
            if (this.craneID != craneID) return;
            // A zero in the data keeps the current limit.
            if(craneData.minSwingAngle != 0)
            {
                minSwingAngle = craneData.minSwingAngle;
            }
            if(craneData.maxSwingAngle != 0)
            {
                maxSwingAngle = craneData.maxSwingAngle;
            }
        }
    }
}
