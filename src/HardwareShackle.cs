/*
 * Shackle data with three prefab slots; its Init, hiding the base one, clears flip and rotate and
 * sets capacity 2.75 and weight 0.79.
 */
using UnityEngine;

[System.Serializable]
public class HardwareShackle : HardwareBase
{
    #region Shackle Prefabs
    [Header("Shackle Prefabs")]
    public GameObject BoltTypePrefabGO;
    public GameObject RoundPinPrefabGO;
    public GameObject ScrewPinPrefabGO;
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
