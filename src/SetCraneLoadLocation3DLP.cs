/*
 * Lets the user place a crane, a crane range or a load in the 3D scene by following the mouse, and
 * commits on left mouse release. The chosen positions are then reported to the server. A Start or
 * Toggle method sets placementObject and runs PlaceLoadorCraneCoroutine, which calls DrawTarget
 * each frame to move marker objects and distance labels until a release ends the mode. Positions
 * are kept in scene units and converted to rounded feet with Z flipped only when sent. Static
 * events refresh the cached crane and load positions when search settings, the sub-app or a lift
 * plan change, and ClearTargets or the Cancel methods remove the markers.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using Battlehub.RTEditor;
using UnityEngine.UI;
using NovaEditors;
using Battlehub.RTHandles;
using TalraRix.Utilities;
using UnityEngine.EventSystems;
using TMPro;
using InputUtil = TalraRix.Utilities.InputUtils;

public class SetCraneLoadLocation3DLP : MonoBehaviour, ICompleteAction
{
    public enum PlacementObject
    {
        /// <summary>
        /// NONE means no placement is running; the coroutine loop exits once the mode returns to
        /// it.
        /// </summary>
        NONE = -1,
        CRANE,
        CRANE_RANGE,
        LOAD
    }

    private LoadMenuParameter loadMenuParameter;
    /// <summary>
    /// Created on first read, so GetLoadMenuParameter never returns null; UpdateLoadParameter
    /// replaces it with the object the load menu sends.
    /// </summary>
    private LoadMenuParameter LoadMenuParameter
    {
        get
        {
            if (loadMenuParameter == null)
            {
                loadMenuParameter = new LoadMenuParameter();
            }
            return loadMenuParameter;
        }
        set { loadMenuParameter = value; }
    }

    /// <summary>
    /// Static, so subscribers hear about placements from any instance.
    /// </summary>
    public static event Action LoadPlaced;
    public static event Action CranePlaced;

    /// <summary>
    /// Used as the height of the box load posted by CreateLoadIfOneDoesNotExist.
    /// </summary>
    private float loadheight;

    /// <summary>
    /// Set from SearchSettingsCommand updates; while it is null, the crane and load lookups fall
    /// back to scene objects or defaults.
    /// </summary>
    private SearchSettingsParameter SearchSettingsParameter { get; set; }

    private PlacementObject placementObject = PlacementObject.NONE;

    [Header("Objects")]
    // State in progress
    private GameObject craneTarget;
    private GameObject craneRangeTarget;
    private GameObject loadTarget;

    // Indicators
    private MeasurementDisplay distanceDisplay;
    private MeasurementDisplay craneRangeDisplay;

    /// <summary>
    /// Kept so that a new Start or a Cancel can stop the running loop before anything else drives
    /// the markers.
    /// </summary>
    private Coroutine placingCo;

    // Positions
    private Vector3 cranePosition;
    private Vector3 craneRangePosition;
    private Vector3 loadPosition;

    private Vector3 mousePos;

    private GameObject liftRadiusObj;
    private LineRendererUtil lineRendererUtil;

    /// <summary>
    /// True after the first release in crane range placement, when the crane center is fixed and
    /// the mouse moves the range point instead.
    /// </summary>
    private bool isCraneRangeSet = false;

    /// <summary>
    /// Invoked when a crane or load placement is committed or when any placement is cancelled, but
    /// not when a crane range placement ends.
    /// </summary>
    private Action actionComplete;
    public Action ActionComplete { get => actionComplete; set => actionComplete = value; }

    void OnEnable()
    {
        lineRendererUtil = new LineRendererUtil();
        // These events are static, so OnDisable must remove each handler, or a disabled object
        // would keep receiving them.
        SearchSettingsCommand.SearchSettingsUpdated += UpdateLiftRadius;
        LoadMenuCommand.OnSettingsChanged += UpdateLoadParameter;
        DoNotDestroyData.SubAppSet += OnSubAppChanged;
        LiftPlanManager.LiftPlanLoaded += OnPlanLoaded;
    }

    void OnDisable()
    {
        SearchSettingsCommand.SearchSettingsUpdated -= UpdateLiftRadius;
        LoadMenuCommand.OnSettingsChanged -= UpdateLoadParameter;
        DoNotDestroyData.SubAppSet -= OnSubAppChanged;
        LiftPlanManager.LiftPlanLoaded -= OnPlanLoaded;
    }

    private void UpdateLiftRadius(SearchSettingsParameter searchSettingsParameter)
    {
        // Stored first because GetCraneCenterPin and GetLoadPosition read it.
        SearchSettingsParameter = searchSettingsParameter;
        cranePosition = GetCraneCenterPin();
        loadPosition = GetLoadPosition();
    }
    
    private void OnSubAppChanged(SubApps subApp)
    {
        cranePosition = GetCraneCenterPin();
        loadPosition = GetLoadPosition();
    }

    private void OnPlanLoaded(SubApps subApp)
    {
        cranePosition = GetCraneCenterPin();
        loadPosition = GetLoadPosition();
    }

    public void ClearTargets()
    {
        // Called at the end of each committed placement and each cancel; it turns selection back
        // on and asks the search setup panel, if one exists, to refresh from the server.
        Utilities.DestroyObject(craneTarget);
        Utilities.DestroyObject(craneRangeTarget);
        Utilities.DestroyObject(loadTarget);
        Utilities.DestroyObject(liftRadiusObj);

        if (distanceDisplay != null)
        {
            Utilities.DestroyObject(distanceDisplay.gameObject);
        }

        if (craneRangeDisplay != null)
        {
            Utilities.DestroyObject(craneRangeDisplay.gameObject);
        }

        IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = true;
        FindObjectOfType<NovaEditors._3DLPSearchSetupPg1PanelManager>()?.RequestServerUpdate();
    }

    public void StartCranePlacement()
    {
        // Each Start method clears the lift radius and stops any loop still running, so only one
        // coroutine moves the markers. It then requests fresh search settings and starts a new
        // loop.
        Utilities.DestroyObject(liftRadiusObj);

        if (placingCo != null)
        {
            StopCoroutine(placingCo);
            placingCo = null;
        }

        URILibrary.GetSearchSettings();
        placementObject = PlacementObject.CRANE;
        placingCo = StartCoroutine(PlaceLoadorCraneCoroutine());
    }

    public void StartCraneRangePlacement()
    {
        Utilities.DestroyObject(liftRadiusObj);

        if (placingCo != null)
        {
            StopCoroutine(placingCo);
            placingCo = null;
        }

        URILibrary.GetSearchSettings();
        placementObject = PlacementObject.CRANE_RANGE;
        placingCo = StartCoroutine(PlaceLoadorCraneCoroutine());
    }

    public void StartLoadPlacement()
    {
        Utilities.DestroyObject(liftRadiusObj);

        if (placingCo != null)
        {
            StopCoroutine(placingCo);
            placingCo = null;
        }

        URILibrary.GetSearchSettings();
        placementObject = PlacementObject.LOAD;
        placingCo = StartCoroutine(PlaceLoadorCraneCoroutine());
    }

    public IEnumerator PlaceLoadorCraneCoroutine()
    {
        // Selection stays off for the whole placement and is turned back on in ClearTargets. The
        // first yield lets a frame pass before any release is checked.
        IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = false;
        yield return null;

        while (placementObject != PlacementObject.NONE)
        {
            DrawTarget();
            yield return null;
            // Checked after the yield, so the committed position is the one DrawTarget set on the
            // previous frame.
            if (Input.GetMouseButtonUp(0))
            {
                switch (placementObject)
                {
                    case PlacementObject.CRANE:
                        // Outside Sketchpad the converted x fills both x arguments, the same slots
                        // that take the center and range x in the crane range case.
                        Vector3 convertedCranePosition = ConvertPosition(cranePosition);

                        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps.Sketchpad)
                        {
                            SendCraneAndLoadLocation();
                        }
                        else
                        {
                            URILibrary.SetCraneLocationForSearch(convertedCranePosition.x, convertedCranePosition.x, convertedCranePosition.y, convertedCranePosition.z);
                        }

                        placementObject = PlacementObject.NONE;
                        ClearTargets();
                        CranePlaced?.Invoke();
                        ActionComplete?.Invoke();

                        break;
                    case PlacementObject.CRANE_RANGE:
                        // Crane range takes two releases. The first only sets isCraneRangeSet and
                        // keeps the loop running. The second sends the center x, the range x and
                        // the center's y and z, then ends placement without raising an event or
                        // ActionComplete.
                        if (isCraneRangeSet)
                        {
                            isCraneRangeSet = false;

                            Vector3 convertedCraneCenterPosition = ConvertPosition(cranePosition);
                            Vector3 convertedCraneMaxPosition = ConvertPosition(craneRangePosition);
                            URILibrary.SetCraneLocationForSearch(convertedCraneCenterPosition.x, convertedCraneMaxPosition.x, convertedCraneCenterPosition.y, convertedCraneCenterPosition.z);

                            placementObject = PlacementObject.NONE;
                            ClearTargets();

                        }
                        else
                        {
                            isCraneRangeSet = true;
                        }
                        break;
                    case PlacementObject.LOAD:
                        // In Sketchpad with no load yet, the crane is first put at the default
                        // spot, and only then is the location sent.
                        DefaultCraneLocation();

                        Vector3 convertedLoadPosition = ConvertPosition(loadPosition);

                        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps.Sketchpad)
                        {
                            SendCraneAndLoadLocation();
                        }
                        else
                        {
                            URILibrary.SetLoadLocationForSearch(convertedLoadPosition.x, convertedLoadPosition.y, convertedLoadPosition.z);
                        }

                        placementObject = PlacementObject.NONE;

                        LoadPlaced?.Invoke();
                        ActionComplete?.Invoke();
                        ClearTargets();
                        break;
                }

                // Runs after every release, including the first crane range click, and only posts
                // in Sketchpad when the active crane has no load.
                CreateLoadIfOneDoesNotExist();
            }
        }
    }

    /// <summary>
    /// Sends the fixed crane coordinates both as the search crane location and as the active
    /// crane's own location, with the range x equal to the center x.
    /// </summary>
    private void DefaultCraneLocation()
    {
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps.Sketchpad
            && GlobalSettings.ActiveCrane.Load == null)
        {
            float defaultX = -30f;
            float defaultRangeX = -30f;
            float defaultY = 0.0f;
            float defaultZ = 0.0f;
                
            URILibrary.SetCraneLocationForSearch(defaultX, defaultRangeX, defaultY, defaultZ);
            URILibrary.SetCraneLocation(GlobalSettings.ActiveCraneID, defaultX, defaultY, defaultZ);
            
        }
    }

    /// <summary>
    /// Creates missing crane and load markers from Resources and moves the one being placed to the
    /// mouse. The markers persist across frames until ClearTargets destroys them.
    /// </summary>
    public void DrawTarget()
    {
        Vector3 mousePosition = FindWorldPosition();

        switch (placementObject)
        {
            // Crane placement
            case PlacementObject.CRANE:
                if (loadTarget == null)
                {
                    loadTarget = Instantiate(Resources.Load("LoadTarget") as GameObject);
                    loadTarget.name = "SearchSetupLoadTarget";
                    loadTarget.transform.position = GetLoadPosition();
                    loadPosition = GetLoadPosition();
                }

                if (craneTarget == null)
                {
                    craneTarget = Instantiate(Resources.Load("CraneTarget") as GameObject);
                    craneTarget.name = "SearchSetupCraneTarget";
                }

                // The crane follows the mouse on x and z but keeps its cached y, and
                // craneRangePosition is kept equal to it.
                craneTarget.transform.position = cranePosition = craneRangePosition = new Vector3(mousePosition.x, cranePosition.y, mousePosition.z);
                DrawDistanceLine();

                break;

            // Crane range placement
            case PlacementObject.CRANE_RANGE:
                if (loadTarget == null)
                {
                    loadTarget = Instantiate(Resources.Load("LoadTarget") as GameObject);
                    loadTarget.name = "SearchSetupLoadTarget";
                    loadTarget.transform.position = GetLoadPosition();
                    loadPosition = GetLoadPosition();
                }

                if (craneTarget == null)
                {
                    craneTarget = Instantiate(Resources.Load("CraneTarget") as GameObject);
                    craneTarget.name = "SearchSetupCraneTarget";
                }

                if (!isCraneRangeSet)
                {
                    craneTarget.transform.position = cranePosition = new Vector3(mousePosition.x, cranePosition.y, mousePosition.z);
                }
                else
                {
                    if (craneRangeTarget == null)
                    {
                        craneRangeTarget = Instantiate(Resources.Load("CraneTarget") as GameObject);
                        craneRangeTarget.name = "SearchSetupCraneRangeTarget";
                    }
                    
                    // After the first release only x follows the mouse, and y and z come from the
                    // fixed center, so the range is measured along the scene x axis. With the
                    // center at (5, 0, 2) and the mouse at x 12, the range point is (12, 0, 2) and
                    // the red line reads the rounded value of 7.
                    craneRangeTarget.transform.position = craneRangePosition = new Vector3(mousePosition.x, cranePosition.y, cranePosition.z);
                    DrawCraneRangeLine();
                }

                DrawDistanceLine();

                break;

            // Load placement
            case PlacementObject.LOAD:
                if (loadTarget == null)
                {
                    loadTarget = Instantiate(Resources.Load("LoadTarget") as GameObject);
                    loadTarget.name = "SearchSetupLoadTarget";
                }

                if (craneTarget == null)
                {
                    craneTarget = Instantiate(Resources.Load("CraneTarget") as GameObject);
                    craneTarget.name = "SearchSetupCraneTarget";
                    craneTarget.transform.position = GetCraneCenterPin();
                    cranePosition = GetCraneCenterPin();
                }

                // The load takes the full hit point, height included, while the crane keeps its
                // own y.
                loadTarget.transform.position = loadPosition = mousePosition;

                DrawDistanceLine();

                break;
        }
    }

    /// <summary>
    /// Checks in order: with no load on the active crane it returns a default of (-30, 0, 0)
    /// through ToMeters; when IsLoaded, the crane base's position; then the search settings with Z
    /// negated; otherwise the origin.
    /// </summary>
    private Vector3 GetCraneCenterPin()
    {
        if (GlobalSettings.ActiveCrane.Load == null)
        {
            float defaultX = -30f;
            float defaultY = 0f;
            float defaultZ = 0f;

            return new Vector3(defaultX, defaultY, defaultZ).ToMeters();
        }

        if (GlobalSettings.ActiveCrane.IsLoaded)
        {
            return GlobalSettings.ActiveCrane.Base.transform.position;
        }

        if (SearchSettingsParameter != null)
        {
            return new Vector3(SearchSettingsParameter.craneXmin, SearchSettingsParameter.craneY, -SearchSettingsParameter.craneZ).ToMeters();
        }

        return Vector3.zero;

    }

    private Vector3 GetLoadPosition()
    {
        // Search settings take priority over the scene load, and Z is negated to match the flip
        // that ConvertPosition applies when sending.
        if (SearchSettingsParameter != null)
        {
            return new Vector3(SearchSettingsParameter.loadX, SearchSettingsParameter.loadY, -SearchSettingsParameter.loadZ).ToMeters();
        }

        if (GlobalSettings.ActiveCrane.Load != null)
        {
            return GlobalSettings.ActiveCrane.Load.transform.position;       
        }
        
        return Vector3.zero;
    }

    public Vector3 FindWorldPosition()
    {
        // Casts up to 5000 units from the scene camera through the mouse and collects every hit,
        // not just the nearest.
        RaycastHit[] hits = UnityEngine.Physics.RaycastAll(IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.ScreenPointToRay(Input.mousePosition), 5000.0f);
        switch (placementObject)
        {
            case PlacementObject.CRANE:
            case PlacementObject.CRANE_RANGE:
                {
                    // Crane modes take the first hit in the array on an object named BaseTerrain
                    // and drop its height to 0; with no such hit they return the origin.
                    for (int i = 0; i < hits.Length; i++)
                    {
                        if (hits[i].collider.gameObject.name == "BaseTerrain")
                        {
                            mousePos = Input.mousePosition;
                            return new Vector3(hits[i].point.x, 0.0f, hits[i].point.z);
                        }
                    }
                    return new Vector3(0.0f, 0.0f, 0.0f);
                }
            case PlacementObject.LOAD:
                {
                    var largestHeightPoint = Vector3.zero;

                    // The load uses the highest hit among objects named BaseTerrain or tagged
                    // GroundObject. With terrain at y 0.5 and a ground object at y 2, it returns
                    // the y 2 point. Heights below 0 are clamped to 0, and with no matching hit
                    // the origin is returned.
                    if (hits.Length > 0)
                    {
                        bool groundFound = false;
                        for (int i = 0; i < hits.Length; i++)
                        {
                            if (!groundFound && (hits[i].collider.gameObject.name == "BaseTerrain" || hits[i].transform.tag == "GroundObject"))
                            {
                                largestHeightPoint = hits[i].point;
                                groundFound = true;
                            }
                            else if (groundFound && largestHeightPoint.y < hits[i].point.y)
                            {
                                if (hits[i].collider.gameObject.name == "BaseTerrain" || hits[i].transform.tag == "GroundObject")
                                {
                                    largestHeightPoint = hits[i].point;
                                }
                            }
                            
                        }
                    }

                    mousePos = Input.mousePosition;
                    var checkedHeight = largestHeightPoint.y > 0 ? largestHeightPoint.y : 0;
                    return new Vector3(largestHeightPoint.x, checkedHeight, largestHeightPoint.z);
                }
        }
        // Reached only when placementObject is NONE.
        return new Vector3(999.0f, 999.0f, 999.0f);
    }

    /// <summary>
    /// The measured line is horizontal because both ends share pos1's height. In crane modes, with
    /// the crane at (0, 0, 0) and the load at (3, 5, 4), pos2 is (3, 0, 4) and the label shows the
    /// rounded value of 5, placed at the midpoint.
    /// </summary>
    private void DrawDistanceLine()
    {
        if (distanceDisplay == null)
        {
            GameObject prefabManager = Instantiate(Resources.Load("Dimensions/SearchSetupMeasurementPrefab")) as GameObject;
            distanceDisplay = prefabManager.GetComponent<MeasurementDisplay>();
        }
        
        var pos1 = isCraneRangeSet ? craneRangePosition : cranePosition;
        var pos2 = new Vector3(loadPosition.x, pos1.y, loadPosition.z);
        // During load placement the start point is re-read from GetCraneCenterPin, while pos2
        // keeps the load x and z at the height set above. In crane modes the load is re-read
        // through GetLoadPosition instead of the cached loadPosition.
        if (placementObject == PlacementObject.LOAD)
        {
            pos1 = GetCraneCenterPin();
        }
        else
        {
            pos2 = GetLoadPosition().Y(pos1.y);
        }

        distanceDisplay.SetPosition(Vector3.Lerp(pos1, pos2, 0.5f));
        distanceDisplay.SetLinePosition(new Vector3[] { pos1, pos2 });

        distanceDisplay.Measurement = MathUtil.RoundedPosition(Vector3.Distance(pos1, pos2));
    }

    private void DrawCraneRangeLine()
    {
        if (craneRangeDisplay == null)
        {
            GameObject prefabManager = Instantiate(Resources.Load("Dimensions/SearchSetupMeasurementPrefab")) as GameObject;
            craneRangeDisplay = prefabManager.GetComponent<MeasurementDisplay>();
            craneRangeDisplay.OverrideLine = true;
            craneRangeDisplay.OverrideLineColor = Color.red;
            craneRangeDisplay.OverrideLineWidth = 0.5f;
        }

        // Measured from the fixed crane center to the range point, with the label at their
        // midpoint.
        craneRangeDisplay.SetPosition(Vector3.Lerp(cranePosition, craneRangePosition, 0.5f));
        craneRangeDisplay.SetLinePosition(new Vector3[] { cranePosition, craneRangePosition });

        craneRangeDisplay.Measurement = MathUtil.RoundedPosition(Vector3.Distance(cranePosition, craneRangePosition));
    }   

    /// <summary>
    /// Converts a scene position for the server: ToFeet, then RoundedNumber on each axis, then Z
    /// negated. A point whose ToFeet z is 10 is sent with z -10.
    /// </summary>
    private Vector3 ConvertPosition(Vector3 position)
    {
        Vector3 feetPosition = position.ToFeet();
        return new Vector3(MathUtil.RoundedNumber(feetPosition.x), MathUtil.RoundedNumber(feetPosition.y), MathUtil.RoundedNumber(-feetPosition.z));
    }

    public string GetURI()
    {
        return URILibrary.LoadParmsURI();
    }

    public string GetCommandName()
    {
        return "LoadMenuCommand";
    }

    /// <summary> Requests the load menu settings from the server </summary>
    public void RequestServerUpdate()
    {
        // Skips the request when no URI is available; GetURI is called again for the send itself.
        if (GetURI() == null)
        {
            return;
        }

        IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(GetURI(), GetCommandName());
    }

    public void CreateLoadIfOneDoesNotExist()
    {
        // Only in Sketchpad with no load on the active crane, it posts a box load using
        // loadheight, an empty file name and changeLoadType set. The other fields of the current
        // load menu parameter are sent unchanged.
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps.Sketchpad && GlobalSettings.ActiveCrane.Load == null)
        {
            LoadMenuParameter.height = loadheight;
            LoadMenuParameter.changeLoadType = true;
            LoadMenuParameter.loadType = PossibleShapes.Box;
            LoadMenuParameter.fileName = "";
            SendToServerCreateLoad();
        }
    }

    public AbstractParameter GetLoadMenuParameter()
    {
        return LoadMenuParameter;
    }

    public virtual void SendToServerCreateLoad()
    {
        if (GetURI() == null) { return; }

        IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(GetURI(), GetLoadMenuParameter());
    }

    public void UpdateLoadParameter(AbstractParameter _abstractParameter)
    {
        // The cast throws if the settings object is not a LoadMenuParameter.
        LoadMenuParameter = (LoadMenuParameter)_abstractParameter;
    }

    public void SetLoadY(float loadY)
    {
        // The height is converted with ToMeters and stored on the cached load position, then the
        // combined crane and load location is posted at once.
        loadPosition.y = loadY.ToMeters();

        SendCraneAndLoadLocation();
    }

    public SetCraneAndLoadLocationParameter GetCraneAndLoadLocationParameter()
    {
        // Built from the cached positions, which DrawTarget and the refresh handlers keep current,
        // each rounded in feet with Z flipped.
        Vector3 convertedCranePosition = ConvertPosition(cranePosition);
        Vector3 convertedLoadPosition = ConvertPosition(loadPosition);

        return new SetCraneAndLoadLocationParameter()
        {
            ID = GlobalSettings.ActiveCraneID.ToString(),
            CraneX = convertedCranePosition.x,
            CraneY = convertedCranePosition.y,
            CraneZ = convertedCranePosition.z,
            LoadX = convertedLoadPosition.x,
            LoadY = convertedLoadPosition.y,
            LoadZ = convertedLoadPosition.z
        };
    }

    private void SendCraneAndLoadLocation()
    {
        IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.SetCraneAndLoadLocation(), GetCraneAndLoadLocationParameter());
    }

    public void ToggleCranePlacement()
    {
        // Any active placement counts as running, including a load placement, so this cancels it
        // instead of starting a crane placement.
        if(placementObject == PlacementObject.NONE)
        {
            StartCranePlacement();
        }
        else
        {
            CancelCranePlacement();
        }
    }

    public void CancelCranePlacement()
    {
        // Both Cancel methods do the same work: they reset the mode and the range flag, stop the
        // loop, remove the markers and report completion.
        placementObject = PlacementObject.NONE;
        isCraneRangeSet = false;
        if (placingCo != null)
        {
            StopCoroutine(placingCo);
            placingCo = null;
        }
        ClearTargets();
        ActionComplete?.Invoke();
    }

    public void ToggleLoadPlacement()
    {
        // Likewise, any active placement, not only a load placement, is cancelled here.
        if (placementObject == PlacementObject.NONE)
        {
            StartLoadPlacement();
        }
        else
        {
            CancelLoadPlacement();
        }
    }

    public void CancelLoadPlacement()
    {
        placementObject = PlacementObject.NONE;
        isCraneRangeSet = false;
        if (placingCo != null)
        {
            StopCoroutine(placingCo);
            placingCo = null;
        }
        ClearTargets();
        ActionComplete?.Invoke();
    }
}
