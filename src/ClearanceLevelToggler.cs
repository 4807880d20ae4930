/*
 * Holds a label, a visibility toggle and one clearance display, and can ask the controller
 * singleton to focus on that display's object when the scene camera exists.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ClearanceLevelToggler : MonoBehaviour
{
    public TextMeshProUGUI label;
    public Toggle toggleVisibility;
    public ClearanceMeasurementDisplay clearanceMeasurementDisplay;

    void ZoomOnDimension()
    {
        if (IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.gameObject != null)
        {
            IXTELIXSingleton<A1ABHEventController>.Instance.FocusOnObject(clearanceMeasurementDisplay.gameObject, 5f, true);
        }
    }
}
