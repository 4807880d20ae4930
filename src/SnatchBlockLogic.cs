using System.Collections.Generic;
using Battlehub.RTCommon;
using Rigging;
using UnityEngine;

/// <summary>
/// A snatch block: a sheave of Diameter in a block Size high (metres). snapPoints[2] is the eye on
/// top, Size above the sheave centre; snapPoints[0] and [1] are where the sling leaves the sheave
/// on either side, Diameter/2 from the centre along the block's z (the factory turns a block 90 degrees about y
/// to line its sheaves up with X pick points). An original block drives its
/// mirrored copies.
/// </summary>
[System.Serializable]
public class SnatchBlockLogic : BaseLogic
{
    #region Variables

    private GameObject m_body;
    private Color m_currentColor = new Color(0.1f, 0.3f, 0.8f);
    private readonly Color m_selectedColor = new Color(1f, 0.6f, 0f);
    private InputAxis m_mirrorAxis = InputAxis.None;

    public List<GameObject> snapPoints = new List<GameObject>();

    #endregion Variables

    #region Properties

    /// <summary>
    /// Setting the size or the diameter moves the snap points (and the sheave) to match.
    /// </summary>
    public float Size
    {
        get { return m_size; }
        set { m_size = value; UpdateSnapPoints(); }
    }
    private float m_size = 0.457f;

    public float Diameter
    {
        get { return m_diameter; }
        set { m_diameter = value; UpdateSnapPoints(); }
    }
    private float m_diameter = 0.305f;

    public bool IsOriginal { get; set; }
    public GameObject OriginalSnatchblock { get; set; }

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

    public new void Init()
    {
        base.Init();
        LayerDescription = LayerType.SNATCH_BLOCK;
        ObjectDescription = "Snatch Block";
        MyDisplayName = "Snatch Block";
        IsOriginal = true;
    }

    /// <summary>
    /// Builds the block at its current Size and Diameter; a mirror copy is no original. An
    /// original joins the rigging controller's layers (neither the factory nor the add command
    /// tracks a block, and its panel and the plan files work on its layer).
    /// </summary>
    public void CreateSnatchblock(bool isMirror)
    {
        Init();
        IsOriginal = !isMirror;
        if (IsOriginal)
        {
            IXTELIXSingleton<RiggingController>.Instance.AddToTrack(gameObject);
        }
        if (m_body == null)
        {
            m_body = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
            m_body.name = "SnatchBlockBody";
            m_body.transform.SetParent(transform);
            m_body.transform.localPosition = Vector3.zero;
            m_body.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
        }
        SetColor(m_currentColor);
        UpdateSnapPoints();
    }

    /// <summary>
    /// Builds the block from a plan's size and diameter, given in feet or metres as the plan's
    /// units are.
    /// </summary>
    public void CreateSnatchblockFromFile(float size, float diameter, bool isMirror)
    {
        Size = MathUtil.ConvertToMeters(size);
        Diameter = MathUtil.ConvertToMeters(diameter);
        CreateSnatchblock(isMirror);
    }

    /// <summary>
    /// Places the sheave body and the three snap points for the current Size and Diameter.
    /// </summary>
    public void UpdateSnapPoints()
    {
        while (snapPoints.Count < 3)
        {
            GameObject sp = new GameObject("SnatchSnapPoint" + snapPoints.Count);
            sp.transform.SetParent(transform);
            snapPoints.Add(sp);
        }
        snapPoints[0].transform.localPosition = new Vector3(0, 0, Diameter / 2f);
        snapPoints[1].transform.localPosition = new Vector3(0, 0, -Diameter / 2f);
        snapPoints[2].transform.localPosition = new Vector3(0, Size, 0);
        if (m_body != null)
        {
            m_body.transform.localScale = new Vector3(Diameter, Size / 8f, Diameter);
        }
    }

    #region Colors

    public override void SetNormalColors()
    {
        SetColor(m_currentColor);
    }

    public void SetSelectedColors()
    {
        SetColor(m_selectedColor);
    }

    private void SetColor(Color c)
    {
        MeshRenderer mr = m_body != null ? m_body.GetComponent<MeshRenderer>() : GetComponent<MeshRenderer>();
        if (mr != null && mr.material != null)
        {
            mr.material.color = c;
        }
    }

    #endregion Colors

    #region Mirrors

    /// <summary>
    /// Makes this copy the mirror of original on axis (Y stands for the XZ mirror).
    /// </summary>
    public void PostCopyInit(InputAxis axis, GameObject original)
    {
        SnatchBlockLogic orig = original.GetComponent<SnatchBlockLogic>();
        base.Init();
        LayerDescription = LayerType.SNATCH_BLOCK;
        ObjectDescription = "Snatch Block";
        IsOriginal = false;
        m_mirrorAxis = axis;
        RelativeToObj = orig.RelativeToObj;
        CopyLook(orig);
        MMirrorXObject = MMirrorZObject = MMirrorXZObject = null;
        CopySize(orig);
        CopyPlace(orig);
    }

    protected override void CopyLook(BaseLogic original)
    {
        base.CopyLook(original);
        OriginalSnatchblock = original.gameObject;
        m_currentColor = ((SnatchBlockLogic)original).m_currentColor;
    }

    protected override void CopySize(BaseLogic original)
    {
        SnatchBlockLogic orig = (SnatchBlockLogic)original;
        Size = orig.Size;
        Diameter = orig.Diameter;
        Weight = orig.Weight;
        Capacity = orig.Capacity;
        UpdateSnapPoints();
    }

    protected override void MirrorFlips(out bool flipX, out bool flipZ)
    {
        flipX = m_mirrorAxis != InputAxis.Z;
        flipZ = m_mirrorAxis != InputAxis.X;
    }

    #endregion Mirrors
}
