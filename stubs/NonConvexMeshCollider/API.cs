// Stand-in for Plawius.NonConvexCollider.API (Non-Convex Mesh Collider asset): no convex decomposition is run; the whole mesh stands as its one part (its collider follows the mesh exactly).
using UnityEngine;

namespace Plawius.NonConvexCollider
{
    public static class API
    {
        public static Mesh[] GenerateConvexMeshes(Mesh mesh, Parameters parameters)
        {
            return mesh == null ? new Mesh[0] : new[] { mesh };
        }
    }
}
