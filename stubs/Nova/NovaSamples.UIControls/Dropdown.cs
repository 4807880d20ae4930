// Stand-in for NovaSamples.UIControls.Dropdown (Nova samples, as this program extends it): holds the options and the selected one and
// raises ValueChanged when the selection changes; no list is drawn. With no options it reads index 0, as before any choice.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NovaSamples.UIControls
{
    public class Dropdown : MonoBehaviour
    {
        public event Action<(int index, string name)> ValueChanged;

        List<string> options = new List<string>();
        int selectedIndex;

        public void SetOptions(List<string> newOptions)
        {
            options = new List<string>(newOptions ?? new List<string>());
            if (selectedIndex >= options.Count)
            {
                selectedIndex = Math.Max(0, options.Count - 1);
            }
        }

        public List<string> GetOptions()
        {
            return options;
        }

        public (int index, string name) GetValue()
        {
            return (selectedIndex, selectedIndex < options.Count ? options[selectedIndex] : null);
        }

        public void SetValue(int index)
        {
            if (index < 0 || index >= options.Count || index == selectedIndex)
            {
                return;
            }
            selectedIndex = index;
            ValueChanged?.Invoke(GetValue());
        }
    }
}
