using System.Collections.Generic;
using UnityEngine;

namespace Battlehub.RTMeasurement
{
    /// <summary>
    /// Computes an axis-aligned box around the targets, measured in the frame given by position and
    /// rotation at unit scale.
    /// </summary>
    public static class DimensionsHelper
    {
        /// <summary>
        /// Moves the mesh-space centre into the frame. The extents are rebuilt by summing the
        /// absolute projections of each transformed half-axis, so the result encloses the rotated
        /// box. Example: extents (1,1,0) turned 45° about Z give x = 0.707 + 0.707 ≈ 1.414.
        /// </summary>
        private static Bounds ToLocalSpaceBounds(Transform transform, Vector3 position, Quaternion rotation, Bounds bounds)
        {
            Matrix4x4 worldToLocalMatrix = Matrix4x4.TRS(position, rotation, Vector3.one).inverse;
            Vector3 extents = bounds.extents;
            Vector3 center = bounds.center;
            center = worldToLocalMatrix.MultiplyPoint(transform.TransformPoint(center));
            var axisX = worldToLocalMatrix.MultiplyVector(transform.TransformVector(extents.x, 0, 0));
            var axisY = worldToLocalMatrix.MultiplyVector(transform.TransformVector(0, extents.y, 0));
            var axisZ = worldToLocalMatrix.MultiplyVector(transform.TransformVector(0, 0, extents.z));
            extents.x = Mathf.Abs(axisX.x) + Mathf.Abs(axisY.x) + Mathf.Abs(axisZ.x);
            extents.y = Mathf.Abs(axisX.y) + Mathf.Abs(axisY.y) + Mathf.Abs(axisZ.y);
            extents.z = Mathf.Abs(axisX.z) + Mathf.Abs(axisY.z) + Mathf.Abs(axisZ.z);
            return new Bounds { center = center, extents = extents };
        }

        /// <summary>
        /// Tries MeshFilter, SkinnedMeshRenderer, Terrain and then any Renderer, and the first
        /// match wins. With none of them it returns false and an empty box.
        /// </summary>
        private static bool TryGetLocalSpaceBounds(Transform transform, Vector3 position, Quaternion rotation, out Bounds bounds)
        {
            var mf = transform.GetComponent<MeshFilter>();
            if (mf != null && mf.sharedMesh != null)
            {
                bounds = ToLocalSpaceBounds(transform, position, rotation, mf.sharedMesh.bounds);
                return true;
            }

            var skinnedMeshRenderer = transform.GetComponent<SkinnedMeshRenderer>();
            if (skinnedMeshRenderer != null && skinnedMeshRenderer.sharedMesh != null)
            {
                bounds = ToLocalSpaceBounds(transform, position, rotation, skinnedMeshRenderer.sharedMesh.bounds);
                return true;
            }

            var terrain = transform.GetComponent<Terrain>();
            if (terrain != null && terrain.terrainData != null)
            {
                bounds = ToLocalSpaceBounds(transform, position, rotation, terrain.terrainData.bounds);
                return true;
            }

            Renderer renderer = transform.GetComponent<Renderer>();
            if (renderer != null)
            {
                Matrix4x4 worldToLocalMatrix = Matrix4x4.TRS(position, rotation, Vector3.one).inverse;
                // Renderer.bounds is already in world space, so only its centre and size are
                // mapped into the frame.
                bounds = new Bounds(worldToLocalMatrix.MultiplyPoint(renderer.bounds.center), worldToLocalMatrix.MultiplyVector(renderer.bounds.size));
                return true;
            }

            bounds = new Bounds();
            return false;
        }

        public static Bounds GetLocalSpaceBounds(IList<Transform> targets, Vector3 position, Quaternion rotation)
        {
            // The first target that yields bounds seeds the result. Encapsulating into this zero
            // box would otherwise pull in its centre. If no target resolves, the result is a
            // zero-size box.
            Bounds bounds = new Bounds(Vector3.zero, Vector3.zero);
            int i;
            for (i = 0; i < targets.Count; ++i)
            {
                if (TryGetLocalSpaceBounds(targets[i], position, rotation, out bounds))
                {
                    // Advances past the seed before leaving the loop, because break skips the
                    // loop's own increment.
                    ++i;
                    break;
                }
            }

            for (; i < targets.Count; ++i)
            {
                if (TryGetLocalSpaceBounds(targets[i], position, rotation, out Bounds childBounds))
                {
                    bounds.Encapsulate(childBounds);
                }
            }

            return bounds;
        }
    }
}
