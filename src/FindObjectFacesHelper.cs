using UnityEngine;

/// <summary>
/// World points on an object's faces and corners, along the object's own axes: front is +x and
/// back -x (its length), top +y and bottom -y (its height), right +z and left -z (its width).
/// </summary>
public static class FindObjectFacesHelper
{
    /// <summary>
    /// The centre of face aFace of aObject.
    /// </summary>
    public static Vector3 FindTargetFaceStatic(GameObject aObject, Face aFace)
    {
        Vector3 t_Center;
        Vector3 t_Half = HalfSize(aObject, out t_Center);
        Transform t_Transform = aObject.transform;
        switch (aFace)
        {
            case Face.TOP:
                return t_Center + t_Transform.up * t_Half.y;
            case Face.BOTTOM:
                return t_Center - t_Transform.up * t_Half.y;
            case Face.FRONT:
                return t_Center + t_Transform.right * t_Half.x;
            case Face.BACK:
                return t_Center - t_Transform.right * t_Half.x;
            case Face.RIGHT:
                return t_Center + t_Transform.forward * t_Half.z;
            case Face.LEFT:
                return t_Center - t_Transform.forward * t_Half.z;
            default:
                return t_Center;
        }
    }

    /// <summary>
    /// Corner aCorner of aObject. The corners of a round shape (cylinder, sphere) lie on its
    /// rim, half-way between its front or back and its left or right.
    /// </summary>
    public static Vector3 FindCorner(GameObject aObject, PossibleShapes aShape, RiggingSnapTarget.Corner aCorner)
    {
        Vector3 t_Center;
        Vector3 t_Half = HalfSize(aObject, out t_Center);
        if (aShape == PossibleShapes.Cylinder || aShape == PossibleShapes.Sphere || aShape == PossibleShapes.ZCylinder)
        {
            t_Half.x *= 0.70710678f;
            t_Half.z *= 0.70710678f;
        }
        string t_Name = aCorner.ToString();
        float t_Up = t_Name.StartsWith("TOP") ? 1f : -1f;
        float t_Front = t_Name.Contains("FRONT") ? 1f : -1f;
        float t_Right = t_Name.EndsWith("RIGHT") ? 1f : -1f;
        Transform t_Transform = aObject.transform;
        return t_Center
            + t_Transform.right * (t_Half.x * t_Front)
            + t_Transform.up * (t_Half.y * t_Up)
            + t_Transform.forward * (t_Half.z * t_Right);
    }

    /// <summary>
    /// Half the object's size along its own axes, and the world centre of what it shows.
    /// </summary>
    private static Vector3 HalfSize(GameObject aObject, out Vector3 aCenter)
    {
        Transform t_Transform = aObject.transform;
        Quaternion t_Rotation = t_Transform.rotation;
        t_Transform.rotation = Quaternion.identity;
        Renderer t_Renderer = aObject.GetComponent<Renderer>(); // its own body, not what hangs on it (snap spheres)
        Bounds t_Bounds = t_Renderer != null ? t_Renderer.bounds : Utilities.ComputeBounds(aObject);
        t_Transform.rotation = t_Rotation;
        aCenter = t_Transform.position + t_Rotation * (t_Bounds.center - t_Transform.position);
        return t_Bounds.extents;
    }
}
