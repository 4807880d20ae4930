/*
 * Draws a ground grid of pooled line renderers and text labels and sizes it to fit the scene.
 * Object, crane-level and removal events feed CheckPoints or CheckAllPoints, which track the
 * furthest extents along X and mirrored Z and call ResizeGrid when they grow; unit and
 * grid-setting changes also resize. ResizeGrid picks a fixed-size rigging grid or an extent-driven
 * lift-plan grid by active sub-app, and both lay out geometry through Spacing, DrawLineX/Z and
 * DrawTextX/Z. The lists filled while drawing are what the color, thickness, material, text-size
 * and label-visibility setters later walk. Settings must be loaded before any resize does work, so
 * Awake waits for them before applying defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using TMPro;
using Rigging;
using UnityEngine.UI;

public class IXTELIXGrid : IXTELIXSingleton<IXTELIXGrid>
{
    #region Variables
    [Header("Grid")]
    [SerializeField] private Transform gridContainer;
    [SerializeField] private GameObject originXLine;
    [SerializeField] private GameObject originZLine;
    [SerializeField] private GameObject originYLine; //start and end text for height grid

    [Header("Grid Sizing")]
    [SerializeField] private GameObject gridTextX; //grid spacing text prefab

    [SerializeField] private GameObject gridTextZ; //grid spacing text prefab
    [SerializeField] private GameObject gridLinePrefab; //line renderer for each grid spacing

    [Header("Grid Thickness")]
    [SerializeField] private float lineThickness = .2f;
    [SerializeField] private Material defaultLinematerial;
    [SerializeField] private Material ixtelixLineMaterial;
    [SerializeField] private Material activeMaterial;

    [Header("Grid Color")]
    private Color currentColorX = Color.black;

    private Color currentColorZ = Color.black;
    public bool IsGridSeeThrough { get; set; }
    /// <summary>
    /// Lines and labels drawn by the latest resize; the setters below restyle only what is in these
    /// lists, and each resize clears them before drawing again.
    /// </summary>
    private List<GameObject> gridLinesX = new();
    private List<GameObject> gridLinesZ = new();
    private List<GameObject> gridTextLabelsZ = new();
    private List<GameObject> gridTextLabelsX = new();

    /// <summary>
    /// Distance between grid lines in view units; each resize overwrites it from settings, and it
    /// falls back to 10 when the setting is 0.
    /// </summary>
    private float lineSpacing = 10f;
    private float gridHeight = .1f;
    /// <summary>
    /// Extra increments added past the computed grid extent on every side; set by SetNumberOfRows.
    /// </summary>
    private float bufferLines = 0f;
    /// <summary>
    /// When true, UpdateGridHeight lifts the grid and origin lines to the highest object in the
    /// active rigging layer.
    /// </summary>
    private bool showAtLayer = false;

    /// <summary>
    /// Idle objects waiting for reuse; GetLine, GetTextX and GetTextZ dequeue from these, and each
    /// pooled object's return action puts it back.
    /// </summary>
    private Queue<PoolObject> linePool = new();
    private Queue<PoolObject> textXPool = new();
    private Queue<PoolObject> textZPool = new();

    /// <summary>
    /// Scene extents that size the lift-plan grid. X is world X; Z values are stored negated, so a
    /// positive Z extent comes from objects at negative world Z.
    /// </summary>
    [SerializeField] private float furthestPointPositiveX, furthestPointNegativeX;
    [SerializeField] private float furthestPointPositiveZ, furthestPointNegativeZ;
    /// <summary>
    /// Objects that set each extent; if one of them is edited, a full rescan is needed because
    /// CheckPoints can only grow the extents.
    /// </summary>
    [SerializeField] private GameObject furthestPosXObj, furthestNegXObj;
    [SerializeField] private GameObject furthestPosZObj, furthestNegZObj;

    #endregion Variables

    #region Getters and Setters

    /// <summary>
    /// Reports thickness on the scale SetGridThickness takes, which divides by 100; the default 0.2
    /// reads back as 20.
    /// </summary>
    public float GridThickness
    {
        get
        {
            return lineThickness * 100;
        }
    }

    #endregion Getters and Setters

    #region Monobehavior
    /// <summary>
    /// Starts on the default material; SetGridSeeThrough swaps to the other one later.
    /// </summary>
    private void Awake()
    {
        activeMaterial = defaultLinematerial;
        StartCoroutine(SetDefaultsCo());
    }

    /// <summary>
    /// Polls once per frame until settings exist, so that SetDefaults' resize is not skipped by the
    /// null-settings guard.
    /// </summary>
    private IEnumerator SetDefaultsCo()
    {
        while (SettingsManager.Instance.CurrentSettings == null)
        {
            yield return null;
        }
        SetDefaults();
    }

    /// <summary>
    /// These events are reached through their type names and outlive this component, so OnDestroy
    /// removes every handler added here to keep them from running on a destroyed grid.
    /// </summary>
    private void Start()
    {
        AddObjectCommand.ObjectCreated += ObjectsCreated;
        EditObjectCommand.ObjectEdited += ObjectEdited;

        AddCraneLevel.CraneLevelAdded += CraneLevelAdded;
        EditCraneLevelCommand.CraneLevelEdited += CraneLevelEdited;

        RemoveObjectCommand.ObjectRemoved += ObjectRemoved;
        SettingsManager.OnUnitsChanged += OnUnitsChanged;

        SettingsManager.OnGridSettingsChanged += OnGridSettingsChanged;
    }

    private void OnDestroy()
    {
        AddObjectCommand.ObjectCreated -= ObjectsCreated;
        EditObjectCommand.ObjectEdited -= ObjectEdited;

        AddCraneLevel.CraneLevelAdded -= CraneLevelAdded;
        EditCraneLevelCommand.CraneLevelEdited -= CraneLevelEdited;

        RemoveObjectCommand.ObjectRemoved -= ObjectRemoved;
        SettingsManager.OnUnitsChanged -= OnUnitsChanged;

        SettingsManager.OnGridSettingsChanged -= OnGridSettingsChanged;
    }

    /// <summary>
    /// Only ground objects and crane bases count toward the extents; a new object can only push
    /// them outward, so an incremental check is enough.
    /// </summary>
    private void ObjectsCreated(GameObject go, BaseObjectSettingsParameter settings)
    {
        if (go.tag == "GroundObject" || IsCraneBase(go)) CheckPoints(go);
    }

    /// <summary>
    /// If the edited object currently holds any extent, it may have moved inward, and CheckPoints
    /// cannot shrink an extent, so every point is rescanned instead.
    /// </summary>
    private void ObjectEdited(GameObject go, BaseObjectSettingsParameter settings)
    {
        if (go.tag == "GroundObject" || IsCraneBase(go))
        {
            if (go == furthestPosXObj || go == furthestNegXObj || go == furthestPosZObj || go == furthestNegZObj)
                CheckAllPoints();
            else
                CheckPoints(go);
        }
    }

    /// <summary>
    /// Uses the same extent rule as ObjectEdited.
    /// </summary>
    private void CraneLevelAdded(GameObject go, CraneLevelParameters craneLevelParameters)
    {
        if (go.tag == "GroundObject" || IsCraneBase(go))
        {
            if (go == furthestPosXObj || go == furthestNegXObj || go == furthestPosZObj || go == furthestNegZObj)
                CheckAllPoints();
            else
                CheckPoints(go);
        }
    }

    private void CraneLevelEdited(GameObject go, CraneLevelParameters craneLevelParameters)
    {
        if (go.tag == "GroundObject" || IsCraneBase(go))
        {
            if (go == furthestPosXObj || go == furthestNegXObj || go == furthestPosZObj || go == furthestNegZObj)
                CheckAllPoints();
            else
                CheckPoints(go);
        }
    }

    /// <summary>
    /// A removal can shrink the extents, so the whole scene is rescanned.
    /// </summary>
    private void ObjectRemoved()
    {
        CheckAllPoints();
    }

    /// <summary>
    /// Scans every CraneLogic in the scene on each call and matches by reference against its Base.
    /// </summary>
    private bool IsCraneBase(GameObject go)
    {
        CraneLogic[] cranes = FindObjectsByType<CraneLogic>(FindObjectsSortMode.None).ToArray();
        foreach (CraneLogic cl in cranes)
        {
            if (go == cl.Base)
                return true;
        }
        return false;
    }
    #endregion Monobehavior

    #region Settings
    private void OnUnitsChanged(Units units)
    {
        ResizeGrid();
    }

    private void OnGridSettingsChanged()
    {
        ResizeGrid();
    }

    /// <summary>
    /// Clears both the values and their owners; the null owners make the next CheckPoints call
    /// accept its object for all four extents, whatever its position.
    /// </summary>
    public void ResetGridPoints()
    {
        furthestPointPositiveX = 0;
        furthestPointNegativeX = 0;
        furthestPointPositiveZ = 0;
        furthestPointNegativeZ = 0;

        furthestPosXObj = null;
        furthestNegXObj = null;
        furthestPosZObj = null;
        furthestNegZObj = null;
    }

    /// <summary>
    /// Rebuilds the extents from scratch. Each CheckPoints call may trigger its own ResizeGrid, so
    /// a rescan can redraw the grid several times.
    /// </summary>
    public void CheckAllPoints()
    {
        ResetGridPoints();

        // Find All Ground Objects
        var groundObjs = GameObject.FindGameObjectsWithTag("GroundObject");
        foreach (GameObject go in groundObjs)
        {
            // Tagged ground objects are skipped when they carry a GroundObjectLogic or
            // PenObjectLogic component or have a MapObjectLogic on themselves or a parent.
            if (!CheckIfObjectHasObjectLogics(go))
            {
                CheckPoints(go);
            }
        }

        //Find All Cranes
        CraneLogic[] cranes = FindObjectsByType<CraneLogic>(FindObjectsSortMode.None).ToArray();
        foreach (CraneLogic cl in cranes)
        {
            CheckPoints(cl.Base);
        }
    }

    /// <summary>
    /// Returns false for null; otherwise true as soon as one of the three logic types is found.
    /// </summary>
    public bool CheckIfObjectHasObjectLogics(GameObject go)
    {
        if (go == null)
            return false;

        if (go.GetComponent<GroundObjectLogic>() != null)
            return true;

        // Unlike the other two checks, this one also searches the parent chain.
        if (go.GetComponentInParent<MapObjectLogic>() != null)
            return true;

        if (go.GetComponent<PenObjectLogic>() != null)
            return true;

        return false;
    }

    /// <summary>
    /// Grows the four extents to include one object's position. The first object after a reset sets
    /// all four, since their owners are null. For example, after a reset an object at (5, 0, 3)
    /// gives +X = 5, −X = 5, +Z = −3 and −Z = −3.
    /// </summary>
    public void CheckPoints(GameObject go)
    {
        if (go == null)
            return;

        Vector3 goPos = go.transform.position;
        // Stays zero, so every extent here comes from the object's position alone.
        Vector2 modelScale = Vector2.zero;

        bool change = false;

        // X PLUS
        if (furthestPosXObj == null || goPos.x + modelScale.x > furthestPointPositiveX)
        {
            // Records the new extent along with its owner, so later edits to this object trigger a
            // full rescan.
            furthestPointPositiveX = goPos.x + modelScale.x;
            furthestPosXObj = go;
            change = true;
        }

        // X MINUS
        if (furthestNegXObj == null || goPos.x - modelScale.x < furthestPointNegativeX)
        {
            furthestPointNegativeX = goPos.x - modelScale.x;
            furthestNegXObj = go;
            change = true;
        }

        // Z is mirrored here, matching the labels, where positive world Z is marked with negative
        // values.
        float zValue = -goPos.z;
        // Z PLUS
        if (furthestPosZObj == null || zValue + modelScale.y > furthestPointPositiveZ)
        {
            furthestPointPositiveZ = zValue + modelScale.y;
            furthestPosZObj = go;
            change = true;
        }

        // Z MINUS
        if (furthestNegZObj == null || zValue - modelScale.y < furthestPointNegativeZ)
        {
            furthestPointNegativeZ = zValue - modelScale.y;
            furthestNegZObj = go;
            change = true;
        }

        // Redraws only when an extent actually moved.
        if (change)
            ResizeGrid();
    }

    /// <summary>
    /// Runs once settings are available; both line colors start black, whatever is saved.
    /// </summary>
    private void SetDefaults()
    {
        
        ResizeGrid();
        SetLineXColor(Color.black);
        SetLineZColor(Color.black);
    }

    public void SetGridActive(bool val)
    {
        gridContainer.gameObject.SetActive(val);
    }

    public void SetOriginActive(bool val)
    {
        originXLine.SetActive(val);
        originZLine.SetActive(val);
    }
    public void SetOriginYActive(bool val)
    {
        originYLine.SetActive(val);
    }
    /// <summary>
    /// Applies the chosen material to every drawn line and stores it for lines drawn later. Colors
    /// are then reapplied from the saved preferences, with black as the default.
    /// </summary>
    public void SetGridSeeThrough(bool isSeeThrough)
    {
        IsGridSeeThrough = isSeeThrough;
        activeMaterial = isSeeThrough ? ixtelixLineMaterial : defaultLinematerial;
        for (int i = 0; i < gridLinesX.Count; i++)
            gridLinesX[i].GetComponent<LineRenderer>().material = activeMaterial;
        for (int i = 0; i < gridLinesZ.Count; i++)
            gridLinesZ[i].GetComponent<LineRenderer>().material = activeMaterial;

        // Reads the saved color under this key and applies it to existing and future X lines.
        SetLineXColor(PlayerPrefsUtil.GetColor("xLinesColor", Color.black));

        SetLineZColor(PlayerPrefsUtil.GetColor("zLinesColor", Color.black));
    }

    public void ShowGridAtLayer(bool _showAtLayer)
    {
        showAtLayer = _showAtLayer;
        UpdateGridHeight();
    }

    /// <summary>
    /// Sets the grid height, moves the origin lines to match, and then redraws.
    /// </summary>
    public void UpdateGridHeight()
    {
        // Show at layer height
        if (showAtLayer)
        {
            RiggingLayer riggingLayer = IXTELIXSceneManager.Instance.RDMenuDialog.GetActiveLayer();
            if (riggingLayer != null)
            {
                // Find component above 0 in the y axis
                float aboveZero = 0;
                // Keeps the highest Y among the layer's objects. The search starts at 0, so
                // objects at or below the ground never lower it.
                for (int i = 0; i < riggingLayer.LayerObjects.Count; i++)
                {
                    if (aboveZero < riggingLayer.LayerObjects[i].transform.position.y)
                    {
                        aboveZero = riggingLayer.LayerObjects[i].transform.position.y;
                    }
                }

                // The grid never sits lower than 0.1. For example, objects at Y = 3.5 and Y = −2
                // give a grid at 3.5; if every object is at or below 0, the grid sits at 0.1.
                gridHeight = (aboveZero < .1f) ? 0.1f : aboveZero;

                // make sure the origin lines don't go below the ground
                float actualZero = aboveZero<0 ? 0 : aboveZero;
                originXLine.transform.position = new Vector3(0, actualZero, 0);
                originZLine.transform.position = new Vector3(0, actualZero, 0);
            }
        }
        else // Show at ground height
        {
            originXLine.transform.position = Vector3.zero;
            originZLine.transform.position = Vector3.zero;
            gridHeight = .1f;
        }

        ResizeGrid();
    }

    /// <summary>
    /// Scales the padding by the current spacing over 10. A value of 2 adds 2 increments at spacing
    /// 10, or 1 increment at spacing 5. Spacing comes from the last resize.
    /// </summary>
    public void SetNumberOfRows(float _value)
    {
        bufferLines = _value * (lineSpacing / 10f);
        ResizeGrid();
    }

    /// <summary>
    /// Writes straight into the shared settings, so the resize that follows picks up the new
    /// spacing.
    /// </summary>
    public void SetGridSpacing(float _value)
    {
        SettingsManager.Instance.CurrentSettings.GridSpacing = _value;
        ResizeGrid();
    }

    /// <summary>
    /// Rigging Designer uses a fixed-size grid; every other sub-app sizes the grid from the tracked
    /// extents.
    /// </summary>
    public void ResizeGrid()
    {
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
            ResizeRiggingGrid();
        else
            Resize3DLiftPlanGrid();
    }

    /// <summary>
    /// Sizes the grid to the largest tracked extent, rounds it up to whole increments of the
    /// spacing, and draws lines and labels from −length to +length on both axes. Any earlier drawn
    /// objects are dropped from the lists and not put back into the pools here.
    /// </summary>
    public void Resize3DLiftPlanGrid()
    {
        if (SettingsManager.Instance.CurrentSettings == null)
        {
            return;
        }

        Settings settings = SettingsManager.Instance.CurrentSettings;

        // Refresh Grid in Order to fix graphical grid issues
        gridContainer.gameObject.SetActive(false);
        gridContainer.gameObject.SetActive(true);

        // Visibilty 
        gridContainer.gameObject.SetActive(settings.ShowGrid);

        // The origin lines follow the same setting on every resize, which overrides any earlier
        // SetOriginActive call.
        originXLine.SetActive(settings.ShowJobsiteOrigin);
        originZLine.SetActive(settings.ShowJobsiteOrigin);

        // clear line lists
        gridLinesX.Clear();
        gridLinesZ.Clear();
        gridTextLabelsZ.Clear();
        gridTextLabelsX.Clear();

        //Get Furthest Distances
        int maxPosX = (int)furthestPointPositiveX;
        // The casts truncate toward zero, so an extent of 42.7 becomes 42 and −12.9 becomes 12.
        int maxNegX = (int)Mathf.Abs(furthestPointNegativeX);
        int maxPosZ = (int)furthestPointPositiveZ;
        int maxNegZ = (int)Mathf.Abs(furthestPointNegativeZ);

        //Get Line spacing from Settings
        lineSpacing = settings.GridSpacing;

        // Okay lets check if grid spacing is 0
        // Grid Size = x Plane + lineSpacing > furthestPointPositiveX
        // x = 0/10 + 10 < 0 false no grid lines so lets make an emergency fix before moving on
        if (lineSpacing == 0)
            lineSpacing = 10f;

        // Find largest size between all values
        int maxX = (maxPosX > maxNegX) ? maxPosX : maxNegX;
        // The largest absolute extent on either axis is used, so the grid is always square around
        // the origin.
        int maxZ = (maxPosZ > maxNegZ) ? maxPosZ : maxNegZ;
        // For example, +X = 42, −X = 12, +Z = −3 and −Z = 3 give maxX = 42, maxZ = 3 and a largest
        // size of 42.
        float largestSize = (maxX > maxZ) ? maxX : maxZ;

        // Convert metrics to unit * view metric so settings are respected
        //Get straight metric 
        largestSize = (largestSize < 30) ? 30 : largestSize;
        // Sizes below 30 are raised to 30 before conversion, so even an empty scene gets a grid of
        // at least that size.
        largestSize = (int)largestSize.ConvertMetrics(fromMetric: true);

        //Nearest Multiple of Grid Spacing
        largestSize = (int)MathUtil.ToNearestMultiple(largestSize, lineSpacing, MathUtil.ROUNDING.CEILING);

        //Number of Intervals to Fill Grid
        float numIncrements = largestSize / lineSpacing;
        // The increment count is rounded up and the buffer added. For example, a size of 50 with
        // spacing 10 gives 5 increments, and a buffer of 2 makes it 7.
        numIncrements = (int)MathUtil.ToNearestMultiple(numIncrements, 1, MathUtil.ROUNDING.CEILING) + bufferLines;

        //get conversion 
        float conv = settings.Units == (int)Units.METRIC ? MathUtil.unitySpacing : 1f;

        //Calculate Length Based on Line Spacing and spacing from 0,0
        float length = numIncrements * lineSpacing / conv;

        //Draw Crosshatch
        for (int i = 0; i <= numIncrements; i++)
        {
            // Vertical Lines
            //Positive X
            DrawLineX(new Vector3(Spacing(i), gridHeight, length), new Vector3(Spacing(i), gridHeight, -(length)));
            // Each pass draws four lines: X at +i and −i, and Z at +i and −i. At i = 0 both calls
            // land on the origin, so the origin lines are drawn twice.
            DrawLineX(new Vector3(Spacing(i, true), gridHeight, length), new Vector3(Spacing(i, true), gridHeight, -(length)));
            DrawLineZ(new Vector3(length, gridHeight, Spacing(i)), new Vector3(-(length), gridHeight, Spacing(i)));
            DrawLineZ(new Vector3(length, gridHeight, Spacing(i, true)), new Vector3(-(length), gridHeight, Spacing(i, true)));

            if (settings.ShowGridLabels)
            {
                // The zero label is drawn once per axis; past that, only even steps get labels, so
                // with spacing 10 the labels fall on 0, ±20, ±40, and so on.
                if (i == 0)
                {
                    DrawTextX(new Vector3(Spacing(i), gridHeight, length), new Vector3(Spacing(i), gridHeight, -(length)), (i * lineSpacing).ToString());
                    DrawTextZ(new Vector3(length, gridHeight, Spacing(i, true)), new Vector3(-(length), gridHeight, Spacing(i, true)), (i * lineSpacing).ToString());

                }
                else if (i % 2 == 0)
                {
                    // Each DrawText call places two labels, one at each end of the line. The Z
                    // labels below have flipped signs to match the mirrored Z used in CheckPoints.
                    DrawTextX(new Vector3(Spacing(i), gridHeight, length), new Vector3(Spacing(i), gridHeight, -(length)), (i * lineSpacing).ToString());
                    DrawTextX(new Vector3(Spacing(i, true), gridHeight, length), new Vector3(Spacing(i, true), gridHeight, -(length)), (-i * lineSpacing).ToString());

                    DrawTextZ(new Vector3(length, gridHeight, Spacing(i)), new Vector3(-(length), gridHeight, Spacing(i)), (-i * lineSpacing).ToString());
                    DrawTextZ(new Vector3(length, gridHeight, Spacing(i, true)), new Vector3(-(length), gridHeight, Spacing(i, true)), (i * lineSpacing).ToString());
                }
            }
        }
    }

    /// <summary>
    /// Unlike the lift-plan grid, the size here ignores the tracked extents and starts from a fixed
    /// 15 (feet, per the inline comment), converted to view units.
    /// </summary>
    public void ResizeRiggingGrid()
    {
        if (SettingsManager.Instance.CurrentSettings == null)
        {
            return;
        }

        Settings settings = SettingsManager.Instance.CurrentSettings;

        // Refresh Grid in Order to fix graphical grid issues
        gridContainer.gameObject.SetActive(false);
        gridContainer.gameObject.SetActive(true);

        // Visibilty 
        gridContainer.gameObject.SetActive(settings.ShowGrid);
        originXLine.SetActive(settings.ShowJobsiteOrigin);
        originZLine.SetActive(settings.ShowJobsiteOrigin);

        // clear line lists
        gridLinesX.Clear();
        gridLinesZ.Clear();
        gridTextLabelsZ.Clear();
        gridTextLabelsX.Clear();

        //Get Line spacing from Settings
        lineSpacing = settings.GridSpacing;

        // Okay lets check if grid spacing is 0
        // Grid Size = x Plane + lineSpacing > furthestPointPositiveX
        // x = 0/10 + 10 < 0 false no grid lines so lets make an emergency fix before moving on
        if (lineSpacing == 0)
            lineSpacing = 10f;


        float largestSize = ExtensionMethods.ConvertMetrics(15, true); // Convert 15ft to view metric
        // largestSize becomes a count of increments from here on. For example, a converted size of
        // 15 at spacing 10 gives 1.5, which rounds up to 2 before the buffer is added.
        largestSize /= lineSpacing;
        //Number of Intervals to Fill Grid
        largestSize = (int)MathUtil.ToNearestMultiple(largestSize, 1, MathUtil.ROUNDING.CEILING) + bufferLines;
      
        //get conversion 
        float conv = settings.Units == (int)Units.METRIC ? MathUtil.unitySpacing : 1f;

        //Calculate Length Based on Line Spacing and spacing from 0,0
        float length = largestSize * lineSpacing / conv;

        //Draw Crosshatch
        for (int i = 0; i <= largestSize; i++)
        {
            // Vertical Lines
            //Positive X
            DrawLineX(new Vector3(Spacing(i), gridHeight, length), new Vector3(Spacing(i), gridHeight, -(length)));
            // Uses the same four-line crosshatch and labeling rules as Resize3DLiftPlanGrid.
            DrawLineX(new Vector3(Spacing(i, true), gridHeight, length), new Vector3(Spacing(i, true), gridHeight, -(length)));
            DrawLineZ(new Vector3(length, gridHeight, Spacing(i)), new Vector3(-(length), gridHeight, Spacing(i)));
            DrawLineZ(new Vector3(length, gridHeight, Spacing(i, true)), new Vector3(-(length), gridHeight, Spacing(i, true)));

            if (settings.ShowGridLabels)
            {
                if (i == 0)
                {
                    DrawTextX(new Vector3(Spacing(i), gridHeight, length), new Vector3(Spacing(i), gridHeight, -(length)), (i * lineSpacing).ToString());
                    DrawTextZ(new Vector3(length, gridHeight, Spacing(i, true)), new Vector3(-(length), gridHeight, Spacing(i, true)), (i * lineSpacing).ToString());                   
                }
                else if (i % 2 == 0)
                {
                    DrawTextX(new Vector3(Spacing(i), gridHeight, length), new Vector3(Spacing(i), gridHeight, -(length)), (i * lineSpacing).ToString());
                    DrawTextX(new Vector3(Spacing(i, true), gridHeight, length), new Vector3(Spacing(i, true), gridHeight, -(length)), (-i * lineSpacing).ToString());
             
                    DrawTextZ(new Vector3(length, gridHeight, Spacing(i)), new Vector3(-(length), gridHeight, Spacing(i)), (-i * lineSpacing).ToString());
                    DrawTextZ(new Vector3(length, gridHeight, Spacing(i, true)), new Vector3(-(length), gridHeight, Spacing(i, true)), (i * lineSpacing).ToString());
                }
            }
        }
    }

    /// <summary>
    /// Converts step index i into a world offset. In imperial units the divisor is 1, so i = 3 at
    /// spacing 10 gives 30, or −30 when bNegative is set. In metric units the offset is divided by
    /// MathUtil.unitySpacing.
    /// </summary>
    public float Spacing(int i, bool bNegative = false)
    {
        //translated to match tick position based on settings view metric
        var metricsMult = MathUtil.unitySpacing; //save value
        metricsMult = SettingsManager.Instance.CurrentSettings.Units != (int)Units.METRIC ? 1f : MathUtil.unitySpacing;

        if (!bNegative)
        { 
            return (float)i * lineSpacing / metricsMult;
        }
        else
        {
            return (float)(-i) * lineSpacing / metricsMult;
        }
    }

    /// <summary>
    /// Places a matching pair of labels, the top one at pos1 and the bottom one at pos2. It copies
    /// the prefab's rotation and records both in gridTextLabelsZ for later size and visibility
    /// changes.
    /// </summary>
    public void DrawTextZ(Vector3 pos1, Vector3 pos2, string label)
    {
        Settings settings = SettingsManager.Instance.CurrentSettings;
        // Reparenting under the grid container makes the label follow the container's visibility.
        PoolObject obj1 = GetTextZ();
        obj1.gameObject.transform.SetParent(gridContainer);
        obj1.gameObject.transform.position = pos1;
        obj1.gameObject.transform.localEulerAngles = gridTextZ.transform.localEulerAngles;
        GridMeasurementDisplay gmd1 = obj1.gameObject.transform.GetComponent<GridMeasurementDisplay>();
        // Marks which end of the line this label sits at; the bottom label below gets false.
        gmd1.isTopText = true;
        gmd1.measurementText.text = "Z: " + label;
        // Text color is chosen from the final string, which includes the "Z: " prefix.
        gmd1.SetTextColorBasedOnLabel(gmd1.measurementText.text);

        PoolObject obj2 = GetTextZ();
        obj2.gameObject.transform.SetParent(gridContainer);
        obj2.gameObject.transform.position = pos2;
        obj2.gameObject.transform.localEulerAngles = gridTextZ.transform.localEulerAngles;
        GridMeasurementDisplay gmd2 = obj2.gameObject.transform.GetComponent<GridMeasurementDisplay>();
        gmd2.isTopText = false;
        gmd2.measurementText.text = "Z: " + label;
        gmd2.SetTextColorBasedOnLabel(gmd2.measurementText.text);

        //toggle off the bg images
        gmd1.SetBGImageEnabled(false);
        gmd2.SetBGImageEnabled(false);

        gridTextLabelsZ.Add(obj1.gameObject);
        gridTextLabelsZ.Add(obj2.gameObject);
    }

    /// <summary>
    /// Works the same way as DrawTextZ, but with the X prefab, the "X: " prefix and the X label
    /// list.
    /// </summary>
    public void DrawTextX(Vector3 pos1, Vector3 pos2, string label)
    {
        PoolObject obj1 = GetTextX();
        obj1.gameObject.transform.SetParent(gridContainer);
        obj1.gameObject.transform.position = pos1;
        obj1.gameObject.transform.localEulerAngles = gridTextX.transform.localEulerAngles;
        GridMeasurementDisplay gmd1 = obj1.gameObject.transform.GetComponent<GridMeasurementDisplay>();
        gmd1.isTopText = true;
        gmd1.measurementText.text = "X: " + label;
        gmd1.SetTextColorBasedOnLabel(gmd1.measurementText.text);

        PoolObject obj2 = GetTextX();
        obj2.gameObject.transform.SetParent(gridContainer);
        obj2.gameObject.transform.position = pos2;
        obj2.gameObject.transform.localEulerAngles = gridTextX.transform.localEulerAngles;
        GridMeasurementDisplay gmd2 = obj2.gameObject.transform.GetComponent<GridMeasurementDisplay>();
        gmd2.isTopText = false;
        gmd2.measurementText.text = "X: " + label;
        gmd2.SetTextColorBasedOnLabel(gmd2.measurementText.text);

        //toggle off the bg images
        gmd1.SetBGImageEnabled(false);
        gmd2.SetBGImageEnabled(false);

        gridTextLabelsX.Add(obj1.gameObject);
        gridTextLabelsX.Add(obj2.gameObject);
    }

    /// <summary>
    /// Font size is the given value plus 10. This affects only labels already drawn, since labels
    /// from later resizes keep their prefab size.
    /// </summary>
    public void SetTextSize(float FontSize)
    {
        for (int i = 0; i < gridTextLabelsX.Count; i++)
            gridTextLabelsX[i].GetComponent<TextMeshPro>().fontSize = FontSize + 10;
        for (int i = 0; i < gridTextLabelsZ.Count; i++)
            gridTextLabelsZ[i].GetComponent<TextMeshPro>().fontSize = FontSize + 10;
    }

    /// <summary>
    /// Affects only the labels from the latest resize; the next resize draws labels according to
    /// settings.ShowGridLabels.
    /// </summary>
    public void ToggleGridText(bool active)
    {
        foreach (GameObject gameObj in gridTextLabelsX)
        {
            gameObj.SetActive(active);
        }
        foreach (GameObject gameObj in gridTextLabelsZ)
        {
            gameObj.SetActive(active);
        }
    }

    /// <summary>
    /// Takes a line from the pool, centers its transform between the endpoints, and styles it with
    /// the current material, X color and thickness. It is named and recorded by its index in
    /// gridLinesX.
    /// </summary>
    public void DrawLineX(Vector3 pos1, Vector3 pos2)
    {
        PoolObject line = GetLine();
        line.gameObject.name = "lineX_" + gridLinesX.Count.ToString();
        // The endpoints passed to SetPositions are not shifted by this move, because they are read
        // in world space unless the prefab sets useWorldSpace to false.
        line.gameObject.transform.position = Vector3.Lerp(pos1, pos2, 0.5f);

        LineRenderer lineRend = line.gameObject.GetComponent<LineRenderer>();
        lineRend.material = activeMaterial;
        lineRend.startColor = currentColorX;
        lineRend.endColor = currentColorX;
        lineRend.startWidth = lineThickness;
        lineRend.endWidth = lineThickness;
        lineRend.SetPositions(new Vector3[] { pos1, pos2 });

        line.gameObject.transform.SetParent(gridContainer);
      
        gridLinesX.Add(line.gameObject);        
    }

    /// <summary>
    /// Works like DrawLineX, but uses the Z color and the Z list.
    /// </summary>
    public void DrawLineZ(Vector3 pos1, Vector3 pos2)
    {
        PoolObject line = GetLine();
        line.gameObject.name = "lineZ_" + gridLinesZ.Count.ToString();
        line.gameObject.transform.position = Vector3.Lerp(pos1, pos2, 0.5f);

        LineRenderer lineRend = line.gameObject.GetComponent<LineRenderer>();
        lineRend.material = activeMaterial;
        lineRend.startColor = currentColorZ;
        lineRend.endColor = currentColorZ;
        lineRend.startWidth = lineThickness;
        lineRend.endWidth = lineThickness;
        lineRend.SetPositions(new Vector3[] { pos1, pos2 });

        line.gameObject.transform.SetParent(gridContainer);

        gridLinesZ.Add(line.gameObject);
    }

    /// <summary>
    /// Reuses a queued line if one is waiting; otherwise it creates one from the prefab and
    /// attaches a PoolObject whose return action puts that same instance back in linePool.
    /// </summary>
    private PoolObject GetLine()
    {
        if (linePool.Count > 0)
        {
            PoolObject obj = linePool.Dequeue();
            // Pooled objects come back inactive, so they are reactivated before reuse.
            obj.gameObject.SetActive(true);
            return obj;
        }

        GameObject grid = Instantiate(gridLinePrefab);
        PoolObject line = grid.AddComponent<PoolObject>();
        line.SetReturnAction(() => 
        { 
            linePool.Enqueue(line); 
        });
        return line;
    }

    /// <summary>
    /// Uses the same reuse-or-create pattern as GetLine, with the X label prefab and textXPool.
    /// </summary>
    private PoolObject GetTextX()
    {
        if (textXPool.Count > 0)
        {
            PoolObject obj = textXPool.Dequeue();
            obj.gameObject.SetActive(true);
            return obj;
        }

        GameObject grid = Instantiate(gridTextX);
        PoolObject text = grid.AddComponent<PoolObject>();
        text.SetReturnAction(() =>
        {
            textXPool.Enqueue(text);
        });
        return text;
    }

    /// <summary>
    /// Uses the same reuse-or-create pattern as GetLine, with the Z label prefab and textZPool.
    /// </summary>
    private PoolObject GetTextZ()
    {
        if (textZPool.Count > 0)
        {
            PoolObject obj = textZPool.Dequeue();
            obj.gameObject.SetActive(true);
            return obj;
        }

        GameObject grid = Instantiate(gridTextZ);
        PoolObject text = grid.AddComponent<PoolObject>();
        text.SetReturnAction(() =>
        {
            textZPool.Enqueue(text);
        });
        return text;
    }

    /// <summary>
    /// Stores the color for lines drawn later and recolors every X line already drawn.
    /// </summary>
    public void SetLineXColor(UnityEngine.Color color)
    {
        currentColorX = color;
        for (int i = 0; i < gridLinesX.Count; i++)
        {
            gridLinesX[i].GetComponent<LineRenderer>().startColor = color;
            gridLinesX[i].GetComponent<LineRenderer>().endColor = color;
        }
    }

    public void SetLineZColor(UnityEngine.Color color)
    {
        currentColorZ = color;
        for (int i = 0; i < gridLinesZ.Count; i++)
        {
            gridLinesZ[i].GetComponent<LineRenderer>().startColor = color;
            gridLinesZ[i].GetComponent<LineRenderer>().endColor = color;
        }
    }

    /// <summary>
    /// Takes thickness on a 0–100 style scale and divides it by 100; for example, 20 becomes a
    /// width of 0.2. It applies to existing lines and to lines drawn later.
    /// </summary>
    public void SetGridThickness(float _value)
    {
        lineThickness = _value / 100;
        for (int i = 0; i < gridLinesX.Count; i++)
        {
            gridLinesX[i].GetComponent<LineRenderer>().startWidth = lineThickness;
            gridLinesX[i].GetComponent<LineRenderer>().endWidth = lineThickness;
        }

        for (int i = 0; i < gridLinesZ.Count; i++)
        {
            gridLinesZ[i].GetComponent<LineRenderer>().startWidth = lineThickness;
            gridLinesZ[i].GetComponent<LineRenderer>().endWidth = lineThickness;
        }
    }

    /// <summary>
    /// Clamps the value to the slider's range; for a 0–100 slider, 120 becomes 100 and −5 becomes
    /// 0.
    /// </summary>
    private float CheckSliderConstraints(Slider slider, float value)
    {
        if (value > slider.maxValue)
        {
            value = slider.maxValue;
        }

        if (value < slider.minValue)
        {
            value = slider.minValue;
        }

        return value;
    }
    #endregion Settings

    // Returns Grid Dimensions in Unity Units
    public Vector2 GridSize()
    {
        // Min and Max throw InvalidOperationException on an empty list, so this needs at least one
        // drawn line on each axis.
        float minX = gridLinesX.Min(x => x.transform.position.x);
        float maxX = gridLinesX.Max(x => x.transform.position.x);

        float minZ = gridLinesZ.Min(z => z.transform.position.z);
        float maxZ = gridLinesZ.Max(z => z.transform.position.z);

        // The result is measured between line centers. DrawLineX places each X line at its own X
        // offset, so for lines from −50 to 50 the width is 100.
        return new Vector2(maxX - minX, maxZ - minZ);
    }
}
