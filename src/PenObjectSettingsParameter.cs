/*
 * Serializable pen stroke settings. The line positions start as one point at the origin, the
 * thickness defaults to 1, and the constructor sets the color to "#000000".
 */
using System;
using UnityEngine;

[Serializable]
public class PenObjectSettingsParameter : BaseObjectSettingsParameter {
	public Vector3Serializable[] LineRendererPositions = new Vector3Serializable[] {
        new Vector3Serializable( 0f, 0f, 0f ),
    };

    public float PenThickness = 1f;

    public PenObjectSettingsParameter()
    {
        strColor = "#000000";
    }
}
