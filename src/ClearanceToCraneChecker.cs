/*
 * Measures the shortest gap between each crane's parts and nearby scene objects, and shows each
 * result as a measurement display. Editor events for added, edited or removed objects and crane
 * levels all lead to UpdateClearances. That method destroys the current displays and recomputes,
 * or, while clearances are off, only marks the results stale so ToggleClearances recomputes when
 * they are switched back on. A recompute runs CheckClearance once per level group: for each crane
 * ID it searches outward for colliders with a different CraneID, measures candidate point pairs
 * and keeps the closest pair in sigPoints. DrawClearances then turns each stored point into a
 * labelled line and raises ClearancesToCranesUpdated.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Battlehub.RTEditor;

public class ClearanceToCraneChecker : MonoBehaviour
{
    /// <summary>
    /// Results of the last recompute, holding at most one closest pair per crane ID per level
    /// group. CalculatingClearances clears and refills it, and each entry owns its display object
    /// once DrawClearances has created it.
    /// </summary>
    public List<SignificantPoint> sigPoints = new List<SignificantPoint>();

    public List<List<Collider>> craneObjects = new List<List<Collider>>();
    public List<Collider> groundObjects = new List<Collider>();
    public List<List<LineRenderer>> lrs = new List<List<LineRenderer>>();
    public GameObject sphere;
    public GameObject clearanceText;
    public Material material;

    /// <summary>
    /// Set when a change arrives while clearances are off, so the next ToggleClearances(true)
    /// recomputes instead of redrawing stale points.
    /// </summary>
    private bool isClearanceChanged = false;
    /// <summary>
    /// While false, DrawClearances does nothing and CheckAllClearances only records that a
    /// recompute is pending.
    /// </summary>
    private bool bClearancesEnabled = false;

    /// <summary>
    /// Crane levels that are measured together; Start fills it through CreateLevelGroups and
    /// CalculatingClearances walks it in order.
    /// </summary>
    List<List<int>> clearanceLevelGroups = new List<List<int>>();

    /// <summary>
    /// One measured gap: pointA on the crane side, pointB on the other object, the objects they lie
    /// on and the display that draws them.
    /// </summary>
    [Serializable]
    public class SignificantPoint
    {
        public Vector3 pointA;
        public Vector3 pointB;
        public GameObject craneObject;
        public GameObject groundObject;
        public ClearanceMeasurementDisplay ClearanceMeasurementDisplay { get; set; }
        public string description = "";
        /// <summary>
        /// Starts at float.MaxValue so the first real measurement is always smaller and replaces
        /// the running best in CheckClearance.
        /// </summary>
        public float distance = float.MaxValue;
        public float trueDistance = float.MaxValue;
        public int craneID;
        public int level = int.MaxValue;
        public bool isEnabled = true;
        public SignificantPoint() { }
        /// <summary>
        /// Copies the measurement data only: isEnabled falls back to true and the display reference
        /// stays null, so a copy gets its own display when drawn.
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
        /// DrawClearances calls this only after CreateClearanceMeasurementDisplay, so the display
        /// exists at that point.
        /// </summary>
        public void Enable(bool value)
        {
            ClearanceMeasurementDisplay.SetAllEnabled(value);
            isEnabled = value;
        }

        public void CreateClearanceMeasurementDisplay()
        {
            // The display is created once; later draws reuse it and only update its line and text.
            if (ClearanceMeasurementDisplay == null)
            {
                UnityEngine.Object instance = Instantiate(Resources.Load("Dimensions/ClearanceMeasurementPrefab"), GameObject.Find("ClearanceDimenionsContainer").transform);

                GameObject obj = instance as GameObject;
                ClearanceMeasurementDisplay = obj.GetComponent<ClearanceMeasurementDisplay>();
                obj.name = description + " " + craneID;
            }
        }

        public void DestroySigPointContents()
        {
            if (ClearanceMeasurementDisplay != null)
            {
                Utilities.DestroyObject(ClearanceMeasurementDisplay.gameObject);
            }
        }

        public void SetMetricText()
        {
            if (ClearanceMeasurementDisplay != null)
            {
                ClearanceMeasurementDisplay.Measurement = trueDistance;
            }
        }
    }


    // Use this for initialization
    void Start()
    {
        // The groups are built before any event handler is attached, so an early event never
        // recomputes against an empty group list.
        CreateLevelGroups();


        // All five editor events funnel into UpdateClearances.
        AddObjectCommand.ObjectCreated += ObjectsCreated;
        EditObjectCommand.ObjectEdited += ObjectEdited;

        AddCraneLevel.CraneLevelAdded += CraneLevelAdded;
        EditCraneLevelCommand.CraneLevelEdited += CraneLevelEdited;

        RemoveObjectCommand.ObjectRemoved += ObjectRemoved;
    }

    private void OnDestroy()
    {
        // Static events keep references to their handlers, so each subscription from Start is
        // removed here; otherwise a destroyed checker would go on receiving the events.
        AddObjectCommand.ObjectCreated -= ObjectsCreated;
        EditObjectCommand.ObjectEdited -= ObjectEdited;

        AddCraneLevel.CraneLevelAdded -= CraneLevelAdded;
        EditCraneLevelCommand.CraneLevelEdited -= CraneLevelEdited;

        RemoveObjectCommand.ObjectRemoved -= ObjectRemoved;
    }

    private void CreateLevelGroups()
    {
        // Each list becomes one CheckClearance pass, so one closest pair per crane is kept per
        // group; for example, levels 1 and 2 compete for a single result.
        clearanceLevelGroups.Add(new List<int> { 1, 2, });
        clearanceLevelGroups.Add(new List<int> { 3, });
        clearanceLevelGroups.Add(new List<int> { 4, 5, 6, 7, 20, 21, 22, });
        clearanceLevelGroups.Add(new List<int> { 8, 9, 10, });
        clearanceLevelGroups.Add(new List<int> { 11, 12, 13, 14, 15, });
        clearanceLevelGroups.Add(new List<int> { 16, 17, 18, 19, });
    }

    public static event Action ClearancesToCranesUpdated;

    public void ToggleClearances(bool val)
    {
        // A repeated call with the same value does nothing, so the displays are not rebuilt twice.
        if (bClearancesEnabled == val)
        {
            return;
        }
        bClearancesEnabled = val;

        if (val)
        {
            // Recompute when nothing has been measured yet or a change came in while clearances
            // were off; otherwise redraw the cached points.
            if (sigPoints.Count == 0 || isClearanceChanged)
            {
                CheckAllClearances();
                isClearanceChanged = false;
                return;
            }
            DrawClearances();
            return;
        }
        else if (!val)
        {
            // Only the displays are destroyed; sigPoints is kept so that switching back on can
            // redraw without recomputing.
            ClearCurrentLines();
        }
    }

    public void ClearCurrentLines()
    {
        for (int i = 0; i < sigPoints.Count; i++)
        {
            sigPoints[i].DestroySigPointContents();
        }
    }

    bool IsIndexInLevelGroup(List<int> levelGroup, int level)
    {
        for (int j = 0; j < levelGroup.Count; j++)
        {
            if (levelGroup[j] == level)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Runs one level group. For each crane ID it scans every CraneObj-tagged object of that crane
    /// and group, measures it against nearby colliders and appends the single closest pair to
    /// sigPoints.
    /// </summary>
    private void CheckClearance(List<int> levelGroup)
    {
        var craneData = new List<GameObject>(GameObject.FindGameObjectsWithTag("CraneObj"));

        // When the group contains level 19, objects tagged Load join the candidates: the root's
        // own collider object, or each child collider's object when the root has none.
        if (IsIndexInLevelGroup(levelGroup, 19))
        {
            GameObject[] attachedLoads = GameObject.FindGameObjectsWithTag("Load");
            for (int j = 0; j < attachedLoads.Length; j++)
            {
                Collider[] cols = new Collider[] { attachedLoads[j].GetComponent<Collider>() };
                if(cols[0] == null)
                    cols = attachedLoads[j].GetComponentsInChildren<Collider>();
                for (int k = 0; k < cols.Length; k++)
                    craneData.Add(cols[k].gameObject);
            }
        }

        // Every measurement overwrites sigPoint through ref, while previousSigPoint holds a copy
        // of the best pair so far.
        SignificantPoint sigPoint = new SignificantPoint();
        SignificantPoint previousSigPoint = new SignificantPoint();


        for (int craneIter = 0; craneIter < GlobalSettings.CraneCount; craneIter++)
        {
            for (int i = 0; i < craneData.Count; i++)
            {
                BasicObjectLogic myBOL = craneData[i].GetComponent<BasicObjectLogic>();
                SupportLinesLogic myLines = craneData[i].GetComponent<SupportLinesLogic>();
                if (myBOL == null) // This should mean that we are dealing with a crane object
                {
                    myBOL = craneData[i].transform.parent.GetComponent<BasicObjectLogic>();
                    myLines = craneData[i].transform.parent.GetComponent<SupportLinesLogic>();
                }

                if (Utilities.ShouldIgnoreCollisions(craneData[i].transform))
                    continue;

                if (myBOL == null)
                    continue;

                // Only objects of the crane ID in this pass are measured; the others wait for
                // their own pass.
                if (myBOL.Settings.CraneID != craneIter)
                    continue;

                // An object is kept if either its crane level or its support lines' level belongs
                // to the group.
                if (!IsIndexInLevelGroup(levelGroup, myBOL.GetCraneLevel()) && !(myLines != null && IsIndexInLevelGroup(levelGroup, myLines.GetLevel())))
                {
                    continue;
                }

                Collider[] cols = null;
                if (myLines != null)
                {
                    // Support lines are measured from an anchor named from the crane ID and line
                    // level, so crane 1 level 4 gives C1_L4. Without that anchor, cols stays null
                    // and the object is skipped.
                    GameObject anchor = GameObject.Find("C" + myBOL.Settings.CraneID + "_L" + myLines.GetLevel());
                    if (anchor != null)
                    {
                        cols = GetNearbyColliders(anchor, 17, 40);
                    }
                }
                else
                {
                    cols = GetNearbyColliders(craneData[i], 17, 40);
                }

                if (cols == null)
                    continue;

                for (int j = 0; j < cols.Length; j++)
                {
                    // The object's own collider is measured directly against neighbours that are
                    // not ignored and have no GroundObjectLogic. When that fails, and the object
                    // has support lines and is not tagged ClearanceLine, each line collider is
                    // measured instead.
                    Collider col = craneData[i].GetComponent<Collider>();

                    if (col != null && !Utilities.ShouldIgnoreCollisions(cols[j].transform) && cols[j].gameObject.GetComponent<GroundObjectLogic>() == null)
                        CheckClearance(col, cols[j], ref sigPoint);
                    else if(myLines != null && craneData[i].tag != "ClearanceLine")
                    {
                        var myLinesList = myLines.Lines;
                        for (int z = 0; z < myLinesList.Count; z++)
                        {
                            CheckClearance(myLinesList[z].GetCollider(), cols[j], ref sigPoint);
                            if (previousSigPoint != null && previousSigPoint.distance > sigPoint.distance)
                            {
                                // A copy is kept because the next call overwrites sigPoint; the
                                // crane ID and level are stamped on the copy.
                                previousSigPoint = new SignificantPoint(sigPoint);
                                previousSigPoint.craneID = myBOL.Settings.CraneID;
                                previousSigPoint.level = myLines == null ? myBOL.GetCraneLevel() : myLines.GetLevel();
                            }
                        }
                    }

                    // Check that the new values are better than the previous saved ones.
                    if (previousSigPoint != null && previousSigPoint.distance > sigPoint.distance)
                    {
                        previousSigPoint = new SignificantPoint(sigPoint);
                        previousSigPoint.craneID = myBOL.Settings.CraneID;
                        previousSigPoint.level = myLines == null ? myBOL.GetCraneLevel() : myLines.GetLevel();
                    }
                }
            }

            // Save the best value
            if (previousSigPoint.craneObject != null)
            {
                // The first time, a Description is added to the crane object, copied from its
                // parent, else its grandparent, else derived from the level; later recomputes
                // reuse it.
                Description desc = previousSigPoint.craneObject.GetComponent<Description>();

                if (desc == null)
                {
                    desc = previousSigPoint.craneObject.AddComponent<Description>();

                    Description temp = previousSigPoint.craneObject.transform.parent.GetComponent<Description>();

                    if (temp != null)
                    {
                        desc.description = temp.description;
                    }
                    else
                    {
                        temp = previousSigPoint.craneObject.transform.parent.parent.GetComponent<Description>();

                        if (temp != null)
                        {
                            desc.description = temp.description;
                        }
                        else
                        {
                            desc.description = Utilities.GetObjectDescription(previousSigPoint.level);
                        }
                    }
                }

                previousSigPoint.description = desc.description;

                // The result is stored as another copy, then both trackers are reset so the next
                // crane ID starts again from float.MaxValue.
                sigPoints.Add(new SignificantPoint(previousSigPoint));

                sigPoint = new SignificantPoint();
                previousSigPoint = new SignificantPoint();
            }
        }
    }

    // Wrote this function so that we can search nearby objects
    // The primary motivation behind this is just to provide a better chance
    // to check a specific crane object against the correct object
    public Collider[] GetNearbyColliders(GameObject obj, int layerToCheck, int startingRadius = 1)
    {

        // Turns a layer index into a bit mask; layer 17 gives 131072.
        int layerMask = 1 << layerToCheck;

        // Scan radius for colliders in a specific layer
        var tempCols = Physics.OverlapSphere(obj.transform.position, startingRadius, layerMask, QueryTriggerInteraction.Ignore).ToList();

        var increment = 10;

        // Grows the radius in steps of 10, below 100, until the trimmed list is non-empty. With
        // startingRadius 40 and no hits, radii 40, 50, 60, 70, 80 and 90 are tried. If all hits at
        // 60 share the crane ID, trimming empties the list and the search goes on at 70; if
        // nothing survives, an empty array is returned.
        for (var i = startingRadius; i < 100; i += increment)
        {
            if (tempCols.Count == 0)
                tempCols = Physics.OverlapSphere(obj.transform.position, i, layerMask, QueryTriggerInteraction.Ignore).ToList();

            if (tempCols.Count > 0)
            {
                tempCols = TrimMyCraneObjectsFromList(tempCols, obj);

                if (tempCols.Count > 0)
                    break;
            }
        }

        return tempCols.ToArray();
    }

    // Trims the crane objects that are from the same crane
    // This will stop any incorrect clearance checks from showing up
    List<Collider> TrimMyCraneObjectsFromList(List<Collider> cols, GameObject myCraneObj)
    {
        // Returns empty when neither the query object nor its ancestors have BasicObjectLogic, and
        // drops colliders without one.
        List<Collider> temp = new List<Collider>();

        // GetComponentInParent also checks myCraneObj itself, so a query object that carries
        // BasicObjectLogic uses its own CraneID.
        BasicObjectLogic bol = myCraneObj.GetComponentInParent<BasicObjectLogic>();

        if (bol != null)
        {
            for (var i = 0; i < cols.Count; i++)
            {
                var col = cols[i];
                var tempBOL = col.gameObject.GetComponent<BasicObjectLogic>();
                if (tempBOL != null)
                {
                    // Only colliders with a different crane ID are kept: for crane 0, colliders
                    // with CraneID 1 stay and those with 0 are dropped.
                    if (tempBOL.Settings.CraneID != bol.Settings.CraneID)
                        temp.Add(cols[i]);
                }
            }
        }

        return temp;
    }

    public void CheckAllClearances()
    {
        if (bClearancesEnabled)
            CalculatingClearances();
        else
            isClearanceChanged = true;
    }

    void CalculatingClearances()
    {
        // sigPoints is cleared without destroying the displays, which is why UpdateClearances
        // calls ClearCurrentLines first.
        sigPoints.Clear();
        for (int i = 0; i < clearanceLevelGroups.Count; i++)
        {
            CheckClearance(clearanceLevelGroups[i]);
        }
        DrawClearances();
    }

    void CreateSphere(Vector3 point, string name, Vector3 lookTarget = default)
    {
        GameObject obj = Instantiate(sphere);
        obj.transform.position = point;
        obj.name = name;
    }

    /// <summary>
    /// Holds only one saved position, so each CenterObjectOnCollider/ReturnColliderAndObject pair
    /// must complete before the next begins.
    /// </summary>
    Vector3 savedLocalPosition;

    void CenterObjectOnCollider(Collider col)
    {
        var box = col.gameObject.GetComponent<BoxCollider>();
        if (box != null)
        {
            // Changes the object's local position; ReturnColliderAndObject must follow and
            // restores the local position saved here.
            savedLocalPosition = col.gameObject.transform.localPosition;
            // Example: localPosition (1,0,0) with box centre (0,2,0) becomes localPosition (1,2,0)
            // with centre zero; the return step sets the centre back to (0,2,0) and the position
            // back to (1,0,0).
            col.gameObject.transform.localPosition = savedLocalPosition + box.center;
            box.center = Vector3.zero;
        }
    }

    void ReturnColliderAndObject(Collider col)
    {
        var box = col.gameObject.GetComponent<BoxCollider>();
        if (box != null)
        {
            var cGO = col.gameObject;
            box.center = cGO.transform.localPosition - savedLocalPosition;
            cGO.transform.localPosition = savedLocalPosition;
        }
    }

    /// <summary>
    /// Measures one collider pair. Each collider's closest point to the other's transform position
    /// is found, then refined once against the other collider's closest point. The shortest of the
    /// four combinations is written into sigPoint, which is also returned.
    /// </summary>
    SignificantPoint CheckClearance(Collider crane, Collider groundObject, ref SignificantPoint sigPoint, bool isLoad = false)
    {
        // Only the collider chosen by isLoad is centred; both calls in this class leave isLoad
        // false, so the crane collider is the one moved.
        if (isLoad)
            CenterObjectOnCollider(groundObject);
        else
            CenterObjectOnCollider(crane);

        Vector3 normalCraneObjectClosestPoint = crane.ClosestPoint(groundObject.transform.position);
        Vector3 normalGroundObjectClosestPoint = groundObject.ClosestPoint(crane.transform.position);

        Vector3 alterCraneObjectClosestPoint = crane.ClosestPoint(normalGroundObjectClosestPoint);
        Vector3 alterGroundObjectClosestPoint = groundObject.ClosestPoint(normalCraneObjectClosestPoint);

        // First test the normal situation
        float a = Vector3.Distance(normalCraneObjectClosestPoint, normalGroundObjectClosestPoint);
        float b = Vector3.Distance(alterCraneObjectClosestPoint, normalGroundObjectClosestPoint);
        float c = Vector3.Distance(normalCraneObjectClosestPoint, alterGroundObjectClosestPoint);
        float d = Vector3.Distance(alterCraneObjectClosestPoint, alterGroundObjectClosestPoint);

        // Strict comparisons send ties to later branches: with a=3, b=2, c=2, d=5, neither a nor b
        // wins, so c is chosen.
        if (a < b && a < c && a < d)
        {
            sigPoint.pointA = normalCraneObjectClosestPoint;
            sigPoint.pointB = normalGroundObjectClosestPoint;
            sigPoint.distance = a;
        }
        else if (b < c && b < d)
        {
            sigPoint.pointA = alterCraneObjectClosestPoint;
            sigPoint.pointB = normalGroundObjectClosestPoint;
            sigPoint.distance = b;
        }
        else if (c < d)
        {
            sigPoint.pointA = normalCraneObjectClosestPoint;
            sigPoint.pointB = alterGroundObjectClosestPoint;
            sigPoint.distance = c;
        }
        else
        {
            // We now know that we are certainly looking for the true alternative points for both of the objects
            sigPoint.pointA = alterCraneObjectClosestPoint;
            sigPoint.pointB = alterGroundObjectClosestPoint;
            sigPoint.distance = d;
        }

        sigPoint.trueDistance = Vector3.Distance(sigPoint.pointA, sigPoint.pointB);
        sigPoint.craneObject = crane.gameObject;
        sigPoint.groundObject = groundObject.gameObject;

        // The same collider that was centred is restored before returning.
        if (isLoad)
            ReturnColliderAndObject(groundObject);
        else
            ReturnColliderAndObject(crane);

        return sigPoint;
    }

    /// <summary>
    /// Creates any missing display, places the line between pointA and pointB with its label at the
    /// midpoint, and writes trueDistance as the measurement. It then reapplies each point's enabled
    /// state, and listeners are notified once every point is drawn.
    /// </summary>
    public void DrawClearances()
    {
        if (!bClearancesEnabled)
            return;

        for (int i = 0; i < sigPoints.Count; i++)
        {
            sigPoints[i].CreateClearanceMeasurementDisplay();

            sigPoints[i].ClearanceMeasurementDisplay.SetLinePosition(new Vector3[] { sigPoints[i].pointA, sigPoints[i].pointB });
            sigPoints[i].ClearanceMeasurementDisplay.CreateSideLines();
            sigPoints[i].ClearanceMeasurementDisplay.SetPosition((sigPoints[i].pointA + sigPoints[i].pointB) / 2);
            sigPoints[i].SetMetricText();
            sigPoints[i].Enable(sigPoints[i].isEnabled);
        }
        ClearancesToCranesUpdated?.Invoke();
    }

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

    void UpdateClearances()
    {
        ClearCurrentLines();
        CheckAllClearances();
    }
}
