/*
 * Base component for rigging wizards, holding four serialized hardware records and a snap-sphere
 * prefab. Init runs each non-null record's own Init to set its defaults. CreateLug(bool, ...)
 * builds a cylinder-and-cube lug under this object with a tagged snap sphere for slings, while the
 * other Create methods only fill the hook record when it is still null and return null. The public
 * properties have empty setters, so assigning through them leaves the fields unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class WizardBase : MonoBehaviour
{
    #region Member Variables
    #region Tool Prefabs
    [Header("Base Wizard Prefabs")]
    [SerializeField, Space(20)]
    private GameObject snapSpherePrefab;
    #endregion

    #region Tools
    [SerializeField] private HardwareHook m_hardwareHook;
    public HardwareHook HardwareHook { get { return m_hardwareHook; } set { } }

    [SerializeField]
    private HardwareLiftingLug m_harwareLiftingLug;
    public HardwareLiftingLug HarwareLiftingLug { get { return m_harwareLiftingLug; } set { } }

    [SerializeField]
    private HardwareLink m_hardwareLink;
    public HardwareLink HardwareLink { get { return m_hardwareLink; } set { } }

    [SerializeField]
    private HardwareShackle m_hardwareShackle;
    public HardwareShackle HardwareShackle { get { return m_hardwareShackle; } set { } }
    #endregion
    #endregion

    #region Member Functions
    /// <summary>
    /// Each call goes through the field's declared type, so the derived Init runs rather than
    /// HardwareBase's empty one.
    /// </summary>
    public void Init()
    {
        if (m_hardwareHook != null)
        {
            m_hardwareHook.Init();
        }

        if(m_harwareLiftingLug != null)
        {
            m_harwareLiftingLug.Init();
        }

        if(m_hardwareLink != null)
        {
            m_hardwareLink.Init();
        }

        if(m_hardwareShackle != null)
        {
            m_hardwareShackle.Init();
        }
    }

    #region Hardware Modifiers
    public GameObject CreateLug(bool bUpperLug, Vector3 attachToFace, float yDistance)
    {
        List<GameObject> lugPoints = new List<GameObject>();

        // Upper lugs negate yDistance, and with it every scale below: yDistance 2 gives shank
        // (0.5, 2, 2) and hole (2, 0.25, 2) for a lower lug, and the sign-flipped values for an
        // upper one.
        if (bUpperLug)
            yDistance *= -1;

        // The empty parent is created at the world origin and groups the shank and hole.
        GameObject parent = new GameObject();
        GameObject liftPoint = GameObject.CreatePrimitive(PrimitiveType.Cylinder); // lifting lug
        GameObject snapSphere = Instantiate(snapSpherePrefab);
        liftPoint.transform.Rotate(Vector3.forward, 90);  // make cylinder touch ground.
        GameObject shank = GameObject.CreatePrimitive(PrimitiveType.Cube);

        parent.name = "LugClone";
        liftPoint.name = "LiftingLugHole";
        shank.name = "LiftingLugShank";

        shank.transform.localScale = new Vector3(yDistance * 0.25f, yDistance, yDistance);
        liftPoint.transform.localScale = new Vector3(yDistance, yDistance * 0.125f, yDistance);
        Vector3 position = attachToFace;
        // The hole has no parent yet, so this is a world position; the SetParent calls below keep
        // world positions, leaving it at attachToFace.
        liftPoint.transform.localPosition = position;
        shank.transform.SetParent(parent.transform);
        liftPoint.transform.SetParent(parent.transform);
        // SetParent keeps world placement, so the group is not offset by this object's transform
        // at creation.
        parent.transform.SetParent(transform);
        // World scale is set to 0.25 before parenting; SetParent then adjusts the local scale so
        // the hole's scale doesn't change it.
        snapSphere.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
        snapSphere.transform.SetParent(liftPoint.transform);
        snapSphere.transform.localPosition = Vector3.zero;
        // The SlingSnap tag has to exist in the project's tag list, or Unity throws on this
        // assignment.
        snapSphere.tag = "SlingSnap";
        var description = parent.AddComponent<Description>();
        description.description = "Lifting Lug";
        lugPoints.Add(parent);
        return parent;

    }

    public GameObject CreateLug(HardwareHook.EHookType _hookType, HardwareHook.E_UD_HOOKS _udHookType, bool _rotate, bool _flip, float _size, float _weight, float _capacity)
    {
        // Arguments are stored only when no hook record exists yet; with an existing record they
        // are ignored, and null is returned either way.
        if (m_hardwareHook == null)
        {
            m_hardwareHook = new HardwareHook();

            m_hardwareHook.HookType = _hookType;
            m_hardwareHook.UD_HookType = _udHookType;

            m_hardwareHook.Flip = _flip;
            m_hardwareHook.Rotate = _rotate;

            m_hardwareHook.Size = _size;
            m_hardwareHook.Weight = _weight;
            m_hardwareHook.Capacity = _capacity;
        }

        return null;
    }

    /// <summary>
    /// Same body as the hook-based CreateLug: fills m_hardwareHook only when it is null and returns
    /// null.
    /// </summary>
    public GameObject CreateHook(HardwareHook.EHookType _hookType, HardwareHook.E_UD_HOOKS _udHookType, bool _rotate, bool _flip, float _size, float _weight, float _capacity)
    {

        if (m_hardwareHook == null)
        {
            m_hardwareHook = new HardwareHook();

            m_hardwareHook.HookType = _hookType;
            m_hardwareHook.UD_HookType = _udHookType;

            m_hardwareHook.Flip = _flip;
            m_hardwareHook.Rotate = _rotate;

            m_hardwareHook.Size = _size;
            m_hardwareHook.Weight = _weight;
            m_hardwareHook.Capacity = _capacity;
        }

        return null;
    }

    /// <summary>
    /// Same as CreateHook: fills m_hardwareHook only when it is null and returns null.
    /// </summary>
    public GameObject CreateLink(HardwareHook.EHookType _hookType, HardwareHook.E_UD_HOOKS _udHookType, bool _rotate, bool _flip, float _size, float _weight, float _capacity)
    {
        if (m_hardwareHook == null)
        {
            m_hardwareHook = new HardwareHook();

            m_hardwareHook.HookType = _hookType;
            m_hardwareHook.UD_HookType = _udHookType;

            m_hardwareHook.Flip = _flip;
            m_hardwareHook.Rotate = _rotate;

            m_hardwareHook.Size = _size;
            m_hardwareHook.Weight = _weight;
            m_hardwareHook.Capacity = _capacity;
        }

        return null;
    }

    /// <summary>
    /// Same as CreateHook: fills m_hardwareHook only when it is null and returns null.
    /// </summary>
    public GameObject CreateShackle(HardwareHook.EHookType _hookType, HardwareHook.E_UD_HOOKS _udHookType, bool _rotate, bool _flip, float _size, float _weight, float _capacity)
    {
        if (m_hardwareHook == null)
        {
            m_hardwareHook = new HardwareHook();

            m_hardwareHook.HookType = _hookType;
            m_hardwareHook.UD_HookType = _udHookType;

            m_hardwareHook.Flip = _flip;
            m_hardwareHook.Rotate = _rotate;

            m_hardwareHook.Size = _size;
            m_hardwareHook.Weight = _weight;
            m_hardwareHook.Capacity = _capacity;
        }

        return null;
    }
    #endregion
    #endregion
}
