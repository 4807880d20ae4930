/*
 * Draws, in the Sketchpad sub-app, a marker at the crane's center pin, a marker at the load, a
 * blue measured line between them and a circle around the pin whose radius is that distance.
 * Search-settings, crane-change, sub-app and lift-plan events all lead into the parameterless
 * UpdateLiftRadius, which either clears every created object or moves them to fresh positions.
 * Positions come first from the crane and load objects in the scene, then from the last stored
 * search settings, then from fixed defaults. Each visual is created on first need and kept in a
 * field, so later updates move it instead of creating another.
 */
using TalraRix.Core;
using TalraRix.Core.CommandPattern;
using TalraRix.Core.SceneDataManagement;
using TalraRix.Core.SketchpadMenu;
using TalraRix.Scripts;
using LitJson;
using UnityEngine;
using static TalraRix.Core.AssetLoadingManager;
using static TalraRix.Core.SceneDataManagement.MenuDataHandler;
using static TalraRix.Core.SketchpadMenu.SaveFileHandler;
using static TalraRix.Core.UserIDHandler;
using Vector3 = UnityEngine.Vector3;

public class DrawLiftRadius : MonoBehaviour
{
    [Header("Objects")]

    private GameObject craneTarget, craneRangeTarget, loadTarget;
    private MeasurementDisplay distanceDisplay, craneRangeDisplay;
    private bool isCraneRangeSet = false;
    private GameObject liftRadiusObj;
    private LineRendererUtil lineRendererUtil;
    private Vector3 loadPosition = Vector3.zero;
    [SerializeField]
    private GameObject boxLoad;
    /// <summary>
    /// Last search settings received from the event; used as a fallback source for crane and load
    /// positions.
    /// </summary>
    private SearchSettingsParameter SearchSettingsParameter { get; set; }
    private void Awake()
    {
        lineRendererUtil = new LineRendererUtil();
    }

    private void OnEnable()
    {
        // Subscribed here and removed in OnDisable with the same handlers, so a disabled component
        // gets no events. The two UpdateLiftRadius overloads match the two event signatures.
        SearchSettingsCommand.SearchSettingsUpdated += UpdateLiftRadius;
        DoNotDestroyData.SubAppSet += OnSubAppChanged;
        LiftPlanManager.LiftPlanLoaded += OnSubAppChanged;
        SetCurrentCraneCommand.CurrentCraneChanged += UpdateLiftRadius;
    }

    private void OnDisable()
    {
        SearchSettingsCommand.SearchSettingsUpdated -= UpdateLiftRadius;
        DoNotDestroyData.SubAppSet -= OnSubAppChanged;
        LiftPlanManager.LiftPlanLoaded -= OnSubAppChanged;
        SetCurrentCraneCommand.CurrentCraneChanged -= UpdateLiftRadius;

    }

    private void UpdateLiftRadius(SearchSettingsParameter searchSettingsParameter)
    {
        // Stored before redrawing, so the settings stay available as fallback positions even if
        // this redraw only clears.
        this.SearchSettingsParameter = searchSettingsParameter;
        UpdateLiftRadius();
    }
    private void UpdateLiftRadius(int activeCraneID)
    {
        // The crane ID is not used; any crane change triggers a full redraw.
        UpdateLiftRadius();
    }
    private void UpdateLiftRadius()
    {
        // Outside Sketchpad, or with no load on the active crane, everything is removed. Past this
        // check Load is non-null, so GetLoadPosition returns the load object's own position.
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps.Sketchpad ||
            GlobalSettings.ActiveCrane.Load == null)
        {
            ClearObjects();
            return;
        }
        else
        {
            UpdateLoadTargetPosition();
            UpdateCraneTargetPosition();
        }

        // Distance between full 3D points, height included, passed through
        // MathUtil.RoundedPosition with step 1f. Example: pin at (0,0,0) and load at (3,0,4) give
        // 5.
        var distance = MathUtil.RoundedPosition(Vector3.Distance(GetCraneCenterPin(), GetLoadPosition()), 1f);



        // Created once and reused. A null field, meaning never created or since destroyed, leads
        // to a new instance.
        if (distanceDisplay == null)
        {
            var distanceDisplayObj = Instantiate(Resources.Load("Dimensions/SearchSetupMeasurementPrefab")) as GameObject;
            distanceDisplay = distanceDisplayObj.GetComponent<MeasurementDisplay>();
            distanceDisplay.offsetBelow = true;
        }
        // The label sits halfway between the Y() forms of the two points (lerp factor 0.5). The
        // radius above uses the points without Y().
        distanceDisplay.SetPosition(Vector3.Lerp(GetCraneCenterPin().Y(), GetLoadPosition().Y(), .5f));
        distanceDisplay.SetLinePosition(new[] { GetCraneCenterPin().Y(), GetLoadPosition().Y() });
        distanceDisplay.Measurement = distance;
        distanceDisplay.SetLineColor(Color.blue);
        // The returned circle object is stored back, so the next call passes the same object in
        // again.
        liftRadiusObj = lineRendererUtil.CreateCircle(liftRadiusObj, distanceDisplay.transform, GetCraneCenterPin().Y(), distance);
    }

    /// <summary>
    /// Order of precedence: the loaded crane's base position, then the search settings, then a
    /// fixed default. Only the last two go through ToMeters.
    /// </summary>
    private Vector3 GetCraneCenterPin()
    {
        if (GlobalSettings.ActiveCrane.IsLoaded)
        {
            return GlobalSettings.ActiveCrane.Base.transform.position;
        }
        else if (SearchSettingsParameter != null)
        {
            // Z is negated when search-settings coordinates are turned into scene coordinates.
            return new Vector3(SearchSettingsParameter.craneXmin, SearchSettingsParameter.craneY, -SearchSettingsParameter.craneZ).ToMeters();
        }
        else
        {
            return new Vector3(-30f, 0, 0).ToMeters();
        }
    }
    private Vector3 GetLoadPosition()
    {
        // Same precedence as GetCraneCenterPin, with the load object first.
        if (GlobalSettings.ActiveCrane.Load != null)
        {
            return GlobalSettings.ActiveCrane.Load.transform.position;
        }
        else if (SearchSettingsParameter != null)
        {
            return new Vector3(SearchSettingsParameter.loadX, SearchSettingsParameter.loadY, -SearchSettingsParameter.loadZ).ToMeters();
        }
        else
        {
            return new Vector3(0, 0, 0);
        }
    }
    private void UpdateCraneTargetPosition()
    {
        if (craneTarget == null)
        {
            craneTarget = Instantiate(Resources.Load("CraneTarget")) as GameObject;
        }
        craneTarget.transform.position = GetCraneCenterPin();

    }

    private void UpdateLoadTargetPosition()
    {
        if (loadTarget == null)
        {
            loadTarget = Instantiate(Resources.Load("LoadTarget")) as GameObject;
        }
        loadTarget.transform.position = GetLoadPosition();

    }

    /// <summary>
    /// Sketchpad redraws. JobsiteDesigner and None clear. Rigging and any other value leave the
    /// visuals as they are.
    /// </summary>
    public void OnSubAppChanged(SubApps apps)
    {
        switch (apps)
        {
            case SubApps.Sketchpad:
                UpdateLiftRadius();
                break;
            case SubApps.JobsiteDesigner:
            case SubApps.None:
                ClearObjects();
                break;
            case SubApps._RiggingDesigner:
            default:
                break;
        }
    }

    /// <summary>
    /// Destroys every visual this component created, plus the serialized boxLoad.
    /// </summary>
    private void ClearObjects()
    {
        Utilities.DestroyObject(craneTarget);
        Utilities.DestroyObject(craneRangeTarget);
        Utilities.DestroyObject(loadTarget);
        if (distanceDisplay != null)
        {
            Utilities.DestroyObject(distanceDisplay.gameObject);
        }
        if (craneRangeDisplay != null)
        {
            Utilities.DestroyObject(craneRangeDisplay.gameObject);

        }
        Utilities.DestroyObject(liftRadiusObj);
        Utilities.DestroyObject(boxLoad);
    }

}
