/*
 * Base for rodeo pieces that can be dragged with the runtime selection tools and later put back.
 * On enable it records the local pose and collects the child rigidbodies that are not kinematic.
 * While its parent is dragged, those bodies are made kinematic; on drop they are released and the
 * new pose becomes the reset point. ResetRodeoObject restores that pose.
 */
using System.Collections.Generic;
using System.Linq;
using Battlehub.RTHandles;
using UnityEngine;

namespace GalraTix
{
    public class RodeoObject : MonoBehaviour
    {
        /// <summary>
        /// Holds only the bodies that were non-kinematic at enable time, so bodies set up as
        /// kinematic are never released by a drop.
        /// </summary>
        private List<Rigidbody> kinematicRigidBodies = new List<Rigidbody>();

        private Vector3 startingPosition;
        private Quaternion startingRotation;

        public Vector3 StartingPosition => startingPosition;
        public Quaternion StartingRotation => startingRotation;

        private void OnEnable()
        {
             // The pose is local, relative to the parent that the drag handlers watch.
             startingPosition = transform.localPosition;
             startingRotation = transform.localRotation;

            RuntimeSelectionComponent.selectionBeforeDrag += FreezeRigidBodies;
            RuntimeSelectionComponent.selectionOnDrop += UnFreeezeRigidBodies;
            // UnFreeezeRigidBodies is added before SaveTransform, so on drop the bodies are
            // released first and the pose is stored after.
            RuntimeSelectionComponent.selectionOnDrop += SaveTransform;

            kinematicRigidBodies.Clear();
            foreach (Rigidbody rb in GetComponentsInChildren<Rigidbody>())
            {
                if (!rb.isKinematic)
                {
                    kinematicRigidBodies.Add(rb);
                }
            }
        }

        private void OnDisable()
        {
            RuntimeSelectionComponent.selectionBeforeDrag -= FreezeRigidBodies;
            RuntimeSelectionComponent.selectionOnDrop -= UnFreeezeRigidBodies;
            RuntimeSelectionComponent.selectionOnDrop -= SaveTransform;
        }

        private void FreezeRigidBodies(GameObject[] gameObjects)
        {
            // Reacts only when the selection contains this object's direct parent;
            // transform.parent must exist.
            if (!gameObjects.Any(x => x == transform.parent.gameObject)) return;

            foreach (Rigidbody rb in kinematicRigidBodies)
            {
                if(!rb.isKinematic) rb.isKinematic = true;
            }
        }

        private void UnFreeezeRigidBodies(GameObject[] gameObjects)
        {
            if (!gameObjects.Any(x => x == transform.parent.gameObject)) return;

            kinematicRigidBodies.ForEach(rb =>
            {
                // Every collected body becomes non-kinematic, whatever its state before the drag.
                rb.isKinematic = false;
            });
        }

        private void SaveTransform(GameObject[] gameObjects)
        {
            if (!gameObjects.Any(x => x == transform.parent.gameObject)) return;

            startingPosition = transform.localPosition;
            startingRotation = transform.localRotation;
        }

        public virtual void ResetRodeoObject()
        {
            transform.localPosition = startingPosition;
            transform.localRotation = startingRotation;
        }
    }
}
