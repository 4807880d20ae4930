/*
 * Connects two UI toggles to a sling. One shows leg-length (height/depth) dimensions through the
 * sling's ObjectDataDisplay, and the other shows or hides the angle label through
 * SlingDataDisplay. Init must be called with a SlingLogic before either toggle is used. Init
 * caches both displays and the measurement label, copies their current state into the toggles, and
 * then adds the listeners. Private helpers read this game object's name as an integer index into
 * CustomDimensionsManager's list, either to delete that entry or to focus on the measurement.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RiggingSlingDimensionsToggler : MonoBehaviour
{
    public Toggle legLengthToggle;  
    public Toggle dimensionToggle;
    [HideInInspector]
    public SlingMeasurementDisplay measurementDisplay;
    public TextMeshProUGUI label;
    private SlingDataDisplay SlingDataDisplay { get; set; }
    [HideInInspector]
    public ObjectDataDisplay objectDataDisplay;

    public void Init(SlingLogic _slingLogic)
    {
        SlingDataDisplay = _slingLogic.SlingDataDisplay;
        objectDataDisplay = _slingLogic.GetComponent<ObjectDataDisplay>();
        measurementDisplay = SlingDataDisplay.endSlingTextObjData;

        // Toggle states are copied before the listeners are added, so setting isOn here does not
        // call the handlers.
        dimensionToggle.isOn = SlingDataDisplay.SlingAngleActive;
        legLengthToggle.isOn = objectDataDisplay.DimensionsContainer.isHeightDepthVisible;

        legLengthToggle.onValueChanged.AddListener(value =>
        {
            ToggleLegLengthDimensions(value);
        });

        dimensionToggle.onValueChanged.AddListener(value =>
        {
            ToggleCustomDimension(value);
        });
    }

    public void ToggleLegLengthDimensions(bool value)
    {
        // Reads legLengthToggle.isOn instead of the argument, so a direct call with a different
        // value still follows the toggle.
        objectDataDisplay.DimensionsContainer.isHeightDepthVisible = legLengthToggle.isOn;
        objectDataDisplay.DimensionsContainer.UpdateContainerState(objectDataDisplay.gameObject);
        objectDataDisplay.DrawDimensions(ObjectDataDisplay.HandleType.SCALE);

    }

    public void ToggleCustomDimension(bool value)
    {
        // As with leg length, the toggle's current state is used and the argument is ignored.
        SlingDataDisplay.SetSlingAngleActive(dimensionToggle.isOn);
    }
    private void DeleteDimension()
    {
        // int.Parse throws a FormatException unless the name is an integer, for example "3". The
        // same index selects the entry to delete and the UI row to update.
        int index = int.Parse(this.gameObject.name);
        IXTELIXSingleton<CustomDimensionsManager>.Instance.customDimensions[index].DeleteCustomDimension();
        IXTELIXSingleton<CustomDimensionsManager>.Instance.DeleteAndUpdateUI(index);
    }
    private void DeleteDimensionObject()
    {
        int index = int.Parse(this.gameObject.name);
        // Passes the entry's ID to the web call and leaves the local list untouched.
        WebCallsUtil.DeleteObject(IXTELIXSingleton<CustomDimensionsManager>.Instance.customDimensions[index].ID);
    }
    private void ZoomOnDimension()
    {
        if (IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.gameObject != null && measurementDisplay != null)
        {
            IXTELIXSingleton<A1ABHEventController>.Instance.FocusOnObject(measurementDisplay.gameObject);
        }
    }

    private void ToggleTextOnDimension()
    {
        measurementDisplay.SetTextEnabled();
    }
}
