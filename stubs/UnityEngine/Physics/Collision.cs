// Stand-in for UnityEngine.Collision (Unity engine): what OnCollisionEnter is told. No physics engine raises it
// headless; a caller that builds one gives the other collider and the contacts.
namespace UnityEngine
{
    public class Collision
    {
        readonly Collider m_Collider;
        readonly ContactPoint[] m_Contacts;

        internal Collision(Collider other, ContactPoint[] contacts)
        {
            m_Collider = other;
            m_Contacts = contacts ?? new ContactPoint[0];
        }

        public GameObject gameObject { get { return m_Collider != null ? m_Collider.gameObject : null; } }

        public ContactPoint GetContact(int index) { return m_Contacts[index]; }
    }
}
