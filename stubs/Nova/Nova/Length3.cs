// Stand-in for Nova.Length3 (Nova UI asset): a three-axis layout length (size or position), each axis a value or a percent.
using UnityEngine;

namespace Nova
{
    public struct Length3
    {
        public Length X;
        public Length Y;
        public Length Z;

        public Vector3 Value
        {
            get { return new Vector3(X.Value, Y.Value, Z.Value); }
            set { X.Value = value.x; Y.Value = value.y; Z.Value = value.z; }
        }

        public Vector3 Percent
        {
            get { return new Vector3(X.Percent, Y.Percent, Z.Percent); }
            set { X.Percent = value.x; Y.Percent = value.y; Z.Percent = value.z; }
        }
    }
}
