/*
 * Action button that puts the jobsite map at the user's location. A toggle waits one frame, then
 * starts or cancels depending on whether the indicator is out. Starting selects an existing map:
 * if it already has an address and coordinates, a popup asks whether to locate again; if not, it
 * locates immediately. With no map, it switches to jobsite editing and creates a map flagged to
 * locate on load.
 */
using System.Collections;
using System.Collections.Generic;
using NovaEditors;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.Serialization;

public class MyLocationButton: MonoBehaviour, IHaveActionButton
{
    public System.Action ActionComplete { get => MyLocationCanceled; 
        set=> MyLocationCanceled = value; }
    
    private ButtonIndicator buttonIndicator;
    private LoadingPopup loadingPopup;
    
    private System.Action MyLocationCanceled;
    private void Awake()
    {
        buttonIndicator = GetComponent<ButtonIndicator>();
    }

    void DoSpecialMapThings()
    {
        if (TryFindMapObject(out var mapObject) && MapLocationExists(mapObject))
        {
            mapObject.SendSelectObject();
            
            loadingPopup = LoadingPopup.CreateNew("Map already exists")
                .AddButton(FindObjectOfType<MapObjectLogic>().FindMyLocation, "Use Location")
                .AddCloseButton(buttonIndicator.Reset, "Cancel");
        }
        
        else if (mapObject != null && !MapLocationExists(mapObject))
        {
            mapObject.SendSelectObject();
            mapObject.FindMyLocation();
        }
        else
        {
            WebCallsUtil.SetMenuState(EUserModes.EditJobsite);
            IXTELIXSingleton<CommLineIn>.Instance.SetViewMode("{\"ViewMode\":" + (int)EUserModes.EditJobsite + "}");

            MapObjectLogic.findLocationOnLoad = true;
            WebCallsUtil.CreateDefaultJobsiteObject(PossibleShapes.Map, new Vector3(0, -.05f, 0));
        }
    }

    MapObjectLogic TryFindMapObject(out MapObjectLogic mapObject)
    {
        mapObject = FindObjectOfType<MapObjectLogic>();
        return mapObject;
    }

    bool MapLocationExists(MapObjectLogic mapObject)
    {
        // A location counts as set only with a non-blank address and both coordinates non-zero, so
        // a map at exactly latitude 0 reads as unset.
        return !mapObject.Address().IsNullOrWhitespace() && mapObject.Latitude() != 0f && mapObject.Longitude() != 0f;
    }
    
    
    public void ToggleAction()
    {
        StartCoroutine(WaitToToggle());
    }

    IEnumerator WaitToToggle()
    {
        yield return null;
        if (buttonIndicator.IsOut)
        {
            StartAction();
        }
        else
        {
            CancelAction();
        }
    }

    public void StartAction()
    {
        DoSpecialMapThings();
    }

    public void CancelAction()
    {
        // With the confirmation popup open, cancelling closes it and resets the indicator;
        // otherwise any map's location search is cancelled. The completion callback is invoked in
        // both cases.
        if (loadingPopup != null)
        {
            loadingPopup.Close();
            buttonIndicator.Reset();
            MyLocationCanceled?.Invoke();
        }
        else if (TryFindMapObject(out var mapObject))
        {
            mapObject.CancelFindMyLocation();
        }
        MyLocationCanceled?.Invoke();

    }
    
    
    
}
