// Stand-in for UnityEngine.Physics (Unity engine): scene queries answered from the live colliders' shapes (boxes,
// spheres, mesh triangles; capsules and terrains by their boxes), with layer masks and trigger handling as the engine
// has them. No simulation runs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        const int DefaultRaycastLayers = -5;
        const int AllLayers = -1;

        static IEnumerable<Collider> Candidates(int layerMask, QueryTriggerInteraction q)
        {
            // Triggers are seen unless a query says Ignore (the engine's default for queriesHitTriggers).
            bool triggers = q != QueryTriggerInteraction.Ignore;
            foreach (Collider c in Collider.All().ToArray())
            {
                if (!c.IsLive) continue;
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.isTrigger && !triggers) continue;
                yield return c;
            }
        }

        static List<RaycastHit> Cast(Ray ray, float maxDistance, int layerMask, QueryTriggerInteraction q)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 dir = ray.direction;
            if (dir.sqrMagnitude < 1e-12f) return hits;
            Ray r = new Ray(ray.origin, dir.normalized);
            foreach (Collider c in Candidates(layerMask, q))
            {
                RaycastHit hit;
                if (c.RaycastShape(r, maxDistance, out hit)) hits.Add(hit);
            }
            // Hits come nearest first here, also from RaycastAll; Unity gives RaycastAll hits in
            // no set order.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        // ---- Raycast ----

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            List<RaycastHit> hits = Cast(ray, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal);
            hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
            return hits.Count > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return Cast(ray, maxDistance, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal).ToArray(); }

        // ---- SphereCast: the sphere swept along the ray; shapes are grown by its radius ----

        // The nearest shape the swept sphere meets; shapes it already touches at the start are not reported, as the
        // engine does.
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            Vector3 dir = ray.direction;
            if (dir.sqrMagnitude < 1e-12f) return false;
            dir = dir.normalized;
            foreach (Collider c in Candidates(layerMask, QueryTriggerInteraction.UseGlobal))
            {
                if (c.OverlapsSphere(ray.origin, radius)) continue;
                float t;
                SphereCollider sphere = c as SphereCollider;
                if (sphere != null)
                {
                    RaycastHit h;
                    if (!PhysicsShapes.RaycastSphere(c, sphere.WorldCenter, sphere.WorldRadius + radius, new Ray(ray.origin, dir), maxDistance, out h)) continue;
                    t = h.distance;
                }
                else
                {
                    Vector3 center, half;
                    Vector3[] axes;
                    c.WorldBox(out center, out axes, out half);
                    // Growing the box by the radius squares off its edges and corners, so near
                    // them hits come sooner than in Unity.
                    t = SweepBox(ray.origin, dir, center, axes, half + Vector3.one * radius);
                    if (t < 0f || t > maxDistance) continue;
                }
                if (found && t >= hitInfo.distance) continue;
                Vector3 sphereCenter = ray.origin + dir * t;
                Vector3 point = c.ClosestPoint(sphereCenter);
                Vector3 normal = (sphereCenter - point).sqrMagnitude > 1e-12f ? (sphereCenter - point).normalized : -dir;
                hitInfo = new RaycastHit(c, point, normal, t);
                found = true;
            }
            return found;
        }

        // Entry distance of a ray into an oriented box, or -1.
        static float SweepBox(Vector3 origin, Vector3 dir, Vector3 center, Vector3[] axes, Vector3 half)
        {
            Vector3 d = origin - center;
            float tmin = 0f, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float o = Vector3.Dot(d, axes[i]);
                float v = Vector3.Dot(dir, axes[i]);
                if (Mathf.Abs(v) < 1e-12f)
                {
                    if (o < -half[i] || o > half[i]) return -1f;
                    continue;
                }
                float t1 = (-half[i] - o) / v, t2 = (half[i] - o) / v;
                if (t1 > t2)
                {
                    float tt = t1;
                    t1 = t2;
                    t2 = tt;
                }
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return -1f;
            }
            return tmin;
        }

        // ---- overlaps ----

        public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers, QueryTriggerInteraction.UseGlobal); }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) { return OverlapSphere(position, radius, layerMask, QueryTriggerInteraction.UseGlobal); }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            List<Collider> result = new List<Collider>();
            foreach (Collider c in Candidates(layerMask, queryTriggerInteraction))
            {
                if (c.OverlapsSphere(position, radius)) result.Add(c);
            }
            return result.ToArray();
        }

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation)
        {
            Vector3[] axes = { orientation * Vector3.right, orientation * Vector3.up, orientation * Vector3.forward };
            Vector3 half = new Vector3(Mathf.Abs(halfExtents.x), Mathf.Abs(halfExtents.y), Mathf.Abs(halfExtents.z));
            List<Collider> result = new List<Collider>();
            foreach (Collider c in Candidates(AllLayers, QueryTriggerInteraction.UseGlobal))
            {
                if (c.OverlapsBox(center, axes, half)) result.Add(c);
            }
            return result.ToArray();
        }
    }
}
