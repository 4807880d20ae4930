using System;

/// <summary>
/// AssetVersionParameter class stores the Asset Version received from the serve 
/// </summary>
/// <description>
/// AssetVersionParameter class created to store the Asset version 
/// </description>
/// <code>
/// {
///  "assetName": "C1_Simple_Block_SE.unity3d",
///  "assetVersion": 1
/// }
/// </code>
[Serializable]
public class AssetVersionParameter : AbstractParameter 
{
    /// <summary>
    /// A null or empty name makes the caller ignore assetVersion and keep its own version.
    /// </summary>
    public string assetName;
    public int assetVersion;
}
