/*
 * Binds one importable plan entry to a toggle in a shared group. SetLiftPlan stores the entry's
 * index, name and callback, turns the toggle off, adds it to the group, subscribes to its Toggled
 * event and shows the plan name. Turning the toggle on reports that index and name through the
 * stored callback.
 */
using Battlehub.RTSaveLoad;
using NovaEditors;
using NovaSamples.UIControls;
using System;
using UnityEngine;


public class SelectPlanVisuals : ToggleVisuals
{
    int index;
    string lpName;
    public Toggle toggle;
    private Action<int, string> liftPlanSelected;

    public void SetLiftPlan(_3DLPImportLiftPlanPanelManager.ImportPlanData  userData)
    {
        index = userData.index;
        lpName = userData.planName;
        liftPlanSelected = userData.callback;
        toggle.ToggledOn = false;
        userData.toggleGroup.AddToggle(toggle);
        toggle.RemoveAllListeners();
        toggle.Toggled += ToggleClicked;
        Label.Text = userData.planName;
    }

    private void ToggleClicked(Toggle Toggle, bool isOn)
    {
        // Turning the toggle off does nothing, so the callback only sees selections.
        if(isOn)
        {
            liftPlanSelected?.Invoke(index, lpName);
        }
    }
}
