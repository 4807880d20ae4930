using UnityEngine;

/// <summary>
/// Cylinder lying along z (a pipe): the upright cylinder mesh turned 90 degrees about x, then by
/// its rotation about y. Its size is its length and its radius half its height.
/// </summary>
public class ZCylinderObjectLogic : BasicObjectLogic
{
    protected ZCylinderSettingsParameter zCylinderSettings;

    protected override void ApplySettings()
    {
        // The cast throws if Settings is not a ZCylinderSettingsParameter. It is assigned before
        // the base call so SetSize and SetAngle find it set if that call reaches them.
        zCylinderSettings = (ZCylinderSettingsParameter)Settings;
        base.ApplySettings();
        ApplyImage(zCylinderSettings.ImageURL, false);
    }

    protected override void SetSize()
    {
        float t_Diameter = zCylinderSettings.Radius * 2f;
        // y gets half of Size because the length lies along the mesh's y before the 90 degree
        // turn. With the defaults, 2 × 1.64042 = 3.28084 and 6.56168 × 0.5 = 3.28084, so all three
        // scales match before ToMeters.
        transform.localScale = new Vector3(t_Diameter, zCylinderSettings.Size * 0.5f, t_Diameter).ToMeters();
    }

    protected override void SetAngle()
    {
        // x stays at 90 to lay the mesh along z, and Rotation only turns it about y.
        transform.localEulerAngles = new Vector3(90, zCylinderSettings.Rotation, 0);
    }

    public override void RefreshEditorList()
    {
        // Cleared first so repeated calls don't stack duplicate entries.
        MyVisibleEditors.Clear();
        MyVisibleEditors.Add(EditObjectPanelEditors.DescriptionContainer);
        MyVisibleEditors.Add(EditObjectPanelEditors.PositionContainer);
        MyVisibleEditors.Add(EditObjectPanelEditors.DimensionsContainer);
        MyVisibleEditors.Add(EditObjectPanelEditors.CustomizationsContainer);
        MyVisibleEditors.Add(EditObjectPanelEditors.DuplicateContainer);

        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterX);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectBottom);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterZ);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ShowX);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ShowY);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectSize);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectDiameter);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectRotation);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectColor);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectTransparent);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_Image);
        MyVisibleEditors.Add(EditObjectPanelEditors.uploadImageButton);
    }
}
