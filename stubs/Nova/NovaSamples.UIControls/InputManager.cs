// Stand-in for NovaSamples.UIControls.InputManager (Nova samples, as this program extends it): the pointer input hub; headless there is
// no pointer over the UI, and OnPostClick follows each click a control takes.
using System;
using Nova;
using UnityEngine;

namespace NovaSamples.UIControls
{
    public class InputManager : MonoBehaviour
    {
        public static Action LockInput;
        public static event Action<UIBlock> OnPostClick;

        public static bool MouseOverVisibleUIObject()
        {
            return false;
        }

        internal static void PostClick(UIBlock block)
        {
            OnPostClick?.Invoke(block);
        }
    }
}
