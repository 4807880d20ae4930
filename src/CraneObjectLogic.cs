using UnityEngine;

/// <summary>
/// A crane that comes as one 3D model: a custom object on the crane layer.
/// </summary>
public class CraneObjectLogic : CustomObjectLogic
{
    protected override void ApplySettings()
    {
        base.ApplySettings();
        gameObject.layer = (int)ObjectLayer.CRANE;
        ApplyLayerToChildren();
    }
}
