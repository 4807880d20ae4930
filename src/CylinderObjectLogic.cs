using UnityEngine;

/// <summary>
/// Upright cylinder: its size is the height and its radius half the width. The cylinder mesh is
/// two units high, so the y scale is half the height.
/// </summary>
public class CylinderObjectLogic : BasicObjectLogic
{
    protected CylinderSettingsParameter cylinderSettings;

    protected override void ApplySettings()
    {
        cylinderSettings = (CylinderSettingsParameter)Settings;
        base.ApplySettings();
        ApplyImage(cylinderSettings.ImageURL, false);
    }

    protected override void SetSize()
    {
        float t_Diameter = cylinderSettings.Radius * 2f;
        transform.localScale = new Vector3(t_Diameter, cylinderSettings.Size * 0.5f, t_Diameter).ToMeters();
    }

    protected override void SetAngle()
    {
        transform.localEulerAngles = new Vector3(cylinderSettings.RotationX, cylinderSettings.Rotation, cylinderSettings.Angle);
    }

    public override void RefreshEditorList()
    {
        MyVisibleEditors.Clear();
        MyVisibleEditors.Add(EditObjectPanelEditors.DescriptionContainer);
        MyVisibleEditors.Add(EditObjectPanelEditors.PositionContainer);
        MyVisibleEditors.Add(EditObjectPanelEditors.DimensionsContainer);
        MyVisibleEditors.Add(EditObjectPanelEditors.CustomizationsContainer);
        MyVisibleEditors.Add(EditObjectPanelEditors.DuplicateContainer);

        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterX);
        // A tilted cylinder has no flat bottom, so it is placed by its centre Y.
        if (cylinderSettings.Angle != 0 || cylinderSettings.RotationX != 0)
        {
            MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterY);
        }
        else
        {
            MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectBottom);
        }
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterZ);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ShowX);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ShowY);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectHeight);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectDiameter);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectRotation);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectAngle);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectColor);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectTransparent);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_Image);
        MyVisibleEditors.Add(EditObjectPanelEditors.uploadImageButton);
    }
}
