/*
 * Mesh object settings that extend the width, height and length settings with vertex points,
 * normals, triangle indices, flat UV floats, colour strings and sub-mesh end points, plus a
 * starting size and a texture file.
 */
using UnityEngine;

[System.Serializable]
public class VertObjectSettingsParameter : WidthHeightLengthSettingsParameter
{
    public string VertID = "";

    public Vector3Serializable[] VertPoints;
    public Vector3Serializable[] VertNormals;
    public int[] VertTris;
    /// <summary>
    /// These arrays start empty rather than null. VertPoints, VertNormals and VertTris have no
    /// initializer and start null.
    /// </summary>
    public float[] Uvs = new float[0];
    public string[] Colors = new string[0];
    public int[] SubMeshEndPoints = new int[0];

    public Vector3Serializable StartingSize;

    public string TextureFile;
}
