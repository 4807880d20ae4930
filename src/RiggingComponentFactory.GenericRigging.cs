/*
 * Builds the generic rigging arrangements: snatch-block triangles, spreader-bar stacks, and single
 * or double basket or choker slings. It creates blocks, spreaders and slings through the factory's
 * layer helpers, places them relative to the hook and the load's top centre, and gives each a
 * display name. The snatch-triangle builders return the upper block array and hand back two lower
 * arrays as out parameters, and AttachSnatchTriangle later joins these with slings, so creation
 * must run first and the three arrays must stay index-aligned. Rigging dimensions are converted
 * with ExtensionMethods.ToMeters before they set positions. CalculateSnatchBlockSlingsX2 solves
 * the two-level snatch sling geometry with a nested convergent search on H and writes the leg
 * heights, lengths and angles back through its ref and out parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Battlehub.RTEditor.ViewModels;
using Battlehub.Utils;
using Battlehub.RTEditor;
using Battlehub.RTCommon;
using Battlehub.RTSaveLoad2.Interface;
using TMPro;
using Battlehub.RTSaveLoad2;

public partial class RiggingComponentFactory: IXTELIXSingleton<RiggingComponentFactory>
{
    #region Generic Rigging Creation


    /// <summary>
    /// Joins each upper block to its two lower blocks with two sling layers. Upper snap point 0
    /// goes to snap point 2 of lowerSnatchBlocks1[i], and upper snap point 1 goes to snap point 2
    /// of lowerSnatchBlocks2[i]. Each block therefore needs at least three snap points. Every sling
    /// in both layers is given displayName.
    /// </summary>
    void AttachSnatchTriangle(SnatchBlockLogic[] upperSnatchBlocks, SnatchBlockLogic[] lowerSnatchBlocks1, SnatchBlockLogic[] lowerSnatchBlocks2, 
        string displayName = "Upper Slings")
    {
        // If the lengths differ, the method returns without creating any sling, because index i
        // must address a matching block in all three arrays. Three empty arrays pass this check
        // and reach LayerConnector with a count of 0.
        if (upperSnatchBlocks.Length != lowerSnatchBlocks1.Length ||
            upperSnatchBlocks.Length != lowerSnatchBlocks2.Length)
            return;

        // oneEnd pairs with endOne index by index for the first layer, and nextEnd pairs with
        // endTwo for the second.
        List<Transform> oneEnd = new List<Transform>();
        List<Transform> nextEnd = new List<Transform>();
        List<Transform> endOne = new List<Transform>();
        List<Transform> endTwo = new List<Transform>();

        for (int i = 0; i < upperSnatchBlocks.Length; i++)
        {
            oneEnd.Add(upperSnatchBlocks[i].snapPoints[0].transform);
            nextEnd.Add(upperSnatchBlocks[i].snapPoints[1].transform);
            endOne.Add(lowerSnatchBlocks1[i].snapPoints[2].transform);
            endTwo.Add(lowerSnatchBlocks2[i].snapPoints[2].transform);
        }

        // LayerConnector gets the count plus the start and end transforms in matching order, and
        // each call returns that layer's slings.
        var layer1 = LayerConnector(oneEnd.Count, oneEnd.ToArray(), endOne.ToArray());
        var layer2 = LayerConnector(nextEnd.Count, nextEnd.ToArray(), endTwo.ToArray());

        List<SlingLogic> list = new List<SlingLogic>();
        list.AddRange(layer1);
        list.AddRange(layer2);

        foreach (var item in list)
        {
            item.MyDisplayName = displayName;
        }
    }

    /// <summary>
    /// Hangs two blocks from topAttachTargetTransform as a V. Both start half a SnatchBlockSize
    /// below the target and are tilted in opposite directions by 90 minus angle degrees. Each is
    /// then moved legLength down its own tilted axis, so the two swing apart.
    /// </summary>
    SnatchBlockLogic[] CreateSnatchTriangleAttachedTo(CRPP_Rigging currentRigging, 
        Transform topAttachTargetTransform, float angle, float legLength, bool xAligned = false)
    {
        Vector3 originalTopLinePos = topAttachTargetTransform.position;
        // SnatchBlockSize is halved before conversion, so the block centre sits half its size
        // below the attach point.
        Vector3 top_line = new Vector3(originalTopLinePos.x, originalTopLinePos.y - ExtensionMethods.ToMeters(currentRigging.SnatchBlockSize * 0.5f), originalTopLinePos.z);

        var originalPulleys = CreateSnatchBlockLayer(2, new Vector3[] { top_line, top_line });

        // The quarter turn about up changes the blocks' local frame, so the tilt below uses
        // forward rather than right and the legs open to the sides.
        if (xAligned)//So the legs go left/right
        {
            originalPulleys[0].transform.Rotate(Vector3.up, 90f);
            originalPulleys[1].transform.Rotate(Vector3.up, 90f);
        }

        // a is the tilt from vertical and a2 mirrors it, so the two legs open symmetrically.
        // Example: angle 70 gives a = 20 and a2 = -20, and angle 90 leaves both blocks untilted.
        float a = 90f - angle;
        float a2 = -1f * a;

        if (xAligned)
        {
            originalPulleys[0].transform.Rotate(Vector3.forward, a);
            originalPulleys[1].transform.Rotate(Vector3.forward, a2);
        }
        else
        {
            originalPulleys[0].transform.Rotate(Vector3.right, a);
            originalPulleys[1].transform.Rotate(Vector3.right, a2);
        }

        // Translate works in the transform's own space by default, so each block moves legLength
        // along its tilted down direction, which carries it sideways as well as down. legLength is
        // used as given, with no unit conversion.
        originalPulleys[0].transform.Translate(0f, -legLength, 0f);
        originalPulleys[1].transform.Translate(0f, -legLength, 0f);

        return originalPulleys;
    }

    /// <summary>
    /// Builds a one-triangle set through CreateSnatchBlockTriangle with triangleCount 1, then
    /// overrides the placement. The upper block goes to hookPos plus SnatchMid, and the lower
    /// blocks go to hookPos plus Snatch2Mid with X mirrored for the second. All three are then
    /// tilted by angle.
    /// </summary>
    SnatchBlockLogic[] CreateSingleSnatchTriangle(CRPP_Rigging currentRigging, Vector3 hookPos,
           float pivotStartPoint, float ppZ, out SnatchBlockLogic[] lowerSnatchBlocks1,
           out SnatchBlockLogic[] lowerSnatchBlocks2, float angle = 0,
           Transform[] overrideTargets = null)
    {
        // overrideTargets is passed on as CreateSnatchBlockTriangle's overrideAttachTarget
        // argument.
        var upperSnatchBlocks = CreateSnatchBlockTriangle(currentRigging, hookPos, pivotStartPoint,
                ppZ, out lowerSnatchBlocks1, out lowerSnatchBlocks2, 1,
                overrideTargets);

        Vector3 snatch1Mid = ExtensionMethods.ToMeters(new Vector3(currentRigging.SnatchMid.X,
                                                                   currentRigging.SnatchMid.Y,
                                                                   currentRigging.SnatchMid.Z));

        // Example: hookPos (0, 10, 0) and a converted SnatchMid of (0, -1, 0) put the upper block
        // at (0, 9, 0).
        Vector3 snatch1Mid_pos = new Vector3(hookPos.x + snatch1Mid.x, hookPos.y + snatch1Mid.y, hookPos.z + snatch1Mid.z);
        // Resetting the rotation to identity discards the turn CreateSnatchBlockTriangle applied,
        // which is why the quarter turn about up is applied again before the tilt.
        upperSnatchBlocks[0].transform.SetPositionAndRotation(snatch1Mid_pos, Quaternion.identity);
        upperSnatchBlocks[0].transform.Rotate(Vector3.up, 90f);
        upperSnatchBlocks[0].transform.Rotate(Vector3.back, angle);

        Vector3 snatch2Mid = ExtensionMethods.ToMeters(new Vector3(currentRigging.Snatch2Mid.X,
                                                                   currentRigging.Snatch2Mid.Y,
                                                                   currentRigging.Snatch2Mid.Z));
        Vector3 snatch2Mid_rightPos = new Vector3(hookPos.x + snatch2Mid.x, hookPos.y + snatch2Mid.y, hookPos.z + snatch2Mid.z);
        // Only X is mirrored, so the two lower blocks sit on opposite sides of the hook along X,
        // at the same height and Z.
        Vector3 snatch2Mid_leftPos = new Vector3(hookPos.x - snatch2Mid.x, hookPos.y + snatch2Mid.y, hookPos.z + snatch2Mid.z);

        lowerSnatchBlocks1[0].transform.position = snatch2Mid_rightPos;
        lowerSnatchBlocks2[0].transform.position = snatch2Mid_leftPos;

        // Back and forward are opposite axes, so the same angle tilts the two lower blocks in
        // mirrored directions. Unlike the upper block, they keep their earlier rotation, and this
        // tilt is added on top of it.
        lowerSnatchBlocks1[0].transform.Rotate(Vector3.back, angle);
        lowerSnatchBlocks2[0].transform.Rotate(Vector3.forward, angle);

        return upperSnatchBlocks;
    }

    /// <summary>
    /// Builds the triangle set, then places the first two triangles explicitly, so triangleCount
    /// must be at least 2 because index 1 is used in every array. The upper blocks go to hookPos
    /// plus SnatchMid with Z mirrored between them. The lower blocks go to the four corners formed
    /// by mirroring both X and Z of Snatch2Mid. Triangles past index 1 keep the placement from
    /// CreateSnatchBlockTriangle.
    /// </summary>
    SnatchBlockLogic[] CreateSnatchBlockTriangleDirectAttach(CRPP_Rigging currentRigging, Vector3 hookPos,
        float pivotStartPoint, float ppZ, out SnatchBlockLogic[] lowerSnatchBlocks1,
        out SnatchBlockLogic[] lowerSnatchBlocks2, int triangleCount)
    {
        var upperSnatchBlocks = CreateSnatchBlockTriangle(currentRigging, hookPos, pivotStartPoint,
                ppZ, out lowerSnatchBlocks1, out lowerSnatchBlocks2, triangleCount);

        Vector3 snatch1Mid = ExtensionMethods.ToMeters(new Vector3(currentRigging.SnatchMid.X,
                                                                   currentRigging.SnatchMid.Y,
                                                                   currentRigging.SnatchMid.Z));

        Vector3 snatch1Mid_rightPos = new Vector3(hookPos.x + snatch1Mid.x, hookPos.y + snatch1Mid.y, hookPos.z + snatch1Mid.z);
        Vector3 snatch1Mid_leftPos = new Vector3(hookPos.x + snatch1Mid.x, hookPos.y + snatch1Mid.y, hookPos.z - snatch1Mid.z);
        upperSnatchBlocks[0].transform.SetPositionAndRotation(snatch1Mid_rightPos, Quaternion.identity);
        upperSnatchBlocks[1].transform.SetPositionAndRotation(snatch1Mid_leftPos, Quaternion.identity);

        // The tilt comes from Leg1Angle: a Leg1Angle of 60 gives 30 degrees, applied with opposite
        // signs to the two upper blocks.
        float angle = 90 - currentRigging.Leg1Angle;
        upperSnatchBlocks[0].transform.Rotate(Vector3.up, 90f);
        upperSnatchBlocks[0].transform.Rotate(Vector3.back, angle);

        upperSnatchBlocks[1].transform.Rotate(Vector3.up, 90f);
        upperSnatchBlocks[1].transform.Rotate(Vector3.forward, angle);

        Vector3 snatch2Mid = ExtensionMethods.ToMeters(new Vector3(currentRigging.Snatch2Mid.X,
                                                                   currentRigging.Snatch2Mid.Y,
                                                                   currentRigging.Snatch2Mid.Z));

        // endOne and endTwo split by the sign of the X offset, and Right and Left split by the
        // sign of Z. Example: a converted Snatch2Mid of (2, -1, 0.5) with hookPos at the origin
        // gives (2,-1,0.5), (2,-1,-0.5), (-2,-1,0.5) and (-2,-1,-0.5).
        Vector3 snatch2Mid_endOneRightPos = new Vector3(hookPos.x + snatch2Mid.x, hookPos.y + snatch2Mid.y, hookPos.z + snatch2Mid.z);
        Vector3 snatch2Mid_endOneLeftPos = new Vector3(hookPos.x + snatch2Mid.x, hookPos.y + snatch2Mid.y, hookPos.z - snatch2Mid.z);
        Vector3 snatch2Mid_endTwoRightPos = new Vector3(hookPos.x - snatch2Mid.x, hookPos.y + snatch2Mid.y, hookPos.z + snatch2Mid.z);
        Vector3 snatch2Mid_endTwoLeftPos = new Vector3(hookPos.x - snatch2Mid.x, hookPos.y + snatch2Mid.y, hookPos.z - snatch2Mid.z);

        // The lower blocks are not reset to identity, so these tilts add to the quarter turn and
        // the Leg1Angle tilt they already received in CreateSnatchBlockTriangle.
        lowerSnatchBlocks1[0].transform.position = snatch2Mid_endOneRightPos;
        lowerSnatchBlocks1[1].transform.position = snatch2Mid_endOneLeftPos;
        lowerSnatchBlocks1[0].transform.Rotate(Vector3.back, angle);
        lowerSnatchBlocks1[1].transform.Rotate(Vector3.forward, angle);

        lowerSnatchBlocks2[0].transform.position = snatch2Mid_endTwoRightPos;
        lowerSnatchBlocks2[1].transform.position = snatch2Mid_endTwoLeftPos;
        lowerSnatchBlocks2[0].transform.Rotate(Vector3.back, angle);
        lowerSnatchBlocks2[1].transform.Rotate(Vector3.forward, angle);

        return upperSnatchBlocks;
    }
    /// <summary>
    /// Places the upper blocks the same way as CreateSnatchBlockTriangleDirectAttach, so
    /// triangleCount must be at least 2. It then destroys both lower layers and replaces the out
    /// arrays with fresh layers of triangleCount blocks. This method gives those new blocks no
    /// position, tilt or display name, so the caller must place them.
    /// </summary>
    SnatchBlockLogic[] CreateSnatchBlockTriangleWithLowerXAligned(CRPP_Rigging currentRigging, Vector3 hookPos,
            float pivotStartPoint, float ppZ, out SnatchBlockLogic[] lowerSnatchBlocks1, out SnatchBlockLogic[] lowerSnatchBlocks2,
            int triangleCount)
    {
        var upperSnatchBlocks = CreateSnatchBlockTriangle(currentRigging, hookPos, pivotStartPoint,
                ppZ, out lowerSnatchBlocks1, out lowerSnatchBlocks2, triangleCount);

        Vector3 snatch1Mid = ExtensionMethods.ToMeters(new Vector3(currentRigging.SnatchMid.X,
                                                                   currentRigging.SnatchMid.Y,
                                                                   currentRigging.SnatchMid.Z));

        Vector3 snatch1Mid_rightPos = new Vector3(hookPos.x + snatch1Mid.x, hookPos.y + snatch1Mid.y, hookPos.z + snatch1Mid.z);
        Vector3 snatch1Mid_leftPos = new Vector3(hookPos.x + snatch1Mid.x, hookPos.y + snatch1Mid.y, hookPos.z - snatch1Mid.z);
        upperSnatchBlocks[0].transform.SetPositionAndRotation(snatch1Mid_rightPos, Quaternion.identity);
        upperSnatchBlocks[1].transform.SetPositionAndRotation(snatch1Mid_leftPos, Quaternion.identity);

        float angle = 90 - currentRigging.Leg1Angle;
        upperSnatchBlocks[0].transform.Rotate(Vector3.up, 90f);
        upperSnatchBlocks[0].transform.Rotate(Vector3.back, angle);

        upperSnatchBlocks[1].transform.Rotate(Vector3.up, 90f);
        upperSnatchBlocks[1].transform.Rotate(Vector3.forward, angle);

        // The out arrays are reassigned just below, so callers only ever see the new layers. The
        // old blocks' game objects go to Utilities.DestroyObject first.
        foreach (var block in lowerSnatchBlocks1)
            Utilities.DestroyObject(block.gameObject);
        foreach (var block in lowerSnatchBlocks2)
            Utilities.DestroyObject(block.gameObject);

        lowerSnatchBlocks1 = CreateSnatchBlockLayer(triangleCount);

        lowerSnatchBlocks2 = CreateSnatchBlockLayer(triangleCount);

        return upperSnatchBlocks;
    }

    /// <summary>
    /// Creates three layers of triangleCount blocks. The upper blocks form a row along -Z, spaced
    /// ppZ apart, at height pivotStartPoint plus SnatchMid.Y. The two lower rows are offset from
    /// that start by the Snatch2 and Snatch3 offsets and tilted opposite ways by 90 minus
    /// Leg1Angle. Every block gets a quarter turn about up and a display name.
    /// </summary>
    SnatchBlockLogic[] CreateSnatchBlockTriangle(CRPP_Rigging currentRigging, Vector3 hookPos,
            float pivotStartPoint, float ppZ, out SnatchBlockLogic[] lowerSnatchBlocks1, out SnatchBlockLogic[] lowerSnatchBlocks2,
            int triangleCount, Transform[] overrideAttachTarget = null)
    {
        // The upper row is built first because both lower rows are positioned relative to
        // snatchTop_startPos.
        var upperSnatchBlocks = CreateSnatchBlockLayer(triangleCount);

        Vector3 snatchTop = ExtensionMethods.ToMeters(new Vector3(currentRigging.SnatchTop.X,
                                                                  currentRigging.SnatchTop.Y,
                                                                  currentRigging.SnatchTop.Z));

        // X and Z come from the hook plus SnatchTop, while the height is pivotStartPoint itself,
        // used directly as a world value with no conversion.
        Vector3 snatchTop_startPos = new Vector3(hookPos.x + snatchTop.x, pivotStartPoint, hookPos.z + snatchTop.z);
        // Each block's centre stands its Mid offset from the pivot, as the rig works them out.
        float snatch1Y = snatchTop_startPos.y + ExtensionMethods.ToMeters(currentRigging.SnatchMid.Y);

        for (int i = 0; i < upperSnatchBlocks.Length; i++)
        {
            // Example: with ppZ 1.5, blocks 0, 1 and 2 sit at the start Z, the start Z minus 1.5,
            // and the start Z minus 3.
            upperSnatchBlocks[i].transform.position = new Vector3(snatchTop_startPos.x, snatch1Y, snatchTop_startPos.z - i * ppZ);
            upperSnatchBlocks[i].transform.Rotate(Vector3.up, 90f);
            upperSnatchBlocks[i].MyDisplayName = "Upper Snatch Blocks";
        }

        lowerSnatchBlocks1 = CreateSnatchBlockLayer(triangleCount);
        // The start keeps the upper row's Z, so only the X and Y of this offset move the lower row
        // away from the first upper block.
        Vector3 snatch2Top = ExtensionMethods.ToMeters(new Vector3(currentRigging.Snatch2Mid.X,
                                                                   currentRigging.Snatch2Mid.Y,
                                                                   currentRigging.Snatch2Top.Z));
        Vector3 snatch2Top_startPos = new Vector3(snatchTop_startPos.x + snatch2Top.x, snatchTop_startPos.y + snatch2Top.y, snatchTop_startPos.z);

        float angle = 90 - currentRigging.Leg1Angle;

        for (int i = 0; i < lowerSnatchBlocks1.Length; i++)
        {
            lowerSnatchBlocks1[i].transform.position = snatch2Top_startPos;
            // The step is made before the rotations below, while the block still has the rotation
            // it was created with, so reordering these calls would change the step's direction.
            lowerSnatchBlocks1[i].transform.Translate(new Vector3(0, 0, -(i * ppZ)));
            lowerSnatchBlocks1[i].transform.Rotate(Vector3.up, 90f);
            // This row uses Vector3.left and the second row uses Vector3.right, so the same angle
            // tilts the two lower rows in opposite directions.
            lowerSnatchBlocks1[i].transform.Rotate(Vector3.left, angle);
            lowerSnatchBlocks1[i].MyDisplayName = "Lower Snatch Blocks";
        }

        lowerSnatchBlocks2 = CreateSnatchBlockLayer(triangleCount);
        Vector3 snatch3Top = ExtensionMethods.ToMeters(new Vector3(currentRigging.Snatch3Mid.X,
                                                                   currentRigging.Snatch3Mid.Y,
                                                                   currentRigging.Snatch3Top.Z));
        Vector3 snatch3Top_startPos = new Vector3(snatchTop_startPos.x + snatch3Top.x, snatchTop_startPos.y + snatch3Top.y, snatchTop_startPos.z);

        for (int i = 0; i < lowerSnatchBlocks2.Length; i++)
        {
            lowerSnatchBlocks2[i].transform.position = snatch3Top_startPos;
            lowerSnatchBlocks2[i].transform.Translate(new Vector3(0, 0, -(i * ppZ)));
            lowerSnatchBlocks2[i].transform.Rotate(Vector3.up, 90f);
            lowerSnatchBlocks2[i].transform.Rotate(Vector3.right, angle);
            lowerSnatchBlocks2[i].MyDisplayName = "Lower Snatch Blocks";
        }

        return upperSnatchBlocks;
    }

    /// <summary>
    /// Hangs one upper spreader from the hook and two identical lower spreaders below it, offset
    /// along Z by plus and minus half the upper bar's lower-hole spacing. The lower bars use the
    /// Spreader2 dimensions and create no hook. Returns the Z value from
    /// CreateSpreaderAttachedToHook.
    /// </summary>
    float Create3SpreaderTFromHook(CRPP_Rigging currentRigging, out Vector3 hookPos, out SpreaderbarLogic[] lowerSpreaders)
    {
        float upperSpreaderZ;
        SpreaderbarLogic upperSpreader;
        upperSpreaderZ = CreateSpreaderAttachedToHook(currentRigging, out hookPos, out upperSpreader);

        // The arguments after the two named ones follow Spreader's parameter order: a flag, then
        // length, width, depth, two values of 2, the hole spacings and the hole Y offsets, all
        // passed unconverted from currentRigging.
        lowerSpreaders = new SpreaderbarLogic[]{Spreader(doNotCreateHook: true,
                              useSmallFactor: false,
                              true,
                              currentRigging.Spreader2Length,
                              currentRigging.Spreader2Width,
                              currentRigging.Spreader2Depth,
                              2,
                              2,
                              currentRigging.Spreader2UpperHoleSpacing,
                              currentRigging.Spreader2LowerHoleSpacing,
                              currentRigging.Spreader2UpperHoleY,
                              currentRigging.Spreader2LowerHoleY),
            Spreader(doNotCreateHook: true,
                              useSmallFactor: false,
                              true,
                              currentRigging.Spreader2Length,
                              currentRigging.Spreader2Width,
                              currentRigging.Spreader2Depth,
                              2,
                              2,
                              currentRigging.Spreader2UpperHoleSpacing,
                              currentRigging.Spreader2LowerHoleSpacing,
                              currentRigging.Spreader2UpperHoleY,
                              currentRigging.Spreader2LowerHoleY)};

        upperSpreader.MyDisplayName = "Upper Spreader Bar";

        foreach (var item in lowerSpreaders)
        {
            item.MyDisplayName = "Lower Spreader Bars";
        }

        // The chained assignment starts both lower bars at the upper spreader's position before
        // each is translated.
        lowerSpreaders[0].transform.position = lowerSpreaders[1].transform.position = upperSpreader.transform.position;
        // The drop is the lower bar's YUpperDistance plus the upper bar's YLowerDistance plus half
        // of each bar's Height. Example: 0.2, 0.3 and heights 0.4 and 0.2 give 0.2 + 0.3 + 0.2 +
        // 0.1 = 0.8. Both bars use lowerSpreaders[0]'s values, which match because they are built
        // identically. The step is taken in each bar's own space.
        lowerSpreaders[0].transform.Translate(new Vector3(0, -1 * (lowerSpreaders[0].YUpperDistance + upperSpreader.YLowerDistance + (0.5f * upperSpreader.Height + 0.5f * lowerSpreaders[0].Height)), 0.5f * upperSpreader.DistanceBetweenLowerHoles));
        lowerSpreaders[1].transform.Translate(new Vector3(0, -1 * (lowerSpreaders[0].YUpperDistance + upperSpreader.YLowerDistance + (0.5f * upperSpreader.Height + 0.5f * lowerSpreaders[0].Height)), -1 * (0.5f * upperSpreader.DistanceBetweenLowerHoles)));
        return upperSpreaderZ;

    }
    /// <summary>
    /// Moves the hook to rigging height and creates the upper spreader. The spreader is centred
    /// under the hook, lowered by half its depth plus its upper-hole Y. Returns PickPointZ
    /// converted to metres.
    /// </summary>
    float CreateSpreaderAttachedToHook(CRPP_Rigging currentRigging, out Vector3 hookPos, out SpreaderbarLogic upperSpreader)
    {
        float upperSpreaderZ = ExtensionMethods.ToMeters(currentRigging.PickPointZ);

        SetHookToRiggingHeight(currentRigging, out hookPos);

        upperSpreader = Spreader(true, false, true,
                             currentRigging.SpreaderLength,
                             currentRigging.SpreaderWidth,
                             currentRigging.SpreaderDepth,
                             2,
                             2,
                             currentRigging.SpreaderUpperHoleSpacing,
                             currentRigging.SpreaderLowerHoleSpacing,
                             currentRigging.SpreaderUpperHoleY,
                             currentRigging.SpreaderLowerHoleY);

        // Example: a hook at y 20, with half the depth converting to 0.2 and the upper-hole Y to
        // 0.1, gives 20 - 0.2 - 0.1 = 19.7.
        float upperSpreaderY = hookPos.y;
        upperSpreaderY -= ExtensionMethods.ToMeters(currentRigging.SpreaderDepth * 0.5f);
        upperSpreaderY -= ExtensionMethods.ToMeters(currentRigging.SpreaderUpperHoleY);
        upperSpreader.transform.position = new Vector3(hookPos.x, upperSpreaderY, hookPos.z);
        return upperSpreaderZ;
    }

    /// <summary>
    /// Moves the hook to the load top centre height plus RiggingHeight in metres, keeping its X and
    /// Z, and returns the new position. The first read of hookPos only supplies those X and Z.
    /// </summary>
    void SetHookToRiggingHeight(CRPP_Rigging currentRigging, out Vector3 hookPos)
    {
        hookPos = Hook.transform.position;

        Hook.transform.position = new Vector3(hookPos.x, GetLoadTopCenter.y + ExtensionMethods.ToMeters(RiggingHeight), hookPos.z);
        hookPos = Hook.transform.position;
    }

    /// <summary>
    /// Beam and lattice-section loads get the Sling2 wrap, and every other object mode gets Sling3.
    /// </summary>
    WrapDirection GetWrapDirection()
    {
        if(LoadLogic.ObjectMode == PossibleShapes.Beam || LoadLogic.ObjectMode == PossibleShapes.LatticeSection)
        {
            return WrapDirection.Sling2;
        }

        return WrapDirection.Sling3;
    }

    /// <summary>
    /// With makeChoker true the hitch is created with height 0. Otherwise Leg1Height in metres is
    /// used, the same value given to the layer's leg height just before, and that call must come
    /// first.
    /// </summary>
    void SingleBasketOrChoker(bool makeChoker = false, float basketLegHeight = 10)
    {
        var slings = CreateSingleBasketOrChoker();
        var heightInMeters = ExtensionMethods.ToMeters(CurrentRigging.Leg1Height);
        Rigging.RiggingController.Instance.SetSlingLayerLegHeight(slings[0], heightInMeters);
        slings[0].CreateBasketChockerHitch(makeChoker == false ? heightInMeters : 0, 1f, 0.1f, GetWrapDirection());
        slings[0].MyDisplayName = "Sling";
    }

    /// <summary>
    /// Raises the hook to 100 converted to metres. A temporary GameObject at the load top centre
    /// serves as the single sling's end target, with Load passed along. The target exists only for
    /// the LayerConnector call and is destroyed right after it.
    /// </summary>
    SlingLogic[] CreateSingleBasketOrChoker()
    {
        Hook.transform.position = new Vector3(Hook.transform.position.x, ExtensionMethods.ToMeters(100f), Hook.transform.position.z);

        GameObject slingsEndTargets = new GameObject();
        slingsEndTargets.transform.position = GetLoadTopCenter;

        var slings = LayerConnector(1, new Transform[] { Hook.transform }, new Transform[] { slingsEndTargets.transform }, Load);
        Utilities.DestroyObject(slingsEndTargets);

        return slings;
    }

    void DoubleBasketOrChoker(bool makeChoker = false, float basketLegHeight = 10)
    {
        // Here PickPointZ goes through CRPPUnits.FeetToMeters rather than
        // ExtensionMethods.ToMeters. The two targets sit half of it either side of the load top
        // centre along Z. Example: PickPointZ 10 places them 5 feet, about 1.524 m, either side.
        float leg4and5X = CRPPUnits.FeetToMeters(.5f * CurrentRigging.PickPointZ);
        GameObject[] endTargets = new GameObject[] { new GameObject(), new GameObject() };

        endTargets[0].transform.position = new Vector3(GetLoadTopCenter.x,
                GetLoadTopCenter.y, GetLoadTopCenter.z + leg4and5X);

        endTargets[1].transform.position = new Vector3(GetLoadTopCenter.x,
                GetLoadTopCenter.y, GetLoadTopCenter.z - leg4and5X);

        // Only one start transform, the hook roll block's snap sphere, is passed with a count of 2
        // and two end targets.
        var slings = LayerConnector(2, new Transform[] { Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere.transform },
                                new Transform[] { endTargets[0].transform, endTargets[1].transform }, Load);

        foreach (var item in slings)
        {
            item.MyDisplayName = "Slings";
        }

        // The layer angle is set through slings[0] before either hitch is made. Both hitches use
        // Leg1Height, or 0 for a choker.
        Rigging.RiggingController.Instance.SetSlingLayerAngle(slings[0], CurrentRigging.Leg1Angle);
        slings[0].CreateBasketChockerHitch(makeChoker == false ? ExtensionMethods.ToMeters(CurrentRigging.Leg1Height) : 0, 1f, 0.1f, GetWrapDirection());
        slings[1].CreateBasketChockerHitch(makeChoker == false ? ExtensionMethods.ToMeters(CurrentRigging.Leg1Height) : 0, 1f, 0.1f, GetWrapDirection());

        // The end targets are destroyed as one array, after LayerConnector and both hitches have
        // run.
        Utilities.DestroyObject(endTargets);
    }

    /// <summary>
    /// Sets the hook above the load at a raw height of 150, with no unit conversion. It then hangs
    /// a spreader from the hook's snap sphere with a sling triangle and drops slings of Leg2Length
    /// to the load. Those slings become hitches using Leg2Height, or 0 for a choker.
    /// </summary>
    void SpreaderToDoubleBasketOrChoker(bool makeChoker = false, float basketLegHeight = 10)
    {
        Hook.transform.position = new Vector3(Load.transform.position.x, 150, Load.transform.position.z);

        var topSpreader = CreateSpreaderAndSlingTriangleToHook(CurrentRigging, out var upperSlings,
        Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere.transform, CurrentRigging.SpreaderUpperHoleSpacing,
                                                               CurrentRigging.SpreaderLowerHoleSpacing);

        // targetSpread is indexed at 0 and 1 below, so at least two lower slings must come back.
        var targetSpread = ConnectSpreaderVerticallyToLoad(CurrentRigging, topSpreader, upperSlings, ExtensionMethods.ToMeters(CurrentRigging.Leg2Length));

        targetSpread[0].CreateBasketChockerHitch(makeChoker == false ? ExtensionMethods.ToMeters(CurrentRigging.Leg2Height) : 0, 1f, 0.1f, GetWrapDirection());
        targetSpread[1].CreateBasketChockerHitch(makeChoker == false ? ExtensionMethods.ToMeters(CurrentRigging.Leg2Height) : 0, 1f, 0.1f, GetWrapDirection());

        foreach (var item in targetSpread)
        {
            item.MyDisplayName = "Lower Slings";
        }
    }
    #endregion

    #region Snatch Block Slings And Related Calculations
    /// <summary>
    /// Finds H by a nested search. The inner loop steps H by Inc1 while the mismatch from
    /// CheckHowCloseToDesiredValue keeps falling. The outer loop then reverses Inc1 and divides it
    /// by 10 until its size drops below 0.000833. Each trial places snatch 1 from H and solves
    /// snatch blocks 2 and 3 with their own searches. It then measures the upper sling length La.
    /// </summary>
    public string CalculateSnatchBlockSlingsX2(float Snatch1Size, float Snatch1Diameter, float Snatch2Size, float Snatch2Diameter, ref float LegHeight1, ref float LegLength1, ref float SlingAngle1, ref float LegHeight2, ref float LegLength2, ref float SlingAngle2, ref float LoadAngle, ref float DistBetweenPickPointsX, ref float DistToOuterPickPointsX, ref float UpperZ, ref float DistBetweenPickPointsZ)
    {
        // This starting value is replaced by CalculateCOGPoints before it is read.
        Vector3 centerOfGravity = new Vector3(LoadLogic.XOffset, LoadLogic.YOffset, LoadLogic.ZOffset);

        // Xd is the absolute Z gap between the pick-point spacing and UpperZ, and ZZ is its sign,
        // which puts snatch 1 on the matching side. Mathf.Sign returns 1 for 0. Example: 6 and 10
        // give Xd 4 and ZZ -1.
        float Xd = Mathf.Abs(DistBetweenPickPointsZ - UpperZ);
        float ZZ = Mathf.Sign(DistBetweenPickPointsZ - UpperZ);

        // These two lines are where you declare initial values for H and incremental values for H
        // (H is the unknown); they are arbitrary, but be careful with the accuracy of H vs. the
        // tolerance (Inc), and the resulting number of iterations (more iterations mean a slower,
        // but potentially more accurate solution).
        float H = 50f;
        float Inc1 = 10f;
        float Inc2 = 10f;

        // Difference starts very large so the first inner step always counts as an improvement.
        // Difference1 holds the previous step's value for the stop test.
        float Difference = 99999f;
        float Difference2 = 99999f;

        float Difference1;
        int Iterations;

        // Setting the tolerance.  This can be anything, but the tighter the tolerance, the more the number of iterations.
        const float Tolerance = 0.05f;

        // Variable Initialization
        float Xa, Ya, Za;
        float Snatch1Radius, SR1Circumference, Snatch2Radius, SR2Circumference, Snatch3Size, Snatch3Radius, SR3Circumference;
        float La, Xb, Yb, Zb, Hb, Lb, Lob;
        float Xc, Yc, Zc, Hc, Lc;

        // The SR values are half circumferences, pi times the radius, not full ones.
        Snatch1Radius = Snatch1Diameter / 2;
        SR1Circumference = Mathf.PI * Snatch1Radius;

        Snatch2Radius = Snatch2Diameter / 2;
        SR2Circumference = Mathf.PI * Snatch2Radius;

        //These three lines set the Snatch 3 block dimensions to the same as Snatch 2 (they aren't user settable).
        Snatch3Size = Snatch2Size;
        Snatch3Radius = Snatch2Diameter / 2;
        SR3Circumference = Mathf.PI * Snatch3Radius;

        // These two lines initialize the upper sling angles, which are carried between iterations
        float SA1 = 0f;
        float SA3 = 0f;

        // These equations develop the centerofgravity location based on the angle of the load (with respect to a horizontal):
        centerOfGravity = CalculateCOGPoints(LoadAngle);

        // These equations determine the "minimum" (no incline on the load) pickpoint coordinates.
        float PPXia, PPXib, PPZa, PPZb, PPXoa, PPXob, PPYia, PPYib, PPYma, PPYmb, PPYoa, PPYob;

        // Returns PPXia and fills the other eleven pick-point coordinates through out parameters,
        // and all of them feed the snatch 2 and 3 searches.
        PPXia = GetPickPointsForRiggingCalc(LoadAngle, DistBetweenPickPointsX, DistToOuterPickPointsX, centerOfGravity,
                    out PPXib, out PPZa, out PPZb, out PPXoa, out PPXob, out PPYia, out PPYib,
                    out PPYma, out PPYmb, out PPYoa, out PPYob);

        float SA0, SA4, SA6, SA7, SA9, SAX3a, SAX3b, SAZ3a, SAZ3b, Htop, Hbot;

        // These two loops surround the Snatch 2 elevation determination, which is a convergent search, where the correct Snatch2Size inclination angle is
        // varied in ever smaller increments, (until it finds the correct Snatch2size inclination angle).
        do
        {
            // Iterations is reset for each step size, so the 500 cap applies to each pass, not to
            // the whole search.
            Iterations = 0;

            do
            {
                Iterations += 1;
                Difference1 = Difference;

                // H is clamped at 0. The loop also ends once H is 0 and the step is downward, or
                // once H is 0 and above both Yb and Yc.
                H = H + Inc1;
                if (H < 0) H = 0;

                SA0 = Mathf.Atan(H / (Xd / 2));   // This gives us the relevant angle, from the inclined snatch block to the centerline, above the straight
                                                        // across position (no snatch block incline); it defines the line that the sling bearing point (on the
                                                        // snatch block) moves along as the snatch is inclined.

                // Snatch Block 1 elevation calcs based on current H values:
                Xa = 0;   // the "0" is referenced to the datum at Load C.G., and sets Snatch 1's x-value (left or right of Load C.G.) relative to the top center.
                // Example: Snatch1Size 2 and SA0 of 30 degrees give Ya = 1 and Za of about 1.732
                // times ZZ.
                Ya = Snatch1Size * Mathf.Sin(SA0);
                Za = Snatch1Size * Mathf.Cos(SA0) * ZZ;

                // This call sets values for the top of sizeable shackle, as well as inclination angle of the shackle lower portion.
                SAZ3a = CalculateUpperSlings(Xd, Za, PPZa, Snatch1Radius, Xa, PPZb, H, Ya, PPYma, PPYmb,
                                             ref SA1, out SAZ3b, ref SA3, out SAX3a, out SAX3b);

                // Both lower searches take these values by value, so each starts from a step of 10
                // and a very large previous mismatch.
                Difference2 = 99999;
                Inc2 = 10f;

                // Snatch Block 2 (the middle one in the figure depicting the snatch sling iteration limits) elevation calcs based on current H values
                // Snatch 2 location referenced to Snatch 1 block location, NOT giving the location of the outside of the pickpoints.
                Hb = 0;
                // Yb is snatch 2's height; its X, Z, leg lengths and two leg angles come back as
                // out parameters.
                Yb = CalculateLowerFrontSlingsSnatchBlockB(LegLength2, Difference2, Hb, Inc2, PPYma, H, Ya, SAX3a,
                                                           Snatch1Radius, Xa, Xd, ZZ, SAZ3a, PPXoa, Snatch2Radius, PPYoa, PPXia, PPYia, SR2Circumference,
                                                           out Xb, out Zb, out Lob, out Lb, out SA4, out SA6);

                Difference2 = 99999;
                Inc2 = 10f;

                // Snatch Block 3 (the farthest one in the figure depicting the snatch sling iteration limits) elevation calcs based on current H values
                // Snatch 3 location referenced to Snatch 2 block location, NOT giving the location of the outside of the pickpoints.
                Hc = 0;
                // Snatch 3 is solved the same way, from the b-suffixed pick points and SAX3b and
                // SAZ3b.
                Yc = CalculateLowerRearSlingsSnatchBlockC(LegLength2, Difference2, Inc2, Hc, PPYmb, H, Ya, SAX3b,
                                                          Snatch1Radius, Xa, Xd, ZZ, SAZ3b, PPXob, Snatch3Radius, PPYob, PPXib, PPYib, SR3Circumference,
                                                          out Xc, out Zc, out Lc, out SA7, out SA9);

                // This overload returns La from the three block positions and SR1Circumference,
                // and also gives Htop and Hbot.
                La = CalculateUpperSlings(Xb, Snatch1Radius, Xa, H, Yb, Ya, Zb, Za, Xc, Yc, Zc, SR1Circumference, out Hbot, out Htop);

                // The inner loop stops when this stops falling (Difference >= Difference1), after
                // 500 iterations, or at the H = 0 limit.
                Difference = CheckHowCloseToDesiredValue(Snatch2Size, LegLength1, LegLength2, La, Snatch3Size, Lb, Lc,
                                                         Htop, Hbot, H, Yb, Yc, Difference1, Iterations, Inc1);

            } while (!((Difference >= Difference1) | (Iterations > 500) | (H <= 0 && (Inc1 < 0 | H > Mathf.Max(Yb, Yc)))));

            // The step runs 10, -1, 0.1, -0.01, 0.001 across five passes, and then becomes
            // -0.0001, whose size is below 0.000833, so the search ends.
            Inc1 = -(Inc1 / 10);

        } while (!(Mathf.Abs(Inc1) < 0.000833));

        // With all of the H values now computed, these statements set the relevant slingsize (Top /synthetic) and geometry (legheight and legangle) properties:
        SetUpperAndLowerSlingProperties(Snatch2Size, out LegHeight1, ref LegLength1, out SlingAngle1, out LegHeight2, ref LegLength2,
                                                     out SlingAngle2, La, Snatch3Size, Tolerance, Htop, SA1, SA3, Lb, Hbot, SA4, SA6, SA7, SA9);

        // The results travel through the ref and out parameters, and this method always returns an
        // empty string.
        return "";
    }

    /// <summary>
    /// Runs the same nested search on Hc. The inner loop advances through
    /// IncrementVertDistFrontPPAndFrontSheave while Difference2 from CalculateLegAngles keeps
    /// falling, with limits of 500 steps or Hc reaching 0. The outer loop reverses Inc2 and divides
    /// it by 10 until its size drops below 0.000833. Difference2, Inc2 and Hc are copies, so the
    /// caller's variables are not changed. Returns Yc, with Xc, Zc, Lc, SA7 and SA9 as outs.
    /// </summary>
    static float CalculateLowerRearSlingsSnatchBlockC(float LegLength2, float Difference2, float Inc2, float Hc, float PPYmb, float H, float Ya,
        float SAX3, float Snatch1Radius, float Xa, float ZZ, float SignZZ, float SAZ3, float Xob, float Snatch3Radius, float PPYob,
        float Xib, float PPYib, float L8, out float Xc, out float Zc, out float Lc, out float SA7, out float SA9)
    {
        int iterations;
        float previousDifference, Yc;

        do
        {
            iterations = 0;

            do
            {
                // previousDifference takes the helper's return value, and the helper also gets
                // iterations and Hc by reference.
                previousDifference = IncrementVertDistFrontPPAndFrontSheave(Difference2, Inc2, ref iterations, ref Hc);
                Yc = CalculateCenterSnatchBlock(PPYmb, Hc, H, Ya, SAX3, Snatch1Radius, Xa, ZZ, SignZZ, SAZ3, out Xc, out Zc);

                float outerLegLength, innerLegLength;
                // The outer and inner leg lengths and Lc feed CalculateLegAngles, which also sets
                // Difference2 against LegLength2.
                outerLegLength = CalculateLegLengths(Xob, Xc, Snatch3Radius, Yc, PPYob, ZZ, SignZZ, Zc, Xib, PPYib, L8,
                                                     out innerLegLength, out Lc);
                SA7 = CalculateLegAngles(LegLength2, Yc, PPYob, outerLegLength, PPYib, innerLegLength, Lc, out SA9, out Difference2);

            } while (!((Difference2 >= previousDifference) | (iterations > 500) | (Hc <= 0)));

            Inc2 = -(Inc2 / 10);

        } while (!(Mathf.Abs(Inc2) < 0.000833));

        return Yc;
    }

    /// <summary>
    /// Writes the solved geometry back. Each leg length is replaced only when CRPPUnits.AlmostEqual
    /// with Tolerance rejects the caller's value. Heights always come from Htop and Hbot, and
    /// angles are converted from radians to degrees.
    /// </summary>
    static void SetUpperAndLowerSlingProperties(float Snatch2Size, out float LegHeight1, ref float LegLength1, out float SlingAngle1,
        out float LegHeight2, ref float LegLength2, out float SlingAngle2, float La, float Snatch3Size, float Tolerance, float Htop,
        float SA1, float SA3, float Lb, float Hbot, float SA4, float SA6, float SA7, float SA9)
    {
        // The upper leg is La minus both lower block sizes. Example: La 20 with sizes 1.5 and 1.5
        // gives 17.
        if (!CRPPUnits.AlmostEqual(LegLength1, La - Snatch2Size - Snatch3Size, Tolerance))
        {
            LegLength1 = La - Snatch2Size - Snatch3Size;
        }

        LegHeight1 = Htop;

        // The larger of the two upper angles is reported; when they are equal, SA3 gives the same
        // value.
        if (SA1 > SA3)
        {
            SlingAngle1 = SA1 * 180f / Mathf.PI;
        }
        else
        {
            SlingAngle1 = SA3 * 180f / Mathf.PI;
        }

        if (!CRPPUnits.AlmostEqual(LegLength2, Lb, Tolerance))
        {
            LegLength2 = Lb;
        }

        LegHeight2 = Hbot;
        // The smallest of the four lower angles is reported. Example: 0.5, 0.6, 0.7 and 0.8 rad
        // give about 28.6 degrees.
        SlingAngle2 = Mathf.Min(Mathf.Min(SA4 * 180f / Mathf.PI, SA6 * 180f / Mathf.PI),
                                Mathf.Min(SA7 * 180f / Mathf.PI, SA9 * 180f / Mathf.PI));
    }
    #endregion

}
