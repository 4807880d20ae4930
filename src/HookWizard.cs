/*
 * Spawns a hook from the prefab under the jobsite and registers it for rigging tracking. If it has
 * a roll block, the hook is placed HookHeight above the first LoadLogic found, or at that height
 * over the world origin, and the roll block count is set. It is then flagged as the active hook
 * and selected.
 */
using System; using System.Collections.Generic; using UnityEngine; using UnityEngine.UI; using Battlehub.RTEditor; using Rigging; using TMPro; using Object = UnityEngine.Object; public class HookWizard : MonoBehaviour
{
    [Header("Prefabs")]
    [SerializeField] GameObject m_superHookPrefab;
    [Header("Buttons")]
    [SerializeField] Button m_createHookButton;
    /// <summary>
    /// Vertical offset in world units. For example, a LoadLogic at y = 2 puts the hook at y =
    /// 7.334.
    /// </summary>
    public float HookHeight { get; set; } = 5.334f;
    float m_legLength = 25f;
    readonly int m_partsOfLine = 1;
    public void CreateHook()
    {
        // Clearing the selection first leaves the new hook as the only selected object at the end.
        IXTELIXSingleton<A1ABHEventController>.Instance.UnSelectAll();
        GameObject superHook = Instantiate(m_superHookPrefab, Jobsite.Instance.gameObject.transform);
        var hookLogic = superHook.GetComponent<HookLogic>();
        if (null != hookLogic)
        {
            hookLogic.Init();
            hookLogic.MyDisplayName = "Hook";
        }
        IXTELIXSingleton<RiggingController>.Instance.AddToTrack(superHook, false);
        RollBlockLogic roll = superHook.GetComponentInChildren<RollBlockLogic>();
        if (null != roll)
        {
            var cranePivotInEditor = FindObjectOfType<LoadLogic>();
            if (cranePivotInEditor != null)
            {
                // Only y is offset; x and z match the LoadLogic's position.
                superHook.transform.position = new Vector3(cranePivotInEditor.transform.position.x, cranePivotInEditor.gameObject.transform.position.y + HookHeight, cranePivotInEditor.transform.position.z);
            }
            else
            {
                superHook.transform.position = new Vector3(0, HookHeight, 0);
            }
            roll.RollBlockCount = m_partsOfLine;
            roll.Init();
        }
        hookLogic.Hook = hookLogic.gameObject;
        hookLogic.ActiveHook = true;
        IXTELIXSingleton<A1ABHEventController>.Instance.SelectObject(superHook);
    }
}
