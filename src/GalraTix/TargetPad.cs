/*
 * Raises targetReached when a rigging collider enters the pad and targetLeft when it exits. Unlike
 * the gates, the pad stays active, so both events can fire repeatedly; RodeoStats stops the run on
 * targetReached.
 */
using System;
using UnityEngine;

namespace GalraTix
{
    public class TargetPad : MonoBehaviour
    {
        public static event Action<TargetPad> targetReached;

        public static event Action<TargetPad> targetLeft;

        private void OnTriggerEnter(Collider other)
        {
            if (other.GetComponent<RiggingObject>() != null ||
                other.transform?.parent?.GetComponent<RiggingObject>() != false)
            {
                targetReached?.Invoke(this);
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.GetComponent<RiggingObject>() != null ||
                other.transform?.parent?.GetComponent<RiggingObject>() != false)
            {
                targetLeft?.Invoke(this);
            }
        }
    }
}
