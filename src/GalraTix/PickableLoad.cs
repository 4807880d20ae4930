/*
 * Lets a load attach itself to a crane hook when a hook-type RiggingObject touches it through a
 * collision or a trigger. AttachToHook joins every sibling named CableAttachment, or the load
 * itself if there are none, to the hook's Rigidbody with a length-limited ConfigurableJoint and
 * adds a line renderer for each. It then raises loadPickedUp, and also startRodeo if
 * startRodeoOnConnect is set. The load's collider is disabled and a release sound is played, and
 * Update refreshes the rigging lines every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GalraTix
{
    public class PickableLoad : MonoBehaviour
    {
        public bool isAttached { get; private set; } = false;
        public bool startRodeoOnConnect = false;
        public static event Action<PickableLoad> loadPickedUp;
        public static event Action<PickableLoad> startRodeo;
        private List<RiggingLineData> riggingLines = new List<RiggingLineData>();
        private LVAudioManager audioManager;
        

        void OnCollisionEnter(Collision collision)
        {
            RiggingObject ro;
            if (collision.gameObject.TryGetComponent<RiggingObject>(out ro) && ro.riggingType == RiggingType.hook)
            {
                // The first contact point becomes the place where the line starts on the hook.
                AttachToHook(ro, collision.GetContact(0).point);
                // Disabling the collider after attaching stops further contacts from attaching the
                // load again and adding more joints and lines.
                GetComponent<Collider>().enabled = false;
                if(audioManager == null)
                {
                    // Found on the first attach and reused afterwards.
                    audioManager = FindFirstObjectByType<LVAudioManager>();
                }
                audioManager.PlayAudio(VRButtonActions.RELEASE_LOAD, 1f);
            }
        }

        private void OnTriggerEnter(Collider collider)
        {
            if (collider.gameObject.TryGetComponent<RiggingObject>(out RiggingObject ro) && ro.riggingType == RiggingType.hook)
            {
                // Triggers give no contact point, so the point on the hook collider's bounds
                // closest to this load's position is used instead.
                AttachToHook(ro, collider.ClosestPointOnBounds(transform.position));
                GetComponent<Collider>().enabled = false;
                if (audioManager == null)
                {
                    audioManager = FindFirstObjectByType<LVAudioManager>();
                }
                audioManager.PlayAudio(VRButtonActions.RELEASE_LOAD, 1f);
            }
        }

        private void Update()
        {
            if (riggingLines != null && riggingLines.Count > 0)
            {
                riggingLines.ForEach(x => x.UpdateLine());
            }
        }
        private void AttachToHook(RiggingObject hook, Vector3 location)
        {
            Rigidbody hookRB = hook.GetComponent<Rigidbody>();

            List<GameObject> attachmentPoints = GetAttachmentPoints();

            if(attachmentPoints.Count == 0)
            {
                attachmentPoints.Add(gameObject);
            }

            foreach(GameObject attachment in attachmentPoints)
            {
                BuildJoint(attachment, hookRB);
                AddLineRenderer(attachment, hookRB, location);
            }
            
            isAttached = true;
            loadPickedUp?.Invoke(this);
            if(startRodeoOnConnect)
            {
                startRodeo?.Invoke(this);
            }
        }


        private List<GameObject> GetAttachmentPoints()
        {
            List<GameObject> attachmentPoints = new List<GameObject>();
            // Searches the children of this load's parent, so attachment points are siblings of
            // the load, or the load itself if it is named CableAttachment; the load must have a
            // parent.
            foreach (Transform child in transform.parent)
            {
                if(child.name == "CableAttachment")
                {
                    attachmentPoints.Add(child.gameObject);
                }
            }
            return attachmentPoints;
        }

        private ConfigurableJoint BuildJoint(GameObject attachement, Rigidbody hook)
        {
            ConfigurableJoint con = attachement.AddComponent<ConfigurableJoint>();
            con.connectedBody = hook;
            con.autoConfigureConnectedAnchor = false;
            con.connectedAnchor = Vector3.zero;
            con.axis = Vector3.right;
            con.secondaryAxis = Vector3.forward;
            con.xMotion = ConfigurableJointMotion.Limited;
            con.yMotion = ConfigurableJointMotion.Limited;
            con.zMotion = ConfigurableJointMotion.Limited;

            SoftJointLimit lim = con.linearLimit;
            // The limit equals the current hook-to-attachment distance, so the load can hang up to
            // its present distance from the hook but no farther; for example, being 3 units apart
            // at attach gives a 3-unit limit.
            lim.limit = (hook.transform.position - attachement.transform.position).magnitude;

            con.linearLimit = lim;

            return con;
        }

        private void AddLineRenderer(GameObject attachment, Rigidbody hook, Vector3 location)
        {
            GameObject lineRendererParent = new GameObject("Line Renderer");
            lineRendererParent.transform.SetParent(attachment.transform);
            lineRendererParent.transform.localPosition = Vector3.zero;
            LineRenderer lineRenderer = lineRendererParent.AddComponent<LineRenderer>();


            GameObject lineRendererStartPoint = new GameObject("Line Start");
            // The start marker is placed at the contact point and then parented to the hook while
            // keeping that world position, so it follows the hook from then on.
            lineRendererStartPoint.transform.position = location;
            lineRendererStartPoint.transform.SetParent(hook.transform);
            lineRenderer.startWidth = 0.05f;
            lineRenderer.endWidth = 0.05f;
            lineRenderer.material = Resources.Load("VRSupportLineMaterial") as Material;

            // Update calls UpdateLine on this entry every frame.
            riggingLines.Add(new RiggingLineData(lineRendererStartPoint.transform, attachment.transform, lineRenderer));
            
        }
    }
}
