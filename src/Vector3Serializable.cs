using System;
using UnityEngine;

/// <summary>
/// A point that JSON can carry (public X, Y, Z fields), converted to and from Vector3.
/// </summary>
[Serializable]
public class Vector3Serializable
{
    public float X;
    public float Y;
    public float Z;

    public Vector3Serializable()
    {
    }

    public Vector3Serializable(float aX, float aY, float aZ)
    {
        X = aX;
        Y = aY;
        Z = aZ;
    }

    public static implicit operator Vector3(Vector3Serializable aVector)
    {
        return new Vector3(aVector.X, aVector.Y, aVector.Z);
    }

    public static implicit operator Vector3Serializable(Vector3 aVector)
    {
        return new Vector3Serializable(aVector.x, aVector.y, aVector.z);
    }
}
