// Stand-in for UnityEngine.Rigidbody (Unity engine): a body's physical values, held. No physics engine steps it:
// forces accumulate, impulses change the velocity, and rotations are set on the transform directly.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        Vector3 m_Velocity;
        Vector3 m_Force;
        Vector3 m_Torque;

        public float mass { get; set; } = 1f;
        public float linearDamping { get; set; }
        public float angularDamping { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Quaternion rotation
        {
            get { return transform.rotation; }
            set { transform.rotation = value; }
        }

        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            if (mode == ForceMode.Impulse) m_Velocity += mass > 0f ? force / mass : Vector3.zero;
            else m_Force += force;
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
        {
            if (isKinematic) return;
            AddForce(force, mode);
            m_Torque += Vector3.Cross(position - transform.position, force);
        }

        // At rest while nothing has pushed it (no solver ever brings a pushed body back to rest).
        public bool IsSleeping()
        {
            return isKinematic || (m_Velocity == Vector3.zero && m_Force == Vector3.zero && m_Torque == Vector3.zero);
        }
    }
}
