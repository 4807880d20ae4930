/*
 * Shows a sphere sized from a radius setting, with an optional image, and exposes one
 * diameter-display flag through the editor panel. The settings are cast and stored before the base
 * ApplySettings runs, so SetSize and the other overrides find them set if the base call reaches
 * them.
 */
using Nova.Internal;
using UnityEngine;

public class SphereObjectLogic : BasicObjectLogic
{
    SphereSettingsParameter sphereSettings;

    protected override void ApplySettings()
    {
        sphereSettings = (SphereSettingsParameter)Settings;
        base.ApplySettings();
        ApplyImage(sphereSettings.ImageURL, false);
    }

    protected override void SetSize()
    {
        // Radius 3 gives a scale of 6 on each axis before conversion to meters.
        transform.localScale = new Vector3(sphereSettings.Radius * 2, sphereSettings.Radius * 2, sphereSettings.Radius * 2).ToMeters();
    }

    /// <summary>
    /// All three axis toggles write the same ShowDiameter flag.
    /// </summary>
    public override void SendShowX(bool value)
    {
        EditObject("ShowDiameter", value);
    }

    public override void SendShowY(bool value)
    {
        EditObject("ShowDiameter", value);
    }

    public override void SendShowZ(bool value)
    {
        EditObject("ShowDiameter", value);
    }

    public override void RefreshEditorList()
    {
        // The list is cleared first, so repeated calls do not stack duplicate entries; the
        // vertical position uses the bottom, not the center.
        this.MyVisibleEditors.Clear();
        this.MyVisibleEditors.Add(EditObjectPanelEditors.DescriptionContainer);
        this.MyVisibleEditors.Add(EditObjectPanelEditors.PositionContainer);
        this.MyVisibleEditors.Add(EditObjectPanelEditors.DimensionsContainer);
        this.MyVisibleEditors.Add(EditObjectPanelEditors.CustomizationsContainer);
        this.MyVisibleEditors.Add(EditObjectPanelEditors.DuplicateContainer);

        this.MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterX);
        this.MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectBottom);
        this.MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterZ);
        this.MyVisibleEditors.Add(EditObjectPanelEditors.m_ShowY);
        this.MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectDiameter);
        this.MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectColor);
        this.MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectTransparent);
        this.MyVisibleEditors.Add(EditObjectPanelEditors.m_Image);
        this.MyVisibleEditors.Add(EditObjectPanelEditors.uploadImageButton);
    }

    public override bool ShowX()
    {
        return false;
    }

    public override bool ShowY()
    {
        // Only the Y toggle reports the diameter flag; X and Z always report false.
        return (Settings as SphereSettingsParameter).ShowDiameter;
    }

    public override bool ShowZ()
    {
        return false;
    }


}
