using UnityEngine;

/// <summary>
/// World positions of the face centres and corners of an object's box, taken in the object's own
/// axes: length along x (FRONT is +x), height along y (TOP is +y), width along z (RIGHT is +z).
/// </summary>
public static class FindObjectFacesHelper
{
    public static Vector3 FindTargetFaceStatic(GameObject obj, Face face)
    {
        Vector3 half = Utilities.GetObjectLHW(obj) / 2f;
        Vector3 offset = Vector3.zero;
        switch (face)
        {
            case Face.TOP: offset = new Vector3(0, half.y, 0); break;
            case Face.BOTTOM: offset = new Vector3(0, -half.y, 0); break;
            case Face.FRONT: offset = new Vector3(half.x, 0, 0); break;
            case Face.BACK: offset = new Vector3(-half.x, 0, 0); break;
            case Face.LEFT: offset = new Vector3(0, 0, -half.z); break;
            case Face.RIGHT: offset = new Vector3(0, 0, half.z); break;
        }
        return obj.transform.position + obj.transform.rotation * offset;
    }

    /// <summary>
    /// A corner of the object's box; round shapes use the box round them.
    /// </summary>
    public static Vector3 FindCorner(GameObject obj, PossibleShapes shape, RiggingSnapTarget.Corner corner)
    {
        Vector3 half = Utilities.GetObjectLHW(obj) / 2f;
        string name = corner.ToString();
        Vector3 offset = new Vector3(name.Contains("FRONT") ? half.x : -half.x,
                                     name.StartsWith("TOP") ? half.y : -half.y,
                                     name.Contains("RIGHT") ? half.z : -half.z);
        return obj.transform.position + obj.transform.rotation * offset;
    }
}
