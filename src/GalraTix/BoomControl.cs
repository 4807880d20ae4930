/*
 * Rotates a boom about its local z axis from operator input, keeping its z angle between
 * minBoomAngle and maxBoomAngle, turning an optional supports object by the same amount and
 * stretching hydraulic cylinder pieces to follow. Init must run first to store the supports, build
 * the cylinder list and note an out-of-range start. Each Move shapes the input and updates limit
 * warnings, then rotates only if CanMoveBoom allows it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GalraTix
{
    public class BoomControl : CraneControl
    {
        private float boomUpSpeed = 1f;
        private float boomDownSpeed = 1f;

        private float minBoomAngle = 10f;
        private float maxBoomAngle = 80f;
        private bool canMoveOutOfRange;
        private bool boomAtLimit;
        List<CylinderInfo> cylinders = new List<CylinderInfo>();

        private const string BOOMCYLINDER = "Boom Cylinder";
        private GameObject boomSupports;

        /// <summary>
        /// Shared by all booms; the int is craneID, and the bool is true for the upper limit and
        /// false for the lower.
        /// </summary>
        public static event Action<int, bool> boomLimitWarning;
        public static event Action<int> clearBoomWarning;

        private void OnEnable()
        {
            LVCraneData.CraneDataRecieved += UpdateData;
        }

        private void OnDisable()
        {
            LVCraneData.CraneDataRecieved -= UpdateData;
        }

        public void Init(GameObject _boomSupports)
        {
            boomSupports = _boomSupports;
            CreateHydraulicUpperTargets(boomSupports);

            // eulerAngles.z reads from 0 to 360, so a boom tipped just below horizontal reads near
            // 360 and counts as above the range.
            if (transform.eulerAngles.z < minBoomAngle || transform.eulerAngles.z > maxBoomAngle)
            {
                canMoveOutOfRange = true;
            }
            else
            {
                canMoveOutOfRange = false;
            }
        }

        public override void Move(float sensitivity)
        {
            // The curve shapes the per-step amount and the result is scaled back; the default
            // two-point curve maps 0.4 to 0.4, and amounts above 1 come back unchanged.
            sensitivity = controlCurve.GetControlValue(sensitivity * Time.fixedDeltaTime) / Time.fixedDeltaTime;

            // Negative input raises the angle at boomUpSpeed, and positive input lowers it at
            // boomDownSpeed.
            float speed = sensitivity < 0 ? boomUpSpeed : boomDownSpeed;
            CheckAlarmStatus(-sensitivity * speed);
            if (!CanMoveBoom(-sensitivity * speed))
            {
                return;
            }

            transform.Rotate(Vector3.forward, -sensitivity * speed);
            if(boomSupports != null)
            {
                boomSupports.transform.Rotate(Vector3.forward, -sensitivity * speed);
            }
            cylinders.ForEach(x => { x.SlideCylinder(); });
        }

        /// <summary>
        /// Example with limits 10 and 80 after starting at 5: a move of +1 is allowed, -1 is
        /// refused, and +6 lands on 11, ends recovery and is allowed. From then on any move that
        /// would land outside the limits is refused.
        /// </summary>
        private bool CanMoveBoom(float nextRotation)
        {
            if(canMoveOutOfRange && !MoveIsCloserToRange(nextRotation))
            {
                return false;
            }
            else if (canMoveOutOfRange && !MoveIsOutOfRange(nextRotation))
            {
                canMoveOutOfRange = false;
                return true;
            }
            else if(canMoveOutOfRange)
            {
                return true;
            }
            else if(MoveIsOutOfRange(nextRotation))
            {
                return false;
            }
            return true;
        }

        private bool MoveIsOutOfRange(float nextRotation)
        {
            return transform.eulerAngles.z + nextRotation < minBoomAngle || transform.eulerAngles.z + nextRotation > maxBoomAngle;
        }

        /// <summary>
        /// Compares against the farther limit, which for an angle outside the range is the one
        /// across it: at 85 with limits 10 and 80, a move of -1 cuts the distance to 10 from 75 to
        /// 74, so it counts as closer.
        /// </summary>
        private bool MoveIsCloserToRange(float nextRotation)
        {
            float distanceFromUp = Mathf.Abs(maxBoomAngle - transform.eulerAngles.z);
            float distanceFromDown = Mathf.Abs(minBoomAngle - transform.eulerAngles.z);

            if(distanceFromUp > distanceFromDown)
            {
                return distanceFromUp > Mathf.Abs(maxBoomAngle - transform.eulerAngles.z - nextRotation);
            }
            else
            {
                return distanceFromDown > Mathf.Abs(minBoomAngle - transform.eulerAngles.z - nextRotation);
            }
        }

        /// <summary>
        /// A raised warning is cleared only once input drops below LVCraneController.pqcZero, even
        /// if the boom comes back inside, and it is sent again on every call that pushes past a
        /// limit.
        /// </summary>
        private void CheckAlarmStatus(float nextRotation)
        {
            if(canMoveOutOfRange && MoveIsCloserToRange(nextRotation))
            {
                return;
            }
            else if(boomAtLimit && Mathf.Abs(nextRotation) < LVCraneController.pqcZero)
            {
                boomAtLimit = false;
                clearBoomWarning?.Invoke(craneID);
            }
            else if(transform.eulerAngles.z + nextRotation < minBoomAngle)
            {
                boomAtLimit = true;
                boomLimitWarning?.Invoke(craneID, false);
            }
            else if(transform.eulerAngles.z + nextRotation > maxBoomAngle)
            {
                boomAtLimit = true;
                boomLimitWarning?.Invoke(craneID, true);
            }
        }

        public void SetParameters(float upSpeed, float downSpeed)
        {
            boomUpSpeed = upSpeed;
            boomDownSpeed = downSpeed;
        }

        public float GetBoomAngle()
        {
            return transform.eulerAngles.z;
        }

        protected override void UpdateData(int craneID, MyCraneDetailsParameter craneData)
        {
            if (this.craneID != craneID) return;
            
            // A zero in the data keeps the current limit, so neither limit can be set to exactly 0
            // here.
            if (craneData.minBoomAngle != 0)
            {
                minBoomAngle = craneData.minBoomAngle;
            }
            if (craneData.maxBoomAngle != 0)
            {
                maxBoomAngle = craneData.maxBoomAngle;
            }
        }

        private void CreateHydraulicUpperTargets(GameObject boomSupports)
        {
            Transform boomCylinder = GetBoomCylinder(boomSupports.transform);
            if(boomCylinder == null)
            {
                return;
            }

            // Children are taken in pairs with the upper piece at each odd index; integer division
            // drops a trailing unpaired child, so five children give two cylinders from children 1
            // and 3.
            int cylinderCount = boomCylinder.transform.childCount / 2;

            for(int i = 0; i < cylinderCount; i++)
            {
                Transform upper = boomCylinder.transform.GetChild((2 * i) + 1);
                float scale = upper.localScale.y;
                Transform target = new GameObject("Upper Target").transform;
                // The target sits upper.up * scale from the piece, so the first SlideCylinder
                // measures a distance equal to the current y scale and leaves it unchanged.
                target.position = upper.position + (upper.up * scale);
                Transform supports = Utilities.GetChildrenByDescription(gameObject, "Boom Section 1").transform;
                target.SetParent(supports);
                cylinders.Add(new CylinderInfo(upper, target));
            }
        }

        private Transform GetBoomCylinder(Transform boomSupports)
        {
            Description[] descriptionsInChild = boomSupports.GetComponentsInChildren<Description>();
            foreach(Description currentDescriptoin in descriptionsInChild)
            {
                if(currentDescriptoin.description == BOOMCYLINDER)
                {
                    return currentDescriptoin.transform;
                }
            }
            return null;
        }

        [Serializable]
        class CylinderInfo
        {
            public Transform upper;
            public Transform target;

            public CylinderInfo(Transform upper, Transform target)
            {
                this.upper = upper;
                this.target = target;
            }

            public void SlideCylinder()
            {
                float newDistance = (target.position - upper.position).magnitude;
                Vector3 newScale = upper.localScale;
                newScale.y = newDistance;
                upper.localScale = newScale;
            }
        }
    }
}
