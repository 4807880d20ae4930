/*
 * Parameter holding search values: a crane X range with crane Y and Z, and a load X, Y, Z
 * position.
 */
using UnityEngine;

public class SearchSettingsParameter : AbstractParameter
{
    public float craneXmax;
    public float craneXmin;
    public float craneZ;
    public float craneY;
    public float loadX;
    public float loadY;
    public float loadZ;
}
