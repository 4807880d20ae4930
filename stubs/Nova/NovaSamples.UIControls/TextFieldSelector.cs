// Stand-in for NovaSamples.UIControls.TextFieldSelector (Nova samples, as this program extends it): gives and takes a text field's
// focus, raising OnFocused and OnFocusLost.
using System;
using UnityEngine;

namespace NovaSamples.UIControls
{
    public class TextFieldSelector : MonoBehaviour
    {
        public event Action OnFocused;
        public event Action OnFocusLost;

        bool focused;
        bool allSelected;

        public bool IsFocused
        {
            get { return focused; }
        }

        public void GetFocus()
        {
            if (focused)
            {
                return;
            }
            focused = true;
            OnFocused?.Invoke();
        }

        public void RemoveFocus()
        {
            if (!focused)
            {
                return;
            }
            focused = false;
            allSelected = false;
            OnFocusLost?.Invoke();
        }

        public void SelectAllText()
        {
            allSelected = true;
        }

        public void UnSelectAllText()
        {
            allSelected = false;
        }
    }
}
