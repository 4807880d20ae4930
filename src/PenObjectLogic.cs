/*
 * Draws a freehand pen stroke as a local-space LineRenderer built from the stored settings, and
 * adds one capsule collider per segment so the stroke can be hit. ApplySettings clamps the
 * thickness, places the object, then calls SetPositions and CreatePenColliders in that order. A
 * thicker yellow copy of the line, the highlight, is created on first selection, then kept in step
 * by SetPositions and shown or hidden on select and unselect. CreateJobsiteObject reads the line's
 * points back, sends them to the web host as a new Pen object, and destroys this one.
 */
using UnityEngine;
using Nova.Internal;
using LitJson;
using System.Linq;

public class PenObjectLogic : BasicObjectLogic
{
    private LineRenderer lineRenderer;
    private PenObjectSettingsParameter parameter;

    private LineRenderer highlight;
    private float highlightThickness = 1.5f;
    private Color highlightColor = Color.yellow;

    protected override void ApplySettings()
    {
        base.ApplySettings();

        parameter = mObjectSettings as PenObjectSettingsParameter;

        // Thickness below 1 is raised to 1 and written back into the settings, so the colliders
        // and Thickness() both see the clamped value.
        if (parameter.PenThickness < 1)
        {
            parameter.PenThickness = 1;
        }

        // The Z sign is flipped between the settings' axes and Unity's, and the value is converted
        // to meters; the same value is passed on as the collider offset.
        transform.position = new Vector3(parameter.X, parameter.Y, -parameter.Z).ToMeters();

        Vector3 vPositon = new Vector3(parameter.X, parameter.Y, -parameter.Z).ToMeters();

        SetPositions(parameter, vPositon);
        CreatePenColliders(parameter.LineRendererPositions.Select(x => (Vector3)x).ToArray(), vPositon, parameter.PenThickness);
    }

    public override void ObjectDestroyed()
    {
        base.ObjectDestroyed();
    }

    private void SetPositions(PenObjectSettingsParameter parameter, Vector3 location)
    {
        if (lineRenderer == null)
        {
            if (!TryGetComponent(out lineRenderer))
            {
                lineRenderer = gameObject.AddComponent<LineRenderer>();
            }
        }

        // Each call makes its own material instance, so tinting it does not change the shared
        // asset or other pens.
        lineRenderer.material = Instantiate(Resources.Load<Material>("SketchPad/Sketchpad2PenMat"));

        lineRenderer.material.color = Color.white;

        // Points are local, so the stroke moves with the object's transform.
        lineRenderer.useWorldSpace = false;

        // With no stored points, a closed 10-by-10 square in local units is used (the first point
        // repeats at the end), and it is stored back into the settings.
        if (parameter.LineRendererPositions == null || parameter.LineRendererPositions.Length == 0)
        {
            parameter.LineRendererPositions = new Vector3Serializable[]
            {
                new Vector3Serializable(0,0,0),
                new Vector3Serializable(0,0,10),
                new Vector3Serializable(-10,0,10),
                new Vector3Serializable(-10,0,0),
                new Vector3Serializable(0,0,0)
            };
        }

        lineRenderer.positionCount = parameter.LineRendererPositions.Length;

        lineRenderer.SetPositions(parameter.LineRendererPositions.Select(x => (Vector3)x).ToArray());

        if (highlight != null)
        {
            highlight.positionCount = lineRenderer.positionCount;
            highlight.SetPositions(parameter.LineRendererPositions.Select(x => (Vector3)x).ToArray());

            // This check runs before the main line's width is overwritten below, so the highlight
            // is resized only when the thickness has changed; e.g. thickness 2 gives a highlight
            // width of 3.
            if (lineRenderer.startWidth != parameter.PenThickness || lineRenderer.endWidth != parameter.PenThickness)
            {
                highlight.startWidth = parameter.PenThickness * highlightThickness;
                highlight.endWidth = parameter.PenThickness * highlightThickness;
            }
        }

        lineRenderer.startWidth = parameter.PenThickness;
        lineRenderer.endWidth = parameter.PenThickness;

        lineRenderer.startColor = ColorUtil.ColorFromHex(parameter.strColor);
        lineRenderer.endColor = ColorUtil.ColorFromHex(parameter.strColor);
    }

    /// <summary>
    /// Returns the line's points as JSON, shifted so their average X and Z is zero while Y is kept;
    /// e.g. points (0,0,0) and (4,2,0) average to (2,0,0) and become (-2,0,0) and (2,2,0).
    /// </summary>
    private string GetPositions()
    {
        lineRenderer = GetComponent<LineRenderer>();

        Vector3[] positions = new Vector3[lineRenderer.positionCount];

        lineRenderer.GetPositions(positions);

        Vector3 origin = new Vector3(positions.Average(x => x.x), 0, positions.Average(x => x.z));

        Vector3Serializable[] vecPositions = new Vector3Serializable[positions.Length];

        for (int i = 0; i < positions.Length; i++)
        {
            vecPositions[i] = (Vector3Serializable)(positions[i] - origin);
        }

        return JsonMapper.ToJson(vecPositions);
    }

    public override void CreateJobsiteObject()
    {
        LineRenderer lineRenderer = GetComponent<LineRenderer>();

        Vector3[] positions = new Vector3[lineRenderer.positionCount];

        lineRenderer.GetPositions(positions);

        // The average of all points on all three axes, converted to feet, becomes the new object's
        // position, with Z sign-flipped when sent.
        Vector3 vecPos = new Vector3(positions.Average(x => x.x), positions.Average(x => x.y), positions.Average(x => x.z)).ToFeet();

        // The color and thickness are fixed values here rather than this pen's own; the points go
        // in as raw JSON, not as a quoted string.
        WebCallsUtil.ExternalCall("CreateJobsiteObject",
            "{" + WebCallsUtil.CreateParamNoBrackets("Shape", (int)PossibleShapes.Pen) + "," +
            WebCallsUtil.CreateParamNoBrackets("X", vecPos.x) + "," +
            WebCallsUtil.CreateParamNoBrackets("Y", vecPos.y) + "," +
            WebCallsUtil.CreateParamNoBrackets("Z", -vecPos.z) + "," +
            WebCallsUtil.CreateParamNoBrackets("strColor", "#000000") + "," +
            WebCallsUtil.CreateParamNoBrackets("PenThickness", 1) + "," +
            WebCallsUtil.CreateParamNoBracketsNonString("LineRendererPositions", GetPositions()) +
        "}");

        Destroy(gameObject);
    }

    private void CreatePenColliders(Vector3[] points, Vector3 location, float thickness)
    {
        // Old colliders are found by name; Unity's Destroy takes effect after the current frame.
        foreach (Transform child in transform)
        {
            if (child.name == "PenCollider")
            {
                Destroy(child.gameObject);
            }
        }

        // One capsule per pair of neighbouring points: n points give n-1 capsules, and 0 or 1
        // point gives none.
        for (int i = 0; i < points.Length - 1; i++)
        {
            GameObject gameObject = new GameObject("PenCollider");
            CapsuleCollider maskPointCol = gameObject.AddComponent<CapsuleCollider>();

            gameObject.transform.SetParent(transform);
            Vector3 pointOffset = points[i + 1] - points[i];

            // The radius equals the line width, so the capsule is twice as wide as the drawn line;
            // its height is the segment length.
            maskPointCol.radius = thickness;
            maskPointCol.height = Vector3.Distance(points[i], points[i + 1]);

            // The capsule sits at the segment midpoint, offset by location, and its Y axis, the
            // capsule's length axis, is turned along the segment.
            gameObject.transform.position = (points[i]) + (pointOffset / 2) + location;
            gameObject.transform.up = pointOffset;
        }
    }

    /// <summary>
    /// Only pens on the obstruction layer get editor handles, and those can move only in X and Z,
    /// with no rotation.
    /// </summary>
    public override void AddExposeToEditorAndLockAxes()
    {
        if (ObjectLayer != ObjectLayer.OBSTRUCTION)
        {
            return;
        }

        base.AddExposeToEditorAndLockAxes();

        lockAxes.PositionY = true;
        lockAxes.RotationX = true;
        lockAxes.RotationY = true;
        lockAxes.RotationZ = true;
    }

    public override void RefreshEditorList()
    {
        this.MyVisibleEditors.Add(EditObjectPanelEditors.DescriptionContainer);
        this.MyVisibleEditors.Add(EditObjectPanelEditors.PositionContainer);
        this.MyVisibleEditors.Add(EditObjectPanelEditors.DimensionsContainer);
        this.MyVisibleEditors.Add(EditObjectPanelEditors.CustomizationsContainer);

        this.MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterX);
        this.MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterY);
        this.MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectCenterZ);
        this.MyVisibleEditors.Add(EditObjectPanelEditors.m_ObjectColor);
        this.MyVisibleEditors.Add(EditObjectPanelEditors.m_Thickness);
    }

    public override bool ShowX()
    {
        return false;
    }

    public override bool ShowY()
    {
        return false;
    }

    public override bool ShowZ()
    {
        return false;
    }

    public override float Thickness()
    {
        return parameter.PenThickness;
    }

    /// <summary>
    /// Needs ApplySettings to have run, since it reads lineRenderer and parameter.
    /// </summary>
    public override void OnSelected(bool bFromWeb)
    {
        base.OnSelected(bFromWeb);

        if (highlight == null)
        {
            // The highlight is a child at local zero with identity rotation, so its local points
            // line up exactly with the main line.
            GameObject obj = new GameObject("Highlight");
            obj.transform.SetParent(transform);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;

            highlight = obj.AddComponent<LineRenderer>();
            highlight.useWorldSpace = false;
            highlight.positionCount = lineRenderer.positionCount;
            highlight.SetPositions(parameter.LineRendererPositions.Select(x => (Vector3)x).ToArray());
            highlight.startWidth = parameter.PenThickness * highlightThickness;
            highlight.endWidth = parameter.PenThickness * highlightThickness;
            highlight.material = Instantiate(Resources.Load<Material>("SketchPad/Sketchpad2PenMatHighligher"));
            highlight.startColor = highlightColor;
            highlight.endColor = highlightColor;
            // A sorting order of -1 draws the wider highlight behind the pen line, so only its
            // edges show.
            highlight.sortingOrder = -1;
        }
        else
        {
            highlight.startWidth = parameter.PenThickness * highlightThickness;
            highlight.endWidth = parameter.PenThickness * highlightThickness;
        }

        highlight?.gameObject.SetActive(true);
    }

    public override void OnUnselected()
    {
        base.OnUnselected();
        highlight?.gameObject.SetActive(false);
    }
}
