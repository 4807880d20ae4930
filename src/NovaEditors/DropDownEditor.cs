/*
 * Wraps a child Nova Dropdown and a TextBlock label as one editor widget, forwarding the
 * dropdown's selection changes to two events and filling its options from arrays, lists, integers
 * or enum names. Unassigned fields are looked up among children in the editor. Awake fetches the
 * dropdown again, so a child Dropdown must exist before OnEnable subscribes to it. The selection
 * helpers read the dropdown's current option list to map between values and indices.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Nova;
using NovaSamples.UIControls;
using UnityEngine;
using Sirenix.Utilities;

namespace NovaEditors
{
    public class DropDownEditor : MonoBehaviour, IHaveLabel
    {
        [SerializeField]
        private Dropdown dropdown;
        [SerializeField]
        private TextBlock label;

        protected bool interactable = true;

        public event Action<(int index, string name)> OnValueChanged;
        public event Action ValueChanged;

        public bool Interactable
        {
            get
            {
                return dropdown.GetComponent<Interactable>().enabled;
            }
            set
            {
                // The setter writes the first Interactable among this object's children and greys
                // out the whole control by setting the ClipMask tint alpha to 0.5. The getter
                // instead reads the Interactable on the dropdown itself.
                interactable = value;
                GetComponentInChildren<Interactable>().enabled = interactable;
                var clip_mask = GetComponent<ClipMask>();
                var color = clip_mask.Tint;
                color.a = interactable ? 1 : 0.5f;
                clip_mask.Tint = color;
            }
        }

        private void OnValidate()
        {
            if (dropdown == null)
            {
                dropdown = GetComponentInChildren<Dropdown>();
            }
            if (label == null)
            {
                label = GetComponentInChildren<TextBlock>();
            }
        }

        void Awake()
        {
            dropdown = GetComponentInChildren<Dropdown>();
        }

        private void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable stops events while the object is
            // disabled and avoids a second handler after it is re-enabled.
            dropdown.ValueChanged += SendValueChanged;
        }
	
        private void OnDisable()
        {
            dropdown.ValueChanged -= SendValueChanged;
        }

        /// <summary>
        /// Raises both events for each change: the first carries the (index, name) pair, the second
        /// carries nothing.
        /// </summary>
        private void SendValueChanged((int index, string name) valueInfo)
        {
            OnValueChanged?.Invoke(valueInfo);
            ValueChanged?.Invoke();
        }

        public void RemoveAllListeners()
        {
            // Drops every outside subscriber of both events; the internal subscription to the
            // dropdown is kept.
            OnValueChanged = null;
            ValueChanged = null;
        }

        public void SetLabel(string text)
        {
            label.Text = text;
        }

        public void SetOptions(string[] options)
        {
            SetOptions(options.ToList());
        }

        public void SetOptions(List<string> options)
        {
            dropdown.SetOptions(options);
        }
        
        public void AddOptions(List<string> options)
        {
            // Builds a fresh list of the current options followed by the new ones, then replaces
            // the options with it.
            List<string> newOptions = new List<string>();
            newOptions.AddRange(dropdown.GetOptions());
            newOptions.AddRange(options);
            dropdown.SetOptions(newOptions);
        }
        
        public void SetOptions<T>(bool removeUnderScore = true) where T : Enum
        {
            // For an enum member "_Fast_Mode" with removeUnderScore set, the leading underscore is
            // dropped and the rest become spaces, giving "Fast Mode". After Pascal-case splitting,
            // "3 D" is rejoined and double spaces are collapsed. The name is then lower-cased and
            // title-cased.
            var types = Enum.GetNames(typeof(T));
            if (removeUnderScore)
            {
                for(int i = 0; i < types.Length; i++)
                {
                    if (types[i][0] == '_')
                    {
                        types[i] = types[i].Remove(0, 1);
                    }

                    types[i] = types[i].Replace("_", " ");
                }
            }
            
            for(int i = 0; i < types.Length; i++)
            {
                types[i] = types[i].SplitPascalCase();
                types[i] = types[i].Replace("3 D", "3D");
                types[i] = types[i].Replace("  ", " ");
                TextInfo myTI = CultureInfo.CurrentCulture.TextInfo;
                types[i] = myTI.ToTitleCase(types[i].ToLower());
            }
            
            SetOptions(types);
        }

        public void SetValue(int index)
        {
            dropdown.SetValue(index);
        }

        public void SetOptions(List<int> integerValues)
        {
            var stringValues = integerValues.Select(x => x.ToString()).ToList();
            SetOptions(stringValues);
        }

        public bool TrySetValue(string value)
        {
            // The match is exact and case-sensitive. If no option matches, the selection is reset
            // to index 0 and false is returned.
            int index = dropdown.GetOptions().FindIndex(x => x == value);
            if (index >= 0)
            {
                dropdown.SetValue(index);
                return true;
            }

            dropdown.SetValue(0);
            return false;
        }
        
        public bool TrySetValue(int index)
        {
            // Unlike the string overload, an out-of-range index leaves the current selection
            // unchanged.
            if (index < 0)
            {
                return false;
            }
            if (dropdown.GetOptions().Count > index)
            {
                dropdown.SetValue(index);
                return true;
            }
            
            return false;
        }
        
        public (int index, string name) GetValue()
        {
            return dropdown.GetValue();
        }

        public string GetValueAtIndex(int index)
        {
            // No bounds check is made, so an out-of-range index throws from the list indexer.
            return dropdown.GetOptions()[index];
        }

        public List<string> GetOptions()
        {
            return dropdown.GetOptions();
        }
    }
}
