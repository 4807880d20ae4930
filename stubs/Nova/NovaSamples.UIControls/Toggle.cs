// Stand-in for NovaSamples.UIControls.Toggle (Nova samples, as this program extends it): holds the on state and raises Toggled and
// OnToggled when it changes; nothing is drawn.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace NovaSamples.UIControls
{
    public class Toggle : MonoBehaviour
    {
        public UnityEvent<bool> OnToggled = new UnityEvent<bool>();
        public event Action<Toggle, bool> Toggled;

        [SerializeField]
        bool toggledOn;

        public bool ToggledOn
        {
            get { return toggledOn; }
            set
            {
                if (toggledOn == value)
                {
                    return;
                }
                toggledOn = value;
                Toggled?.Invoke(this, value);
                OnToggled.Invoke(value);
            }
        }

        public void UpdateWithOutNotification(bool value)
        {
            toggledOn = value;
        }

        public void RemoveAllListeners()
        {
            Toggled = null;
            OnToggled.RemoveAllListeners();
        }
    }
}
