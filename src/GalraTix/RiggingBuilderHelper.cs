/*
 * Extension methods that find how rigging pieces connect along a crane and which joint should link
 * them. GetConnections casts rays or sphere casts on the Crane layer along a piece's up axis.
 * ProcessConnection records each hit point and, when the hit belongs to a RiggingObject, links the
 * two pieces by height. AddConnectionAbove and AddConnectionBelow keep every link two-way: adding
 * B below A also adds A above B. TryAddConnectionByHeight links a piece to its nearest candidates,
 * using its count of hit points above or below as the number to link, and NextJoint picks a fixed
 * or configurable joint from the piece's type and the first piece below it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sirenix.Utilities;
using UnityEngine;

namespace GalraTix
{
    public static class RiggingBuilderHelper
    {
        /// <summary>
        /// Casts hit only colliders on this layer, so rigging must be on it to be found.
        /// </summary>
        private const string CRANELAYER = "Crane";

        /// <summary>
        /// Generates multiple connection points for a rigging object, checking above, below, and potentially otherwise.
        /// </summary>
        /// <param name="riggingObject"></param>
        public static void GetConnections(this RiggingObject riggingObject)
        {
            // These types collect no connection points in this method.
            if (riggingObject.riggingType == RiggingType.spreaderBar
                || riggingObject.riggingType == RiggingType.snatchBlock
                || riggingObject.riggingType == RiggingType.load)
            {
                return;
            }

            if (riggingObject.riggingType == RiggingType.slingJoint)
            {
                // A sling joint's only connection point is its own position, and it casts nothing.
                riggingObject.connectionPoints.Add(riggingObject.transform.position);
                return;
            }

            int craneLayerMask = LayerMask.GetMask(CRANELAYER);

            Collider[] ownedColliders = riggingObject.GetComponentsInChildren<Collider>();
            foreach (Collider collider in ownedColliders) //Disable the rigging object colliders as to not interfere with raycasts
                collider.enabled = false;


            if (riggingObject.riggingType == RiggingType.link
                || riggingObject.riggingType == RiggingType.shackle
                || riggingObject.riggingType == RiggingType.headacheBall) //Raycast above and below because these can potentially connect both ways
            {
                // Each ray starts 0.2 units behind the piece along its direction, because a ray
                // starting inside a collider does not hit that collider; this way a piece
                // overlapping this one's position is still found.
                if (Physics.Raycast(new Ray(riggingObject.transform.position - riggingObject.transform.up * .2f, riggingObject.transform.up),
                    out RaycastHit hit, Mathf.Infinity, craneLayerMask))
                {
                    ProcessConnection(riggingObject, hit);
                }

                if (Physics.Raycast(new Ray(riggingObject.transform.position + riggingObject.transform.up * .2f, -riggingObject.transform.up),
                    out RaycastHit hit2, Mathf.Infinity, craneLayerMask))
                {
                    ProcessConnection(riggingObject, hit2);
                }
            }
            else
            {
                // Colliders under every object described as Sling are switched off during the
                // casts, so a sling's cast does not stop on neighbouring slings; they are switched
                // back on after both casts.
                if (riggingObject.riggingType == RiggingType.sling)
                    ToggleCollidersByDescription("Sling", false);

                // The 0.05 radius lets the cast catch pieces slightly off the up axis.
                float spherecastSize = 0.05f;
                if (Physics.SphereCast(new Ray(riggingObject.transform.position, riggingObject.transform.up),
                    spherecastSize, out RaycastHit hit, Mathf.Infinity, craneLayerMask))
                {
                    ProcessConnection(riggingObject, hit);
                }

                if (Physics.SphereCast(new Ray(riggingObject.transform.position, -riggingObject.transform.up),
                    spherecastSize, out RaycastHit hit2, Mathf.Infinity, craneLayerMask))
                {
                    ProcessConnection(riggingObject, hit2);
                }

                if (riggingObject.riggingType == RiggingType.sling)
                    ToggleCollidersByDescription("Sling", true);
            }

            // Own colliders are re-enabled whether or not anything was hit.
            foreach (Collider rigColliders in ownedColliders) //Enable colliders
                rigColliders.enabled = true;
        }

        /// <summary>
        /// Turn off collider descriptions found in the hierarchy temporarily for more accurate raycast
        /// </summary>
        public static void ToggleCollidersByDescription(string description, bool isOn)
        {
            // Gathers colliders on each Description object and all its children; FindObjectsOfType
            // returns only active objects, so inactive ones keep their state.
            List<Collider> colliders = new List<Collider>();
            UnityEngine.Object.FindObjectsOfType<Description>()
                .Where(x => x.description == description)
                .ForEach(x => colliders.AddRange(x.GetComponentsInChildren<Collider>()));

            foreach (Collider collider in colliders)
            {
                collider.enabled = isOn;
            }
        }

        /// <summary>
        /// Determines if the raycast hit was valid or not and adds it if so.
        /// </summary>
        public static void ProcessConnection(this RiggingObject riggingObject, RaycastHit hit)
        {
            // The hit point is stored even when the hit object is not rigging;
            // TryAddConnectionByHeight later counts these points.
            riggingObject.connectionPoints.Add(hit.point);

            RiggingObject newObj = hit.transform.GetComponent<RiggingObject>();
            if (newObj == null)
            {
                // Fall back to the parent when there is one. A root-level collider leaves this null.
                newObj = hit.transform.parent != null ? hit.transform.parent.GetComponent<RiggingObject>() : null;
            }

            if (newObj == null)
                return;

            // Pieces within 0.02 units in height are not linked: y = 1.00 and y = 1.015 are
            // skipped, while y = 1.00 and y = 1.03 are linked.
            if (IsSameHeight(riggingObject.transform, newObj.transform)) //Skip connections that are too close in height
                return;

            AddConnection(riggingObject, newObj);
        }

        private static bool IsSameHeight(Transform t1, Transform t2)
        {
            return Mathf.Abs(t1.position.y - t2.position.y) < .02f;
        }

        /// <summary>
        /// Trys to add a connection found by matching the closest height connection
        /// </summary>
        public static bool TryAddConnectionByHeight(this RiggingObject riggingObject, List<RiggingObject> riggingObjects, bool tryAbove)
        {
            List<RiggingObject> validRiggingObjects;

            if (tryAbove)
            {
                // Only pieces strictly higher, or strictly lower, than this one are candidates.
                validRiggingObjects = riggingObjects.Where(x => x.transform.position.y > riggingObject.transform.position.y).ToList();
            }
            else
            {
                validRiggingObjects = riggingObjects.Where(x => x.transform.position.y < riggingObject.transform.position.y).ToList();
            }

            int searchFor = 0;
            float offset = 0;
            // For a spreader bar the dividing height drops by 0.1, so on a bar at y = 5 a point at
            // y = 4.95 still counts as above, because 4.95 > 4.9.
            if (riggingObject.riggingType == RiggingType.spreaderBar)
            {
                offset = -0.1f;
            }
            if (tryAbove)
            {
                searchFor = riggingObject.connectionPoints.Where(x => x.y > riggingObject.transform.position.y + offset).Count();
            }
            else
            {
                searchFor = riggingObject.connectionPoints.Where(x => x.y < riggingObject.transform.position.y + offset).Count();
            }
            // Candidates are ranked by straight-line distance, not by height difference.
            validRiggingObjects = validRiggingObjects.OrderBy(x => (riggingObject.transform.position - x.transform.position).sqrMagnitude).ToList();

            // searchFor is capped at the candidate count: with three points above but only two
            // higher pieces, the two nearest are linked.
            if (searchFor > validRiggingObjects.Count)
            {
                Debug.LogWarning("Looking for more connections than were found. Maybe rodeo mode?");
                searchFor = validRiggingObjects.Count;
            }

            for (int i = 0; i < searchFor; i++)
            {
                RiggingObject newConn = validRiggingObjects[i];

                if (tryAbove)
                {
                    riggingObject.AddConnectionAbove(newConn);
                }
                else
                {
                    riggingObject.AddConnectionBelow(newConn);
                }
            }

            // True whenever any candidate exists, even if searchFor was 0 and no link was added.
            return validRiggingObjects.Count > 0;
        }

        /// <summary>
        /// Returns which joint type to use
        /// </summary>
        public static RiggingJoint NextJoint(this RiggingObject riggingObject)
        {
            // Loads always get a fixed joint, before any other rule applies.
            if (riggingObject.riggingType == RiggingType.load)
                return RiggingJoint.fixedJoint;

            // This only logs. Pieces not handled by the switch then fall back to a fixed joint.
            if (riggingObject.riggingBelow == null || riggingObject.riggingBelow.Count == 0)
                Debug.Log("No rigging below - " + riggingObject.name, riggingObject);

            // These types get a configurable joint whatever lies below them.
            switch (riggingObject.riggingType)
            {
                case RiggingType.sling:
                case RiggingType.link:
                case RiggingType.shackle:
                case RiggingType.slingJoint:
                case RiggingType.chain:
                    return RiggingJoint.configurableJoint;
            }

            // Types outside the switch that have nothing below get a fixed joint.
            if (riggingObject.riggingBelow == null || riggingObject.riggingBelow.Count == 0)
                return RiggingJoint.fixedJoint;

            // Only the first piece below decides, and list order depends on the order in which
            // links were added.
            RiggingType belowType = riggingObject.riggingBelow[0].riggingType;

            if (belowType == RiggingType.link || belowType == RiggingType.shackle || belowType == RiggingType.sling)
                return RiggingJoint.configurableJoint;

            if (riggingObject.riggingType == RiggingType.liftingLug) //Lifting lug can connect to hook\shackle\sling but not other lifting lugs
            {
                if (belowType == RiggingType.hook)
                    return RiggingJoint.configurableJoint;

                return RiggingJoint.fixedJoint;
            }

            if (riggingObject.riggingType == RiggingType.snatchBlock)
            {
                if (belowType == RiggingType.liftingLug)
                    return RiggingJoint.fixedJoint;

                return RiggingJoint.configurableJoint;
            }

            if (riggingObject.riggingType == RiggingType.spreaderBar)
            {
                if (belowType == RiggingType.hook || belowType == RiggingType.snatchBlock)
                    return RiggingJoint.configurableJoint;

                return RiggingJoint.fixedJoint;
            }

            if (riggingObject.riggingType == RiggingType.hook)
            {
                if (belowType == RiggingType.hook || belowType == RiggingType.liftingLug)
                    return RiggingJoint.configurableJoint;

                return RiggingJoint.fixedJoint;
            }

            if (riggingObject.riggingType == RiggingType.headacheBall) //Typically just goes to a hook
            {
                if (belowType == RiggingType.hook)
                    return RiggingJoint.fixedJoint;

                return RiggingJoint.configurableJoint;
            }

            if (riggingObject.riggingType == RiggingType.slingJoint)
                return RiggingJoint.configurableJoint;

            // Reached only by types that match none of the rules above; they fall back to a fixed
            // joint.
            Debug.LogError("Didn't catch joint type...", riggingObject);

            return RiggingJoint.fixedJoint;
        }

        /// <summary>
        /// Finds the closest connection above this rigging object and returns it's position
        /// </summary>
        public static UnityEngine.Vector3 GetConnectionAbove(this RiggingObject riggingObject)
        {
            // Returns the first point above in list order, which is insertion order, or
            // Vector3.zero when there is no point above.
            return riggingObject.connectionPoints.Where(x => x.y > riggingObject.transform.position.y).FirstOrDefault();
        }

        /// <summary>
        /// Finds the closest connection below this rigging object and returns it's position
        /// </summary>
        public static UnityEngine.Vector3 GetConnectionBelow(this RiggingObject riggingObject)
        {
            // Returns the first point below in insertion order, or Vector3.zero when there is no
            // point below.
            return riggingObject.connectionPoints.Where(x => x.y < riggingObject.transform.position.y).FirstOrDefault();
        }

        /// <summary>
        /// Adds the RiggingObject connection and handles populating the appropriate list.
        /// </summary>
        public static void AddConnection(this RiggingObject riggingObject, RiggingObject connection)
        {
            if (connection == null)
                return;

            // A connection at exactly the same height goes into the above list.
            if (riggingObject.transform.position.y > connection.transform.position.y)
            {
                AddConnectionBelow(riggingObject, connection);
            }
            else
            {
                AddConnectionAbove(riggingObject, connection);
            }
        }

        /// <summary>
        /// Adds the RiggingObject connection into the below list and the reverse
        /// </summary>
        public static void AddConnectionBelow(this RiggingObject riggingObject, RiggingObject connection)
        {
            if (riggingObject == connection)
                return;

            // A higher connection is refused, so a call in the wrong direction adds nothing.
            if (connection.transform.position.y > riggingObject.transform.position.y)
                return;

            // A headache ball accepts only a hook below it, and two sling joints are never linked.
            if (riggingObject.riggingType == RiggingType.headacheBall && connection.riggingType != RiggingType.hook)
                return;

            if (riggingObject.riggingType == RiggingType.slingJoint && connection.riggingType == RiggingType.slingJoint)
                return;

            // Duplicates are skipped on both sides, so repeated hits from several casts produce
            // one link.
            if (!riggingObject.riggingBelow.Contains(connection))
                riggingObject.riggingBelow.Add(connection);

            if (!connection.riggingAbove.Contains(riggingObject))
                connection.riggingAbove.Add(riggingObject);
        }

        /// <summary>
        /// Adds the RiggingObject connection into the above list and the reverse
        /// </summary>
        public static void AddConnectionAbove(this RiggingObject riggingObject, RiggingObject connection)
        {
            if (riggingObject == connection)
                return;

            if (connection.transform.position.y < riggingObject.transform.position.y)
                return;

            // Mirrors the rule in AddConnectionBelow: only a hook may hang under a headache ball.
            if (connection.riggingType == RiggingType.headacheBall && riggingObject.riggingType != RiggingType.hook)
                return;

            if (riggingObject.riggingType == RiggingType.slingJoint && connection.riggingType == RiggingType.slingJoint)
                return;

            if (!riggingObject.riggingAbove.Contains(connection))
                riggingObject.riggingAbove.Add(connection);

            if (!connection.riggingBelow.Contains(riggingObject))
                connection.riggingBelow.Add(riggingObject);
        }

        /// <summary>
        /// Adds element only when an equal one is not already in the list; Contains makes each call
        /// linear in the list length.
        /// </summary>
        public static void TryAddToList<T>(this List<T> list, T element)
        {
            if (!list.Contains(element))
            {
                list.Add(element);
            }
        }
    }
}
