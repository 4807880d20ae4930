/*
 * Drives one row of a measuring-tool list for a single custom dimension. Init stores the dimension
 * and copies its active state, name and ID into the row. The buttons and the visibility toggle
 * then act on that stored dimension, so Init must run before any of them is used. Listeners are
 * attached in OnEnable and removed in OnDisable, so a re-enabled row never handles an event twice.
 */
using Battlehub.RTEditor;
using NovaSamples.UIControls;
using UnityEngine;

namespace NovaEditors
{
    public class MeasuringToolToggler : MonoBehaviour
    {
        [SerializeField] private Nova.TextBlock label;

        [SerializeField] private BoolEditor toggleVisibility;

        [SerializeField] private Button zoomIn;
        [SerializeField] private Button hideText;
        [SerializeField] private Button delete;

        private MeasuringToolDimensionsManager.CustomDimension customDimension;

        public void Init(MeasuringToolDimensionsManager.CustomDimension _customDimension)
        {
            customDimension = _customDimension;
            toggleVisibility.SetValue(customDimension.IsActive);
            label.Text = customDimension.customName;
            // Names the GameObject after the ID and the custom name; for example ID 12 and "North
            // wall" give "12_North wall".
            name = $"{customDimension.ID.ToString()}_{customDimension.customName}";
        }

        private void OnEnable()
        {
            zoomIn.OnClicked.AddListener(ZoomIn);
            hideText.OnClicked.AddListener(HideText);
            delete.OnClicked.AddListener(Delete);
            toggleVisibility.OnValueChanged += OnVisibilityChanged;
        }

        private void OnDisable()
        {
            zoomIn.OnClicked.RemoveListener(ZoomIn);
            hideText.OnClicked.RemoveListener(HideText);
            delete.OnClicked.RemoveListener(Delete);
            toggleVisibility.OnValueChanged -= OnVisibilityChanged;
        }

        private void ZoomIn()
        {
            IXTELIXSingleton<A1ABHEventController>.Instance.FocusOnObject(customDimension.measurementDisplay.measurementText
                .gameObject, 5f, true);
        }

        private void HideText()
        {
            customDimension.measurementDisplay.SetTextEnabled();
        }

        private void Delete()
        {
            // Only sends a delete request for this ID; nothing in this method removes the row
            // itself.
            WebCallsUtil.DeleteObject(customDimension.ID);
        }

        private void OnVisibilityChanged(bool isVisible)
        {
            customDimension.SetCustomDimensionActive(isVisible);
        }
    }
}
