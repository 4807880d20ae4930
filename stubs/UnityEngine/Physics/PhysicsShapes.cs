// Stand-in helper for the Unity engine's physics queries: ray, sphere and box tests against boxes, spheres and
// triangles, in world space. Used by Collider and Physics; not an engine type.
using System;

namespace UnityEngine
{
    internal static class PhysicsShapes
    {
        public static Vector3 ClosestPointOnBox(Vector3 center, Vector3[] axes, Vector3 half, Vector3 p)
        {
            Vector3 d = p - center;
            Vector3 result = center;
            for (int i = 0; i < 3; i++)
            {
                float dist = Vector3.Dot(d, axes[i]);
                float h = half[i];
                if (dist > h) dist = h;
                if (dist < -h) dist = -h;
                result += axes[i] * dist;
            }
            return result;
        }

        // Ray against a collider's local box: the ray is carried into the object's space, so scale and rotation are exact.
        public static bool RaycastLocalBox(Collider c, Bounds box, Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Matrix4x4 toLocal = c.transform.worldToLocalMatrix;
            Matrix4x4 toWorld = c.transform.localToWorldMatrix;
            Vector3 o = toLocal.MultiplyPoint3x4(ray.origin);
            Vector3 d = toLocal.MultiplyVector(ray.direction);
            Vector3 min = box.min, max = box.max;
            float tmin = 0f, tmax = float.PositiveInfinity;
            int axis = -1;
            float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-12f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                float s = -1f;
                if (t1 > t2)
                {
                    float tt = t1;
                    t1 = t2;
                    t2 = tt;
                    s = 1f;
                }
                if (t1 > tmin)
                {
                    tmin = t1;
                    axis = i;
                    sign = s;
                }
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            if (axis < 0) return false; // the ray starts inside: the engine reports no hit
            Vector3 localPoint = o + d * tmin;
            Vector3 world = toWorld.MultiplyPoint3x4(localPoint);
            float distance = (world - ray.origin).magnitude;
            if (distance > maxDistance) return false;
            Vector3 n = Vector3.zero;
            n[axis] = sign;
            Vector3 wn = toLocal.transpose.MultiplyVector(n).normalized;
            hit = new RaycastHit(c, world, wn, distance);
            return true;
        }

        public static bool RaycastSphere(Collider c, Vector3 center, float radius, Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Vector3 dir = ray.direction.normalized;
            Vector3 oc = ray.origin - center;
            float b = Vector3.Dot(oc, dir);
            float cc = oc.sqrMagnitude - radius * radius;
            if (cc <= 0f) return false; // starts inside
            float disc = b * b - cc;
            if (disc < 0f) return false;
            float t = -b - Mathf.Sqrt(disc);
            if (t < 0f || t > maxDistance) return false;
            Vector3 p = ray.origin + dir * t;
            hit = new RaycastHit(c, p, (p - center).normalized, t);
            return true;
        }

        // Möller-Trumbore; returns the distance along a unit direction, or -1.
        public static float RayTriangle(Vector3 o, Vector3 d, Vector3 a, Vector3 b, Vector3 c)
        {
            Vector3 e1 = b - a, e2 = c - a;
            Vector3 p = Vector3.Cross(d, e2);
            float det = Vector3.Dot(e1, p);
            if (Mathf.Abs(det) < 1e-12f) return -1f;
            float inv = 1f / det;
            Vector3 s = o - a;
            float u = Vector3.Dot(s, p) * inv;
            if (u < 0f || u > 1f) return -1f;
            Vector3 q = Vector3.Cross(s, e1);
            float v = Vector3.Dot(d, q) * inv;
            if (v < 0f || u + v > 1f) return -1f;
            float t = Vector3.Dot(e2, q) * inv;
            return t >= 0f ? t : -1f;
        }

        // Separating-axis test of two oriented boxes.
        public static bool BoxesOverlap(Vector3 ca, Vector3[] aa, Vector3 ha, Vector3 cb, Vector3[] ab, Vector3 hb)
        {
            Vector3 t = cb - ca;
            Vector3[] tests = new Vector3[15];
            int n = 0;
            for (int i = 0; i < 3; i++) tests[n++] = aa[i];
            for (int i = 0; i < 3; i++) tests[n++] = ab[i];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++) tests[n++] = Vector3.Cross(aa[i], ab[j]);
            }
            foreach (Vector3 axis in tests)
            {
                if (axis.sqrMagnitude < 1e-10f) continue;
                float ra = 0f, rb = 0f;
                for (int i = 0; i < 3; i++)
                {
                    ra += ha[i] * Mathf.Abs(Vector3.Dot(aa[i], axis));
                    rb += hb[i] * Mathf.Abs(Vector3.Dot(ab[i], axis));
                }
                if (Mathf.Abs(Vector3.Dot(t, axis)) > ra + rb) return false;
            }
            return true;
        }
    }
}
