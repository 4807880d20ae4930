/*
 * Turns a rigidbody about Y toward a target rotation using a coroutine that calls MoveRotation by
 * rotationSpeed × fixedDeltaTime degrees each fixed step, holding rotation frozen while it runs.
 * RotateCW and RotateCCW nudge the target by one degree, and SetRotation sets an absolute yaw.
 * isMoving stops a second coroutine from starting, and the running loop rereads the target on each
 * pass. At the end the body snaps to the target and is then locked or freed, and StopRotation
 * halts everything and frees rotation.
 */
using System.Collections;
using UnityEngine;

namespace GalraTix
{
    public class LoadRotationControl : MonoBehaviour
    {
        public int craneID = 0;

        public float currentRotation => currentRotationQuaterion.eulerAngles.y;
        public float targetRotation => targetRotationQuaterion.eulerAngles.y;
        public bool isLocked => rb.constraints == RigidbodyConstraints.FreezeRotation;

        [SerializeField]
        private Quaternion currentRotationQuaterion;
        [SerializeField]
        private Quaternion targetRotationQuaterion;
        private float rotationSpeed = 5f;
        private float tolerance = .05f;

        private Rigidbody rb;
        public bool holdRotation = false;
        public bool isMoving = false;

        private Coroutine rotationCoroutine;

        void Awake()
        {
            rb = GetComponent<Rigidbody>();
            currentRotationQuaterion = rb.rotation;
            targetRotationQuaterion = rb.rotation;
            // The tolerance is twice the per-step turn, so with a 0.02 s step it covers 0.1° per
            // step against a tolerance of 0.2°.
            tolerance = rotationSpeed * Time.fixedDeltaTime * 2;
        }

        public void RotateCW()
        {
            targetRotationQuaterion *= Quaternion.Euler(0, 1, 0);
            // If a turn is already running, only the target changes and the running loop picks it
            // up.
            if (!isMoving)
            {
                StartCoroutine(DoRotation());
            }
        }

        public void RotateCCW()
        {
            targetRotationQuaterion *= Quaternion.Euler(0, -1, 0);
            if (!isMoving)
            {
                StartCoroutine(DoRotation());
            }
        }

        public void LockRotation(bool lockRotation)
        {
            rb.constraints = lockRotation ? RigidbodyConstraints.FreezeRotation : RigidbodyConstraints.None;
        }

        public void SetRotation(float angle, bool lockWhenFinished)
        {
            targetRotationQuaterion = Quaternion.Euler(0, angle, 0);
            if (!isMoving)
                StartCoroutine(DoRotation(lockWhenFinished));
        }

        IEnumerator DoRotation(bool lockWhenFinished = true)
        {

            currentRotationQuaterion = rb.rotation;
            float error = (targetRotationQuaterion * Quaternion.Inverse(currentRotationQuaterion)).eulerAngles.y;

            while (Mathf.Abs(error) > tolerance)
            {
                isMoving = true;
                rb.constraints = RigidbodyConstraints.FreezeRotation;

                error = (targetRotationQuaterion * Quaternion.Inverse(currentRotationQuaterion)).eulerAngles.y;
                // The error lies in [0, 360); below 180 the body turns positive, otherwise
                // negative, which takes the shorter way: an error of 350 turns it by -0.1° per
                // step at a 0.02 s step.
                float direction = error < 180 ? 1 : -1;

                Quaternion stepRotation = Quaternion.Euler(new Vector3(0, rotationSpeed * direction, 0) * Time.fixedDeltaTime);
                rb.MoveRotation(currentRotationQuaterion * stepRotation);
                currentRotationQuaterion = rb.rotation;
                yield return new WaitForFixedUpdate();
            }

            rb.MoveRotation(targetRotationQuaterion);
            currentRotationQuaterion = rb.rotation;
            isMoving = false;
            // RotateCW, RotateCCW and DoRotation's default all end locked; only SetRotation can
            // pass false.
            rb.constraints = lockWhenFinished ? RigidbodyConstraints.FreezeRotation : RigidbodyConstraints.None;
        }

        public void StopRotation()
        {
            StopAllCoroutines();
            isMoving = false;
            rb.constraints = RigidbodyConstraints.None;

        }
    }
}
