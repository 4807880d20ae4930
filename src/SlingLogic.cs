using System.Collections.Generic;
using Battlehub.RTCommon;
using Rigging;
using UnityEngine;

/// <summary>
/// A sling: a cylinder between two snap targets. StartSnapTarget is the upper end and
/// EndSnapTarget the lower end (OrderEnds keeps it so). Hardware pieces hang at either end between
/// the snap target and the sling body, and an original sling drives its mirrored copies.
/// </summary>
[System.Serializable]
public class SlingLogic : BaseLogic
{
    #region Enums

    public enum SPHERE_END
    {
        START,
        END
    }

    #endregion Enums

    #region Variables

    private const int HardwareSlots = 7;

    [SerializeField]
    private RiggingSnapTarget m_startSnapTarget;

    [SerializeField]
    private RiggingSnapTarget m_endSnapTarget;

    [HideInInspector]
    [SerializeField]
    private float m_slingDiameter = 0.08f;

    private InputAxis m_mirrorAxis = InputAxis.None;
    private Color m_normalColor = new Color(0.2f, 0.2f, 0.2f);
    private readonly Color m_selectedColor = new Color(1f, 0.6f, 0f);

    // Hardware indexed by RiggingHardwareDTOPanelManager.HardwareLayer: 0-2 above, 3 middle, 4-6 below.
    private GameObject[] m_upperCustomHardware = new GameObject[HardwareSlots];
    private GameObject[] m_lowerCustomHardware = new GameObject[HardwareSlots];
    // Hardware of the objects the sling hangs from (below them) or holds up (above them).
    private GameObject[] m_upperStaticHardware = new GameObject[HardwareSlots];
    private GameObject[] m_lowerStaticHardware = new GameObject[HardwareSlots];

    public GameObject hitchStartObj;
    public GameObject hitchEndObj;
    public GameObject hitchStartCylObj;
    public GameObject hitchEndCylObj;
    public GameObject hitchStartLookAtObj;
    public GameObject hitchEndLookAtObj;

    #endregion Variables

    #region Properties

    public RiggingSnapTarget StartSnapTarget
    {
        get { return m_startSnapTarget; }
        set { m_startSnapTarget = value; }
    }

    public RiggingSnapTarget EndSnapTarget
    {
        get { return m_endSnapTarget; }
        set { m_endSnapTarget = value; }
    }

    public float SlingDiameter
    {
        get { return m_slingDiameter; }
        set
        {
            m_slingDiameter = value;
            UpdateCylinderBetweenPoints();
        }
    }

    public bool IsOriginal { get; set; }
    public GameObject OriginalSling { get; set; }

    public SlingDataDisplay SlingDataDisplay { get; private set; }

    public float NumOfWraps { get; set; }
    public float WrapSpacing { get; set; }
    public WrapDirection WrapDirection { get; set; } = WrapDirection.Z;
    public float BasketHitchLegHeight { get; set; }
    public bool HasHitch { get; private set; }
    public GameObject HitchContainer { get; private set; }

    /// <summary>
    /// The sling's ends as attached: the snap target positions, hardware included.
    /// </summary>
    public Vector3 staticAbovePoint
    {
        get { return UpperPointSnapTarget().transform.position; }
    }

    public Vector3 staticBelowPoint
    {
        get { return LowerPointSnapTarget().transform.position; }
    }

    #endregion Properties

    #region Init

    /// <summary>
    /// Puts the defaults in place. A mirror copy is no original; an original (or a sling flagged
    /// original before Init) joins the rigging controller's layers, in a new layer of its own when
    /// forceCreateNewLayer is set (the flag AddToTrack takes). Snap targets missing on the object
    /// are made as children.
    /// </summary>
    public void Init(bool isMirror = false, InputAxis mirrorAxis = InputAxis.None, bool forceCreateNewLayer = false)
    {
        base.Init();
        LayerDescription = LayerType.SLINGS;
        ObjectDescription = "Sling";
        MyDisplayName = "Sling";
        IsOriginal = !isMirror;
        m_mirrorAxis = mirrorAxis;
        Weight = 0;
        Capacity = 0;

        RiggingSnapTarget[] targets = GetComponentsInChildren<RiggingSnapTarget>();
        if (StartSnapTarget == null)
        {
            StartSnapTarget = targets.Length > 0 ? targets[0] : CreateSnapTarget("SlingStartSnapSphere");
        }
        if (EndSnapTarget == null)
        {
            EndSnapTarget = targets.Length > 1 ? targets[1] : CreateSnapTarget("SlingEndSnapSphere");
        }
        StartSnapTarget.attachedSlingLogic = this;
        EndSnapTarget.attachedSlingLogic = this;
        StartSnapTarget.SisterSnap = EndSnapTarget;
        EndSnapTarget.SisterSnap = StartSnapTarget;
        StartSnapTarget.SisterSling = gameObject;
        EndSnapTarget.SisterSling = gameObject;

        SlingDataDisplay = new SlingDataDisplay();
        SlingDataDisplay.myLogic = this;

        MeshRenderer mr = GetComponent<MeshRenderer>();
        if (mr != null && mr.material != null)
        {
            m_normalColor = mr.material.color;
        }

        if (IsOriginal)
        {
            IXTELIXSingleton<RiggingController>.Instance.AddToTrack(gameObject, forceCreateNewLayer);
        }
    }

    private RiggingSnapTarget CreateSnapTarget(string targetName)
    {
        GameObject go = new GameObject(targetName);
        go.transform.SetParent(transform);
        go.transform.localPosition = Vector3.zero;
        return go.AddComponent<RiggingSnapTarget>();
    }

    #endregion Init

    #region Ends

    /// <summary>
    /// The higher end's snap target; the start end when both are level.
    /// </summary>
    public RiggingSnapTarget UpperPointSnapTarget()
    {
        return StartSnapTarget;
    }

    public RiggingSnapTarget LowerPointSnapTarget()
    {
        return UpperPointSnapTarget() == StartSnapTarget ? EndSnapTarget : StartSnapTarget;
    }

    public GameObject UpperPointObj()
    {
        return UpperPointSnapTarget().gameObject;
    }

    public GameObject LowerPointObj()
    {
        return LowerPointSnapTarget().gameObject;
    }

    public GameObject UpperPointAttachedObj()
    {
        RiggingSnapTarget st = UpperPointSnapTarget();
        return st.AttachedTarget != null ? st.AttachedTarget : (st.transform.parent != null ? st.transform.parent.gameObject : st.gameObject);
    }

    public GameObject LowerPointAttachedObj()
    {
        RiggingSnapTarget st = LowerPointSnapTarget();
        return st.AttachedTarget != null ? st.AttachedTarget : (st.transform.parent != null ? st.transform.parent.gameObject : st.gameObject);
    }

    /// <summary>
    /// Upper end of the sling body: the upper snap point less the hardware hanging there.
    /// </summary>
    public Vector3 UpperPoint()
    {
        Vector3 top = staticAbovePoint;
        Vector3 bottom = staticBelowPoint;
        return top + (bottom - top).normalized * UpperHardwareLength();
    }

    public Vector3 LowerPoint()
    {
        Vector3 top = staticAbovePoint;
        Vector3 bottom = staticBelowPoint;
        return bottom + (top - bottom).normalized * LowerHardwareLength();
    }

    /// <summary>
    /// Swaps the snap targets when the start end has gone below the end end.
    /// </summary>
    public void OrderEnds()
    {
        if (StartSnapTarget.transform.position.y < EndSnapTarget.transform.position.y)
        {
            RiggingSnapTarget temp = StartSnapTarget;
            StartSnapTarget = EndSnapTarget;
            EndSnapTarget = temp;
            UpdateCylinderBetweenPoints();
        }
    }

    public bool IsAttachedToLoad()
    {
        GameObject lower = LowerPointAttachedObj();
        return lower != null && lower.GetComponentInParent<Battlehub.RTEditor.LoadLogic>() != null;
    }

    public List<GameObject> GetSlingCylinderSnapTargets()
    {
        List<GameObject> list = new List<GameObject>();
        foreach (SlingCylinder sc in GetComponentsInChildren<SlingCylinder>())
        {
            list.Add(sc.gameObject);
        }
        return list;
    }

    #endregion Ends

    #region Measures

    public float GetLegLength()
    {
        return Vector3.Distance(UpperPoint(), LowerPoint());
    }

    public float GetLegHeight()
    {
        return Mathf.Abs(UpperPoint().y - LowerPoint().y);
    }

    /// <summary>
    /// Angle of the sling above the horizontal, in degrees: 90 for a vertical sling.
    /// </summary>
    public float MyAngle()
    {
        float length = GetLegLength();
        if (length <= 0)
        {
            return 0;
        }

        return Mathf.Asin(Mathf.Clamp(GetLegHeight() / length, -1f, 1f)) * Mathf.Rad2Deg;
    }

    #endregion Measures

    #region Drawing

    /// <summary>
    /// Lays the sling body from UpperPoint to LowerPoint (a cylinder 2 high at scale 1) and the
    /// hardware pieces along the line from the upper snap to the lower snap.
    /// </summary>
    public void UpdateCylinderBetweenPoints(GameObject movedObj = null, SPHERE_END fixedEnd = SPHERE_END.START)
    {
        if (StartSnapTarget == null || EndSnapTarget == null || isBeingDestroyed)
        {
            return;
        }

        Vector3 top = staticAbovePoint;
        Vector3 bottom = staticBelowPoint;
        Vector3 dir = (bottom - top).normalized;

        float offset = 0;
        foreach (GameObject hw in HardwareTopDown(true))
        {
            offset = PlaceHardware(hw, top, dir, offset);
        }
        offset = 0;
        foreach (GameObject hw in HardwareTopDown(false))
        {
            offset = PlaceHardware(hw, bottom, -dir, offset);
        }

        Vector3 upper = UpperPoint();
        Vector3 lower = LowerPoint();
        Vector3 diff = upper - lower;

        List<Transform> ends = DetachEnds();
        transform.position = lower + diff / 2.0f;
        transform.rotation = Quaternion.identity;
        if (diff.sqrMagnitude > 0)
        {
            transform.up = diff;
        }
        transform.localScale = new Vector3(SlingDiameter, diff.magnitude / 2.0f, SlingDiameter);
        ReattachEnds(ends);
    }

    private float PlaceHardware(GameObject hw, Vector3 from, Vector3 dir, float offset)
    {
        float length = HardwareLength(hw);
        hw.transform.position = from + dir * (offset + length / 2.0f);
        return offset + length;
    }

    // Snap targets still under the sling keep their world place while the sling is moved.
    private List<Transform> DetachEnds()
    {
        List<Transform> ends = new List<Transform>();
        foreach (RiggingSnapTarget st in new[] { StartSnapTarget, EndSnapTarget })
        {
            if (st.transform.parent == transform)
            {
                st.transform.SetParent(null);
                ends.Add(st.transform);
            }
        }
        return ends;
    }

    private void ReattachEnds(List<Transform> ends)
    {
        foreach (Transform t in ends)
        {
            t.SetParent(transform);
        }
    }

    public void SetSlingCylindersActive(bool isActive)
    {
        foreach (SlingCylinder sc in GetComponentsInChildren<SlingCylinder>())
        {
            sc.SetMaterialActive(isActive);
        }
    }

    /// <summary>
    /// Hides the sling while one of its ends is dragged to another target.
    /// </summary>
    public void AttachmentChanging()
    {
        MeshRenderer mr = GetComponent<MeshRenderer>();
        if (mr != null)
        {
            mr.enabled = false;
        }
        SetSlingCylindersActive(false);
    }

    public void UpdateDiameter(float newDiameter)
    {
        SlingDiameter = newDiameter;
        if (HasHitch)
        {
            CreateBasketChockerHitch(BasketHitchLegHeight, NumOfWraps, WrapSpacing, WrapDirection);
        }
    }

    #endregion Drawing

    #region Colors

    public void ChangeSlingColor(Color newColor)
    {
        m_normalColor = newColor;
        SetColor(newColor);
    }

    public void ChangeSlingToChain()
    {
        ChangeSlingColor(new Color(0.45f, 0.45f, 0.45f));
    }

    public void ChangeSlingToSynthetic()
    {
        ChangeSlingColor(new Color(0.9f, 0.75f, 0.1f));
    }

    public void ChangeSlingToWireRope()
    {
        ChangeSlingColor(new Color(0.2f, 0.2f, 0.2f));
    }

    public void SetSelectedColors()
    {
        SetColor(m_selectedColor);
    }

    public override void SetNormalColors()
    {
        SetColor(m_normalColor);
    }

    private void SetColor(Color c)
    {
        MeshRenderer mr = GetComponent<MeshRenderer>();
        if (mr != null && mr.material != null)
        {
            mr.material.color = c;
            if (HasHitch)
            {
                new SlingWrapping().UpdateColorAndMat(gameObject);
            }
        }
    }

    #endregion Colors

    #region Mirrors

    /// <summary>
    /// Mirrors both points across the load's centre: X flips the load's local x, Z its local z,
    /// and Y (the XZ mirror) both.
    /// </summary>
    public StartEndPoints FindMirrorPoint(InputAxis axis, StartEndPoints points)
    {
        return new StartEndPoints(MirrorPoint(axis, points.start), MirrorPoint(axis, points.end));
    }

    private Vector3 MirrorPoint(InputAxis axis, Vector3 point)
    {
        Transform center = Load != null ? Load.transform : null;
        Vector3 local = center != null ? center.InverseTransformPoint(point) : point;
        if (axis == InputAxis.X || axis == InputAxis.Y)
        {
            local.x = -local.x;
        }
        if (axis == InputAxis.Z || axis == InputAxis.Y)
        {
            local.z = -local.z;
        }
        return center != null ? center.TransformPoint(local) : local;
    }

    /// <summary>
    /// Puts each mirror's ends at the mirrored places of this sling's ends.
    /// </summary>
    public void UpdateSlingMirrors()
    {
        UpdateMirror(MMirrorXObject, InputAxis.X);
        UpdateMirror(MMirrorZObject, InputAxis.Z);
        UpdateMirror(MMirrorXZObject, InputAxis.Y);
    }

    /// <summary>
    /// As UpdateSlingMirrors, and the mirrors also take this sling's size, name and weight.
    /// </summary>
    public override void UpdateMirrors()
    {
        foreach (SlingLogic mirror in Mirrors<SlingLogic>())
        {
            mirror.m_slingDiameter = SlingDiameter;
            mirror.MyDisplayName = MyDisplayName;
            mirror.Weight = Weight;
            mirror.Capacity = Capacity;
            mirror.OriginalSling = gameObject;
        }
        UpdateSlingMirrors();
    }

    private void UpdateMirror(GameObject mirrorObj, InputAxis axis)
    {
        SlingLogic mirror = mirrorObj != null ? mirrorObj.GetComponent<SlingLogic>() : null;
        if (mirror == null || mirror.StartSnapTarget == null)
        {
            return;
        }

        StartEndPoints points = FindMirrorPoint(axis, new StartEndPoints(StartSnapTarget.transform.position, EndSnapTarget.transform.position));
        mirror.StartSnapTarget.transform.position = points.start;
        mirror.EndSnapTarget.transform.position = points.end;
        mirror.UpdateCylinderBetweenPoints();
    }

    #endregion Mirrors

    #region Hitch

    /// <summary>
    /// Wraps the sling's lower end around the load as a basket (legHeight above the wrap) or a
    /// choker (legHeight 0), along the load's X or Z side.
    /// </summary>
    public void CreateBasketChockerHitch(float legHeight, float numOfWraps, float wrapSpacing, WrapDirection wrapDirection)
    {
        RemoveBasketChockerHitch();
        BasketHitchLegHeight = legHeight;
        NumOfWraps = numOfWraps;
        WrapSpacing = wrapSpacing;
        WrapDirection = wrapDirection;

        GameObject load = LowerPointAttachedObj();
        Battlehub.RTEditor.LoadLogic ll = load != null ? load.GetComponentInParent<Battlehub.RTEditor.LoadLogic>() : null;
        if (ll == null)
        {
            return;
        }

        HitchContainer = new GameObject(MyDisplayName + "_Hitch");
        HitchContainer.transform.SetParent(Jobsite.Instance.transform);
        HasHitch = true;

        SlingWrapping wrapping = new SlingWrapping();
        bool round = ll.MyShape == PossibleShapes.Cylinder || ll.MyShape == PossibleShapes.ZCylinder || ll.MyShape == PossibleShapes.Sphere;
        if (round)
        {
            wrapping.CreateCylinderSlingWrapZ(this);
        }
        else if (wrapDirection == WrapDirection.X || wrapDirection == WrapDirection.Sling2)
        {
            wrapping.CreateBoxSlingWrapX(this);
        }
        else
        {
            wrapping.CreateBoxSlingWrapZ(this);
        }
    }

    public void RemoveBasketChockerHitch()
    {
        if (HitchContainer != null)
        {
            Utilities.DestroyObject(HitchContainer);
        }
        HitchContainer = null;
        HasHitch = false;
        hitchStartObj = hitchEndObj = hitchStartCylObj = hitchEndCylObj = hitchStartLookAtObj = hitchEndLookAtObj = null;
    }

    #endregion Hitch

    #region Hardware

    /// <summary>
    /// Sets or clears (null) the sling's own hardware in a layer slot: above the sling at its upper
    /// end, or below it at its lower end.
    /// </summary>
    public void AddCustomHardware(GameObject hardware, int layer, bool isAbove)
    {
        SetHardware(isAbove ? m_upperCustomHardware : m_lowerCustomHardware, hardware, layer);
    }

    public GameObject GetCustomHardware(int layer, bool isAbove)
    {
        return (isAbove ? m_upperCustomHardware : m_lowerCustomHardware)[layer];
    }

    /// <summary>
    /// Sets or clears the hardware of the object at one end of the sling: isBelow for hardware
    /// below the object the sling hangs from (at the sling's upper end), else for hardware above
    /// the object the sling holds up (at its lower end).
    /// </summary>
    public void AddStaticCustomHardware(GameObject hardware, int layer, bool isBelow)
    {
        SetHardware(isBelow ? m_upperStaticHardware : m_lowerStaticHardware, hardware, layer);
    }

    public GameObject GetStaticCustomHardware(int layer, bool isBelow)
    {
        return (isBelow ? m_upperStaticHardware : m_lowerStaticHardware)[layer];
    }

    public void DestroyStaticHardware(bool isBelow)
    {
        GameObject[] slots = isBelow ? m_upperStaticHardware : m_lowerStaticHardware;
        for (int i = 0; i < slots.Length; i++)
        {
            SetHardware(slots, null, i);
        }
    }

    public int BelowCustomHardwareCount()
    {
        int count = 0;
        foreach (GameObject go in m_lowerCustomHardware)
        {
            if (go != null)
            {
                count++;
            }
        }
        return count;
    }

    private void SetHardware(GameObject[] slots, GameObject hardware, int layer)
    {
        if (slots[layer] != null && slots[layer] != hardware)
        {
            Utilities.DestroyObject(slots[layer]);
        }
        slots[layer] = hardware;
        if (hardware != null)
        {
            hardware.transform.SetParent(Jobsite.Instance.transform);
        }
        UpdateCylinderBetweenPoints();
    }

    // The pieces at one end in order from the top: the hanging object's hardware, then the sling's.
    private List<GameObject> HardwareTopDown(bool upperEnd)
    {
        List<GameObject> list = new List<GameObject>();
        if (upperEnd)
        {
            for (int i = 4; i < HardwareSlots; i++)
            {
                if (m_upperStaticHardware[i] != null)
                {
                    list.Add(m_upperStaticHardware[i]);
                }
            }
            for (int i = 0; i < 3; i++)
            {
                if (m_upperCustomHardware[i] != null)
                {
                    list.Add(m_upperCustomHardware[i]);
                }
            }
        }
        else
        {
            // Listed from the lower end upward: the held object's hardware, then the sling's.
            for (int i = 2; i >= 0; i--)
            {
                if (m_lowerStaticHardware[i] != null)
                {
                    list.Add(m_lowerStaticHardware[i]);
                }
            }
            for (int i = HardwareSlots - 1; i >= 4; i--)
            {
                if (m_lowerCustomHardware[i] != null)
                {
                    list.Add(m_lowerCustomHardware[i]);
                }
            }
        }
        return list;
    }

    private float UpperHardwareLength()
    {
        float length = 0;
        foreach (GameObject go in HardwareTopDown(true))
        {
            length += HardwareLength(go);
        }
        return length;
    }

    private float LowerHardwareLength()
    {
        float length = 0;
        foreach (GameObject go in HardwareTopDown(false))
        {
            length += HardwareLength(go);
        }
        return length;
    }

    private float HardwareLength(GameObject hardware)
    {
        CustomHardwareInfo info = hardware.GetComponent<CustomHardwareInfo>();
        return info != null ? info.DistanceBetweenConnectionPoints() : 0;
    }

    #endregion Hardware

    new void OnDestroy()
    {
        isBeingDestroyed = true;
        RemoveBasketChockerHitch();
        base.OnDestroy();
    }
}
