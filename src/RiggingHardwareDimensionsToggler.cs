/*
 * Links three UI toggles to the dimension visibility flags of an ObjectDataDisplay and redraws its
 * scale dimensions after each change. Start registers the listeners, and each handler sets one
 * flag on DimensionsContainer, calls UpdateContainerState with the display's game object, then
 * calls DrawDimensions with SCALE. When the displayed object carries a SpreaderbarLogic, the
 * length and width toggles swap the flags they drive. objectDataDisplay is hidden from the
 * Inspector, so code must assign it before any toggle fires.
 */
using Battlehub.RTEditor;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RiggingHardwareDimensionsToggler : MonoBehaviour
{
    public TextMeshProUGUI label;
    public Toggle lengthToggle;
    public Toggle heightToggle;
    public Toggle widthToggle;
    [HideInInspector]
    public ObjectDataDisplay objectDataDisplay;
     
    // Start is called before the first frame update
    void Start()
    {
        // Listeners are added only in Start, so toggle changes made before Start do not reach the
        // handlers and cause no redraw.
        lengthToggle.onValueChanged.AddListener(value =>
        {
            ToggleLengthDimensions(value);
        });

        heightToggle.onValueChanged.AddListener(value =>
        {
            ToggleHeightDimensions(value);
        });

        widthToggle.onValueChanged.AddListener(value =>
        {
            ToggleWidthDimensions(value);
        });
    }

    public void ToggleLengthDimensions(bool value)
    {
        // For a spreader bar the length toggle drives the width flag, and ToggleWidthDimensions
        // does the reverse.
        if (objectDataDisplay.gameObject.GetComponent<SpreaderbarLogic>())
        {
            objectDataDisplay.DimensionsContainer.isWidthVisible = value;
            objectDataDisplay.DimensionsContainer.UpdateContainerState(objectDataDisplay.gameObject);
            objectDataDisplay.DrawDimensions(ObjectDataDisplay.HandleType.SCALE);
        }
        else
        {
            objectDataDisplay.DimensionsContainer.isLengthVisible = value;
            objectDataDisplay.DimensionsContainer.UpdateContainerState(objectDataDisplay.gameObject);
            objectDataDisplay.DrawDimensions(ObjectDataDisplay.HandleType.SCALE);
        }
    }

    public void ToggleHeightDimensions(bool value)
    {
        // The height toggle always drives isHeightDepthVisible, whatever the object type.
        objectDataDisplay.DimensionsContainer.isHeightDepthVisible = value;
        objectDataDisplay.DimensionsContainer.UpdateContainerState(objectDataDisplay.gameObject);
        objectDataDisplay.DrawDimensions(ObjectDataDisplay.HandleType.SCALE);
    }

    public void ToggleWidthDimensions(bool value)
    {
        if (objectDataDisplay.gameObject.GetComponent<SpreaderbarLogic>())
        {
            objectDataDisplay.DimensionsContainer.isLengthVisible = value;
            objectDataDisplay.DimensionsContainer.UpdateContainerState(objectDataDisplay.gameObject);
            objectDataDisplay.DrawDimensions(ObjectDataDisplay.HandleType.SCALE);
        }
        else 
        {
            objectDataDisplay.DimensionsContainer.isWidthVisible = value;
            objectDataDisplay.DimensionsContainer.UpdateContainerState(objectDataDisplay.gameObject);
            objectDataDisplay.DrawDimensions(ObjectDataDisplay.HandleType.SCALE);
        }
    }
  
    /// <summary>
    /// Asks the event controller to focus on the displayed object, but only when the scene camera's
    /// game object and objectDataDisplay are both non-null.
    /// </summary>
    private void ZoomOnDimension()
    {
        if (IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.gameObject != null && objectDataDisplay != null)
        {
            IXTELIXSingleton<A1ABHEventController>.Instance.FocusOnObject(objectDataDisplay.gameObject);
        }
    }
}
