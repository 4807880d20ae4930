// Stand-in for NovaSamples.UIControls.TextField (Nova samples, as this program extends it): holds the text and raises OnTextChanged
// when it changes; no caret or selection is drawn.
using System;
using UnityEngine;

namespace NovaSamples.UIControls
{
    public class TextField : MonoBehaviour
    {
        public event Action OnTextChanged;

        [SerializeField]
        string text = "";

        public string Text
        {
            get { return text; }
            set
            {
                value = value ?? "";
                if (text == value)
                {
                    return;
                }
                text = value;
                OnTextChanged?.Invoke();
            }
        }

        // Headless there is no caret or selection to hide.
        public void HideAllVisuals()
        {
        }

        public void HideCursorVisual()
        {
        }
    }
}
