/*
 * Data for a sketchpad pen line: an X, Y, Z point and an array of line positions.
 */
using UnityEngine;

public class AddSketchpadPenLineParameter : AbstractParameter
{
    public float X;
    public float Y;
    public float Z;

    public Vector3[] lrPositions;
}
