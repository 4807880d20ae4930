// Stand-in for Plawius.NonConvexCollider.NonConvexColliderAsset (Non-Convex Mesh Collider asset): holds the convex parts of a collider.
using UnityEngine;

namespace Plawius.NonConvexCollider
{
    public class NonConvexColliderAsset : ScriptableObject
    {
        internal Mesh[] meshes = new Mesh[0];

        public static NonConvexColliderAsset CreateAsset(Mesh[] meshes)
        {
            NonConvexColliderAsset asset = CreateInstance<NonConvexColliderAsset>();
            asset.meshes = meshes ?? new Mesh[0];
            return asset;
        }
    }
}
