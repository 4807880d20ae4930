/*
 * Watches a pipe with two PickableLoad tips and raises rodeoPipeComplete once the pipe has been
 * flipped end over end during a running rodeo.
 */
using System;
using UnityEngine;

namespace GalraTix
{
    public class RodeoPipe : MonoBehaviour
    {
        public static event Action<RodeoPipe> rodeoPipeComplete;

        private PickableLoad tip1, tip2;

        public Vector3 startDirection;

        private float dotProduct;

        RodeoStats rodeoStats;

        private void Awake()
        {
            // Needs at least two PickableLoad children; the first two found are taken as the tips.
            PickableLoad[] tips = GetComponentsInChildren<PickableLoad>();
            tip1 = tips[0];
            tip2 = tips[1];

            // World-space axis from tip2 to tip1 at Awake, the reference for the flip check.
            startDirection = (tip1.transform.position - tip2.transform.position).normalized;
            rodeoStats = GameObject.Find("RodeoLevels")?.GetComponent<RodeoStats>();
        }

        void Update()
        {
            if(rodeoStats == null)
            {
                // Searched by the object name RodeoLevels every frame until it is found.
                rodeoStats = GameObject.Find("RodeoLevels")?.GetComponent<RodeoStats>();
                return;
            }

            if(rodeoStats.RodeoStarted)
            {
                CheckForComplete();
            }
        }

        private void CheckForComplete()
        {
            if (tip1 == null || tip2 == null) return;

            dotProduct = Vector3.Dot(startDirection, (tip1.transform.position - tip2.transform.position).normalized);

            // A dot product below -0.9 means the axis points within about 26 degrees of the
            // reverse of startDirection. The event repeats each frame while this holds and the
            // rodeo is running.
            if (dotProduct < -.9f)
            {
                rodeoPipeComplete?.Invoke(this);
            }
        }
    }
}
