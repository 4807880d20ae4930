/*
 * Measures and displays the closest clearance between crane parts and nearby objects. A full
 * recalculation clears sigPoints, runs CheckClearance once per level group (only when a
 * GroundObject-tagged object exists), then CheckClearancesAgainstLoad, then DrawClearances. Each
 * per-pair measurement reuses a single SignificantPoint through a ref parameter, and copies are
 * taken whenever a strictly smaller distance appears. While clearances are switched off, edit
 * events only set isClearanceChanged, and the next ToggleClearances(true) recalculates instead of
 * redrawing stale results. After each draw, the static ClearancesToWorldUpdated event fires.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ClearanceChecker : MonoBehaviour
{
    /// <summary>
    /// Raised by DrawClearances after every stored point has been laid out, including when
    /// sigPoints is empty; it is not raised while clearances are disabled.
    /// </summary>
    public static event Action ClearancesToWorldUpdated;

    /// <summary>
    /// Results of the last calculation: at most one entry per crane per level group, plus one per
    /// load that found a neighbour. The list is cleared only by CalculatingClearances, so
    /// ClearCurrentLines keeps the entries for redrawing.
    /// </summary>
    public List<SignificantPoint> sigPoints = new List<SignificantPoint>();
    public List<List<Collider>> craneObjects = new List<List<Collider>>();
    public List<Collider> groundObjects = new List<Collider>();
    public List<List<LineRenderer>> lrs = new List<List<LineRenderer>>();

    /// <summary>
    /// One measured clearance: the two end points, their distance, the two objects involved, the
    /// crane id, the level and the display that draws it.
    /// </summary>
    [Serializable]
    public class SignificantPoint
    {
        public ClearanceMeasurementDisplay ClearanceMeasurementDisplay { get; set; }
        public Vector3 pointA;
        public Vector3 pointB;
        public GameObject craneObject;
        public GameObject groundObject;
        public int craneID;

        public string description = "";
        /// <summary>
        /// Starts at float.MaxValue so that the first real measurement always compares as smaller
        /// in the closest-point searches.
        /// </summary>
        public float distance = float.MaxValue;
        /// <summary>
        /// Recomputed from pointA and pointB after each measurement, and shown as the display's
        /// Measurement.
        /// </summary>
        public float trueDistance = float.MaxValue;
        public int level = int.MaxValue;

        public bool isEnabled = true;

        public SignificantPoint()
        {

        }
        /// <summary>
        /// Copies only the measurement fields. ClearanceMeasurementDisplay and isEnabled are not
        /// copied, so a copy has no display and starts enabled.
        /// </summary>
        public SignificantPoint(SignificantPoint obj)
        {
            distance = obj.distance;
            trueDistance = obj.trueDistance;
            pointA = obj.pointA;
            pointB = obj.pointB;
            craneObject = obj.craneObject;
            groundObject = obj.groundObject;
            craneID = obj.craneID;
            description = obj.description;
            level = obj.level;
        }

        /// <summary>
        /// Dereferences the display, so CreateClearanceMeasurementDisplay must run first, as
        /// DrawClearances does.
        /// </summary>
        public void Enable(bool value)
        {
            ClearanceMeasurementDisplay.SetAllEnabled(value);
            isEnabled = value;
        }

        /// <summary>
        /// Creates the display only once per point. The prefab is loaded from Resources and
        /// parented under the object named ClearanceDimenionsContainer, and the instance is named
        /// from the description and crane id, e.g. "Load to Crane  0".
        /// </summary>
        public void CreateClearanceMeasurementDisplay()
        {
            if (ClearanceMeasurementDisplay == null)
            {
                GameObject clearanceGo = Instantiate(Resources.Load("Dimensions/ClearanceMeasurementPrefab"), GameObject.Find("ClearanceDimenionsContainer").transform) as GameObject;
                ClearanceMeasurementDisplay = clearanceGo.GetComponent<ClearanceMeasurementDisplay>();
                clearanceGo.name = description + " " + craneID;
            }   

        }

        /// <summary>
        /// Destroys only the display's GameObject. The point's data stays, so DrawClearances can
        /// build a new display later.
        /// </summary>
        public void DestroySigPointContents()
        {
            if (ClearanceMeasurementDisplay != null)
                Utilities.DestroyObject(ClearanceMeasurementDisplay.gameObject);
        }

        public void SetMetricText()
        {
            if (ClearanceMeasurementDisplay != null)
            {
                ClearanceMeasurementDisplay.Measurement = trueDistance;
            }
        }
    }

    public GameObject sphere;
    public GameObject clearanceText;
    /// <summary>
    /// Set when a recalculation is requested while clearances are off, so the next enable
    /// recalculates instead of redrawing old results.
    /// </summary>
    bool isClearanceChanged = false;
    bool bClearancesEnabled = false;
    /// <summary>
    /// Each inner list is one group of crane levels. Each group is searched separately and yields
    /// at most one closest point per crane.
    /// </summary>
    List<List<int>> clearanceLevelGroups = new List<List<int>>();

    /// <summary>
    /// The level groups must exist before any edit event can trigger a recalculation, so they are
    /// built before subscribing.
    /// </summary>
    private void Start()
    {
        CreateLevelGroups();

        AddObjectCommand.ObjectCreated += ObjectsCreated;
        EditObjectCommand.ObjectEdited += ObjectEdited;
        AddCraneLevel.CraneLevelAdded += CraneLevelAdded;
        EditCraneLevelCommand.CraneLevelEdited += CraneLevelEdited;
        RemoveObjectCommand.ObjectRemoved += ObjectRemoved;
    }
    /// <summary>
    /// Unsubscribes from the same static events, so a destroyed checker is no longer called.
    /// </summary>
    private void OnDestroy()
    {
        AddObjectCommand.ObjectCreated -= ObjectsCreated;
        EditObjectCommand.ObjectEdited -= ObjectEdited;
        AddCraneLevel.CraneLevelAdded -= CraneLevelAdded;
        EditCraneLevelCommand.CraneLevelEdited -= CraneLevelEdited;
        RemoveObjectCommand.ObjectRemoved -= ObjectRemoved;
    }

    void CreateLevelGroups()
    {
        clearanceLevelGroups.Add(new List<int>() { 1, 2 });
        clearanceLevelGroups.Add(new List<int>() { 3 });
        clearanceLevelGroups.Add(new List<int>() { 4, 5, 6, 7, 20, 21, 22 });
        clearanceLevelGroups.Add(new List<int>() { 8, 9, 10 });
        clearanceLevelGroups.Add(new List<int>() { 11, 12, 13, 14, 15 });
        clearanceLevelGroups.Add(new List<int>() { 16, 17, 18, 19 });
    }

    /// <summary>
    /// Does nothing when the state is unchanged. Enabling recalculates if nothing is cached or a
    /// change was flagged, and otherwise redraws the cached points. Disabling destroys the displays
    /// but keeps sigPoints for a later redraw.
    /// </summary>
    public void ToggleClearances(bool val)
    {
        if (bClearancesEnabled == val)
            return;
            
        bClearancesEnabled = val;

        if (val)
        {
            if (sigPoints.Count == 0 || isClearanceChanged)
            {
                // bClearancesEnabled is already true here, so this calculates immediately rather
                // than only setting the flag.
                CheckAllClearances();
                isClearanceChanged = false;
            }
            else
                DrawClearances();
        }
        else
            ClearCurrentLines();
    }

    public void ClearCurrentLines()
    {
        for (int i = 0; i < sigPoints.Count; i++)
        {
            sigPoints[i].DestroySigPointContents();
        }
    }

    /// <summary>
    /// Linear membership test over a group's levels.
    /// </summary>
    bool IsIndexInLevelGroup(List<int> levelGroup, int level)
    {
        for (int i = 0; i < levelGroup.Count; i++)
        {
            if (levelGroup[i] == level)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Collects every CraneObj-tagged object, and also each load's colliders when the group
    /// contains level 19. For each crane index, it measures that crane's objects whose crane level
    /// or support-line level is in the group against nearby layer-18 colliders. After all objects
    /// are checked, it stores the single closest result for that crane.
    /// </summary>
    void CheckClearance(List<int> levelGroup)
    {
        List<GameObject> objOfPertinenceK = new List<GameObject>(GameObject.FindGameObjectsWithTag("CraneObj"));

        if (IsIndexInLevelGroup(levelGroup, 19))
        {
            GameObject[] loads = GameObject.FindGameObjectsWithTag("Load");

            for(int i = 0; i < loads.Length; i++)
            {
                // Uses the load's own collider, or all of its child colliders when it has none.
                Collider[] cols = loads[i].GetComponent<Collider>() != null ? new Collider[] { loads[i].GetComponent<Collider>() } : loads[i].GetComponentsInChildren<Collider>();

                for (int k = 0; k < cols.Length; k++)
                {
                    objOfPertinenceK.Add(cols[k].gameObject);
                }
            }
        }

        SignificantPoint current = new SignificantPoint();
        SignificantPoint closestObject = new SignificantPoint();

        for (int n = 0; n < GlobalSettings.CraneCount; n++)
        {
            for (int k = 0; k < objOfPertinenceK.Count; k++)
            {
                BasicObjectLogic boL = objOfPertinenceK[k].GetComponent<BasicObjectLogic>();
                SupportLinesLogic sl = objOfPertinenceK[k].GetComponent<SupportLinesLogic>();

                // Objects without their own BasicObjectLogic take it, and the support-line
                // component, from their parent. This assumes a parent exists.
                if (boL == null)
                {
                    boL = objOfPertinenceK[k].transform.parent.GetComponent<BasicObjectLogic>();
                    sl = objOfPertinenceK[k].transform.parent.GetComponent<SupportLinesLogic>();
                }

                if (Utilities.ShouldIgnoreCollisions(objOfPertinenceK[k].transform)) continue;

                if (boL != null && boL.Settings.CraneID == n)
                {
                    if (IsIndexInLevelGroup(levelGroup, boL.GetCraneLevel()) || (sl != null && IsIndexInLevelGroup(levelGroup, sl.GetLevel())))
                    {
                        Collider[] nearbyColliders = null;

                        // Objects with support lines search from their level object, named "C" +
                        // crane id + "_L" + level (crane 0, level 12 gives "C0_L12"), starting at
                        // radius 40. If that object is missing, the object is skipped. Other
                        // objects search from themselves, starting at radius 1.
                        if (sl != null)
                        {
                            GameObject level = GameObject.Find("C" + boL.Settings.CraneID + "_L" + sl.GetLevel());

                            if (level != null)
                            {
                                nearbyColliders = GetNearbyColliders(level, 18, 40);
                            }
                            else
                                continue;
                        }
                        else
                        {
                            nearbyColliders = GetNearbyColliders(objOfPertinenceK[k], 18, 1);
                        }

                        if (nearbyColliders != null)
                        {
                            // An object with its own collider is measured against each neighbour
                            // that is neither ignored nor a ground object. Otherwise, for
                            // support-line objects not tagged ClearanceLine, each support line's
                            // collider is measured. Every call overwrites current in place.
                            for (int i = 0; i < nearbyColliders.Length; i++)
                            {
                                Collider col = objOfPertinenceK[k].GetComponent<Collider>();

                                if (col != null && !Utilities.ShouldIgnoreCollisions(nearbyColliders[i].transform) && nearbyColliders[i].gameObject.GetComponent<GroundObjectLogic>() == null)
                                {
                                    CheckClearance(col, nearbyColliders[i], ref current);
                                }
                                else if (sl != null && objOfPertinenceK[k].tag != "ClearanceLine")
                                {
                                    List<SupportLinesLogic.SupportLine> lines = sl.Lines;

                                    for (int j = 0; j < lines.Count; j++)
                                    {
                                        CheckClearance(lines[j].GetCollider(), nearbyColliders[i], ref current);

                                        // A copy is taken because current is overwritten by the
                                        // next measurement. Only a strictly smaller distance
                                        // replaces the best, so on ties the earlier pair is kept.
                                        if (closestObject != null && closestObject.distance > current.distance)
                                        {
                                            closestObject = new SignificantPoint(current);
                                            closestObject.craneID = boL.Settings.CraneID;
                                            closestObject.level = sl == null ? boL.GetCraneLevel() : sl.GetLevel();
                                        }
                                    }
                                }

                                // When neither branch measured, current still holds an earlier
                                // result that is no smaller than closestObject, so nothing changes
                                // here.
                                if (closestObject != null && closestObject.distance > current.distance)
                                {
                                    closestObject = new SignificantPoint(current);
                                    closestObject.craneID = boL.Settings.CraneID;
                                    closestObject.level = sl == null ? boL.GetCraneLevel() : sl.GetLevel();
                                }
                            }
                        }
                    }
                }
            }

            // A null craneObject means crane n had nothing to measure in this group, so nothing is
            // stored.
            if (closestObject.craneObject != null)
            {
                // Resolves the description from the object's own Description. If it has none, a
                // Description component is added and filled from the parent's, then the
                // grandparent's, and otherwise from the level. The added component stays on the
                // object and is reused by later runs.
                Description description = closestObject.craneObject.GetComponent<Description>();

                if (description == null)
                {
                    description = closestObject.craneObject.AddComponent<Description>();
                    var parentDescription = closestObject.craneObject.transform.parent.GetComponent<Description>();

                    if(parentDescription != null)
                    {
                        description.description = parentDescription.description;
                    }
                    else
                    {
                        parentDescription = closestObject.craneObject.transform.parent.parent.GetComponent<Description>();

                        if (parentDescription != null)
                        {
                            description.description = parentDescription.description;
                        }
                        else
                        {
                            description.description = Utilities.GetObjectDescription(closestObject.level);
                        }
                    }
                }

                closestObject.description = description.description;
                // Stores a copy, then resets both working points to float.MaxValue distances so
                // the next crane's search starts fresh.
                sigPoints.Add(new SignificantPoint(closestObject));
                current = new SignificantPoint();
                closestObject = new SignificantPoint();
            }
        }
    }

    /// <summary>
    /// For each load, finds nearby layer-17 colliders starting at radius 50. It skips neighbours
    /// that are ignored, have no level parent name, or whose level parent name contains L17, L18 or
    /// L19. Each load collider is then measured against the rest with isLoad set, so the neighbour
    /// is the collider that gets centred, and the closest pair per load is kept.
    /// </summary>
    void CheckClearancesAgainstLoad()
    {
        GameObject[] loads = GameObject.FindGameObjectsWithTag("Load");
        SignificantPoint current = new SignificantPoint();
        SignificantPoint closestObject = new SignificantPoint();

        for(int i = 0; i < loads.Length; i++)
        {
            Collider[] cols = loads[i].GetComponent<Collider>() != null ? new Collider[] { loads[i].GetComponent<Collider>() } : loads[i].GetComponentsInChildren<Collider>();
            Collider[] nearbyColliders = GetNearbyColliders(loads[i], 17, 50);

            if (cols != null)
            {
                for (int k = 0; k < cols.Length; k++)
                {
                    for(int n = 0; n < nearbyColliders.Length; n++)
                    {
                        if (Utilities.ShouldIgnoreCollisions(nearbyColliders[n].gameObject.transform)) continue;

                        string parentName = Utilities.FindLevelParent(nearbyColliders[n].gameObject.transform);

                        if (string.IsNullOrEmpty(parentName))
                        {
                            continue;
                        }
                        else if (parentName.Contains("L17") || parentName.Contains("L18") || parentName.Contains("L19"))
                        {
                            continue;
                        }

                        // Measures the first Collider on the neighbour's GameObject, which is not
                        // necessarily nearbyColliders[n] itself when that object carries several
                        // colliders.
                        Collider col = nearbyColliders[n].gameObject.GetComponent<Collider>();

                        if (col != null)
                        {
                            CheckClearance(cols[k], col, ref current, true);

                            if (closestObject.distance > current.distance)
                            {
                                closestObject = new SignificantPoint(current);
                                // craneObject here is the load collider's object, because
                                // CheckClearance records its first collider argument as
                                // craneObject.
                                closestObject.craneID = Utilities.FindCraneParent(closestObject.craneObject.transform);
                                closestObject.level = 0;
                            }
                        }
                    }
                }

                if (closestObject.craneObject != null)
                {
                    // A load without a Description gets one set to "Load", so the stored text
                    // becomes "Load to Crane ".
                    Description description = closestObject.craneObject.GetComponent<Description>();

                    if (description == null)
                    {
                        description = closestObject.craneObject.AddComponent<Description>();
                        description.description = closestObject.craneObject.name;
                        description.description = "Load";
                        closestObject.description = description.description + " to Crane ";
                    }
                    else
                    {
                        closestObject.description = closestObject.craneObject.GetComponent<Description>().description + " to Crane ";
                    }

                    GameObject clearanceContainer;

                    // The load's first child is reused as a container, or a new GameObject is
                    // created. Either way it is reparented under the load, renamed to the
                    // description plus the level (e.g. "Load to Crane 0"), and stored as the
                    // point's craneObject.
                    if (closestObject.craneObject.transform.childCount > 0)
                        clearanceContainer = closestObject.craneObject.transform.GetChild(0).gameObject;
                    else
                        clearanceContainer = new GameObject();

                    clearanceContainer.transform.SetParent(closestObject.craneObject.transform);
                    clearanceContainer.name = closestObject.description + closestObject.level;
                    closestObject.craneObject = clearanceContainer;
                    
                    // The point itself is stored rather than a copy. This is safe only because
                    // closestObject is replaced by a new instance right after.
                    sigPoints.Add(closestObject);
                    current = new SignificantPoint();
                    closestObject = new SignificantPoint();
                }
            }
        }
    }

    /// <summary>
    /// Builds a one-layer mask (layer 18 gives 1 &lt;&lt; 18 = 262144) and queries a sphere at the
    /// object's pivot, ignoring triggers. While the result is empty, it re-queries at radius i for
    /// each i from startingRadius to 99, so the first radius with any hit wins. For example, with a
    /// starting radius of 1, radius 1 is tried twice, then 2, 3 and so on. If nothing lies within
    /// radius 99, an empty array is returned.
    /// </summary>
    public Collider[] GetNearbyColliders(GameObject obj, int layerToCheck, int startingRadius = 1)
    {
        int layerMask = 1 << layerToCheck;
        var colliders = Physics.OverlapSphere(obj.transform.position, startingRadius, layerMask, QueryTriggerInteraction.Ignore);

        for(int i = startingRadius; i < 100; i++)
        {
            if(colliders.Length == 0)
                colliders = Physics.OverlapSphere(obj.transform.position, i, layerMask, QueryTriggerInteraction.Ignore);
        }

        return colliders;
    }

    /// <summary>
    /// When clearances are off, this only flags the change, which ToggleClearances acts on later.
    /// </summary>
    public void CheckAllClearances()
    {
        if (bClearancesEnabled == true)
        {
            CalculatingClearances();
        }
        else
            isClearanceChanged = true;
    }

    /// <summary>
    /// The level-group checks run only when a GroundObject-tagged object exists, but the load check
    /// and the draw always run.
    /// </summary>
    void CalculatingClearances()
    {
        sigPoints.Clear();

        if (GameObject.FindGameObjectWithTag("GroundObject") != null)
        {
            for (int i = 0; i < clearanceLevelGroups.Count; i++)
            {
                CheckClearance(clearanceLevelGroups[i]);
            }
        }

        CheckClearancesAgainstLoad();
        DrawClearances();
    }

    /// <summary>
    /// Places a copy of the sphere prefab at the point under the given name.
    /// </summary>
    void CreateSphere(Vector3 point, string name, Vector3 lookTarget = default(Vector3))
    {
        GameObject newSphere = Instantiate(sphere) as GameObject;
        newSphere.transform.position = point;
        newSphere.name = name;
    }

    /// <summary>
    /// Shared by CenterObjectOnCollider and ReturnColliderAndObject. Each centring must be undone
    /// on the same collider before another collider is centred, or the saved position is
    /// overwritten.
    /// </summary>
    Vector3 savedLocalPosition;

    /// <summary>
    /// Offsets the object by the box collider's local centre and zeroes the centre, so
    /// transform.position sits at the box middle for the pivot-based ClosestPoint queries. It has
    /// no effect on non-box colliders.
    /// </summary>
    void CenterObjectOnCollider(Collider col)
    {
        BoxCollider boxCollider = col.gameObject.GetComponent<BoxCollider>();
        if (boxCollider != null)
        {
            savedLocalPosition = col.gameObject.transform.localPosition;
            col.gameObject.transform.localPosition = savedLocalPosition + boxCollider.center;
            boxCollider.center = Vector3.zero;
        }
    }

    /// <summary>
    /// Reverses CenterObjectOnCollider, restoring the local position saved before the offset.
    /// </summary>
    void ReturnColliderAndObject(Collider col)
    {
        BoxCollider boxCollider = col.gameObject.GetComponent<BoxCollider>();
        if (boxCollider != null)
        {
            GameObject obj = col.gameObject;
            // Rebuilds the original centre from the offset. For example, a saved position of
            // (0,0,0) with centre (0,1,0) is moved to (0,1,0), so the restored centre is (0,1,0) −
            // (0,0,0) = (0,1,0). This holds only if the transform was not moved in between.
            boxCollider.center = obj.transform.localPosition - savedLocalPosition;
            obj.transform.localPosition = savedLocalPosition;
        }
    }

    /// <summary>
    /// Temporarily centres one collider's object on its box, then forms four candidate point pairs
    /// from ClosestPoint queries. These start from each object's pivot and from each other's
    /// closest points. The pair with the smallest distance is written into sigPoint in place, with
    /// both objects, and then the box is restored. The same instance is returned.
    /// </summary>
    SignificantPoint CheckClearance(Collider crane, Collider groundObject, ref SignificantPoint sigPoint, bool isLoad = false)
    {
        if (isLoad)
            CenterObjectOnCollider(groundObject);
        else
            CenterObjectOnCollider(crane);

        Vector3 closestCranePoint = crane.ClosestPoint(groundObject.transform.position);
        Vector3 closestGroundPoint = groundObject.ClosestPoint(crane.transform.position);
        Vector3 closestCranePointFromGround = crane.ClosestPoint(closestGroundPoint);
        Vector3 closestGroundPointFromCrane = groundObject.ClosestPoint(closestCranePoint);

        float craneToGround = Vector3.Distance(closestCranePoint, closestGroundPoint);
        float craneToGrndPointCrane = Vector3.Distance(closestCranePointFromGround, closestGroundPoint);
        float groundToCrnPointGrnd = Vector3.Distance(closestCranePoint, closestGroundPointFromCrane);
        float smallestCraneToCrane = Vector3.Distance(closestCranePointFromGround, closestGroundPointFromCrane);

        // The comparisons are strict, so on equal distances the choice falls through to later
        // candidates, ending with the pair built from the two re-projected points.
        if (craneToGround < craneToGrndPointCrane && craneToGround < groundToCrnPointGrnd && craneToGround < smallestCraneToCrane)
        {
            sigPoint.pointA = closestCranePoint;
            sigPoint.pointB = closestGroundPoint;
            sigPoint.distance = craneToGround;
        }
        else if (craneToGrndPointCrane < groundToCrnPointGrnd && craneToGrndPointCrane < smallestCraneToCrane)
        {
            sigPoint.pointA = closestCranePointFromGround;
            sigPoint.pointB = closestGroundPoint;
            sigPoint.distance = craneToGrndPointCrane;
        }
        else if (groundToCrnPointGrnd < smallestCraneToCrane)
        {
            sigPoint.pointA = closestCranePoint;
            sigPoint.pointB = closestGroundPointFromCrane;
            sigPoint.distance = groundToCrnPointGrnd;
        }
        else
        {
            sigPoint.pointA = closestCranePointFromGround;
            sigPoint.pointB = closestGroundPointFromCrane;
            sigPoint.distance = smallestCraneToCrane;
        }

        // Equals the chosen distance, recomputed from the stored end points.
        sigPoint.trueDistance = Vector3.Distance(sigPoint.pointA, sigPoint.pointB);
        sigPoint.craneObject = crane.gameObject;
        sigPoint.groundObject = groundObject.gameObject;

        if (isLoad)
            ReturnColliderAndObject(groundObject);
        else
            ReturnColliderAndObject(crane);

        return sigPoint;
    }

    /// <summary>
    /// Does nothing while disabled. Otherwise, for each point it ensures a display, sets the line's
    /// end points, adds side lines, places the label at the midpoint and sets the measurement. It
    /// reapplies isEnabled last so points hidden by the user stay hidden after a redraw.
    /// </summary>
    public void DrawClearances()
    {
        if (bClearancesEnabled == false)
            return;

        for (int i = 0; i < sigPoints.Count; i++)
        {
            sigPoints[i].CreateClearanceMeasurementDisplay();
            sigPoints[i].ClearanceMeasurementDisplay.SetLinePosition(new Vector3[]{sigPoints[i].pointA, sigPoints[i].pointB});
            sigPoints[i].ClearanceMeasurementDisplay.CreateSideLines();
            sigPoints[i].ClearanceMeasurementDisplay.SetPosition((sigPoints[i].pointA + sigPoints[i].pointB) / 2);
            sigPoints[i].SetMetricText();
            sigPoints[i].Enable(sigPoints[i].isEnabled);
        }
        ClearancesToWorldUpdated?.Invoke();
    }

    /// <summary>
    /// All five edit handlers ignore their arguments and trigger the same full update.
    /// </summary>
    private void ObjectsCreated(GameObject go, BaseObjectSettingsParameter settings)
    {
        UpdateClearances();
    }

    private void ObjectEdited(GameObject go, BaseObjectSettingsParameter settings)
    {
        UpdateClearances();
    }

    private void CraneLevelAdded(GameObject go, CraneLevelParameters craneLevelParameters)
    {
        UpdateClearances();
    }

    private void CraneLevelEdited(GameObject go, CraneLevelParameters craneLevelParameters)
    {
        UpdateClearances();
    }

    private void ObjectRemoved()
    {
        UpdateClearances();
    }

    /// <summary>
    /// Destroys the current displays first, then either recalculates and redraws or, if clearances
    /// are off, only flags the change.
    /// </summary>
    void UpdateClearances()
    {
        ClearCurrentLines();
        CheckAllClearances();
    }
}
