using UnityEngine;

/// <summary>
/// A ground area: a flat box on the terrain layer whose image starts at its origin.
/// </summary>
public class GroundObjectLogic : BoxObjectLogic
{
    protected override void ApplySettings()
    {
        base.ApplySettings();
        gameObject.layer = (int)ObjectLayer.TERRAIN;
        gameObject.tag = TagsUtil.GroundObject;
    }

    /// <summary>
    /// After the ground was moved or scaled in the scene its settings take its new place and
    /// size (feet, z the other way) and its origin moves to its place; the caller then reports
    /// the ground to the page. A copy (aDuplicateID) is finalised on its own logic, so the reset
    /// is the same for it.
    /// </summary>
    public void ResetOrigin(int aDuplicateID = -1)
    {
        GroundSettingsParameter t_Settings = Settings as GroundSettingsParameter;
        if (t_Settings == null)
        {
            return;
        }
        Vector3 t_Position = transform.localPosition.ToFeet();
        Vector3 t_Size = transform.localScale.ToFeet();
        t_Settings.X = t_Position.x;
        t_Settings.Y = t_Position.y;
        t_Settings.Z = -t_Position.z;
        t_Settings.Length = Mathf.Abs(t_Size.x);
        t_Settings.Depth = Mathf.Abs(t_Size.y);
        t_Settings.Width = Mathf.Abs(t_Size.z);
        t_Settings.OriginX = t_Settings.X;
        t_Settings.OriginY = t_Settings.Y;
        t_Settings.OriginZ = t_Settings.Z;
    }
}
