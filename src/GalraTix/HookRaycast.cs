/*
 * Each frame, the hook whose craneID matches the active crane casts a ray straight down, ignoring
 * the "Crane" layer. It broadcasts the LiftableLoad found on the hit collider, its parent or its
 * grandparent, or null when nothing is hit or no load is found. The active crane ID comes from
 * LVCranesManager's static event and is seeded in Start, falling back to 0 when there is no
 * manager or no active crane data.
 */
using System;
using UnityEngine;

namespace GalraTix
{
    /// <summary>
    /// Raycasts down from a crane hook and determines any loads below. 
    /// </summary>
    public class HookRaycast : MonoBehaviour
    {
        /// <summary>
        /// Raised every frame by the active hook, so listeners see a steady stream of values; null
        /// means no load below.
        /// </summary>
        public static event Action<LiftableLoad> OnLiftableLoadDetected;
        public int craneID;
        private int activeCraneID;


        private void OnEnable()
        {
            LVCranesManager.activeCraneInOperationChanged += ActiveCraneInOperationChanged;
        }

        private void Start()
        {
            LVCranesManager lVCranesManager = FindFirstObjectByType<LVCranesManager>();

            if (lVCranesManager != null && lVCranesManager.ActiveCraneInOperationData != null)
            {
                ActiveCraneInOperationChanged(lVCranesManager.ActiveCraneInOperationData.CraneID);
            }
            else
            {
                ActiveCraneInOperationChanged(0);
            }
        }

        private void OnDisable()
        {
            LVCranesManager.activeCraneInOperationChanged -= ActiveCraneInOperationChanged;
        }

        void Update()
        {
            // Hooks of inactive cranes send nothing, not even null.
            if (craneID != activeCraneID)
                return;

            RaycastHit objectHit;
            Ray down = new Ray(transform.position, Vector3.down);
            // Excluding the Crane layer lets the ray pass through the crane's own colliders and
            // reach whatever lies beneath the hook.
            int layerMask = ~(LayerMask.GetMask("Crane"));
            if (Physics.Raycast(down, out objectHit, 1000, layerMask))
            {
                LiftableLoad medtable;
                objectHit.collider.TryGetComponent(out medtable);
                // Loads whose colliders sit on child objects are still found by checking up to two
                // levels up the hierarchy; the closest match wins.
                if (medtable == null && objectHit.collider.transform.parent != null)
                {
                    objectHit.collider.transform.parent.TryGetComponent(out medtable);
                }
                if (medtable == null && objectHit.collider.transform.parent != null && objectHit.collider.transform.parent.parent != null)
                {
                    objectHit.collider.transform.parent.parent.TryGetComponent(out medtable);
                }
                // medtable can still be null here, so a hit on scenery reports null just like a
                // miss.
                OnLiftableLoadDetected?.Invoke(medtable);
            }
            else
            {
                OnLiftableLoadDetected?.Invoke(null);
            }
        }

        private void ActiveCraneInOperationChanged(int activeCraneID)
        {
            this.activeCraneID = activeCraneID;
        }
    }
}
