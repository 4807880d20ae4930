/*
 * A trigger that follows the hoist line near its start point and reports, per crane ID, when a
 * rigging object enters it and when it leaves. SetHoistLine supplies both ends of the line.
 * Entries are ignored until both ends are set. The static events carry craneID so listeners can
 * tell cranes apart.
 */
using System;
using UnityEngine;
using Oz;

namespace GalraTix
{
    public class TwoBlockDetection : MonoBehaviour
    {
        GameObject thingHit;

        int craneID;
        public int CraneID { get { return craneID; } set { craneID = value; } }
        public static event Action<int> twoBlockDetected;
        public static event Action<int> twoBlockCleared;

        Transform hoistStart;
        Transform hoistEnd;

        private void FixedUpdate()
        {
            // Points the trigger's forward axis at the hoist start.
            if (hoistStart)
                transform.LookAt(hoistStart);

            // Moves halfway toward the target each step. For example, 1 unit away becomes 0.5,
            // then 0.25.
            if (hoistEnd)
                transform.position = Vector3.Lerp(transform.position, GetPosition(), 0.5f);

        }

        private void OnTriggerEnter(Collider other)
        {
            if (hoistEnd == null || hoistStart == null ) { return; }

            // Counts a hit when the collider itself or its direct parent has a RiggingObject.
            if (other.GetComponent<RiggingObject>() || (other.transform.parent?.GetComponent<RiggingObject>()))
            {
                thingHit = other.gameObject;
                twoBlockDetected?.Invoke(craneID);
            }
        }

        private void OnTriggerExit(Collider other)
        {
            // Clears when the recorded object leaves, or on any exit if nothing has been recorded
            // yet.
            if(other.gameObject == thingHit || thingHit == null)
            {
                twoBlockCleared?.Invoke(craneID);
            }
        }
        
        public void SetHoistLine(RiggingLineData riggingLine)
        {
            hoistStart = riggingLine.point1;
            hoistEnd = riggingLine.point2;
        }

        public void SetHoistLine(Transform _hoistStart, Transform _hoistEnd)
        {
            hoistStart = _hoistStart;
            hoistEnd = _hoistEnd;
        }

        Vector3 GetPosition()
        {
            Vector3 direction = hoistStart.position - hoistEnd.position;
            // The target sits 0.67 units from hoistStart toward hoistEnd. If both ends are in the
            // same place, the direction is zero and the target is hoistStart itself.
            direction = direction.normalized * 0.67f;

            return (hoistStart.position - direction);
        }
    }
}
