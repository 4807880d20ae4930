// Stand-in for Nova.Scroller (Nova UI asset): scrolls a list's content; headless nothing overflows, so the scrollbar never changes.
using System;
using UnityEngine;

namespace Nova
{
    public class Scroller : MonoBehaviour
    {
        public event Action<bool> ScrollbarHidden;
    }
}
