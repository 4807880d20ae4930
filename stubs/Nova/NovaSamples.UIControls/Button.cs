// Stand-in for NovaSamples.UIControls.Button (Nova samples, as this program extends it): holds the button's state and colours and raises
// Clicked and OnClicked when it is clicked (SimulateClick); nothing is drawn.
using System;
using Nova;
using UnityEngine;
using UnityEngine.Events;

namespace NovaSamples.UIControls
{
    [RequireComponent(typeof(UIBlock2D))]
    public class Button : MonoBehaviour
    {
        const double DoubleClickSeconds = 0.5;

        public UnityEvent OnClicked = new UnityEvent();
        public event Action Clicked;
        public event Action DoubleClicked;

        public Color DefaultColor = Color.white;
        public Color HoveredColor = Color.white;
        public Color PressedColor = Color.white;
        public bool ShowToolTip;

        [SerializeField]
        bool interactable = true;
        [SerializeField]
        TextBlock label;
        Color backgroundColor = Color.white;
        string toolTip;
        DateTime lastClick = DateTime.MinValue;

        public TransitionType TransitionType { get; set; } = TransitionType.Color;

        public bool Interactable
        {
            get { return interactable; }
            set { interactable = value; }
        }

        public TextBlock Label
        {
            get
            {
                if (label == null)
                {
                    label = GetComponentInChildren<TextBlock>(true);
                }
                return label;
            }
        }

        // The colour the button's body shows now.
        public Color BackgroundColor
        {
            get { return backgroundColor; }
            set
            {
                backgroundColor = value;
                UIBlock body = GetComponent<UIBlock>();
                if (body != null)
                {
                    body.Color = value;
                }
            }
        }

        public void SetColor(Color color)
        {
            DefaultColor = color;
            BackgroundColor = color;
        }

        public void ResetColors()
        {
            BackgroundColor = DefaultColor;
        }

        public void SetInteractive(bool value)
        {
            Interactable = value;
        }

        public void SetTransitionType(TransitionType type)
        {
            TransitionType = type;
        }

        public void SetToolTip(string text)
        {
            toolTip = text;
        }

        // Shows the button as the active one (pressed colour, or the given colour) or back to normal.
        public void ShowButtonAsActive(bool active, Color? activeColor)
        {
            BackgroundColor = active ? activeColor ?? PressedColor : DefaultColor;
        }

        // Headless no text is measured, so a label never overflows its button.
        public void CheckOverflow()
        {
        }

        public void RemoveAllClickListeners()
        {
            Clicked = null;
            DoubleClicked = null;
            OnClicked.RemoveAllListeners();
        }

        // A click as the pointer gives it: nothing happens while the button is not interactable or
        // not active; otherwise Clicked and OnClicked are raised (and DoubleClicked for a second
        // click within half a second), then InputManager.OnPostClick.
        public void SimulateClick()
        {
            if (!interactable || !isActiveAndEnabled)
            {
                return;
            }
            DateTime now = DateTime.UtcNow;
            bool doubleClick = (now - lastClick).TotalSeconds <= DoubleClickSeconds;
            lastClick = doubleClick ? DateTime.MinValue : now;
            Clicked?.Invoke();
            OnClicked.Invoke();
            if (doubleClick)
            {
                DoubleClicked?.Invoke();
            }
            InputManager.PostClick(GetComponent<UIBlock>());
        }
    }
}
