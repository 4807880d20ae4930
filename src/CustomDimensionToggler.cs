/*
 * Drives one row of the custom-dimension list, whose GameObject name is parsed as an integer key
 * into CustomDimensionsManager.Instance.customDimensions; int.Parse throws FormatException if the
 * name isn't numeric. The toggle shows or hides that dimension, and the other members delete it,
 * focus the camera on its label or toggle its text.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CustomDimensionToggler : MonoBehaviour
{
    [Header("Objects")]
    public Toggle dimensionToggle;
    public CustomDimensionMeasurementDisplay measurementDisplay;
    public TextMeshProUGUI label;


    void Start()
    {
        dimensionToggle.onValueChanged.AddListener((bool value) => ToggleCustomDimension(value));

    }


    private void ToggleCustomDimension(bool value)
    {
        int id = int.Parse(gameObject.name);

        CustomDimensionsManager.Instance.customDimensions[id].SetCustomDimensionActive(value);
    }

    private void DeleteDimension()
    {
        int id = int.Parse(gameObject.name);
        CustomDimensionsManager.Instance.customDimensions[id].DeleteCustomDimension();
        // The dimension's own delete runs before the manager's DeleteAndUpdateUI for the same key.
        CustomDimensionsManager.Instance.DeleteAndUpdateUI(id);
    }

    private void DeleteDimensionObject()
    {
        int id = int.Parse(gameObject.name);
        WebCallsUtil.DeleteObject(CustomDimensionsManager.Instance.customDimensions[id].ID);
    }

    void ZoomOnDimension()
    {
        if (IXTELIXSceneManager.Instance.SceneCamera.gameObject != null && measurementDisplay != null)
        {
            A1ABHEventController.Instance.FocusOnObject(measurementDisplay.measurementText.gameObject, 5);
        }

    }
    void ToggleTextOnDimension()
    {

        measurementDisplay.SetTextEnabled();

    }

}
