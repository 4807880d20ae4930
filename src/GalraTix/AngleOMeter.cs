/*
 * Each physics step, computes and logs how fast the local Euler angles change, and keeps the value
 * in a serialized field.
 */
using UnityEngine;

namespace GalraTix
{
    public class AngleOMeter : MonoBehaviour
    {
        Vector3 lastRotation;

        [SerializeField] private float speed;

        private void Awake()
        {
            lastRotation = transform.localEulerAngles;
        }

        private void FixedUpdate()
        {
            // Magnitude of the Euler difference divided by the fixed step. For example, a 1 degree
            // change over 0.02 s gives 50.
            speed = (lastRotation - transform.localEulerAngles).magnitude / Time.fixedDeltaTime;
            lastRotation = transform.localEulerAngles;
            Debug.Log($"Rot Speed: {speed}");
        }
    }
}
