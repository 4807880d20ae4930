using Nova;
using NovaSamples.UIControls;
using UnityEngine;
using UnityEngine.Scripting.APIUpdating;

namespace NovaEditors
{
    /// <summary>
    /// Keeps serialized references valid for a type that was previously in the default assembly.
    /// </summary>
    [MovedFrom(false, null, "Assembly-CSharp", null)]
    [System.Serializable]
    public class BoxSliderVisuals : UIControlVisuals
    {
        [Header("Slider Fields")]
        [Tooltip("The draggable bounds of the slider control.")]
        public UIBlock2D DraggableArea;
        [Tooltip("The UIBlock2D positioned at moving edge of a fill bar.")]
        public UIBlock2D Knob;
        /// <summary>
        /// Transitions fall back to the knob when no explicit target is set.
        /// </summary>
        protected override UIBlock TransitionTargetFallback => Knob;
    }
}
