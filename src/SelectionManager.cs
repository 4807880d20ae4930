using System;
using UnityEngine;

/// <summary>
/// The selection modes of the jobsite: adding clicked objects to the selection (multi-select)
/// and picking the buildings of the map.
/// </summary>
public class SelectionManager : MonoBehaviour
{
    /// <summary>
    /// Raised with the new state when the map-building selection mode is turned on or off.
    /// </summary>
    public event Action<bool> MapBuildingSelectToggled;

    /// <summary>
    /// Raised with the new state when the multi-select mode is turned on or off.
    /// </summary>
    public event Action<bool> MultiSelectToggled;

    private bool mMapBuildingsSelect;

    /// <summary>
    /// True while more than one object is selected.
    /// </summary>
    public static bool multipleObjectsSelected
    {
        get { return IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects.Count > 1; }
    }

    /// <summary>
    /// While set, clicks select the buildings of the map.
    /// </summary>
    public bool MapBuildingsSelect
    {
        get { return mMapBuildingsSelect; }
        set
        {
            mMapBuildingsSelect = value;
            MapBuildingSelectToggled?.Invoke(value);
        }
    }

    /// <summary>
    /// The multi-select button: while on, every clicked object is added to the selection.
    /// </summary>
    public void SetMultiSelect(bool aOn)
    {
        IXTELIXSingleton<A1ABHEventController>.Instance.IsMultiSelectButtonPressActive = aOn;
        MultiSelectToggled?.Invoke(aOn);
    }
}
