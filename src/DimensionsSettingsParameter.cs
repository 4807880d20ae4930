/*
 * Dimension line settings: the base object settings plus two end points, an offset, a vertical
 * offset and a label text.
 */
using System;

[Serializable]
public class DimensionsSettingsParameter : BaseObjectSettingsParameter {
    public float X1;

    public float Y1;

    public float Z1;

    public float X2;

    public float Y2;

    public float Z2;

    public float Offset;

    public float YOffset;

    public string Text;
}
