// Stand-in for UnityEngine.Random (Unity engine core): seeded pseudo-random numbers and shapes.
using System;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random s_Random = new System.Random();
        static int s_Seed;

        public static void InitState(int seed)
        {
            s_Seed = seed;
            s_Random = new System.Random(seed);
        }

        public static int seed { get { return s_Seed; } set { InitState(value); } }

        /// <summary>
        /// NextDouble stays below 1, so neither value nor the float Range ever returns its upper
        /// end here; Unity includes both ends.
        /// </summary>
        public static float value { get { return (float)s_Random.NextDouble(); } }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)s_Random.NextDouble() * (maxInclusive - minInclusive);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive) return minInclusive;
            return s_Random.Next(minInclusive, maxExclusive);
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                Vector3 v;
                do
                {
                    v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                }
                while (v.sqrMagnitude > 1f || v.sqrMagnitude < 1E-06f);
                return v.normalized;
            }
        }

        public static Vector3 insideUnitSphere { get { return onUnitSphere * (float)Math.Pow(value, 1.0 / 3.0); } }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = s_Random.NextDouble() * Math.PI * 2.0;
                float r = (float)Math.Sqrt(s_Random.NextDouble());
                return new Vector2((float)Math.Cos(angle) * r, (float)Math.Sin(angle) * r);
            }
        }

        public static Quaternion rotation
        {
            get
            {
                Quaternion q = new Quaternion(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                return Quaternion.Normalize(q);
            }
        }

        public static Color ColorHSV()
        {
            return Color.HSVToRGB(value, value, value, true);
        }
    }
}
