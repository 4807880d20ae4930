// Stand-in for Nova.ClipMask (Nova UI asset): the tint a block and its children are drawn with; nothing is drawn.
using UnityEngine;

namespace Nova
{
    public class ClipMask : MonoBehaviour
    {
        public Color Tint = Color.white;
    }
}
