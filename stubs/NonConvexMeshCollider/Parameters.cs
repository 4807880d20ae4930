// Stand-in for Plawius.NonConvexCollider.Parameters (Non-Convex Mesh Collider asset): the decomposition settings, as plain values.
using System;

namespace Plawius.NonConvexCollider
{
    [Serializable]
    public class Parameters
    {
        public int maxConvexHulls;
        public int resolution;

        public static Parameters Default()
        {
            return new Parameters { maxConvexHulls = 64, resolution = 100000 };
        }
    }
}
