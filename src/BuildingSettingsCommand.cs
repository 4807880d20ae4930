/*
 * Wraps a BuildingSettingParameter. On Execute, it runs the base step, pushes the settings to a
 * jobsite panel manager if one exists in the scene, and then raises the static SettingChanged
 * event.
 */
using System;
using Battlehub.RTEditor;
using UnityEngine;

public class BuildingSettingsCommand : AbstractCommand
{
    private BuildingSettingParameter mSettings;

    public static event Action<BuildingSettingParameter> SettingChanged;

    public BuildingSettingsCommand (AbstractParameter aObjectSettings) : base(aObjectSettings)
    {
        this.mSettings = aObjectSettings as BuildingSettingParameter;
    }

    public override void Execute ()
    {
        base.Execute ();
        // The scene search returns null when no such panel manager exists, and the null check then
        // skips the panel update without stopping the event.
        _3DLPEditJobsitePanelManager jobsitePanels = GameObject.FindObjectOfType<_3DLPEditJobsitePanelManager> ();
        if (jobsitePanels != null)
        {
            jobsitePanels.UpdateBuildingSettings (this.mSettings);
        }
        SettingChanged?.Invoke (this.mSettings);
    }
}
