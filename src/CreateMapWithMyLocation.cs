/*
 * Handles a button press that takes the user to a jobsite map. If a map object exists and already
 * has an address and nonzero coordinates, it is selected and a popup offers to look up the
 * location again; if a map exists without a location, it is selected and its location is looked up
 * at once. Otherwise the menu switches to jobsite editing, the view mode is set, a flag is raised
 * for the next loaded map to find its location, and a default map object is created.
 */
using TalraRix.Utilities;
using UnityEngine;
using UnityEngine.UI;
using TalraRix.Json;
using TalraRix.AppData;
using Sirenix.Utilities;

public class CreateMapWithMyLocation : MonoBehaviour
{
    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(DoSpecialMapThings);
    }

    private void DoSpecialMapThings()
    {
        MapObjectLogic mapToCheck;
        // The returned MapObjectLogic works as a condition through Unity's object-to-bool
        // conversion, so a missing map goes to the later branches.
        if (TryFindMapObject(out mapToCheck) && MapLocationExists(mapToCheck))
        {
            mapToCheck.SendSelectObject();
            LoadingPopup.CreateNew("Map already exists")
             .AddButton(FindObjectOfType<MapObjectLogic>().FindMyLocation, "Use Location")
             .AddCloseButton("Cancel");

        }
        else if(mapToCheck != null && !MapLocationExists(mapToCheck)){
            mapToCheck.SendSelectObject();
            mapToCheck.FindMyLocation();
        }
        else
        {
            WebCallsUtil.SetMenuState(EUserModes.EditJobsite);
            IXTELIXSingleton<CommLineIn>.Instance.SetViewMode("{\"ViewMode\":" + 4.ToString() + "}");
            MapObjectLogic.findLocationOnLoad = true;
            WebCallsUtil.CreateDefaultJobsiteObject(PossibleShapes.Map, new Vector3(0, -0.05f, 0)); 
        }
    }

    MapObjectLogic TryFindMapObject(out MapObjectLogic mapObject) {
        mapObject = FindObjectOfType<MapObjectLogic>();
        return mapObject;
    }

    bool MapLocationExists(MapObjectLogic mapObject) {
        // A latitude or longitude of exactly zero counts as no location, even when an address is
        // present.
        return !mapObject.Address().IsNullOrWhitespace() && mapObject.Latitude() != 0 && mapObject.Longitude() != 0;
    }
}
