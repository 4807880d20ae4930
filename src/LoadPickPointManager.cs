/*
 * Keeps the spacing of a load's rigging pick points editable and measured on screen. Init finds
 * the load and every sling whose lower end is attached to it, and picks a rigging type from the
 * first sling hanging from a snatch block. It then groups the sling ends into pair lists: inner,
 * outer and whole-row pairs along X and along Z, plus a three-sling set. The public distance
 * setters dispatch on that type to the Calc methods, which move the paired GameObjects and then
 * call UpdateDisplay to refresh the overlays and the public float readouts. The grouping is fixed
 * until the next Init, while positions are always read live from the referenced objects.
 */
using Battlehub.RTEditor;
using Battlehub.RTGizmos;
using System.Collections.Generic;
using UnityEngine;

public class LoadPickPointManager : IXTELIXSingleton<LoadPickPointManager>
{
    /// <summary>
    /// Slings whose lower snap target belongs to the load. CreateSlingList fills it, and every
    /// pick-point list below is built from it.
    /// </summary>
    private List<SlingLogic> slingsAttachedToLoad = new List<SlingLogic>();
    public bool IsShowingDisplays { get; set; } = true;

    /// <summary>
    /// When this is false, UpdateDisplay and ShowMeasurementDisplays do nothing and
    /// CanPerformPickPoints returns false. Init sets it back to true.
    /// </summary>
    public bool IsPreEngRigging { get; set; } = true;

    //Load data to be adjusted
    public LoadLogic loadLogic;
    /// <summary>
    /// Overlays are created lazily by CreateDisplayFromList, one per list. DestroyMeasurement nulls
    /// them, so the next UpdateDisplay instantiates fresh ones.
    /// </summary>
    private MeasurementDisplay innerXSnatchMeasurementDisplay;
    private MeasurementDisplay outerXSnatchMeasurementDisplay;
    private MeasurementDisplay distXSnatchMeasurementDisplay;
    private MeasurementDisplay innerZSnatchMeasurementDisplay;
    private MeasurementDisplay outerZSnatchMeasurementDisplay;
    private MeasurementDisplay distZSnatchMeasurementDisplay;
    /// <summary>
    /// Readouts written by UpdateDisplay. The between, inner and outer values come from the pairs
    /// shown on overlays, and the other three come from GetMeasurement. Each is 0 when its list is
    /// empty.
    /// </summary>
    public float distBtwMeasurement;
    public float distFromLeadCeneterMeasurement;
    public float distInnerMeasurement;
    public float distOuterMeasurement;
    public float distXBtwMeasurement;
    public float distZBtwMeasurement;

    /// <summary>
    /// Pair lists built by CreatePickPoints. Inner lists hold the middle two of each four-point
    /// window that starts at an even sorted index, with the window's outer points as snatch pairs.
    /// Outer lists hold consecutive sorted pairs ordered nearest-first to this object. Dist lists
    /// hold the same pairs in sort order. ThreeSlingPoints pairs each three-sling end with the
    /// load-centre placeholder.
    /// </summary>
    private List<PickPoint> InnerXSnatchPoints = new List<PickPoint>();
    private List<PickPoint> OuterXSnatchPoints = new List<PickPoint>();
    private List<PickPoint> DistXSnatchPoints = new List<PickPoint>();
    private List<PickPoint> InnerZSnatchPoints = new List<PickPoint>();
    private List<PickPoint> OuterZSnatchPoints = new List<PickPoint>();
    private List<PickPoint> DistZSnatchPoints = new List<PickPoint>();
    private List<PickPoint> ThreeSlingPoints = new List<PickPoint>();

    /// <summary>
    /// Copy of the load's transform with its height moved to the centre sling's end. It exists only
    /// for ThreeSlings rigs and is pt2 of every ThreeSlingPoints entry.
    /// </summary>
    private GameObject loadCenterPlaceHolder;

    /// <summary>
    /// Set by FindDirectionOfRigging. It decides which lists the generic setters adjust and which
    /// lists UpdateDisplay shows.
    /// </summary>
    public PickPointType pickpointType;

    public enum PickPointType
    {
        NORMAL,
        SNATCHBLOCKS_X,
        SNATCHBLOCKS_Z
    }

    /// <summary>
    /// pt1 and pt2 are the two ends whose distance is measured. The snatch-pair objects are set
    /// only for inner-list entries, where InnerXCalc and InnerZCalc move each one by the same
    /// offset as its partner.
    /// </summary>
    public class PickPoint
    {
        public GameObject pt1;
        public GameObject pt1SnatchPair;
        public GameObject pt2;
        public GameObject pt2SnatchPair;

        public PickPoint(GameObject pt1, GameObject pt2, GameObject pt1SnatchPair = null, GameObject pt2SnatchPair = null)
        {
            this.pt1 = pt1;
            this.pt2 = pt2;
            this.pt1SnatchPair = pt1SnatchPair;
            this.pt2SnatchPair = pt2SnatchPair;
        }
    }
    /// <summary>
    /// Rebuilds in a fixed order. ClearAll runs first so no pairs from an earlier pass remain, and
    /// the sling list is built before the direction check and the pair builders that read it.
    /// UpdateDisplay runs last because it depends on pickpointType and the new lists.
    /// FindObjectOfType gives null when no active LoadLogic exists, and CreateSlingList
    /// dereferences loadLogic.
    /// </summary>
    public void Init()
    {
        IsShowingDisplays = true;
        IsPreEngRigging = true;
        loadLogic = FindObjectOfType<LoadLogic>();
        ClearAll();
        CreateSlingList();
        FindDirectionOfRigging();
        CreatePickPoints();
        UpdateDisplay();
    }

    /// <summary>
    /// Reads slingsAttachedToLoad, so it must run after CreateSlingList. An empty list falls
    /// straight through to NORMAL.
    /// </summary>
    private void FindDirectionOfRigging()
    {
        for (int i = 0; i < slingsAttachedToLoad.Count; i++)
        {
            // Only the first sling found on a snatch block decides the type. Its block's yaw
            // decides the orientation: about 90 degrees means X, and every other angle means Z.
            if (slingsAttachedToLoad[i].UpperPointSnapTarget().GetAttachedBaseLogic().LayerDescription == BaseLogic.LayerType.SNATCH_BLOCK)
            {
                // The Euler angle is compared with a tolerance, so a readback that is only close
                // to 90 still gives SNATCHBLOCKS_X.
                if (MathUtil.NearlyEqual(slingsAttachedToLoad[i].UpperPointSnapTarget().GetAttachedBaseLogic().transform.localEulerAngles.y, 90))
                {
                    pickpointType = PickPointType.SNATCHBLOCKS_X;
                }
                else
                {
                    pickpointType = PickPointType.SNATCHBLOCKS_Z;
                }
                return;
            }
        }
        // Reached only when no attached sling's upper end sits on a snatch block.
        pickpointType = PickPointType.NORMAL;
    }
    /// <summary>
    /// The field is passed by reference so the caller's field becomes null too, which makes
    /// CreateDisplayFromList build a new instance on its next call.
    /// </summary>
    private void DestroyMeasurement(ref MeasurementDisplay display)
    {
        if (display != null)
        {
            Utilities.DestroyObject(display.gameObject);
            display = null;
        }
    }

    /// <summary>
    /// Returns the manager to an empty state: overlays and the placeholder are destroyed and every
    /// list is emptied. Without this, the list builders would append to the previous pass's pairs.
    /// </summary>
    public void ClearAll()
    {
        DestroyMeasurement(ref innerXSnatchMeasurementDisplay);
        DestroyMeasurement(ref outerXSnatchMeasurementDisplay);
        DestroyMeasurement(ref distXSnatchMeasurementDisplay);
        DestroyMeasurement(ref innerZSnatchMeasurementDisplay);
        DestroyMeasurement(ref outerZSnatchMeasurementDisplay);
        DestroyMeasurement(ref distZSnatchMeasurementDisplay);
        slingsAttachedToLoad.Clear();
        InnerXSnatchPoints.Clear();
        OuterXSnatchPoints.Clear();
        DistXSnatchPoints.Clear();
        InnerZSnatchPoints.Clear();
        OuterZSnatchPoints.Clear();
        DistZSnatchPoints.Clear();
        ThreeSlingPoints.Clear();
        Utilities.DestroyObject(loadCenterPlaceHolder);
        loadCenterPlaceHolder = null;
    }

    /// <summary>
    /// Keeps only slings whose lower end is attached to the load's own GameObject, compared by
    /// identity. FindObjectsOfType returns only active objects, so inactive slings are left out.
    /// </summary>
    private void CreateSlingList()
    {
        SlingLogic[] slings = FindObjectsOfType<SlingLogic>();
        for (int i = 0; i < slings.Length; i++)
        {
            if (slings[i].LowerPointSnapTarget().GetAttachedBaseLogic().gameObject == loadLogic.gameObject)
            {
                slingsAttachedToLoad.Add(slings[i]);
            }
        }
    }

    /// <summary>
    /// All three sets are built for every rigging type. pickpointType only decides later which of
    /// them the setters and UpdateDisplay use.
    /// </summary>
    private void CreatePickPoints()
    {
        FindAllRowsOfX();
        FindAllRowsOfZ();
        FindThreeSlingsPoints();
    }

    /// <summary>
    /// Does anything only when the factory's current rigging is ThreeSlings. For every other type,
    /// ThreeSlingPoints stays empty.
    /// </summary>
    private void FindThreeSlingsPoints()
    {
        if (IXTELIXSingleton<RiggingComponentFactory>.Instance.CurrentRigging.Type == CRPP_Rigging.RigType.ThreeSlings)
        {
            GameObject pt0 = null;
            GameObject pt1 = null;
            GameObject pt2 = null;

            // Ends are sorted by LowerPoint z. A z near zero is the centre end, and the first
            // positive z becomes the right end. Everything else, including a second positive z,
            // goes to the left slot. Later matches overwrite earlier ones for the centre and left
            // slots.
            for (int i = 0; i < slingsAttachedToLoad.Count; i++)
            {
                if (MathUtil.NearlyEqual(slingsAttachedToLoad[i].LowerPoint().z, 0))
                { // is at center of load
                    pt0 = slingsAttachedToLoad[i].LowerPointObj();
                }
                else if (slingsAttachedToLoad[i].LowerPoint().z > 0 && pt1 == null)
                { // is right of center.
                    pt1 = slingsAttachedToLoad[i].LowerPointObj();
                }
                else
                { // is left of center of load
                    pt2 = slingsAttachedToLoad[i].LowerPointObj();
                }
            }

            // A centre end is required here because its height is read from pt0. Since the
            // placeholder shares that height, every distance to it is horizontal.
            loadCenterPlaceHolder = new GameObject();
            Utilities.CopyObjectTransform(loadCenterPlaceHolder, loadLogic.gameObject, true, true, true, true);
            loadCenterPlaceHolder.transform.position = new Vector3(loadCenterPlaceHolder.transform.position.x, pt0.transform.position.y, loadCenterPlaceHolder.transform.position.z);

            // Entry order matters: DistanceFromLeadCenterCalc reads entry 0 as the centre, 1 as
            // the right end and 2 as the left end.
            ThreeSlingPoints.Add(new PickPoint(pt0, loadCenterPlaceHolder));
            ThreeSlingPoints.Add(new PickPoint(pt1, loadCenterPlaceHolder));
            ThreeSlingPoints.Add(new PickPoint(pt2, loadCenterPlaceHolder));
        }
    }

    /// <summary>
    /// Collects distinct LowerPoint z values, comparing with MathUtil.NearlyEqual so ends at almost
    /// the same z share a row. The first value seen stands for its row. For a four-sling grid with
    /// ends at z 1, 1, -1 and -1, this gives two rows, and each becomes a line of points along X.
    /// </summary>
    private void FindAllRowsOfX()
    {
        List<float> areX = new List<float>();

        for (int i = 0; i < slingsAttachedToLoad.Count; i++)
        {
            if (areX.Count == 0)
            {
                areX.Add(slingsAttachedToLoad[i].LowerPoint().z);
            }
            else
            {
                if (!areX.Exists(z => MathUtil.NearlyEqual(z, slingsAttachedToLoad[i].LowerPoint().z)))
                {
                    areX.Add(slingsAttachedToLoad[i].LowerPoint().z);
                }
            }
        }

        for (int i = 0; i < areX.Count; i++)
        {
            FindAllXPoints(areX[i]);
        }
    }
    /// <summary>
    /// Builds the inner, outer and whole-row X pairs for one row.
    /// </summary>
    private void FindAllXPoints(float zLocation)
    {
        List<RiggingSnapTarget> snapTargets = new List<RiggingSnapTarget>();
        for (int i = 0; i < slingsAttachedToLoad.Count; i++)
        {
            // Uses the same tolerance test as the row keys, so each sling joins the row whose key
            // is near its z.
            if (MathUtil.NearlyEqual(slingsAttachedToLoad[i].LowerPoint().z, zLocation))
            {
                snapTargets.Add(slingsAttachedToLoad[i].LowerPointSnapTarget());
            }
        }

        // Negating the comparison sorts by world x from highest to lowest, so pt1 of every pair
        // below has the larger x. InnerXCalc and DistXCalc rely on this when they move pt1 in +X
        // to widen a pair.
        snapTargets.Sort((RiggingSnapTarget snap1, RiggingSnapTarget snap2) => -snap1.transform.position.x.CompareTo(snap2.transform.position.x));
        // Windows of four start at every even index. With sorted x values [3, 1, -1, -3], i=1
        // gives pt1=1 and pt2=-1, with snatch pairs 3 and -3. Fewer than four points give no inner
        // pair, and six points give overlapping windows at i=1 and i=3.
        for (int i = 1; i + 2 < snapTargets.Count; i += 2)
        {
            InnerXSnatchPoints.Add(new PickPoint(snapTargets[i].gameObject, snapTargets[i + 1].gameObject, snapTargets[i - 1].gameObject, snapTargets[i + 2].gameObject));
        }

        // Consecutive pairs are (0,1), (2,3) and so on. An odd last point is left unpaired.
        for (int i = 0; i + 1 < snapTargets.Count; i += 2)
        {
            // This is the manager's own world x, not the load's.
            float locX = transform.position.x;

            // The end nearer locX becomes pt1 and stays still in OuterXCalc. With locX 0, pair (3,
            // 1) gives pt1=1 and pt2=3, and pair (-1, -3) gives pt1=-1 and pt2=-3. So the fixed
            // ends of the outer pairs are the inner points.
            if (Mathf.Abs(snapTargets[i].transform.position.x - locX) < Mathf.Abs(snapTargets[i + 1].transform.position.x - locX))
            {
                OuterXSnatchPoints.Add(new PickPoint(snapTargets[i].gameObject, snapTargets[i + 1].gameObject));
            }
            else
            {
                OuterXSnatchPoints.Add(new PickPoint(snapTargets[i + 1].gameObject, snapTargets[i].gameObject));
            }
            // The Dist pair keeps the sorted order, with the larger x as pt1.
            DistXSnatchPoints.Add(new PickPoint(snapTargets[i].gameObject, snapTargets[i + 1].gameObject));
        }
    }
    /// <summary>
    /// Mirrors FindAllRowsOfX: each distinct LowerPoint x value defines a line of points running
    /// along Z.
    /// </summary>
    private void FindAllRowsOfZ()
    {
        List<float> areZ = new List<float>();
        for (int i = 0; i < slingsAttachedToLoad.Count; i++)
        {
            if (areZ.Count == 0)
            {
                areZ.Add(slingsAttachedToLoad[i].LowerPoint().x);
            }
            else
            {
                if (!areZ.Exists(x => MathUtil.NearlyEqual(x, slingsAttachedToLoad[i].LowerPoint().x)))
                {
                    areZ.Add(slingsAttachedToLoad[i].LowerPoint().x);
                }
            }
        }

        for (int i = 0; i < areZ.Count; i++)
        {
            FindAllZPoints(areZ[i]);
        }
    }

    /// <summary>
    /// Mirrors FindAllXPoints along Z, except for the sort direction.
    /// </summary>
    private void FindAllZPoints(float xLocation)
    {
        List<RiggingSnapTarget> snapTargets = new List<RiggingSnapTarget>();
        for (int i = 0; i < slingsAttachedToLoad.Count; i++)
        {
            if (MathUtil.NearlyEqual(slingsAttachedToLoad[i].LowerPoint().x, xLocation))
            {
                snapTargets.Add(slingsAttachedToLoad[i].LowerPointSnapTarget());
            }
        }

        // Sorts by world z from lowest to highest, the opposite of the X case, so pt1 has the
        // smaller z. For that reason InnerZCalc and DistZCalc give pt1 -factor to widen a pair.
        snapTargets.Sort((RiggingSnapTarget snap1, RiggingSnapTarget snap2) => snap1.transform.position.z.CompareTo(snap2.transform.position.z));

        for (int i = 1; i + 2 < snapTargets.Count; i += 2)
        {
            InnerZSnatchPoints.Add(new PickPoint(snapTargets[i].gameObject, snapTargets[i + 1].gameObject, snapTargets[i - 1].gameObject, snapTargets[i + 2].gameObject));
        }

        for (int i = 0; i + 1 < snapTargets.Count; i += 2)
        {
            // As in the X case, the reference point is this manager's own position.
            float locZ = transform.position.z;

            if (Mathf.Abs(snapTargets[i].transform.position.z - locZ) < Mathf.Abs(snapTargets[i + 1].transform.position.z - locZ))
            {
                OuterZSnatchPoints.Add(new PickPoint(snapTargets[i].gameObject, snapTargets[i + 1].gameObject));
            }
            else
            {
                OuterZSnatchPoints.Add(new PickPoint(snapTargets[i + 1].gameObject, snapTargets[i].gameObject));
            }
            DistZSnatchPoints.Add(new PickPoint(snapTargets[i].gameObject, snapTargets[i + 1].gameObject));
        }
    }

    /// <summary>
    /// Sets the main pair spacing. NORMAL and SNATCHBLOCKS_Z rigs adjust the Z row pairs, and
    /// SNATCHBLOCKS_X rigs adjust the X row pairs.
    /// </summary>
    public void DistanceBetweenPickPoints(float newDist)
    {
        switch (pickpointType)
        {
            case PickPointType.NORMAL:
                DistZCalc(newDist);
                break;
            case PickPointType.SNATCHBLOCKS_X:
                DistXCalc(newDist);
                break;
            case PickPointType.SNATCHBLOCKS_Z:
                DistZCalc(newDist);
                break;
        }
    }

    /// <summary>
    /// Only for three-sling rigs, because it indexes ThreeSlingPoints directly.
    /// </summary>
    public void DistanceFromLeadCenter(float newDist)
    {
        DistanceFromLeadCenterCalc(newDist);
    }

    /// <summary>
    /// NORMAL and SNATCHBLOCKS_X use the X inner pairs, and only SNATCHBLOCKS_Z uses the Z ones.
    /// DistanceBetweenOuterPickPoints splits the same way.
    /// </summary>
    public void DistanceBetweenInnerPickPoints(float newDist)
    {
        switch (pickpointType)
        {
            case PickPointType.NORMAL:
                InnerXCalc(newDist);
                break;
            case PickPointType.SNATCHBLOCKS_X:
                InnerXCalc(newDist);
                break;
            case PickPointType.SNATCHBLOCKS_Z:
                InnerZCalc(newDist);
                break;
        }
    }

    public void DistanceBetweenOuterPickPoints(float newDist)
    {
        switch (pickpointType)
        {
            case PickPointType.NORMAL:
                OuterXCalc(newDist);
                break;
            case PickPointType.SNATCHBLOCKS_X:
                OuterXCalc(newDist);
                break;
            case PickPointType.SNATCHBLOCKS_Z:
                OuterZCalc(newDist);
                break;
        }
    }

    /// <summary>
    /// The two axis-specific setters ignore pickpointType.
    /// </summary>
    public void ZDistanceBetweenPickPoints(float newDist)
    {
        DistZCalc(newDist);
    }

    public void XDistanceBetweenPickPoints(float newDist)
    {
        DistXCalc(newDist);
    }
    /// <summary>
    /// Spreads each inner pair symmetrically to newDist and moves each snatch-pair point with its
    /// partner, so the outer spans keep their length. Example: pt1 at x=1, pt2 at x=-1 (dist 2) and
    /// newDist 4 give factor 1. pt1 moves to 2 and its pair from 3 to 4, while pt2 moves to -2 and
    /// its pair from -3 to -4.
    /// </summary>
    public void InnerXCalc(float newDist)
    {
        for (int i = 0; i < InnerXSnatchPoints.Count; i++)
        {
            float dist = Vector3.Distance(InnerXSnatchPoints[i].pt1.transform.position, InnerXSnatchPoints[i].pt2.transform.position);
            float factor = (newDist - dist) * 0.5f;
            InnerXSnatchPoints[i].pt1.transform.position = InnerXSnatchPoints[i].pt1.transform.position.XAdd(factor);
            InnerXSnatchPoints[i].pt1SnatchPair.transform.position = InnerXSnatchPoints[i].pt1SnatchPair.transform.position.XAdd(factor);
            InnerXSnatchPoints[i].pt2.transform.position = InnerXSnatchPoints[i].pt2.transform.position.XAdd(-factor);
            InnerXSnatchPoints[i].pt2SnatchPair.transform.position = InnerXSnatchPoints[i].pt2SnatchPair.transform.position.XAdd(-factor);
        }
        UpdateDisplay();
    }

    /// <summary>
    /// Only pt2, the end farther from this manager, moves, and it moves by the whole difference
    /// rather than half. The near end and the inner span therefore stay put. Example: pt1 at x=1,
    /// pt2 at x=3 and newDist 2.5 give factor 0.5, and pt2 moves to 3.5.
    /// </summary>
    public void OuterXCalc(float newDist)
    {
        for (int i = 0; i < OuterXSnatchPoints.Count; i++)
        {
            float dist = Vector3.Distance(OuterXSnatchPoints[i].pt1.transform.position, OuterXSnatchPoints[i].pt2.transform.position);
            float factor = newDist - dist;

            // The sign follows the side pt2 lies on, so a positive factor pushes pt2 away from pt1
            // and a negative one pulls it in.
            if (OuterXSnatchPoints[i].pt2.transform.position.x > OuterXSnatchPoints[i].pt1.transform.position.x)
            {
                OuterXSnatchPoints[i].pt2.transform.position = OuterXSnatchPoints[i].pt2.transform.position.XAdd(factor);
            }
            else
            {
                OuterXSnatchPoints[i].pt2.transform.position = OuterXSnatchPoints[i].pt2.transform.position.XAdd(-factor);
            }
        }
        UpdateDisplay();
    }
    /// <summary>
    /// Moves both ends by half the change in opposite directions, keeping the pair's midpoint.
    /// Example: pt1 at x=2, pt2 at x=-2 and newDist 6 give factor 1, so the ends move to 3 and -3.
    /// </summary>
    public void DistXCalc(float newDist)
    {
        for (int i = 0; i < DistXSnatchPoints.Count; i++)
        {
            // This is the full 3D distance while the move is along X only, so the result equals
            // newDist exactly when the two ends differ only in x.
            float dist = Vector3.Distance(DistXSnatchPoints[i].pt1.transform.position, DistXSnatchPoints[i].pt2.transform.position);
            float factor = (newDist - dist) * 0.5f;
            DistXSnatchPoints[i].pt2.transform.position = DistXSnatchPoints[i].pt2.transform.position.XAdd(-factor);
            DistXSnatchPoints[i].pt1.transform.position = DistXSnatchPoints[i].pt1.transform.position.XAdd(factor);
        }
        UpdateDisplay();
    }

    /// <summary>
    /// Z counterpart of InnerXCalc. Z pairs are sorted ascending, so pt1 is the lower-z end and
    /// gets -factor, together with its snatch pair.
    /// </summary>
    public void InnerZCalc(float newDist)
    {
        for (int i = 0; i < InnerZSnatchPoints.Count; i++)
        {
            float dist = Vector3.Distance(InnerZSnatchPoints[i].pt1.transform.position, InnerZSnatchPoints[i].pt2.transform.position);
            float factor = (newDist - dist) * 0.5f;
            InnerZSnatchPoints[i].pt1.transform.position = InnerZSnatchPoints[i].pt1.transform.position.ZAdd(-factor);
            InnerZSnatchPoints[i].pt1SnatchPair.transform.position = InnerZSnatchPoints[i].pt1SnatchPair.transform.position.ZAdd(-factor);
            InnerZSnatchPoints[i].pt2.transform.position = InnerZSnatchPoints[i].pt2.transform.position.ZAdd(factor);
            InnerZSnatchPoints[i].pt2SnatchPair.transform.position = InnerZSnatchPoints[i].pt2SnatchPair.transform.position.ZAdd(factor);
        }
        UpdateDisplay();
    }
    /// <summary>
    /// Z counterpart of OuterXCalc. The fixed pt1 is again the end nearer this manager's z.
    /// </summary>
    public void OuterZCalc(float newDist)
    {
        for (int i = 0; i < OuterZSnatchPoints.Count; i++)
        {
            float dist = Vector3.Distance(OuterZSnatchPoints[i].pt1.transform.position, OuterZSnatchPoints[i].pt2.transform.position);
            float factor = newDist - dist;

            if (OuterZSnatchPoints[i].pt2.transform.position.z > OuterZSnatchPoints[i].pt1.transform.position.z)
            {
                OuterZSnatchPoints[i].pt2.transform.position = OuterZSnatchPoints[i].pt2.transform.position.ZAdd(factor);
            }
            else
            {
                OuterZSnatchPoints[i].pt2.transform.position = OuterZSnatchPoints[i].pt2.transform.position.ZAdd(-factor);
            }
        }
        UpdateDisplay();
    }
    /// <summary>
    /// Z counterpart of DistXCalc, with signs flipped to match the ascending sort. Example: pt1 at
    /// z=-1, pt2 at z=1 and newDist 3 give factor 0.5, moving the ends to -1.5 and 1.5.
    /// </summary>
    public void DistZCalc(float newDist)
    {
        for (int i = 0; i < DistZSnatchPoints.Count; i++)
        {
            float dist = Vector3.Distance(DistZSnatchPoints[i].pt1.transform.position, DistZSnatchPoints[i].pt2.transform.position);
            float factor = (newDist - dist) * 0.5f;
            DistZSnatchPoints[i].pt2.transform.position = DistZSnatchPoints[i].pt2.transform.position.ZAdd(factor);
            DistZSnatchPoints[i].pt1.transform.position = DistZSnatchPoints[i].pt1.transform.position.ZAdd(-factor);
        }
        UpdateDisplay();
    }

    /// <summary>
    /// Needs the three entries FindThreeSlingsPoints builds, so it works only on a ThreeSlings rig
    /// after Init. The target is the horizontal distance from the centre end to the placeholder,
    /// and the input's sign is dropped first.
    /// </summary>
    public void DistanceFromLeadCenterCalc(float newDist)
    {
        newDist = Mathf.Abs(newDist);
        GameObject pt = ThreeSlingPoints[0].pt1;
        GameObject ptRight = ThreeSlingPoints[1].pt1;
        GameObject ptLeft = ThreeSlingPoints[2].pt1;

        // Measured before any move, and the placeholder never moves. Example: a current distance
        // of 1 and newDist 1.5 give factor 0.5.
        float dist = Vector3.Distance(pt.transform.position, ThreeSlingPoints[0].pt2.transform.position);
        float factor = newDist - dist;
        // The right end moves +factor in z and the left end -factor, both move +factor in x, and
        // the centre end moves -factor in x.
        ptRight.transform.position = ptRight.transform.position.ZAdd(factor);
        ptLeft.transform.position = ptLeft.transform.position.ZAdd(-factor);
        ptRight.transform.position = ptRight.transform.position.XAdd(factor);
        ptLeft.transform.position = ptLeft.transform.position.XAdd(factor);
        pt.transform.position = pt.transform.position.XAdd(-factor);
        UpdateDisplay();
    }

    /// <summary>
    /// Returns early, leaving every readout at its last value, when there is no current rigging or
    /// IsPreEngRigging is false. Otherwise it refreshes three overlays chosen by pickpointType,
    /// then recomputes the axis readouts from their lists without overlays.
    /// </summary>
    public void UpdateDisplay()
    {
        if (IXTELIXSingleton<RiggingComponentFactory>.Instance.CurrentRigging == null || !IsPreEngRigging)
        {
            return;
        }
        switch (pickpointType)
        {
            case PickPointType.NORMAL:
                distInnerMeasurement = CreateDisplayFromList(InnerXSnatchPoints, ref innerXSnatchMeasurementDisplay);
                distOuterMeasurement = CreateDisplayFromList(OuterXSnatchPoints, ref outerXSnatchMeasurementDisplay);
                // A three-sling rig shows the centre-to-load distance in the slot that otherwise
                // shows the Z row pair, using the same display object.
                if (IXTELIXSingleton<RiggingComponentFactory>.Instance.CurrentRigging.Type == CRPP_Rigging.RigType.ThreeSlings)
                {
                    distBtwMeasurement = CreateDisplayFromList(ThreeSlingPoints, ref distZSnatchMeasurementDisplay);
                }
                else
                {
                    distBtwMeasurement = CreateDisplayFromList(DistZSnatchPoints, ref distZSnatchMeasurementDisplay);
                }
                break;
            case PickPointType.SNATCHBLOCKS_X:
                distInnerMeasurement = CreateDisplayFromList(InnerXSnatchPoints, ref innerXSnatchMeasurementDisplay);
                distOuterMeasurement = CreateDisplayFromList(OuterXSnatchPoints, ref outerXSnatchMeasurementDisplay);
                // In SNATCHBLOCKS_X the between value comes from the Z row pairs, and in
                // SNATCHBLOCKS_Z from the X row pairs. Overlays of lists not used by the current
                // type are not touched.
                distBtwMeasurement = CreateDisplayFromList(DistZSnatchPoints, ref distZSnatchMeasurementDisplay);
                break;
            case PickPointType.SNATCHBLOCKS_Z:
                distInnerMeasurement = CreateDisplayFromList(InnerZSnatchPoints, ref innerZSnatchMeasurementDisplay);
                distOuterMeasurement = CreateDisplayFromList(OuterZSnatchPoints, ref outerZSnatchMeasurementDisplay);
                distBtwMeasurement = CreateDisplayFromList(DistXSnatchPoints, ref distXSnatchMeasurementDisplay);
                break;
        }
        // These run for every type. distFromLeadCeneterMeasurement is read from the Z row pairs,
        // the same list as distZBtwMeasurement.
        distFromLeadCeneterMeasurement = GetMeasurement(DistZSnatchPoints);
        distXBtwMeasurement = GetMeasurement(DistXSnatchPoints);
        distZBtwMeasurement = GetMeasurement(DistZSnatchPoints);
    }

    /// <summary>
    /// On first use, creates the overlay from the Resources prefab and stores it through the ref.
    /// It then shows the pair whose pt1 has both the smallest x and the smallest z, and returns
    /// that pair's distance. An empty list returns 0 without creating or moving any overlay.
    /// </summary>
    private float CreateDisplayFromList(List<PickPoint> pickPoints, ref MeasurementDisplay measurementDisplay)
    {
        if (pickPoints.Count > 0)
        {
            if (measurementDisplay == null)
            {
                GameObject measurementDisplayIns = Instantiate(Resources.Load("Dimensions/LoadPickPointMeasurementPrefab")) as GameObject;
                measurementDisplay = measurementDisplayIns.GetComponent<MeasurementDisplay>();

                measurementDisplay.offsetBelow = true;
            }

            // The two minima are found independently, so no single pair may reach both.
            float gatheredMinMeasurementZ = pickPoints[0].pt1.transform.position.z;
            float gatheredMinMeasurementX = pickPoints[0].pt1.transform.position.x;

            PickPoint gatheredPickPoint = pickPoints[0];

            for (int i = 1; i < pickPoints.Count; i++)
            {
                if (gatheredMinMeasurementZ > pickPoints[i].pt1.transform.position.z)
                {
                    gatheredMinMeasurementZ = pickPoints[i].pt1.transform.position.z;
                }
            }

            for (int i = 1; i < pickPoints.Count; i++)
            {
                if (gatheredMinMeasurementX > pickPoints[i].pt1.transform.position.x)
                {
                    gatheredMinMeasurementX = pickPoints[i].pt1.transform.position.x;
                }
            }

            // Uses exact float equality and starts at index 1. A later pair wins only if its pt1
            // sits exactly at both minima, and the last such pair wins. Example: pt1 positions
            // (0,0,2), (1,0,-1) and (-1,0,1) give minima x=-1 and z=-1. No pair matches both, so
            // pair 0 is shown.
            for (int i = 1; i < pickPoints.Count; i++)
            {
                if (pickPoints[i].pt1.transform.position.x == gatheredMinMeasurementX && pickPoints[i].pt1.transform.position.z == gatheredMinMeasurementZ)
                {
                    gatheredPickPoint = pickPoints[i];
                }
            }

            float measurementDist = Vector3.Distance(gatheredPickPoint.pt1.transform.position, gatheredPickPoint.pt2.transform.position);


            // The label sits at the pair's midpoint, and the line runs between the two ends.
            measurementDisplay.SetPosition(Vector3.Lerp(gatheredPickPoint.pt1.transform.position, gatheredPickPoint.pt2.transform.position, 0.5f));
            measurementDisplay.SetLinePosition(new Vector3[] { gatheredPickPoint.pt1.transform.position, gatheredPickPoint.pt2.transform.position });

            measurementDisplay.Measurement = measurementDist;

            return measurementDist;
        }
        return 0f;
    }

    /// <summary>
    /// Uses the same pair selection as CreateDisplayFromList but only returns the distance. It has
    /// no overlay, and an empty list returns 0.
    /// </summary>
    private float GetMeasurement(List<PickPoint> pickPoints)
    {
        if (pickPoints.Count > 0)
        {
            float gatheredMinMeasurementZ = pickPoints[0].pt1.transform.position.z;
            float gatheredMinMeasurementX = pickPoints[0].pt1.transform.position.x;

            PickPoint gatheredPickPoint = pickPoints[0];

            for (int i = 1; i < pickPoints.Count; i++)
            {
                if (gatheredMinMeasurementZ > pickPoints[i].pt1.transform.position.z)
                {
                    gatheredMinMeasurementZ = pickPoints[i].pt1.transform.position.z;
                }
            }

            for (int i = 1; i < pickPoints.Count; i++)
            {
                if (gatheredMinMeasurementX > pickPoints[i].pt1.transform.position.x)
                {
                    gatheredMinMeasurementX = pickPoints[i].pt1.transform.position.x;
                }
            }

            for (int i = 1; i < pickPoints.Count; i++)
            {
                if (pickPoints[i].pt1.transform.position.x == gatheredMinMeasurementX && pickPoints[i].pt1.transform.position.z == gatheredMinMeasurementZ)
                {
                    gatheredPickPoint = pickPoints[i];
                }
            }

            return Vector3.Distance(gatheredPickPoint.pt1.transform.position, gatheredPickPoint.pt2.transform.position);
        }
        return 0f;
    }

    /// <summary>
    /// Returns false when IsPreEngRigging is off or any list holds a pair with a missing pt1 or
    /// pt2. Unity's null comparison also treats destroyed objects as null. Snatch-pair objects are
    /// not checked, and empty lists pass.
    /// </summary>
    public bool CanPerformPickPoints()
    {
        if (!IsPreEngRigging)
        {
            return false;
        }
        if (!HasNoNullPoints(InnerXSnatchPoints))
        {
            return false;
        }
        if (!HasNoNullPoints(OuterXSnatchPoints))
        {
            return false;
        }
        if (!HasNoNullPoints(DistXSnatchPoints))
        {
            return false;
        }
        if (!HasNoNullPoints(InnerZSnatchPoints))
        {
            return false;
        }
        if (!HasNoNullPoints(OuterZSnatchPoints))
        {
            return false;
        }
        if (!HasNoNullPoints(DistZSnatchPoints))
        {
            return false;
        }
        if (!HasNoNullPoints(ThreeSlingPoints))
        {
            return false;
        }
        return true;
    }

    private bool HasNoNullPoints(List<PickPoint> pickpoints)
    {
        for (int i = 0; i < pickpoints.Count; i++)
        {
            if (pickpoints[i].pt1 == null || pickpoints[i].pt2 == null)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Does nothing when IsPreEngRigging is false. Overlays that do not exist yet are skipped.
    /// </summary>
    public void ShowMeasurementDisplays(bool value)
    {
        if (!IsPreEngRigging)
        {
            return;
        }
        ShowHideMeasurement(ref innerXSnatchMeasurementDisplay, value);
        ShowHideMeasurement(ref outerXSnatchMeasurementDisplay, value);
        ShowHideMeasurement(ref distXSnatchMeasurementDisplay, value);
        ShowHideMeasurement(ref innerZSnatchMeasurementDisplay, value);
        ShowHideMeasurement(ref outerZSnatchMeasurementDisplay, value);
        ShowHideMeasurement(ref distZSnatchMeasurementDisplay, value);
    }

    private void ShowHideMeasurement(ref MeasurementDisplay display, bool value)
    {
        if (display != null)
        {
            display.gameObject.SetActive(value);
        }
    }

    /// <summary>
    /// Applies saved pick-point spacings to the scene. The switch reads the type of the factory's
    /// current rigging, not the argument's, and the argument only supplies values, each passed
    /// through MathUtil.ConvertToMeters with false. Every setter calls UpdateDisplay, so cases with
    /// several calls refresh the overlays after each one.
    /// </summary>
    public void AdjustPickPointsFromFileLoad(CRPP_Rigging cRPP_Rigging)
    {
        switch (IXTELIXSingleton<RiggingComponentFactory>.Instance.CurrentRigging.Type)
        {
            // Single-spacing rigs pass PickPointZ to DistanceBetweenPickPoints, whose target list
            // still depends on pickpointType.
            case CRPP_Rigging.RigType.TwoSlings:
                DistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointZ, false));
                break;
            case CRPP_Rigging.RigType.ThreeSlings:
                // Three-sling rigs use PickPointX as the centre-to-load distance.
                DistanceFromLeadCenter(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX, false));
                break;
            case CRPP_Rigging.RigType.FourSlings:
                // X is set before Z. The two setters move points along different axes, so neither
                // undoes the other.
                XDistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX, false));
                ZDistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointZ, false));
                break;
            case CRPP_Rigging.RigType.OneSpreader:
                DistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointZ, false));
                break;
            case CRPP_Rigging.RigType.OneSpreaderTwoSlings:
                XDistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX, false));
                ZDistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointZ, false));
                break;
            case CRPP_Rigging.RigType.TwoSpreaders:
            case CRPP_Rigging.RigType.TwoSpreaders2:
                XDistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX, false));
                ZDistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointZ, false));
                break;
            case CRPP_Rigging.RigType.ThreeSpreaders:
            case CRPP_Rigging.RigType.ThreeSpreadersInline2:
            case CRPP_Rigging.RigType.ThreeSpreaders2:
                XDistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX, false));
                ZDistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointZ, false));
                break;
            case CRPP_Rigging.RigType.ThreeSpreadersInline:
                DistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointZ, false));
                break;
            case CRPP_Rigging.RigType.DoubleBasket:
            case CRPP_Rigging.RigType.OneSpreaderDoubleBasket:
            case CRPP_Rigging.RigType.DoubleChoker:
            case CRPP_Rigging.RigType.OneSpreaderDoubleChoker:
                DistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointZ, false));
                break;
            case CRPP_Rigging.RigType.OneSnatchBlockZ:
                DistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointZ, false));
                break;
            case CRPP_Rigging.RigType.TwoSnatchBlocksZ:
            case CRPP_Rigging.RigType.OneSpreaderTwoSnatchBlocksZ:
                // Inner is set before outer. The inner setter moves the snatch-pair points with
                // their partners, so the outer spans keep their length. The outer setter then
                // moves only the far ends, leaving the inner span as set.
                DistanceBetweenInnerPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX, false));
                DistanceBetweenOuterPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX2, false));
                break;
            case CRPP_Rigging.RigType.OneSnatchBlockX:
                DistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointZ, false));
                break;
            case CRPP_Rigging.RigType.TwoSnatchBlocksX:
            case CRPP_Rigging.RigType.OneSpreaderTwoSnatchBlocksX:
                DistanceBetweenInnerPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX, false));
                DistanceBetweenOuterPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX2, false));
                break;
            case CRPP_Rigging.RigType.TwoSpreadersFourSnatchBlocksX:
                DistanceBetweenInnerPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX, false));
                DistanceBetweenOuterPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX2, false));
                // The two-row snatch-block rigs also set the Z row spacing, last.
                ZDistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointZ, false));
                break;
            case CRPP_Rigging.RigType.OneSpreaderFourSnatchBlocksX:
                XDistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX, false));
                ZDistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointZ, false));
                break;
            case CRPP_Rigging.RigType.ThreeSpreadersTwoSnatchBlocksX:
                DistanceBetweenInnerPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX, false));
                DistanceBetweenOuterPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX2, false));
                break;
            case CRPP_Rigging.RigType.ThreeSpreadersFourSnatchBlocksX:
                XDistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX, false));
                ZDistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointZ, false));
                break;
            case CRPP_Rigging.RigType.OneSpreaderSixSnatchBlocksX:
                XDistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX, false));
                ZDistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointZ, false));
                break;
            case CRPP_Rigging.RigType.ThreeSpreadersSixSnatchBlocksX:
                XDistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX, false));
                ZDistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointZ, false));
                break;
            case CRPP_Rigging.RigType.ThreeSnatchBlocksX:
                DistanceBetweenInnerPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX, false));
                DistanceBetweenOuterPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX2, false));
                break;
            case CRPP_Rigging.RigType.SixSnatchBlocksX:
                DistanceBetweenInnerPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX, false));
                DistanceBetweenOuterPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX2, false));
                ZDistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointZ, false));
                break;
            case CRPP_Rigging.RigType.OneSpreaderSixSnatchBlocksX2:
                DistanceBetweenInnerPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX, false));
                DistanceBetweenOuterPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX2, false));
                ZDistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointZ, false));
                break;
            case CRPP_Rigging.RigType.ThreeSpreadersSixSnatchBlocksX2:
                DistanceBetweenInnerPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX, false));
                DistanceBetweenOuterPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX2, false));
                ZDistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointZ, false));
                break;
            case CRPP_Rigging.RigType.ThreeSpreadersTwelveSnatchBlocksX:
                DistanceBetweenInnerPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX, false));
                DistanceBetweenOuterPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointX2, false));
                ZDistanceBetweenPickPoints(MathUtil.ConvertToMeters(cRPP_Rigging.PickPointZ, false));
                break;
            // Rigs with one pick point, and any type not listed, change nothing.
            case CRPP_Rigging.RigType.OneSling:
            case CRPP_Rigging.RigType.SingleBasket:
            case CRPP_Rigging.RigType.SingleChoker:
            default:
                break;
        }
    }
}
