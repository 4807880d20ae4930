/*
 * A two-axis Nova slider whose X and Y values are each clamped to one shared Min..Max range.
 * Press, drag and directional navigation gestures are all funnelled into UpdateSliderPosition.
 * That method turns a world-space point into a fraction of the draggable area's padded size and
 * then into a value via Lerp. The Value setter stores the new value, repositions the knob through
 * UpdateVisuals and raises OnValueChanged. Hover, unhover, release and cancel are handled by the
 * shared UIControlVisuals handlers. The handlers registered in OnEnable are removed in OnDisable.
 */
using System;
using Nova;
using Nova.Gesture;
using Nova.Navigate;
using NovaSamples.UIControls;
using UnityEngine;

namespace NovaEditors
{
    public class NovaBoxSlider : UIControl<BoxSliderVisuals>
    {
        /// <summary>
        /// The Min and Max values for the given slider.
        /// </summary>
        [SerializeField]
        [Tooltip("The mininum value for the given slider.")]
        private float Min;
        [SerializeField]
        [Tooltip("The maximum value for the given slider.")]
        private float Max = 100f;

        /// <summary>
        /// The percent of the Min/Max range to adjust the slider value by when using the Navigation API.
        /// </summary>
        [SerializeField]
        [Range(0f, 1f)]
        [Tooltip("The percent of the Min/Max range to adjust the slider value by when using the Navigation API.")]
        private float DPadPercentAdjustment = 0.1f;
                /// <summary>
        /// The direction options supported by a box slider.
        /// </summary>
        public enum Direction
        {
            LeftToRight,
            RightToLeft,
            BottomToTop,
            TopToBottom
        }

        /// <summary>
        /// Event fired when the slider value changes. Provides the new value.
        /// </summary>
        [Tooltip("Event fired when the slider value changes. Provides the new value.")]
        public event Action<Vector2> OnValueChanged;

        [SerializeField]
        private Vector2 value;

        /// <summary>
        /// The value of the slider.
        /// </summary>
        public Vector2 Value
        {
            get => value;
            set
            {
                // Both axes are clamped to the same Min and Max, so X and Y cannot have separate
                // ranges.
                float x = Mathf.Clamp(value.x, Min, Max);
                float y = Mathf.Clamp(value.y, Min, Max);
                // Setting a value equal to the current clamped one returns early, so there is no
                // visual refresh and no event.
                if (this.value == new Vector2(x, y))
                {
                    return;
                }
                this.value = new Vector2(x, y);
                UpdateVisuals();
                OnValueChanged?.Invoke(value);
            }
        }

        /// <summary>
        /// The value of the slider.
        /// </summary>
        public float ValueX
        {
            get => value.x;
            // Inside this setter, value is the incoming float, and the Y axis is kept as it was.
            set => Value = new Vector2(value, Value.y);
        }

        public float ValueY
        {
            get => value.y;
            // Only Y changes; X is carried over from the current Value.
            set => Value = new Vector2(Value.x, value);
        }
        private void OnEnable()
        {
            // Resets the visuals to Enabled so that a control re-enabled mid-press or mid-hover
            // does not keep a stale look.
            if (View.TryGetVisuals(out BoxSliderVisuals sliderVisuals))
            {
                sliderVisuals.UpdateVisualState(VisualState.Enabled);
            }

            
            View.UIBlock.AddGestureHandler<OnHover, BoxSliderVisuals>(UIControlVisuals.HandleHovered);
            View.UIBlock.AddGestureHandler<OnUnhover, BoxSliderVisuals>(UIControlVisuals.HandleUnhovered);

            View.UIBlock.AddGestureHandler<OnPress, BoxSliderVisuals>(HandleSliderPressed);
            View.UIBlock.AddGestureHandler<OnRelease, BoxSliderVisuals>(UIControlVisuals.HandleReleased);
            View.UIBlock.AddGestureHandler<OnDrag, BoxSliderVisuals>(HandleSliderDragged);
            View.UIBlock.AddGestureHandler<OnCancel, BoxSliderVisuals>(UIControlVisuals.HandlePressCanceled);

            // Adding a navigation handler
            View.UIBlock.AddGestureHandler<OnDirection, BoxSliderVisuals>(HandleSliderAdjusted);

            // Places the knob from the serialized value as soon as the control is enabled.
            UpdateVisuals();
        }

        private void OnDisable()
        {
            // Mirrors every registration in OnEnable so that a later re-enable does not
            // double-register handlers.
            View.UIBlock.RemoveGestureHandler<OnHover, BoxSliderVisuals>(UIControlVisuals.HandleHovered);
            View.UIBlock.RemoveGestureHandler<OnUnhover, BoxSliderVisuals>(UIControlVisuals.HandleUnhovered);

            View.UIBlock.RemoveGestureHandler<OnPress, BoxSliderVisuals>(HandleSliderPressed);
            View.UIBlock.RemoveGestureHandler<OnRelease, BoxSliderVisuals>(UIControlVisuals.HandleReleased);
            View.UIBlock.RemoveGestureHandler<OnDrag, BoxSliderVisuals>(HandleSliderDragged);
            View.UIBlock.RemoveGestureHandler<OnCancel, BoxSliderVisuals>(UIControlVisuals.HandlePressCanceled);

            View.UIBlock.RemoveGestureHandler<OnDirection, BoxSliderVisuals>(HandleSliderAdjusted);
        }

        private void HandleSliderPressed(OnPress evt, BoxSliderVisuals sliderVisuals)
        {
            sliderVisuals.Knob.Color = sliderVisuals.PressedColor;
            // A press jumps the value straight to the pointer, not just the start of a drag.
            UpdateSliderPosition(sliderVisuals, evt.PointerWorldPosition);
        }

        private void HandleSliderDragged(OnDrag evt, BoxSliderVisuals sliderVisuals)
        {
            UpdateSliderPosition(sliderVisuals, evt.PointerPositions.Current);
        }

        private void HandleSliderAdjusted(OnDirection evt, BoxSliderVisuals sliderVisuals)
        {
            Transform containerTransform = sliderVisuals.DraggableArea.transform;
            // Works in the draggable area's local space so that the step is measured in that
            // area's units.
            Vector3 localKnobPosition = containerTransform.InverseTransformPoint(sliderVisuals.Knob.transform.position);

            float containerWidth = sliderVisuals.DraggableArea.PaddedSize.x;
            float containerHeight = sliderVisuals.DraggableArea.PaddedSize.y;

            // Each navigation step moves the knob by DPadPercentAdjustment of the padded size per
            // axis; with a width of 200 and 0.1, that is 20 units, or 10% of the range.
            Vector3 modifiedKnobPosition = localKnobPosition + new Vector3(evt.Direction.x * containerWidth * DPadPercentAdjustment,
                                            evt.Direction.y * containerHeight * DPadPercentAdjustment, 0);

            Vector3 updatedWorldPosition = containerTransform.TransformPoint(modifiedKnobPosition);

            UpdateSliderPosition(sliderVisuals, updatedWorldPosition);
        }

        private void UpdateSliderPosition(BoxSliderVisuals sliderVisuals, Vector3 updatedWorldPosition)
        {
            // Local coordinates are centred on the draggable area, so x runs from -width/2 to
            // +width/2.
            Vector3 localPosition = sliderVisuals.DraggableArea.transform.InverseTransformPoint(updatedWorldPosition);

            float containerWidth = sliderVisuals.DraggableArea.PaddedSize.x;
            float containerHeight = sliderVisuals.DraggableArea.PaddedSize.y;

            // Shifts the origin to the left and bottom edge; with a width of 200 and local x of
            // 50, knobX is 150.
            float knobX = localPosition.x + containerWidth * 0.5f;
            float knobY = localPosition.y + containerHeight * 0.5f;

            // Clamp01 keeps points outside the area pinned at the ends; 150 / 200 gives 0.75.
            float xValuePercent = Mathf.Clamp01(knobX / containerWidth);
            float yValuePercent = Mathf.Clamp01(knobY / containerHeight);

            // Maps the fraction into the range; with Min 0 and Max 100, 0.75 gives 75.
            float xValue = Mathf.Lerp(Min, Max, xValuePercent);
            float yValue = Mathf.Lerp(Min, Max, yValuePercent);



            Value = new Vector2(xValue, yValue);
        }

        private void UpdateVisuals()
        {
            BoxSliderVisuals sliderVisuals = View.Visuals as BoxSliderVisuals;

            Length3 sliderSize = sliderVisuals.Knob.Size;
            // The knob's size as a fraction of the draggable area's size on each axis, used to
            // centre the knob on its value point.
            Vector2 sizePercent = new Vector2(sliderSize.X.Value / sliderVisuals.DraggableArea.Size.X.Value, sliderSize.Y.Value / sliderVisuals.DraggableArea.Size.Y.Value);


            // Percent comes from the inverse of the Lerp mapping, so it matches pointer input for any
            // Min; with Min 0, Max 100 and value 75, the knob sits at 0.75 minus half its own size.
            sliderVisuals.Knob.Position.Percent = new Vector2(Mathf.InverseLerp(this.Min, this.Max, this.Value.x), Mathf.InverseLerp(this.Min, this.Max, this.Value.y)) - sizePercent / 2f;
        }
    }
}
