/*
 * Builds the scene objects for a saved crane rigging. That means a hook, spreader bars hung from
 * the roll block's snap sphere by upper sling layers, and lower sling layers running down to pick
 * points on top of the load. ProcessRigging runs the hook, bridle hitch, basket/choker and snatch
 * block stages in that order. It then re-binds the ends of the slings found in the scene,
 * initialises the pick point manager, builds layers and closes the loading panel. Most attach
 * helpers share one pattern: create temporary marker GameObjects at positions worked out from the
 * load's top center and the rigging's PickPointX, PickPointX2 and PickPointZ values, call
 * LayerConnector to run slings between lugs or snatch block snap points and those markers, label
 * the slings, then destroy the markers. Several helpers also read Hook's RollBlockLogic snap
 * sphere, so the hook must exist before they run.
 */
using System.Collections.Generic;
using System.Linq;
using Battlehub.RTEditor;
using UnityEngine;

/// <summary>
/// Take the values from a Serialized Crane Rigging setup (See CRPP_Rigging) And create the gameobjects and the vriables needed in them to 
/// have it work like the Designed one was designed. This even includes the snatchblocks and what their fall settings were. 
/// 
/// One thing to keep in mind is that this needs to set the spreaderbar's values when creating it or when loading it in. 
/// The serialized version of this rigging is passed to this class from the RiggingController, 
/// </summary>
public partial class RiggingComponentFactory : IXTELIXSingleton<RiggingComponentFactory>
{
    #region Properties

    #endregion
    /// <summary>
    /// Builds only the hook, with the saved PartsOfLine, and places it on the world Y axis at HookY
    /// passed through ToMeters. X and z are fixed at zero, and nothing else from RiggingInfoIO is
    /// applied here.
    /// </summary>
    public void CreateCustomRigging(RiggingInfoIO currentRigging)
    {
        CreateHook(true, currentRigging.PartsOfLine);
        Hook.transform.position = new Vector3(0, currentRigging.HookY.ToMeters(), 0);
    }

    /// <summary>
    /// Create the Rigging in the scene 
    /// </summary>
    /// <param name="currentRigging"></param>
    public void ProcessRigging(CRPP_Rigging currentRigging)
    {
        // The hook is created first because the spreader helpers in this file read Hook's
        // RollBlockLogic snap sphere to hang spreaders and set their height.
        CreateHook(true, currentRigging.PartsOfLine);

        // The three build stages run in this fixed order, each reading the same CRPP_Rigging.
        ProcessBridleHitches(currentRigging);

        ProcessBasketsAndChokers(currentRigging);

        ProcessSnatchBlocks(currentRigging);

        // FindObjectsOfType searches the whole scene, so slings made by any of the stages above
        // are handled here, along with any SlingLogic that was already present.
        var allSlings = FindObjectsOfType<SlingLogic>();
        for (int i = 0; i < allSlings.Length; i++)
        {
            // Each end's AttachedTarget becomes the GameObject its snap target sits under in the
            // hierarchy. This relies on every sling snap target having a parent transform.
            // FindBaseLogicParent runs only after both ends of that sling have their targets set.
            allSlings[i].UpperPointSnapTarget().AttachedTarget = allSlings[i].UpperPointSnapTarget().transform.parent.gameObject;
            allSlings[i].LowerPointSnapTarget().AttachedTarget = allSlings[i].LowerPointSnapTarget().transform.parent.gameObject;
            allSlings[i].UpperPointSnapTarget().FindBaseLogicParent();
            allSlings[i].LowerPointSnapTarget().FindBaseLogicParent();
        }
        // Pick points and layers are set up only after all slings have been created and re-bound.
        IXTELIXSingleton<LoadPickPointManager>.Instance.Init();
        CreateAllLayers();
        // Sling dimensions are shown only when a RiggingAdvancedLoadSetupPanelManager exists in
        // the scene, using that panel's own ShowSlingDimensions value.
        if (FindObjectOfType<RiggingAdvancedLoadSetupPanelManager>() != null)
        {
            ShowSlingDimensions(FindObjectOfType<RiggingAdvancedLoadSetupPanelManager>().ShowSlingDimensions);
        }
        print("End Process");
        // The loading panel is closed last, once every stage above has finished.
        loadingPanel.CloseLoadingPlanel(true);
    }

    #region Advanced Load Rig

    #region Attach to Load

    /// <summary>
    /// Connects lower layer of dual inline spreaders to 4.
    /// Gets called when we have dual in line spreaders and 4 pick points. 
    /// </summary>
    /// <param name="topCenterLoad"></param>
    /// <param name="xOffset"></param>
    /// <param name="zOffset"></param>
    private void AttachDualInlineSpreadersToLoad(Vector3 topCenterLoad, float xOffset, float zOffset, SpreaderbarLogic theSpreader1, SpreaderbarLogic theSpreader2)
    {
        // Makes eight temporary markers at the load's top height: P1–P4 at +zOffset for the first
        // spreader and P5–P8 at −zOffset for the second. The x values ±xOffset and ±3·xOffset give
        // four columns spaced 2·xOffset apart. For example, xOffset 1 m puts P1..P4 at x −3, −1,
        // +3, +1 around the load center.
        var loadSnapPoints = new GameObject[] { new GameObject("LoadSnap 1"), new GameObject("LoadSnap 2"), new GameObject("LoadSnap 3"), new GameObject("LoadSnap 4"), new GameObject("LoadSnap 5"), new GameObject("LoadSnap 6"), new GameObject("LoadSnap 7"), new GameObject("LoadSnap 8") };

        // P1
        loadSnapPoints[0].transform.position = new Vector3(topCenterLoad.x - xOffset * 3, topCenterLoad.y, topCenterLoad.z + zOffset);
        // P2
        loadSnapPoints[1].transform.position = new Vector3(topCenterLoad.x - xOffset, topCenterLoad.y, topCenterLoad.z + zOffset);
        // P3
        loadSnapPoints[2].transform.position = new Vector3(topCenterLoad.x + xOffset * 3, topCenterLoad.y, topCenterLoad.z + zOffset);
        // P4
        loadSnapPoints[3].transform.position = new Vector3(topCenterLoad.x + xOffset, topCenterLoad.y, topCenterLoad.z + zOffset);

        // P5
        loadSnapPoints[4].transform.position = new Vector3(topCenterLoad.x - xOffset * 3, topCenterLoad.y, topCenterLoad.z - zOffset);
        // P6
        loadSnapPoints[5].transform.position = new Vector3(topCenterLoad.x - xOffset, topCenterLoad.y, topCenterLoad.z - zOffset);
        // P7
        loadSnapPoints[6].transform.position = new Vector3(topCenterLoad.x + xOffset * 3, topCenterLoad.y, topCenterLoad.z - zOffset);
        // P8
        loadSnapPoints[7].transform.position = new Vector3(topCenterLoad.x + xOffset, topCenterLoad.y, topCenterLoad.z - zOffset);

        // Each lower lug gets its own two-sling layer. Spreader 1's lug 0 goes to P1 and P2 (the
        // negative x pair) and lug 1 to P3 and P4 (positive x). Spreader 2 repeats this on P5–P8
        // at −zOffset.
        var p1Lay = LayerConnector(2, new Transform[] { theSpreader1.LowerLugArray[0].transform }, new Transform[] { loadSnapPoints[0].transform, loadSnapPoints[1].transform }, Load);
        var p2Lay = LayerConnector(2, new Transform[] { theSpreader1.LowerLugArray[1].transform }, new Transform[] { loadSnapPoints[2].transform, loadSnapPoints[3].transform }, Load);
        var p3Lay = LayerConnector(2, new Transform[] { theSpreader2.LowerLugArray[0].transform }, new Transform[] { loadSnapPoints[4].transform, loadSnapPoints[5].transform }, Load);
        var p4Lay = LayerConnector(2, new Transform[] { theSpreader2.LowerLugArray[1].transform }, new Transform[] { loadSnapPoints[6].transform, loadSnapPoints[7].transform }, Load);

        // The four layers are gathered only so that all eight lower slings can be given the same
        // display name.
        var allLower = new List<SlingLogic>();
        allLower.AddRange(p1Lay);
        allLower.AddRange(p2Lay);
        allLower.AddRange(p3Lay);
        allLower.AddRange(p4Lay);

        allLower.ForEach(x => x.MyDisplayName = "Lower Slings");

        // The markers are destroyed right after the layers are built. Unlike the single-spreader
        // helpers, they are never parented to Load first.
        loadSnapPoints.DestroyObject();

    }
    private Vector3 SetDualSpreadersToLegAngle(CRPP_Rigging currentRigging, Transform rollBlockSnapSphere, SpreaderbarLogic theSpreader1, SpreaderbarLogic theSpreader2, out float xOffset, out float zOffset)
    {
        // Returns the load's top center. It also hands back, through out parameters, half of
        // PickPointX and half of PickPointZ, each converted with ToMeters.
        var topCenterLoad = GetLoadTopCenter;
        xOffset = (currentRigging.PickPointX * 0.5f).ToMeters();
        zOffset = (currentRigging.PickPointZ * 0.5f).ToMeters();
        // cent and cent2 are the load's top center shifted by −zOffset and +zOffset: the midpoints
        // of the two pick point rows.
        var cent = new Vector3(topCenterLoad.x, topCenterLoad.y, topCenterLoad.z - zOffset);
        var cent2 = new Vector3(topCenterLoad.x, topCenterLoad.y, topCenterLoad.z + zOffset);
        // Set the angle of the slings vertical

        var curDist = Vector3.Distance(rollBlockSnapSphere.position, cent2);

        // target is Leg1Length over the current straight distance from the snap sphere to cent2.
        // For example, Leg1Length giving 12 m with a current distance of 8 m gives 1.5. The ratio
        // measured on cent2 is applied to both spreaders: spreader 1 toward cent2, and spreader 2
        // toward cent with MatchLayerAngle's extra argument set to false.
        var target = currentRigging.Leg1Length.ToMeters() / curDist;
        MatchLayerAngle(rollBlockSnapSphere.position, cent2, theSpreader1.gameObject, target);
        MatchLayerAngle(rollBlockSnapSphere.position, cent, theSpreader2.gameObject, target, false);
        return topCenterLoad;
    }
    /// <summary>
    /// Determines what hook height will need to be. Connects the slings to the sides of the spreader bar. 
    /// Returns roll block sphere. 
    /// Gets called on 4pp loads with dual or inline spreader bars attached. 
    /// </summary>
    /// <param name="currentRigging"></param>
    /// <param name="theSpreader1"></param>
    /// <param name="theSpreader2"></param>
    /// <param name="upperHoleSpacing"></param>
    /// <param name="lowerHoleSpacing"></param>
    /// <returns></returns>
    private Transform CreateDualInlineSpreaders(CRPP_Rigging currentRigging, out SpreaderbarLogic theSpreader1, out SpreaderbarLogic theSpreader2, float upperHoleSpacing, float lowerHoleSpacing)
    {
        // Both spreaders hang from the same roll block snap sphere, which requires Hook to have a
        // RollBlockLogic child. Both use the primary spreader dimensions because
        // isSecondarySpreader is false. Their upper slings come back in usl1 and usl2 but are not
        // returned to the caller.
        var rollBlockSnapSphere = Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere.transform;
        theSpreader1 = CreateSpreaderAndSlingTriangleToHook(currentRigging, out var usl1, rollBlockSnapSphere, upperHoleSpacing, lowerHoleSpacing, false);
        theSpreader2 = CreateSpreaderAndSlingTriangleToHook(currentRigging, out var usl2, rollBlockSnapSphere, upperHoleSpacing, lowerHoleSpacing, false);
        // Each spreader is turned 90 about its own up axis. Rotate works in local space by
        // default.
        theSpreader1.transform.Rotate(Vector3.up, 90);
        theSpreader2.transform.Rotate(Vector3.up, 90);
        return rollBlockSnapSphere;
    }

    /// <summary>
    /// Used in 4pp inline rigging. Connects the lower sling layers to the bottom of the spreader bar. We use the lower lugs because they have been rotated 
    /// to point down 
    /// Determines Crane Hook height too!
    /// </summary>
    /// <param name="currentRigging"></param>
    /// <param name="theSpreader"></param>
    /// <param name="upperSlings"></param>
    private void ConnectSpreaderVerticallyToLoadTwoSlingXOffset(CRPP_Rigging currentRigging, SpreaderbarLogic theSpreader, SlingLogic[] upperSlings)
    {
        // Places four markers at the load's top height, two per lower lug. Each keeps the lug's z
        // and is shifted ±half PickPointX along x. For example, a lug at x 2 with PickPointX
        // giving 3 m puts its markers at x 3.5 and 0.5.
        var loadSnapPoints = new GameObject[] { new GameObject("Load Snap 1"), new GameObject("Load Snap 2"), new GameObject("Load Snap 3"), new GameObject("Load Snap 4") };
        var topCenterLoad = GetLoadTopCenter;
        var xOffset = currentRigging.PickPointX.ToMeters() * 0.5f;
        loadSnapPoints[0].transform.position = new Vector3(theSpreader.LowerLugArray[0].transform.position.x + xOffset, topCenterLoad.y, theSpreader.LowerLugArray[0].transform.position.z);
        loadSnapPoints[1].transform.position = new Vector3(theSpreader.LowerLugArray[0].transform.position.x - xOffset, topCenterLoad.y, theSpreader.LowerLugArray[0].transform.position.z);
        loadSnapPoints[2].transform.position = new Vector3(theSpreader.LowerLugArray[1].transform.position.x + xOffset, topCenterLoad.y, theSpreader.LowerLugArray[1].transform.position.z);
        loadSnapPoints[3].transform.position = new Vector3(theSpreader.LowerLugArray[1].transform.position.x - xOffset, topCenterLoad.y, theSpreader.LowerLugArray[1].transform.position.z);

        // Builds one two-sling layer per lower lug, each fanning out from that lug to its own pair
        // of markers.
        var p1Lay = LayerConnector(2, new Transform[] { theSpreader.LowerLugArray[0].transform }, new Transform[] { loadSnapPoints[0].transform, loadSnapPoints[1].transform }, Load);
        var p2Lay = LayerConnector(2, new Transform[] { theSpreader.LowerLugArray[1].transform }, new Transform[] { loadSnapPoints[2].transform, loadSnapPoints[3].transform }, Load);
        // The markers are parented to Load before they are destroyed at the end of the method.
        foreach (var item in loadSnapPoints)
        {
            item.transform.SetParent(Load.transform);
        }
        var allLower = new List<SlingLogic>();
        allLower.AddRange(p1Lay);
        allLower.AddRange(p2Lay);
        foreach (var item in allLower)
        {
            item.MyDisplayName = "Lower Slings";
        }

        // position hook height to something reasonable

        var hookHeight = Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere.transform;

        // The spreader's center is set below the snap sphere by Leg1Height minus half the spreader
        // Height minus YUpperDistance, with the difference passed through ToMeters. For example,
        // 10 − 1 − 1 puts it 8 units down. Only y changes; x and z keep the spreader's current
        // position.
        theSpreader.transform.position = new Vector3(theSpreader.transform.position.x,
                                                      hookHeight.position.y -
                                                        ((currentRigging.Leg1Height - theSpreader.Height * 0.5f - theSpreader.YUpperDistance).ToMeters()),
                                                      theSpreader.transform.position.z);

        // The first sling of a layer is passed as the handle for that layer. The lower layer from
        // lug 0 and the upper layer both get angle 60; lug 1's layer p2Lay is not passed to
        // SetSlingLayerAngle.
        IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerAngle(p1Lay[0], 60);
        IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerAngle(upperSlings[0], 60);
        // The temporary markers are removed only after the slings, spreader height and angles are
        // set.
        loadSnapPoints.DestroyObject();
    }

    /// <summary>
    /// Used in 4pp inline rigging. Connects the lower sling layers to the bottom of the spreader bar. We use the lower lugs because they have been rotated 
    /// to point down 
    /// Determines Crane Hook height too!
    /// </summary>
    /// <param name="currentRigging"></param>
    /// <param name="theSpreader"></param>
    /// <param name="upperSlings"></param>
    private void ConnectSpreaderVerticallyToLoadTwoSling(CRPP_Rigging currentRigging, SpreaderbarLogic theSpreader, SlingLogic[] upperSlings)
    {
        // Follows the same sequence as ConnectSpreaderVerticallyToLoadTwoSlingXOffset. The
        // difference is that each lug's pair of markers keeps the lug's x and is split along z by
        // ±half PickPointZ. For example, PickPointZ giving 4 m puts a lug's markers 2 m in front
        // of it and 2 m behind it.
        var loadSnapPoints = new GameObject[] { new GameObject("Load Snap 1"), new GameObject("Load Snap 2"), new GameObject("Load Snap 3"), new GameObject("Load Snap 4") };
        var topCenterLoad = GetLoadTopCenter;
        var xOffset = currentRigging.PickPointX.ToMeters();
        var zOffset = currentRigging.PickPointZ.ToMeters() * 0.5f;

        loadSnapPoints[0].transform.position = new Vector3(theSpreader.LowerLugArray[0].transform.position.x, topCenterLoad.y, theSpreader.LowerLugArray[0].transform.position.z + zOffset);
        loadSnapPoints[1].transform.position = new Vector3(theSpreader.LowerLugArray[0].transform.position.x, topCenterLoad.y, theSpreader.LowerLugArray[0].transform.position.z - zOffset);
        loadSnapPoints[2].transform.position = new Vector3(theSpreader.LowerLugArray[1].transform.position.x, topCenterLoad.y, theSpreader.LowerLugArray[1].transform.position.z + zOffset);
        loadSnapPoints[3].transform.position = new Vector3(theSpreader.LowerLugArray[1].transform.position.x, topCenterLoad.y, theSpreader.LowerLugArray[1].transform.position.z - zOffset);

        // Builds one layer per lug, each pairing that lug with its own two z-offset markers.
        var p1Lay = LayerConnector(2, new Transform[] { theSpreader.LowerLugArray[0].transform }, new Transform[] { loadSnapPoints[0].transform, loadSnapPoints[1].transform }, Load);
        var p2Lay = LayerConnector(2, new Transform[] { theSpreader.LowerLugArray[1].transform }, new Transform[] { loadSnapPoints[2].transform, loadSnapPoints[3].transform }, Load);
        foreach (var item in loadSnapPoints)
        {
            item.transform.SetParent(Load.transform);
        }
        var allLower = new List<SlingLogic>();
        allLower.AddRange(p1Lay);
        allLower.AddRange(p2Lay);
        foreach (var item in allLower)
        {
            item.MyDisplayName = "Lower Slings";
        }

        // position hook height to something reasonable

        var hookHeight = Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere.transform;

        // Uses the same height rule as the x-offset variant: the snap sphere y minus
        // ToMeters(Leg1Height − Height/2 − YUpperDistance).
        theSpreader.transform.position = new Vector3(theSpreader.transform.position.x,
                                                      hookHeight.position.y -
                                                        ((currentRigging.Leg1Height - theSpreader.Height * 0.5f - theSpreader.YUpperDistance).ToMeters()),
                                                      theSpreader.transform.position.z);

        // Only the lug 0 layer and the upper layer are set to angle 60, each through its first
        // sling.
        IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerAngle(p1Lay[0], 60);
        IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerAngle(upperSlings[0], 60);
        loadSnapPoints.DestroyObject();
    }
    /// <summary>
    /// returns a sling layer that spans the distance in an inline spreader bar with 4pp (xOffset)
    /// </summary>
    /// <param name="currentRigging"></param>
    /// <param name="theSpreader"></param>
    /// <param name="upperSlings"></param>
    /// <returns></returns>
    private SlingLogic[] ConnectSpreaderVerticallyToLoadTwoSlingInlineX(CRPP_Rigging currentRigging, SpreaderbarLogic theSpreader, SlingLogic[] upperSlings)
    {
        var loadSnapPoints = new GameObject[] { new GameObject("Load Snap 1"), new GameObject("Load Snap 2"), new GameObject("Load Snap 3"), new GameObject("Load Snap 4") };
        var topCenterLoad = GetLoadTopCenter;
        var xOffset = currentRigging.PickPointX.ToMeters();

        // Markers take the four positions from Get4PickPoints index for index, instead of offsets
        // measured from the lugs.
        var pickPoints = Get4PickPoints();

        loadSnapPoints[0].transform.position = pickPoints[0];
        loadSnapPoints[1].transform.position = pickPoints[1];
        loadSnapPoints[3].transform.position = pickPoints[3];
        loadSnapPoints[2].transform.position = pickPoints[2];

        // Lug 0 is joined to pick points 1 and 2, and lug 1 to pick points 0 and 3. Which corners
        // those are depends on the order Get4PickPoints returns.
        var p1Lay = LayerConnector(2, new Transform[] { theSpreader.LowerLugArray[0].transform }, new Transform[] { loadSnapPoints[1].transform, loadSnapPoints[2].transform }, Load);
        var p2Lay = LayerConnector(2, new Transform[] { theSpreader.LowerLugArray[1].transform }, new Transform[] { loadSnapPoints[0].transform, loadSnapPoints[3].transform }, Load);

        foreach (var item in loadSnapPoints)
        {
            item.transform.SetParent(Load.transform);
        }
        // The returned array is filled only when both layers have the same length. p1Lay goes from
        // slot 0 and p2Lay from slot 2, which fits two slings per layer (slots 0 and 1, then 2 and
        // 3). With unequal lengths every slot is left null.
        var sallLower = new SlingLogic[p1Lay.Length + p2Lay.Length];
        if (p1Lay.Length == p2Lay.Length)
        {
            for (int i = 0; i < p1Lay.Length; i++)
            {
                sallLower[i] = p1Lay[i];
                sallLower[i + 2] = p2Lay[i];
            }
        }
        // position hook height to something reasonable

        var hookHeight = Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere.transform;

        // Uses the same height rule as the other vertical helpers. Unlike them, this method gives
        // the lower slings no display name.
        theSpreader.transform.position = new Vector3(theSpreader.transform.position.x,
                                                      hookHeight.position.y -
                                                        ((currentRigging.Leg1Height - theSpreader.Height * 0.5f - theSpreader.YUpperDistance).ToMeters()),
                                                      theSpreader.transform.position.z);

        // Only the lug 0 layer and the upper layer are set to angle 60, each through its first
        // sling.
        IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerAngle(p1Lay[0], 60);
        IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerAngle(upperSlings[0], 60);
        loadSnapPoints.DestroyObject();
        return sallLower;
    }
    /// <summary>
    /// Returns the lower sling layers from 2 spreader bars that are attached to a load with 4 pick points. 
    /// Used for dual spred load cases with 4 snatch blocks under them 
    /// </summary>
    /// <param name="currentRigging"></param>
    /// <param name="theSpreader1"></param>
    /// <param name="theSpreader2"></param>
    /// <returns></returns>
    private SlingLogic[] ConnectSpreadersToLoad(CRPP_Rigging currentRigging, SpreaderbarLogic theSpreader1, SpreaderbarLogic theSpreader2)
    {
        var loadSnapPoints = new GameObject[] { new GameObject("Load Snap 1"), new GameObject("Load Snap 2"), new GameObject("Load Snap 3"), new GameObject("Load Snap 4") };
        // The markers are placed on the four positions from Get4PickPoints, index for index.
        var pickPoints = Get4PickPoints();
        var topCenterLoad = GetLoadTopCenter;
        var xOffset = currentRigging.PickPointX.ToMeters();
        var zOffset = currentRigging.PickPointZ.ToMeters();
        //      LoadSnap 1
        loadSnapPoints[3].transform.position = pickPoints[3];
        //      LoadSnap 2
        loadSnapPoints[0].transform.position = pickPoints[0];
        //      LoadSnap 3
        loadSnapPoints[2].transform.position = pickPoints[2];
        //      LoadSnap 4
        loadSnapPoints[1].transform.position = pickPoints[1];

        SpreaderbarLogic closeSpreader;
        SpreaderbarLogic farSpreader;
        // The spreader whose center is nearer pick point 0 becomes closeSpreader. When the two
        // distances are equal, theSpreader2 is chosen.
        if (Vector3.Distance(loadSnapPoints[0].transform.position, theSpreader1.transform.position) <
            Vector3.Distance(loadSnapPoints[0].transform.position, theSpreader2.transform.position))
        {
            closeSpreader = theSpreader1;
            farSpreader = theSpreader2;
        }
        else
        {
            closeSpreader = theSpreader2;
            farSpreader = theSpreader1;
        }
        // attach lower bumps to loadsnap points

        var lay = LayerConnector(4, new Transform[] { closeSpreader.LowerLugArray[0].transform, closeSpreader.LowerLugArray[1].transform, farSpreader.LowerLugArray[0].transform, farSpreader.LowerLugArray[1].transform },
                                 new Transform[] { loadSnapPoints[1].transform, loadSnapPoints[0].transform, loadSnapPoints[2].transform, loadSnapPoints[3].transform },
                                 Load);

        // The single four-sling layer lists close lug 0, close lug 1, far lug 0 and far lug 1
        // against markers 1, 0, 2 and 3. Every sling in it is named Lower Slings.
        foreach (var item in lay)
        {
            item.MyDisplayName = "Lower Slings";
        }

        foreach (var item in loadSnapPoints)
        {
            item.transform.SetParent(Load.transform);
        }

        // After the slings exist, both spreaders move down by Leg2Length passed through ToMeters.
        // For example, a value giving 2 m lowers both spreaders by 2 m. Translate moves along each
        // spreader's local down axis by default.
        var leg2Offset = (currentRigging.Leg2Length.ToMeters());
        closeSpreader.transform.Translate(Vector3.down * leg2Offset);
        farSpreader.transform.Translate(Vector3.down * leg2Offset);
        loadSnapPoints.DestroyObject();
        return lay;
    }
    /// <summary>
    /// Attaches the slings from a spreader bar to a load with 2 pickpoints. The lower 2 holes on the spreader bar will attach to the top of the load. 
    /// Works for 2 and 4 pick point loads 
    /// </summary>
    /// <param name="currentRigging"></param>
    /// <param name="theSpreader"></param>
    /// <param name="upperSlings"></param>
    private SlingLogic[] ConnectSpreaderVerticallyToLoad(CRPP_Rigging currentRigging, SpreaderbarLogic theSpreader, SlingLogic[] upperSlings, float loadLegLength, bool doNotPositionSpreader = false)
    {
        // Places one marker at the load's top height directly under each lower lug's x and z, so
        // both lower slings start out straight below the lugs.
        var loadSnapPoints = new GameObject[] { new GameObject("Load Snap 1"), new GameObject("Load Snap 2") };
        var topCenterLoad = GetLoadTopCenter;

        loadSnapPoints[0].transform.position = new Vector3(theSpreader.LowerLugArray[0].transform.position.x, topCenterLoad.y, theSpreader.LowerLugArray[0].transform.position.z);
        loadSnapPoints[1].transform.position = new Vector3(theSpreader.LowerLugArray[1].transform.position.x, topCenterLoad.y, theSpreader.LowerLugArray[1].transform.position.z);

        // Both lugs and both markers go into a single two-sling layer, unlike the two-sling
        // variants that build one layer per lug. The returned array is this layer.
        var p1Lay = LayerConnector(2, new Transform[] { theSpreader.LowerLugArray[0].transform, theSpreader.LowerLugArray[1].transform }, new Transform[] { loadSnapPoints[0].transform, loadSnapPoints[1].transform }, Load);
        foreach (var item in p1Lay)
        {
            item.MyDisplayName = "Lower Slings";
        }

        foreach (var item in loadSnapPoints)
        {
            item.transform.SetParent(Load.transform);
        }

        // position hook height to something reasonable

        var hookHeight = Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere.transform;

        // Uses the same height rule: the spreader's center goes ToMeters(Leg1Height − Height/2 −
        // YUpperDistance) below the snap sphere, and x and z are unchanged.
        theSpreader.transform.position = new Vector3(theSpreader.transform.position.x,
                                                      hookHeight.position.y -
                                                        ((currentRigging.Leg1Height - theSpreader.Height * 0.5f - theSpreader.YUpperDistance).ToMeters()),
                                                      theSpreader.transform.position.z);

        // This method sets lengths, not angles. The lower layer gets the caller's loadLegLength
        // unconverted, and the upper layer gets Leg1Length passed through ToMeters.
        IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerLegLength(p1Lay[0], loadLegLength);
        IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerLegLength(upperSlings[0], currentRigging.Leg1Length.ToMeters());
        loadSnapPoints.DestroyObject();
        return p1Lay;
    }
    #endregion
    #region Create Sprerad Bar and Sling Triangle
    /// <summary>
    /// Creates a single spreader bar with 2, 2 hole slings that run from it's upper lugs to the attach target (roll block most likely)
    /// </summary>
    /// <param name="currentRigging"></param>
    /// <param name="upperSlings"></param>
    /// <param name="attachTarget"></param>
    /// <param name="spreaderUpperHoleSpacing"></param>
    /// <param name="spreaderLowerHoleSpacing"></param>
    /// <param name="isSecondarySpreader"></param>
    /// <returns></returns>
    private SpreaderbarLogic CreateSpreaderAndSlingTriangleToHook(CRPP_Rigging currentRigging, out SlingLogic[] upperSlings, Transform attachTarget,
                                                                       float spreaderUpperHoleSpacing, float spreaderLowerHoleSpacing, bool isSecondarySpreader = false)
    {
        // A secondary spreader reads every Spreader2 dimension and hole height; a primary one
        // reads the Spreader fields. The upper and lower hole spacings come from the caller in
        // both cases.
        var theSpreader = Spreader(true, false, true,
                                    isSecondarySpreader ? currentRigging.Spreader2Length : currentRigging.SpreaderLength,
                                    isSecondarySpreader ? currentRigging.Spreader2Width : currentRigging.SpreaderWidth,
                                    isSecondarySpreader ? currentRigging.Spreader2Depth : currentRigging.SpreaderDepth,
                                    2, 2, spreaderUpperHoleSpacing, spreaderLowerHoleSpacing,
                                    isSecondarySpreader ? currentRigging.Spreader2UpperHoleY : currentRigging.SpreaderUpperHoleY,
                                    isSecondarySpreader ? currentRigging.Spreader2LowerHoleY : currentRigging.SpreaderLowerHoleY);
        theSpreader.MyDisplayName = "Spreader Bar";

        // The upper layer runs from the single attachTarget down to both upper lugs, forming the
        // sling triangle. Its last argument is null, where the lower layers pass Load.
        upperSlings = LayerConnector(2, new Transform[] { attachTarget }, new Transform[] { theSpreader.UpperLugArray[0].transform, theSpreader.UpperLugArray[1].transform }, null);


        foreach (var item in upperSlings)
        {
            // The name tells the layers apart: Middle Slings for a secondary spreader, Upper
            // Slings otherwise.
            item.MyDisplayName = isSecondarySpreader ? "Middle Slings" : "Upper Slings";

        }
        return theSpreader;
    }
    #endregion
    #region 4,8,16 pp Snatch block Sling attachment
    /// <summary>
    /// Handles the connecting the slings in snatchblocks to load for 4pp. Formerly called "AttachToload"
    /// </summary>
    /// <param name="currentRigging"></param>
    /// <param name="lowerSnatchBlocks1"></param>
    /// <param name="lowerSnatchBlocks2"></param>
    private void AttachToload4PP(CRPP_Rigging currentRigging, SnatchBlockLogic[] lowerSnatchBlocks1, SnatchBlockLogic[] lowerSnatchBlocks2)
    {
        // Makes two inner and two outer markers, all starting at the load's top center. New
        // GameObjects have no rotation, so Translate moves them along world axes.
        var attacher1 = new GameObject[2];
        var attacher2 = new GameObject[2];
        for (int i = 0; i < attacher1.Length; i++)
        {
            attacher1[i] = new GameObject();
            attacher2[i] = new GameObject();
            attacher1[i].transform.position = new Vector3(GetLoadTopCenter.x, GetLoadTopCenter.y, GetLoadTopCenter.z);
            attacher2[i].transform.position = new Vector3(GetLoadTopCenter.x, GetLoadTopCenter.y, GetLoadTopCenter.z);
        }

        // half1 is half PickPointX, and xAddTo2 adds PickPointX2 beyond it, both through ToMeters.
        // For example, half1 of 2 m and PickPointX2 of 1.5 m put the inner markers at x ±2 and the
        // outer ones at ±3.5. All four sit at +zOffset, which is half of PickPointZ.
        var half1 = (currentRigging.PickPointX * 0.5f).ToMeters();
        var xAddTo2 = half1 + currentRigging.PickPointX2.ToMeters();
        var zOffset = (currentRigging.PickPointZ * 0.5f).ToMeters();
        attacher1[0].transform.Translate(half1, 0, zOffset);
        attacher1[1].transform.Translate(-half1, 0, zOffset);
        attacher2[0].transform.Translate(xAddTo2, 0, zOffset);
        attacher2[1].transform.Translate(-xAddTo2, 0, zOffset);
        // for Leg 1
        var lay = LayerConnector(4, new Transform[] { lowerSnatchBlocks1[0].snapPoints[0].transform, lowerSnatchBlocks1[0].snapPoints[1].transform, lowerSnatchBlocks2[0].snapPoints[1].transform, lowerSnatchBlocks2[0].snapPoints[0].transform },
                                 new Transform[] { attacher2[0].transform, attacher1[0].transform, attacher2[1].transform, attacher1[1].transform }, Load);

        // The layer lists block 1's snapPoints 0 and 1 against the outer then inner +x markers,
        // and block 2's snapPoints 1 then 0 against the outer then inner −x markers. Only element
        // 0 of each snatch block array is read.
        foreach (var item in lay)
        {
            item.MyDisplayName = "Lower Slings";
        }

        // Both marker arrays are destroyed once the lower slings are built.
        attacher1.DestroyObject();
        attacher2.DestroyObject();
    }

    /// <summary>
    /// Attaches the slings from 8 sheaves to the load. Lower snatchblocks are x offset from the top centerpoint of the load. 
    /// Top snatchblocks are z offset from the bottom snatchblocks, 
    /// </summary>
    /// <param name="currentRigging"></param>
    /// <param name="lowerSnatchBlocks1"></param>
    /// <param name="lowerSnatchBlocks2"></param>
    private void AttachToLoad8PP(CRPP_Rigging currentRigging, SnatchBlockLogic[] lowerSnatchBlocks1, SnatchBlockLogic[] lowerSnatchBlocks2)
    {
        // Uses the 4PP scheme with two z rows. Each x column gets one marker at +zOffset and one
        // at −zOffset, giving four inner and four outer markers.
        var attacher1 = new GameObject[4];
        var attacher2 = new GameObject[4];
        for (int i = 0; i < attacher1.Length; i++)
        {
            attacher1[i] = new GameObject();
            attacher2[i] = new GameObject();
            attacher1[i].transform.position = new Vector3(GetLoadTopCenter.x, GetLoadTopCenter.y, GetLoadTopCenter.z);
            attacher2[i].transform.position = new Vector3(GetLoadTopCenter.x, GetLoadTopCenter.y, GetLoadTopCenter.z);
        }

        var half1 = (currentRigging.PickPointX * 0.5f).ToMeters();
        var xAddTo2 = half1 + currentRigging.PickPointX2.ToMeters();
        var zOffset = (currentRigging.PickPointZ * 0.5f).ToMeters();

        // Index order is +x/+z, +x/−z, −x/+z, −x/−z, the same for inner (half1) and outer
        // (xAddTo2) markers, so index k of attacher1 and attacher2 always share a row and a side.
        attacher1[0].transform.Translate(half1, 0, zOffset);
        attacher1[1].transform.Translate(half1, 0, -zOffset);
        attacher1[2].transform.Translate(-half1, 0, zOffset);
        attacher1[3].transform.Translate(-half1, 0, -zOffset);

        attacher2[0].transform.Translate(xAddTo2, 0, zOffset);
        attacher2[1].transform.Translate(xAddTo2, 0, -zOffset);
        attacher2[2].transform.Translate(-xAddTo2, 0, zOffset);
        attacher2[3].transform.Translate(-xAddTo2, 0, -zOffset);

        // for Leg 1
        var lay = LayerConnector(8, new Transform[]
        {
                lowerSnatchBlocks1[0].snapPoints[0].transform, lowerSnatchBlocks1[0].snapPoints[1].transform,
                lowerSnatchBlocks1[1].snapPoints[0].transform, lowerSnatchBlocks1[1].snapPoints[1].transform,
                lowerSnatchBlocks2[0].snapPoints[1].transform, lowerSnatchBlocks2[0].snapPoints[0].transform,
                lowerSnatchBlocks2[1].snapPoints[1].transform, lowerSnatchBlocks2[1].snapPoints[0].transform
        },
                                                                 new Transform[] { attacher2[0].transform, attacher1[0].transform,
                                         attacher2[1].transform, attacher1[1].transform,
                                         attacher2[2].transform, attacher1[2].transform,
                                         attacher2[3].transform, attacher1[3].transform }, Load);

        // Block k of each array serves marker index k: block 1 covers indices 0 and 1 (+x), and
        // block 2 covers 2 and 3 (−x), with its snapPoints listed 1 then 0. Each array needs at
        // least two blocks. MergeAndNameLayer takes the name here, instead of the per-sling loop
        // used for 4PP.
        MergeAndNameLayer("Lower Slings", lay);

        attacher1.DestroyObject();
        attacher2.DestroyObject();
    }
    /// <summary>
    /// Extends the 8PP scheme to four z rows per side, so each snatch block array needs at least
    /// four blocks.
    /// </summary>
    private void AttachToLoad16PP(CRPP_Rigging currentRigging, SnatchBlockLogic[] lowerSnatchBlocks1, SnatchBlockLogic[] lowerSnatchBlocks2)
    {
        var attacher1 = new GameObject[8];
        var attacher2 = new GameObject[8];
        for (int i = 0; i < attacher1.Length; i++)
        {
            attacher1[i] = new GameObject();
            attacher2[i] = new GameObject();
            attacher1[i].transform.position = new Vector3(GetLoadTopCenter.x, GetLoadTopCenter.y, GetLoadTopCenter.z);
            attacher2[i].transform.position = new Vector3(GetLoadTopCenter.x, GetLoadTopCenter.y, GetLoadTopCenter.z);
        }

        var half1 = (currentRigging.PickPointX * 0.5f).ToMeters();
        var xAddTo2 = half1 + currentRigging.PickPointX2.ToMeters();
        // zOffset is 1.5·PickPointZ and zOffset2 is 0.5·PickPointZ, both through ToMeters. For
        // example, PickPointZ giving 2 m puts the rows at z +3, +1, −1 and −3, each 2 m apart.
        var zOffset = (currentRigging.PickPointZ * 1.5f).ToMeters();
        var zOffset2 = (currentRigging.PickPointZ * 0.5f).ToMeters();

        // Indices 0–3 run from +zOffset to −zOffset on the +x side, and indices 4–7 repeat those
        // rows on the −x side.
        attacher1[0].transform.Translate(half1, 0, zOffset);
        attacher1[1].transform.Translate(half1, 0, zOffset2);
        attacher1[2].transform.Translate(half1, 0, -zOffset2);
        attacher1[3].transform.Translate(half1, 0, -zOffset);
        attacher1[4].transform.Translate(-half1, 0, zOffset);
        attacher1[5].transform.Translate(-half1, 0, zOffset2);
        attacher1[6].transform.Translate(-half1, 0, -zOffset2);
        attacher1[7].transform.Translate(-half1, 0, -zOffset);

        attacher2[0].transform.Translate(xAddTo2, 0, zOffset);
        attacher2[1].transform.Translate(xAddTo2, 0, zOffset2);
        attacher2[2].transform.Translate(xAddTo2, 0, -zOffset2);
        attacher2[3].transform.Translate(xAddTo2, 0, -zOffset);
        attacher2[4].transform.Translate(-xAddTo2, 0, zOffset);
        attacher2[5].transform.Translate(-xAddTo2, 0, zOffset2);
        attacher2[6].transform.Translate(-xAddTo2, 0, -zOffset2);
        attacher2[7].transform.Translate(-xAddTo2, 0, -zOffset);

        // for Leg 1
        var lay = LayerConnector(16, new Transform[]
        {
                lowerSnatchBlocks1[0].snapPoints[0].transform, lowerSnatchBlocks1[0].snapPoints[1].transform,
                lowerSnatchBlocks1[1].snapPoints[0].transform, lowerSnatchBlocks1[1].snapPoints[1].transform,
                lowerSnatchBlocks1[2].snapPoints[0].transform, lowerSnatchBlocks1[2].snapPoints[1].transform,
                lowerSnatchBlocks1[3].snapPoints[0].transform, lowerSnatchBlocks1[3].snapPoints[1].transform,
                lowerSnatchBlocks2[0].snapPoints[1].transform, lowerSnatchBlocks2[0].snapPoints[0].transform,
                lowerSnatchBlocks2[1].snapPoints[1].transform, lowerSnatchBlocks2[1].snapPoints[0].transform,
                lowerSnatchBlocks2[2].snapPoints[1].transform, lowerSnatchBlocks2[2].snapPoints[0].transform,
                lowerSnatchBlocks2[3].snapPoints[1].transform, lowerSnatchBlocks2[3].snapPoints[0].transform
        },
                                         new Transform[] { attacher2[0].transform, attacher1[0].transform, attacher2[1].transform, attacher1[1].transform,
                                         attacher2[2].transform, attacher1[2].transform, attacher2[3].transform, attacher1[3].transform,
                                         attacher2[4].transform, attacher1[4].transform, attacher2[5].transform, attacher1[5].transform,
                                         attacher2[6].transform, attacher1[6].transform, attacher2[7].transform, attacher1[7].transform }, Load);
        // Block k of the first array serves row k on +x with snapPoints 0 then 1 against outer
        // then inner. Block k of the second array serves the same row on −x with snapPoints 1 then
        // 0.
        MergeAndNameLayer("Lower Slings", lay);

        attacher1.DestroyObject();
        attacher2.DestroyObject();
    }
    #endregion
    #endregion
}
