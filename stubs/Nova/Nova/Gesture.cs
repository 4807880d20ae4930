// Stand-in for Nova.Gesture (Nova UI asset): the pointer gesture events a UIBlock delivers to its handlers.
using UnityEngine;

namespace Nova
{
    public static class Gesture
    {
        public struct OnClick
        {
        }

        public struct OnHover
        {
        }

        public struct OnUnhover
        {
        }

        public struct OnPress
        {
        }

        public struct OnRelease
        {
        }

        public struct OnDrag
        {
            public Vector3 DragDeltaLocalSpace;
        }
    }
}
