using System;
using UnityEngine;

namespace GalraTix
{
    /// <summary>
    /// Drives a traffic vehicle down one lane: from the lane's start it heads for its end at a
    /// steady speed, and on arrival hands itself back to whoever started it.
    /// </summary>
    public class VehicleController : MonoBehaviour
    {
        private Transform end;
        private float speed;
        private Action<VehicleController> finished;

        public void Initialize(Transform start, Transform end, float speed, Action<VehicleController> finished)
        {
            this.end = end;
            this.speed = speed;
            this.finished = finished;
            transform.position = start.position;
            transform.LookAt(end.position);
            // The lane moves the vehicle, not the physics.
            Rigidbody rb = GetComponent<Rigidbody>();
            if (rb != null)
            {
                rb.isKinematic = true;
            }
        }

        private void FixedUpdate()
        {
            if (end == null)
            {
                return;
            }
            transform.position = Vector3.MoveTowards(transform.position, end.position, speed * Time.fixedDeltaTime);
            if (transform.position == end.position)
            {
                end = null;
                finished?.Invoke(this);
            }
        }
    }
}
