// Stand-in for UnityEngine.MeshFilter (Unity engine): the mesh a MeshRenderer draws. mesh hands out this filter's
// own copy of a shared mesh (or a new empty mesh when none is set), as the engine does.
namespace UnityEngine
{
    public sealed class MeshFilter : Component
    {
        Mesh m_SharedMesh;
        [System.NonSerialized] Mesh m_Instance;

        public Mesh sharedMesh
        {
            get { return m_SharedMesh; }
            set { m_SharedMesh = value; }
        }

        public Mesh mesh
        {
            get
            {
                if (m_SharedMesh == null)
                {
                    m_SharedMesh = new Mesh();
                    m_Instance = m_SharedMesh;
                }
                else if (!ReferenceEquals(m_SharedMesh, m_Instance))
                {
                    Mesh copy = Instantiate(m_SharedMesh);
                    copy.name = m_SharedMesh.name + " Instance";
                    m_SharedMesh = copy;
                    m_Instance = copy;
                }
                return m_SharedMesh;
            }
            set
            {
                m_SharedMesh = value;
                m_Instance = value;
            }
        }
    }
}
