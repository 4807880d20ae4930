/*
 * Moves the hoist lines of one crane by turning control input into a signed speed and adding it to
 * every registered HoistController on each Move call. Static events from rigging, boom
 * telescoping, crane data and two-block detection are subscribed in OnEnable and removed in
 * OnDisable, and each handler drops events for other crane ids. While a two-block state is
 * flagged, positive (up) input raises twoBlockWarning and moves nothing, and other input raises
 * clearTwoBlockWarning and proceeds. Boom length changes also push the negated length delta to the
 * lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GalraTix
{
    public class HoistControl : CraneControl
    {
        #region PrivateFields
        private float upSpeed = 1.5f;
        private float downSpeed = 1.5f;
        private List<ConfigurableJoint> hoistLineJoints = new List<ConfigurableJoint>();
        /// <summary>
        /// Lerp fraction per Move call: each call closes 4% of the gap between currentSpeed and
        /// currentMaxSpeed.
        /// </summary>
        private float acceleration = .04f;
        private List<HoistController> hoistLineControllers = new List<HoistController>();

        private BoomControl boomControl;

        private List<Rigidbody> bodies = new List<Rigidbody>();
        /// <summary>
        /// Set and cleared only by this crane's TwoBlockDetection events.
        /// </summary>
        private bool twoBlockDetected = false;
        private float currentMaxSpeed;
        private float currentSpeed;
        #endregion

        public static event Action<int> twoBlockWarning;
        public static event Action<int> clearTwoBlockWarning;
        private void OnEnable()
        {
            RiggingBuilder.hoistControllerAdded += HoistControllerAdded;
            TelescopingBoom.boomLengthChange += BoomLengthChanged;
            LVCraneData.CraneDataRecieved += UpdateData;
            TwoBlockDetection.twoBlockDetected += TwoBlockDetected;
            TwoBlockDetection.twoBlockCleared += TwoBlockCleared;
        }

        private void OnDisable()
        {
            RiggingBuilder.hoistControllerAdded -= HoistControllerAdded;
            TelescopingBoom.boomLengthChange -= BoomLengthChanged;
            LVCraneData.CraneDataRecieved -= UpdateData;

            TwoBlockDetection.twoBlockDetected -= TwoBlockDetected;
            TwoBlockDetection.twoBlockCleared -= TwoBlockCleared;
        }

        /// <summary>
        /// A controller announced twice is stored once, so it is not driven twice per call.
        /// </summary>
        private void HoistControllerAdded(int crandID, HoistController controller)
        {
            if (craneID != crandID) return;

            if (!hoistLineControllers.Contains(controller))
                hoistLineControllers.Add(controller);
        }

        public override void Move(float sensitivity)
        {
            if (twoBlockDetected && sensitivity > LVCraneController.pqcZero)
            {
                twoBlockWarning?.Invoke(craneID);
                for (int i = 0; i < hoistLineControllers.Count; i++)
                {
                    hoistLineControllers[i].SetHoistSpeed(0);
                }
                return;
            }
            if(twoBlockDetected && sensitivity <= LVCraneController.pqcZero)
            {
                clearTwoBlockWarning?.Invoke(craneID);
            }
            sensitivity = controlCurve.GetControlValue(sensitivity / Time.fixedDeltaTime, true) * Time.fixedDeltaTime;
            float maxSpeed = sensitivity < 0 ? downSpeed : upSpeed;
            currentMaxSpeed = -sensitivity * maxSpeed;
            // Example: from rest, with a shaped value of 1 and upSpeed 1.5, currentMaxSpeed is
            // -1.5 and currentSpeed goes to -0.06, then about -0.118; zero input drops it straight
            // to 0 with no ramp.
            if (sensitivity != 0)
                currentSpeed = Mathf.Lerp(currentSpeed, currentMaxSpeed, acceleration);
            else currentSpeed = 0;
            for (int i = 0; i < hoistLineControllers.Count; i++)
            {
                // Negating again hands controllers +shaped value × speed, which HoistController
                // sums with any other request in the same physics step.
                hoistLineControllers[i].SetHoistSpeed(-currentSpeed);
            }

        }

        private void Bodies(bool isDown)
        {
            // Searches only while nothing is cached; if neither a headacheBall nor a hook child
            // exists, the list stays empty and the next call searches again.
            if (bodies.Count == 0)
            {
                GameObject rigging = GameObject.Find($"Crane{craneID}_Rigging");

                if (rigging != null)
                {
                    GameObject hook = rigging.GetChildByName("headacheBall");
                    if (hook != null)
                    {
                        hook.GetComponent<Collider>().isTrigger = true;
                        bodies = hook.GetComponentsInChildren<Rigidbody>().ToList();
                        return;
                    }
                    GameObject hook1 = rigging.GetChildByName("hook");
                    if (hook1 != null)
                    {
                        hook1.GetComponent<Collider>().isTrigger = true;
                        bodies = hook1.GetComponentsInChildren<Rigidbody>().ToList();
                        return;
                    }

                }
            }
        }

        public void SetParameters(float upSpeed, float downSpeed)
        {
            this.upSpeed = upSpeed;
            this.downSpeed = downSpeed;
        }

        private void BoomLengthChanged(int craneID, float deltaLength)
        {
            if (this.craneID != craneID) return;
            if (boomControl == null)
                boomControl = Utilities.GetLevelObjOnCrane(craneID, 9).GetComponent<BoomControl>();
            if (boomControl == null)
            {
                Debug.LogError("Couldn't find boom control to get boom angle.", this.gameObject);
                return;
            }

            for (int i = 0; i < hoistLineControllers.Count; i++)
            {
                hoistLineControllers[i].SetHoistSpeed(-deltaLength);
            }
        }

        protected override void UpdateData(int craneID, MyCraneDetailsParameter craneData)
        {
            if (this.craneID != craneID) return;

            if (craneData.maxWinchSpeed == 0) return;

            // Scales maxWinchSpeed by METERS_PER_FOOT and divides by 60, so 300 gives 5 ×
            // METERS_PER_FOOT per second; a zero value is skipped above so the current speed
            // stays, and downSpeed is not changed here.
            upSpeed = (craneData.maxWinchSpeed * ExtensionMethods.METERS_PER_FOOT) / 60.0f;
        }

        private void TwoBlockDetected(int craneID)
        {
            if (this.craneID != craneID) return;

            twoBlockDetected = true;
        }

        private void TwoBlockCleared(int craneID)
        {
            if (this.craneID != craneID) return;
            
            twoBlockDetected = false;
        }
    }
}
