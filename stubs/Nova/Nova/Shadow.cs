// Stand-in for Nova.Shadow (Nova UI asset): a UIBlock2D's drop shadow settings; nothing is drawn.
using UnityEngine;

namespace Nova
{
    public struct Shadow
    {
        public bool Enabled;
        public Vector2 Offset;
        public Color Color;
    }
}
