/*
 * A rodeo cone that frees its tennis ball on its first collision with a rigging object. The ball
 * gets a Rigidbody, a ConfigurableJoint on the rope anchor tethers it, and a thin line renderer
 * drawn between them is refreshed each frame by Update. The static coneHit event is raised once
 * per cone, and resetting destroys the cone.
 */
using System;
using UnityEngine;

namespace GalraTix
{
    public class Cone : RodeoObject
    {
        [SerializeField] private GameObject tennisBall;
        [SerializeField] private GameObject ropeAnchor;
        private RiggingLineData rope;

        private bool hasBeenHit = false;


        public static event Action<Cone> coneHit;
        private void Update()
        {
            if(rope == null)
            {
                return;
            }
            rope.UpdateLine();
        }

        void OnCollisionEnter(UnityEngine.Collision collision)
        {
            // Guard so that the ball is freed and coneHit is raised at most once.
            if(hasBeenHit)
            {
                return;
            }
            if(collision.gameObject.GetComponent<RiggingObject>())
            {
                SetBallLoose();
                hasBeenHit = true;
                coneHit?.Invoke(this);            
            }
        }

        private void SetBallLoose()
        {
            Rigidbody rb;
            // If the ball already has a Rigidbody the method returns here, so no joint, line or
            // rope is created and Update keeps doing nothing.
            if (!tennisBall.TryGetComponent<Rigidbody>(out rb))
            {
                rb = tennisBall.AddComponent<Rigidbody>();
            }
            else
            {
                return;
            }
            rb.isKinematic = false;
            rb.useGravity = true;
            rb.linearDamping = 0.25f;
            rb.angularDamping = 0.25f;

            ConfigurableJoint con = ropeAnchor.AddComponent<ConfigurableJoint>();
            con.connectedBody = rb;
            con.autoConfigureConnectedAnchor = false;
            con.connectedAnchor = Vector3.zero;
            con.axis = Vector3.right;
            con.secondaryAxis = Vector3.forward;
            con.xMotion = ConfigurableJointMotion.Limited;
            con.yMotion = ConfigurableJointMotion.Limited;
            con.zMotion = ConfigurableJointMotion.Limited;

            SoftJointLimit lim = con.linearLimit;
            // Caps the distance between the rope anchor's origin and the ball's origin at 0.15
            // units, since both anchors sit at the origins.
            lim.limit = 0.15f;

            con.linearLimit = lim;
            LineRenderer lineRenderer = ropeAnchor.gameObject.AddComponent<LineRenderer>();
            lineRenderer.startWidth = 0.01f;
            lineRenderer.endWidth = 0.01f;
            lineRenderer.material = Resources.Load("VRSupportLineMaterial") as Material;

            rope = new RiggingLineData(ropeAnchor.transform, tennisBall.transform, lineRenderer);
        }

        /// <summary>
        /// Replaces the serialized ball and anchor; it must run before a hit for these objects to
        /// be used.
        /// </summary>
        public void AssignObject(GameObject tennisBall, GameObject ropeAnchor)
        {
            this.tennisBall = tennisBall;
            this.ropeAnchor = ropeAnchor;
        }

        public override void ResetRodeoObject()
        {
            Destroy(gameObject);
        }
    }
}
