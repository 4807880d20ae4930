/*
 * Link data with three prefab slots; its Init, hiding the base one, clears flip and rotate and
 * sets capacity 2.75 and weight 0.79.
 */
using UnityEngine;

[System.Serializable]
public class HardwareLink : HardwareBase
{
    #region Link Prefabs
    [Header("Link Prefabs")]
    public GameObject MasterLinkPrefabGO;
    public GameObject PearLinkPrefabGO;
    public GameObject RingPrefabGO;
    #endregion

    public void Init()
    {
        Flip = false;
        Rotate = false;

        Capacity = 2.75f;
        Weight = 0.79f;

        base.Init();
    }
}
