// Stand-in for UnityEngine.GameObject.CreatePrimitive's parts (Unity engine): fills the core's hook with what the
// engine gives a primitive: a MeshFilter with the built-in mesh, a MeshRenderer with the default material, and
// the matching collider (box, sphere, capsule for capsule and cylinder, mesh for plane and quad).
namespace UnityEngine
{
    public sealed partial class GameObject
    {
        static Material s_DefaultMaterial;

        static partial void AddPrimitiveComponents(GameObject go, PrimitiveType type)
        {
            Mesh mesh = PrimitiveMeshes.Get(type);
            go.AddComponent<MeshFilter>().sharedMesh = mesh;
            if (s_DefaultMaterial == null)
            {
                s_DefaultMaterial = new Material(Shader.Find("Standard"));
                s_DefaultMaterial.name = "Default-Material";
            }
            go.AddComponent<MeshRenderer>().sharedMaterial = s_DefaultMaterial;
            switch (type)
            {
                case PrimitiveType.Cube:
                    go.AddComponent<BoxCollider>();
                    break;
                case PrimitiveType.Sphere:
                    go.AddComponent<SphereCollider>();
                    break;
                case PrimitiveType.Capsule:
                    go.AddComponent<CapsuleCollider>();
                    break;
                case PrimitiveType.Cylinder:
                    CapsuleCollider c = go.AddComponent<CapsuleCollider>();
                    c.height = 2f;
                    break;
                default:
                    go.AddComponent<MeshCollider>().sharedMesh = mesh;
                    break;
            }
        }
    }
}
