/*
 * A course gate that fires gatePassed when a rigging object, or a collider under one, enters its
 * trigger, then hides itself so it fires once until reactivated.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GalraTix
{
    public class RodeoGate : RodeoObject
    {
        public static event Action<RodeoGate> gatePassed;

        private void OnTriggerEnter(Collider other)
        { 
            if (other.GetComponent<RiggingObject>() != null || 
                other.transform?.parent?.GetComponent<RiggingObject>() != false)
            {
                gatePassed?.Invoke(this);

                gameObject.SetActive(false);
            }
        }
    }
}
