using UnityEngine;

/// <summary>
/// A 3D model from the model library. The model's own scale when it arrives is its default size
/// (DefaultL, DefaultD, DefaultW feet); the settings' length, depth and width stretch it from
/// there. The model keeps its own materials.
/// </summary>
public class CustomObjectLogic : BasicObjectLogic
{
    /// <summary>
    /// The model's scale at its default size.
    /// </summary>
    public Vector3 customObjectDefaultScale = Vector3.one;

    protected CustomSettingsParameter customSettings;

    protected void Awake()
    {
        customObjectDefaultScale = transform.localScale;
    }

    protected override void ApplySettings()
    {
        customSettings = (CustomSettingsParameter)Settings;
        base.ApplySettings();
    }

    protected override void SetSize()
    {
        transform.localScale = new Vector3(
            Stretch(customObjectDefaultScale.x, customSettings.Length, customSettings.DefaultL),
            Stretch(customObjectDefaultScale.y, customSettings.Depth, customSettings.DefaultD),
            Stretch(customObjectDefaultScale.z, customSettings.Width, customSettings.DefaultW));
    }

    /// <summary>
    /// A default size of 0 (unknown) keeps the model's own scale on that axis.
    /// </summary>
    private static float Stretch(float aDefaultScale, float aSize, float aDefaultSize)
    {
        return aDefaultSize > 0 ? aDefaultScale * aSize / aDefaultSize : aDefaultScale;
    }

    protected override void SetAngle()
    {
        transform.localEulerAngles = new Vector3(customSettings.RotationX, customSettings.Rotation, customSettings.Angle);
    }

    protected override void SetShaderAndColor()
    {
    }

    public override void RefreshEditorList()
    {
        MyVisibleEditors.Clear();
        MyVisibleEditors.Add(EditObjectPanelEditors.DescriptionContainer);
        MyVisibleEditors.Add(EditObjectPanelEditors.PositionContainer);
        MyVisibleEditors.Add(EditObjectPanelEditors.DimensionsContainer);
        MyVisibleEditors.Add(EditObjectPanelEditors.CustomizationsContainer);
        MyVisibleEditors.Add(EditObjectPanelEditors.DuplicateContainer);
        MyVisibleEditors.Add(EditObjectPanelEditors.change3DObject);

        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterX);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectBottom);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterZ);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ShowX);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ShowY);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ShowZ);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectLength);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectWidth);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectHeight);
        MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectRotation);
    }
}
