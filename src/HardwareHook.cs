/*
 * Hook hardware data with a hook category, a user-defined hook style and three prefab slots. Init
 * hides rather than overrides the base Init, setting a headache ball, no flip or rotate, capacity
 * 2.75 and weight 0.79, and leaves Size as it is.
 */
using UnityEngine;

[System.Serializable]
public class HardwareHook : HardwareBase
{
    public enum EHookType
    {
        USER_DEFINED = 0,
        SAFETY_J
    }

    public enum E_UD_HOOKS
    {
        HEADACHE_BALL = 0,
        HOOK_BLOCK,
        REGULAR_HOOK
    }

    #region Member Variables
    public EHookType HookType { get; set; }

    public E_UD_HOOKS UD_HookType { get; set; }

    #region Hook Prefabs
    [Header("Hook Prefabs")]
    public GameObject HeadachePrefabGO;
    public GameObject HookBlockPrefabGO;
    public GameObject RegularHookPrefabGO;
    #endregion

    public void Init()
    {
        HookType = EHookType.USER_DEFINED;
        UD_HookType = E_UD_HOOKS.HEADACHE_BALL;

        Flip = false;
        Rotate = false;

        Capacity = 2.75f;
        Weight = 0.79f;

        base.Init();
    }
    #endregion
}
