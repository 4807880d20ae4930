using System.Collections.Generic;
using Rigging;
using UnityEngine;

/// <summary>
/// A spreader bar: a box Length long (local z), Height high and Width wide (the bar's own scale,
/// which the edit panel and the plan files read and set), with lifting lugs on top and underneath. The holes of the upper lugs stand YUpperDistance above the bar and those of
/// the lower lugs YLowerDistance below it; the outer holes of a row are DistanceBetween*Holes
/// apart and the others evenly between them. An original bar drives its mirrored copies.
/// </summary>
[System.Serializable]
public class SpreaderbarLogic : BaseLogic
{
    public enum SpreaderbarMirrorAxis
    {
        X,
        Z,
        XZ
    }

    #region Variables

    private Color m_currentColor = new Color(0.8f, 0.6f, 0.1f);
    private readonly Color m_selectedColor = new Color(1f, 0.6f, 0f);
    private SpreaderbarMirrorAxis m_mirrorAxis;

    public LugLogic[] UpperLugArray = new LugLogic[0];
    public LugLogic[] LowerLugArray = new LugLogic[0];

    #endregion Variables

    #region Properties

    public float Length
    {
        get { return transform.localScale.z; }
        set { transform.localScale = new Vector3(Width, Height, value); }
    }

    public float Height
    {
        get { return transform.localScale.y; }
        set { transform.localScale = new Vector3(Width, value, Length); }
    }

    public float Width
    {
        get { return transform.localScale.x; }
        set { transform.localScale = new Vector3(value, Height, Length); }
    }
    public int UpperLiftingLugCount { get; set; }
    public int LowerLiftingLugCount { get; set; }
    public float DistanceBetweenUpperHoles { get; set; }
    public float DistanceBetweenLowerHoles { get; set; }
    public float YUpperDistance { get; set; }
    public float YLowerDistance { get; set; }

    public bool IsOriginal { get; set; }
    public bool BoxMirrors { get; set; }
    public GameObject OriginalSpreader { get; set; }

    public Color CurrentColor
    {
        get { return m_currentColor; }
        set
        {
            m_currentColor = value;
            SetColor(value);
        }
    }

    #endregion Properties

    /// <summary>
    /// Puts the defaults in place for a new original bar.
    /// </summary>
    public new void Init()
    {
        base.Init();
        LayerDescription = LayerType.SPREADER_BAR;
        ObjectDescription = "Spreader Bar";
        MyDisplayName = "Spreader Bar";
        IsOriginal = true;
    }

    /// <summary>
    /// Builds the body and the lugs (metres).
    /// </summary>
    public void CreateSpreaderBar(float length, float height, float width, int upperLugCount, float upperHoleDistance, float yUpper,
        int lowerLugCount, float lowerHoleDistance, float yLower)
    {
        UnparentLiftingLugs();
        transform.localScale = new Vector3(width, height, length);
        UpperLiftingLugCount = upperLugCount;
        DistanceBetweenUpperHoles = upperHoleDistance;
        YUpperDistance = yUpper;
        LowerLiftingLugCount = lowerLugCount;
        DistanceBetweenLowerHoles = lowerHoleDistance;
        YLowerDistance = yLower;

        SetColor(m_currentColor);
        RefreshLugCount();
    }

    #region Lugs

    /// <summary>
    /// Makes the lugs anew for the current counts, then spaces them.
    /// </summary>
    public void RefreshLugCount()
    {
        UpperLugArray = CreateLugs(UpperLugArray, UpperLiftingLugCount, "UpperLug");
        LowerLugArray = CreateLugs(LowerLugArray, LowerLiftingLugCount, "LowerLug");
        SetLugSpacing(true);
        SetLugSpacing(false);
    }

    private LugLogic[] CreateLugs(LugLogic[] old, int count, string lugName)
    {
        foreach (LugLogic lug in old)
        {
            if (lug != null)
            {
                Utilities.DestroyObject(lug.LugDaddy != null ? lug.LugDaddy.gameObject : lug.gameObject);
            }
        }

        LugLogic[] lugs = new LugLogic[Mathf.Max(count, 0)];
        for (int i = 0; i < lugs.Length; i++)
        {
            GameObject lugObj = new GameObject(lugName + (i + 1));
            lugObj.transform.SetParent(transform);
            LugLogic lug = lugObj.AddComponent<LugLogic>();
            GameObject snap = new GameObject(lugName + (i + 1) + "SnapSphere");
            snap.transform.SetParent(lugObj.transform);
            lug.MySnapSphere = snap.transform;
            lug.MyLiftingLugHole = snap.transform;
            lug.LugDaddy = lugObj.transform;
            lug.ParentSpreader = gameObject;
            lugs[i] = lug;
        }
        return lugs;
    }

    /// <summary>
    /// Places the upper (or lower) lugs along the bar from the hole spacing and height.
    /// </summary>
    public void SetLugSpacing(bool upper)
    {
        LugLogic[] lugs = upper ? UpperLugArray : LowerLugArray;
        float spacing = upper ? DistanceBetweenUpperHoles : DistanceBetweenLowerHoles;
        float y = upper ? Height / 2f + YUpperDistance : -Height / 2f - YLowerDistance;
        for (int i = 0; i < lugs.Length; i++)
        {
            float z = lugs.Length > 1 ? -spacing / 2f + i * spacing / (lugs.Length - 1) : 0f;
            // Placed in metres along the bar's axes, whatever the bar's scale.
            lugs[i].LugDaddy.SetParent(transform);
            lugs[i].LugDaddy.position = transform.position + transform.rotation * new Vector3(0, y, z);
            lugs[i].LugDaddy.rotation = transform.rotation;
            lugs[i].MySnapSphere.localPosition = Vector3.zero;
        }
    }

    public void UnparentLiftingLugs()
    {
        foreach (LugLogic lug in AllLugs())
        {
            lug.Unparent();
        }
    }

    public void ReparentLiftingLugs()
    {
        foreach (LugLogic lug in AllLugs())
        {
            lug.RestoreParent();
        }
    }

    private IEnumerable<LugLogic> AllLugs()
    {
        foreach (LugLogic[] lugs in new[] { UpperLugArray, LowerLugArray })
        {
            foreach (LugLogic lug in lugs)
            {
                if (lug != null)
                {
                    yield return lug;
                }
            }
        }
    }

    #endregion Lugs

    #region Colors

    public override void SetNormalColors()
    {
        SetColor(m_currentColor);
    }

    public void SetSelectedColors()
    {
        SetColor(m_selectedColor);
    }

    /// <summary>
    /// Shows the body half see-through, or solid again.
    /// </summary>
    public void SetTransparent(bool transparent)
    {
        Color c = m_currentColor;
        c.a = transparent ? 0.5f : 1f;
        SetColor(c);
    }

    private void SetColor(Color c)
    {
        MeshRenderer mr = GetComponent<MeshRenderer>();
        if (mr != null && mr.material != null)
        {
            mr.material.color = c;
        }
    }

    #endregion Colors

    #region Mirrors

    /// <summary>
    /// Makes this copy the mirror of original on axis: same size and look, mirrored place.
    /// </summary>
    public void PostCopyInit(SpreaderbarMirrorAxis axis, GameObject original)
    {
        SpreaderbarLogic orig = original.GetComponent<SpreaderbarLogic>();
        base.Init();
        LayerDescription = LayerType.SPREADER_BAR;
        ObjectDescription = "Spreader Bar";
        IsOriginal = false;
        m_mirrorAxis = axis;
        RelativeToObj = orig.RelativeToObj;
        CopyLook(orig);
        CopySize(orig);
        CopyPlace(orig);
    }

    protected override void CopyLook(BaseLogic original)
    {
        base.CopyLook(original);
        OriginalSpreader = original.gameObject;
        m_currentColor = ((SpreaderbarLogic)original).m_currentColor;
    }

    protected override void CopySize(BaseLogic original)
    {
        SpreaderbarLogic orig = (SpreaderbarLogic)original;
        Weight = orig.Weight;
        Capacity = orig.Capacity;
        CreateSpreaderBar(orig.Length, orig.Height, orig.Width, orig.UpperLiftingLugCount, orig.DistanceBetweenUpperHoles, orig.YUpperDistance,
            orig.LowerLiftingLugCount, orig.DistanceBetweenLowerHoles, orig.YLowerDistance);
    }

    protected override void MirrorFlips(out bool flipX, out bool flipZ)
    {
        flipX = m_mirrorAxis != SpreaderbarMirrorAxis.Z;
        flipZ = m_mirrorAxis != SpreaderbarMirrorAxis.X;
    }

    #endregion Mirrors
}
