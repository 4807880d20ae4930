using System;
using UnityEngine;

/// <summary>
/// One level of a crane ("C0_L9"): a pivot placed and turned relative to the level it is
/// mounted on. The objects that make up the part are its children.
/// </summary>
public class CranePartLogic : AbstractObjectLogic
{
    /// <summary>
    /// Raised after a level took new parameters.
    /// </summary>
    public static event Action<CranePartLogic> ParameterSet;

    private CraneLevelParameters mParameter;

    public CraneLevelParameters Parameter
    {
        get { return mParameter; }
    }

    /// <summary>
    /// Places the level: X, Y and Z in feet (z the other way from the scene's) relative to its
    /// parent, turned by RotationX, RotationY and RotationZ degrees.
    /// </summary>
    public void SetParameter(CraneLevelParameters aParameter)
    {
        if (aParameter == null)
        {
            return;
        }
        mParameter = aParameter;
        mParam = aParameter;
        transform.localPosition = new Vector3(aParameter.X, aParameter.Y, -aParameter.Z).ToMeters();
        transform.localEulerAngles = new Vector3(aParameter.RotationX, aParameter.RotationY, aParameter.RotationZ);
        gameObject.layer = (int)ObjectLayer.CRANE;
        ParameterSet?.Invoke(this);
    }
}
