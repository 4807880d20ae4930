/*
 * Drives camera views from a dropdown. The selected index is passed straight to
 * ViewManager.SetCameraView, and the public setters choose a view by changing the dropdown's
 * value.
 */
using UnityEngine;
using UnityEngine.UI;

public class IXTELIXViewModeDropDownController : MonoBehaviour
{


    TMPro.TMP_Dropdown dropDown;

    private void Awake()
    {
        dropDown = GetComponent<TMPro.TMP_Dropdown>();
        dropDown.onValueChanged.AddListener(val => OnDropdownSelect(val));
    }

    public void SetDefaultCameraView()
    {
        dropDown.value = 0;
    }

    public void SetTopDown2DView()
    {
        dropDown.value = 8;
    }

    public void SetToIso1View()
    {
        dropDown.value = 0;
    }
    public void SetDefaultCameraView1()
    {
        // The rigging designer sub-app gets index 1; every other sub-app gets 0.
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            dropDown.value = 1;
        }
        else
        {
            dropDown.value = 0;
        }
    }

    public void OnDropdownSelect(int val)
    {
        
       if(FindObjectOfType<ViewManager>() != null)FindObjectOfType<ViewManager>().SetCameraView(val);
    }
}
