using System;
using UnityEngine;

/// <summary>
/// A point or direction of the CRPP data model (feet). MatrixNum tells which matrix of an object
/// transforms it (2 = the object's second matrix, anything else the first).
/// </summary>
[Serializable]
public class CRPP_Vector
{
    public float X { get; set; }
    public float Y { get; set; }
    public float Z { get; set; }
    public int MatrixNum { get; set; } = 1;

    public CRPP_Vector()
    {
    }

    public CRPP_Vector(float x, float y, float z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    public float Length
    {
        get { return Mathf.Sqrt(X * X + Y * Y + Z * Z); }
    }

    public float DistanceFrom(CRPP_Vector V)
    {
        float dx = V.X - X;
        float dy = V.Y - Y;
        float dz = V.Z - Z;
        return Mathf.Sqrt(dx * dx + dy * dy + dz * dz);
    }

    /// <summary>
    /// Scales the vector to length 1; a zero vector stays zero.
    /// </summary>
    public void Normalize()
    {
        float len = Length;
        if (len == 0)
            return;

        X /= len;
        Y /= len;
        Z /= len;
    }

    public void SetEqualTo(CRPP_Vector V)
    {
        X = V.X;
        Y = V.Y;
        Z = V.Z;
        MatrixNum = V.MatrixNum;
    }

    /// <summary>
    /// Direction in the XZ plane, measured from +X toward +Z. Example: (0,0,1) gives 90 degrees.
    /// </summary>
    public float XZAngle(bool InRadians)
    {
        float a = Mathf.Atan2(Z, X);
        return InRadians ? a : a * Mathf.Rad2Deg;
    }

    /// <summary>
    /// Elevation above the XZ plane. Example: (0,1,0) gives 90 degrees, (1,0,0) gives 0.
    /// </summary>
    public float YAngle(bool InRadians)
    {
        float a = Mathf.Atan2(Y, Mathf.Sqrt(X * X + Z * Z));
        return InRadians ? a : a * Mathf.Rad2Deg;
    }

    /// <summary>
    /// Elevation of the line from this point to V, in radians unless InDegrees. With Absolute the
    /// sign is dropped, so a line going down gives the same angle as one going up.
    /// </summary>
    public float YAngleTo(CRPP_Vector V, bool InDegrees, bool Absolute)
    {
        float a = new CRPP_Vector(V.X - X, V.Y - Y, V.Z - Z).YAngle(true);
        if (Absolute)
            a = Mathf.Abs(a);
        return InDegrees ? a * Mathf.Rad2Deg : a;
    }
}
