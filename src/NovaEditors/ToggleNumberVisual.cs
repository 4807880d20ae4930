using Nova;
using TMPro;
using UnityEngine;

namespace NovaEditors
{
    /// <summary>
    /// Visual references for a row combining a label, a number field and a toggle.
    /// </summary>
    public class ToggleNumberVisual : ItemVisuals
    {
        public TextBlock label;
        public NumberEditor numberEditor;
        public BoolEditor toggleEditor;
    }
}
