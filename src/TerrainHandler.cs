using System;
using UnityEngine;

/// <summary>
/// Gives the ground of the jobsite its surface: one material per TerrainTypes value. The chosen
/// ground is kept in DoNotDestroyData, and groundChanged tells the menus, which take their
/// background from it. The order of TerrainTypes is the order of the ground numbers stored in
/// the settings.
/// </summary>
public class TerrainHandler : MonoBehaviour
{
    public enum TerrainTypes
    {
        NONE,
        CONCRETE,
        ASPHALT,
        SAND,
        DIRT,
        GRASS,
        WATER,
        STONE
    }

    /// <summary>
    /// Raised with the ground number after the ground changed.
    /// </summary>
    public static event Action<int> groundChanged;

    [SerializeField]
    private Renderer groundRenderer;
    [SerializeField]
    private Material[] groundMaterials;

    private int mCurrentGround = -1;

    public void SelectTexture(int aGround)
    {
        if (aGround == mCurrentGround)
        {
            return;
        }
        mCurrentGround = aGround;
        IXTELIXSingleton<DoNotDestroyData>.Instance.mCurrentTerrainIndex = aGround;

        if (groundRenderer != null && groundMaterials != null && aGround >= 0 && aGround < groundMaterials.Length)
        {
            groundRenderer.sharedMaterial = groundMaterials[aGround];
        }
        groundChanged?.Invoke(aGround);
    }
}
