/*
 * Logs the world-space speed each physics step. For example, 0.1 units moved over 0.02 s gives 5
 * units per second.
 */
using UnityEngine;

namespace GalraTix
{
    public class Speedometer : MonoBehaviour
    {
        Vector3 lastPosition;

        [SerializeField] private float speed;

        
        private void Awake()
        {
            lastPosition = transform.position;
        }

        private void FixedUpdate()
        {
            speed = (lastPosition - transform.position).magnitude / Time.fixedDeltaTime;
            lastPosition = transform.position;
            Debug.Log($"Speed: {speed}");
        }
    }
}
