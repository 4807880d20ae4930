using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NovaEditors
{
    /// <summary>
    /// Makes its toggles mutually exclusive: turning one on turns the others off without raising
    /// their events.
    /// </summary>
    public class ToggleGroup : MonoBehaviour
    {
        /// <summary>
        /// When true, a toggle may be switched off leaving none on; when false, any change clears
        /// the others.
        /// </summary>
        [SerializeField] private bool allowOff; 
        
        [SerializeField] private List<NovaSamples.UIControls.Toggle> toggles = 
            new List<NovaSamples.UIControls.Toggle>();
        
        /// <summary>
        /// Editor-only convenience: fills the list from child toggles, including inactive ones,
        /// only while it is empty.
        /// </summary>
        private void OnValidate()
        {
            if (toggles.Count == 0)
            { 
                toggles = GetComponentsInChildren<NovaSamples.UIControls.Toggle>(true).ToList();
            }
        }

        private void Awake()
        {
            foreach (var toggle in toggles)
            {
                toggle.Toggled += OnToggleValueChanged;
            }
        }

        private void OnDestroy()
        {
            foreach (var toggle in toggles)
            {
                toggle.Toggled -= OnToggleValueChanged;
            }
        }

        private void OnToggleValueChanged(NovaSamples.UIControls.Toggle toggle, bool isOn)
        {
            // With allowOff false, switching a toggle off still clears the others.
            if (!isOn && allowOff)
            {
                return;
            }

            for (var index = 0; index < toggles.Count; index++)
            {
                if (toggles[index] == toggle)
                {
                    continue;
                }

                // Updating without notification avoids re-entering this handler for every other
                // toggle.
                toggles[index].UpdateWithOutNotification(false);
            }
        }

        public void AddToggle(NovaSamples.UIControls.Toggle toggle)
        {
            // Prevents subscribing the same handler twice, which would run it twice per change.
            if (toggles.Contains(toggle))
            {
                return;
            }
            
            toggles.Add(toggle);
            toggle.Toggled += OnToggleValueChanged;
        }

        public void ClearAllToggles()
        {
            foreach (var toggle in toggles)
            {
                toggle.Toggled -= OnToggleValueChanged;
            }
            
            toggles.Clear();
        }

        public void RemoveToggle(NovaSamples.UIControls.Toggle toggle)
        {
            toggles.Remove(toggle);
            toggle.Toggled -= OnToggleValueChanged;
        }
    }
}
