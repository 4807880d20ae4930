// Stand-in for Plawius.NonConvexCollider.NonConvexColliderComponent (Non-Convex Mesh Collider asset): gives its object one mesh collider for each part of the collider asset.
using UnityEngine;

namespace Plawius.NonConvexCollider
{
    public class NonConvexColliderComponent : MonoBehaviour
    {
        public Parameters Params = Parameters.Default();

        public void SetPhysicsCollider(NonConvexColliderAsset asset)
        {
            foreach (Mesh part in asset.meshes)
            {
                MeshCollider meshCollider = gameObject.AddComponent<MeshCollider>();
                meshCollider.sharedMesh = part;
            }
        }
    }
}
