/*
 * Builds the scene objects for each bridle-hitch rig type and routes basket and choker types to
 * their helpers, choosing the case from the rigging's Type. Bridle cases place the hook, spreader
 * bars and temporary snap objects relative to the load's top center or position. They then join
 * them with slings through LayerConnector or the spreader helpers and give each part a display
 * name. Afterwards they pass the first sling of a layer to the RiggingController singleton to set
 * that layer's angle, leg length or leg height. Temporary snap objects serve only as sling
 * endpoints and are handed to Utilities.DestroyObject once the slings exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Creates all of the necessary rigging components in the correct order for all rigging types.
/// </summary>
public partial class RiggingComponentFactory : IXTELIXSingleton<RiggingComponentFactory>
{
    #region Process
    // Process rigging methods. All methods assume the Load and Hook have been assigned.

    #region Bridle Hitches

    private void ProcessBridleHitches(CRPP_Rigging currentRigging)
    {
        // There is no default branch, so a Type not listed here builds nothing and leaves the
        // scene unchanged.
        switch (currentRigging.Type)
        {
            case CRPP_Rigging.RigType.OneSling:
                // The temporary object marks the attach point on the load; it exists only to give
                // LayerConnector a target transform.
                GameObject singleSlingSnapPointTemp = new GameObject("snap point temp");
                singleSlingSnapPointTemp.transform.position = GetLoadTopCenter;
                // The single sling runs from the hook's roll block snap sphere to the top-center
                // point, and the result is read at index 0, so LayerConnector must return at least
                // one sling.
                SlingLogic[] singleSling = LayerConnector(1, new[] { Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere.transform }, new[] { singleSlingSnapPointTemp.transform }, Load);
                singleSling[0].MyDisplayName = "Sling";
                // The length is set on the whole layer through its only sling, after conversion
                // with ToMeters.
                IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerLegLength(singleSling[0], currentRigging.Leg1Length.ToMeters());
                Utilities.DestroyObject(singleSlingSnapPointTemp);
                break;
            case CRPP_Rigging.RigType.TwoSlings:
                // Half the pick point spacing goes either side of center; for PickPointZ 10,
                // FeetToMeters(5) gives 1.524, so the two points sit 3.048 m apart along z with x
                // and y unchanged.
                float spacing = CRPPUnits.FeetToMeters(.5f * currentRigging.PickPointZ);
                // Two unnamed objects are created as sling endpoints only; their positions are set
                // on the next two lines.
                GameObject[] twoSlingSnapPointsTemp = Enumerable.Range(0, 2).Select(x => new GameObject()).ToArray();
                twoSlingSnapPointsTemp[0].transform.position = new Vector3(GetLoadTopCenter.x, GetLoadTopCenter.y, GetLoadTopCenter.z + spacing);
                twoSlingSnapPointsTemp[1].transform.position = new Vector3(GetLoadTopCenter.x, GetLoadTopCenter.y, GetLoadTopCenter.z - spacing);
                // Both slings share the one hook snap sphere as their upper end and take the two
                // offset points as their lower ends.
                SlingLogic[] twoSlings = LayerConnector(2, new[] { Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere.transform }, twoSlingSnapPointsTemp.Select(e => e.transform).ToArray(), Load);
                foreach (var twoSling in twoSlings)
                {
                    twoSling.MyDisplayName = "Slings";
                }

                // The angle is applied to the layer through its first sling, so every sling in
                // this layer takes Leg1Angle.
                IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerAngle(twoSlings[0], currentRigging.Leg1Angle);
                Utilities.DestroyObject(twoSlingSnapPointsTemp);
                break;
            case CRPP_Rigging.RigType.ThreeSlings:
                // PickPointX is the radius of the circle the three pick points lie on, converted
                // from feet.
                float pickPointX = CRPPUnits.FeetToMeters(currentRigging.PickPointX);
                // The other two points sit at radius times cos 60, which is half the radius, on
                // the side opposite the first point.
                float halfX = .5f * pickPointX;
                GameObject[] threeSlingSnapPointsTemp = Enumerable.Range(0, 3).Select(x => new GameObject()).ToArray();
                threeSlingSnapPointsTemp[0].transform.position = new Vector3(GetLoadTopCenter.x - pickPointX, GetLoadTopCenter.y, GetLoadTopCenter.z);
                // The three points lie 120 degrees apart on a circle of radius pickPointX round
                // the load top center: x offset -3 with z 0, and x offset +1.5 with z ±2.6 for 3 m.
                threeSlingSnapPointsTemp[1].transform.position = new Vector3(GetLoadTopCenter.x + halfX, GetLoadTopCenter.y, GetLoadTopCenter.z + pickPointX * Mathf.Sin(60f * Mathf.Deg2Rad));
                threeSlingSnapPointsTemp[2].transform.position = new Vector3(GetLoadTopCenter.x + halfX, GetLoadTopCenter.y, GetLoadTopCenter.z - pickPointX * Mathf.Sin(60f * Mathf.Deg2Rad));
                // All three slings hang from the same hook snap sphere; only the lower ends
                // differ.
                SlingLogic[] threeSlings = LayerConnector(3, new[] { Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere.transform }, threeSlingSnapPointsTemp.Select(e => e.transform).ToArray(), Load);
                foreach (var sling in threeSlings)
                {
                    sling.MyDisplayName = "Slings";
                }

                // One call sets the layer angle for all three slings, through the first one.
                IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerAngle(threeSlings[0], currentRigging.Leg1Angle);
                Utilities.DestroyObject(threeSlingSnapPointsTemp);
                break;
            case CRPP_Rigging.RigType.FourSlings:
                GameObject[] fourSlingSnapPointsTemp = Enumerable.Range(0, 4).Select(x => new GameObject()).ToArray();
                // Get4PickPoints must return at least four positions; each goes to the object with
                // the same index, so the order of these four assignments does not matter.
                Vector3[] snapPoints = Get4PickPoints();
                fourSlingSnapPointsTemp[0].transform.position = snapPoints[0];
                fourSlingSnapPointsTemp[1].transform.position = snapPoints[1];
                fourSlingSnapPointsTemp[3].transform.position = snapPoints[3];
                fourSlingSnapPointsTemp[2].transform.position = snapPoints[2];

                // The four slings share the hook snap sphere and end at the four pick points on
                // the load.
                SlingLogic[] fourSlings = LayerConnector(4, new[] { Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere.transform }, fourSlingSnapPointsTemp.Select(e => e.transform).ToArray(), Load);
                foreach (var sling in fourSlings)
                {
                    sling.MyDisplayName = "Slings";
                }

                IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerAngle(fourSlings[0], currentRigging.Leg1Angle);
                Utilities.DestroyObject(fourSlingSnapPointsTemp);
                break;
            case CRPP_Rigging.RigType.OneSpreader:
                // The hook is lifted to a fixed world height of 150 straight above the load's x
                // and z, not to a height relative to the load.
                Hook.transform.position = new Vector3(Load.transform.position.x, 150f, Load.transform.position.z);
                // The spreader is created with the first spreader's hole spacings, and its upper
                // slings to the hook snap sphere come back through topSlings.
                SpreaderbarLogic oneBridleSpreader = CreateSpreaderAndSlingTriangleToHook(currentRigging, out SlingLogic[] topSlings, Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere.transform, currentRigging.SpreaderUpperHoleSpacing, currentRigging.SpreaderLowerHoleSpacing);
                oneBridleSpreader.MyDisplayName = "Spreader Bar";
                // The lower slings are hung from the spreader to the load with Leg2Length in
                // meters, and topSlings are passed along with them.
                SlingLogic[] bottomSlingsOdd = ConnectSpreaderVerticallyToLoad(currentRigging, oneBridleSpreader, topSlings, currentRigging.Leg2Length.ToMeters());
                foreach (var sling in bottomSlingsOdd)
                {

                    sling.MyDisplayName = "Lower Slings";
                }
                break;
            case CRPP_Rigging.RigType.OneSpreaderTwoSlings:
                Hook.transform.position = new Vector3(Load.transform.position.x, 150f, Load.transform.position.z);
                SpreaderbarLogic oneBridleSpreader2 = CreateSpreaderAndSlingTriangleToHook(currentRigging, out SlingLogic[] topSlings2, Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere.transform, currentRigging.SpreaderUpperHoleSpacing, currentRigging.SpreaderLowerHoleSpacing);
                oneBridleSpreader2.MyDisplayName = "Spreader Bar";
                // This variant takes no leg length argument; the helper works out the lower slings
                // from the rigging itself.
                SlingLogic[] bottomSlingsOdd2 = ConnectSpreaderVerticallyToLoadTwoSlingInlineX(currentRigging, oneBridleSpreader2, topSlings2);
                foreach (var sling in bottomSlingsOdd2)
                {

                    sling.MyDisplayName = "Lower Slings";
                }
                break;
            case CRPP_Rigging.RigType.TwoSpreaders:
                // The hook is positioned first, and snapPoint becomes the common starting pivot
                // for both bars.
                SetHookToRiggingHeight(currentRigging, out Vector3 snapPoint);

                // Both bars use the first spreader's dimensions with two upper and two lower lugs,
                // the same arguments GetSpreader(currentRigging) would pass.
                SpreaderbarLogic upperSpreader = Spreader(true, false, true, currentRigging.SpreaderLength, currentRigging.SpreaderWidth,
                    currentRigging.SpreaderDepth, 2, 2, currentRigging.SpreaderUpperHoleSpacing, currentRigging.SpreaderLowerHoleSpacing,
                    currentRigging.SpreaderUpperHoleY, currentRigging.SpreaderLowerHoleY);
                SpreaderbarLogic lowerSpreader = Spreader(true, false, true, currentRigging.SpreaderLength, currentRigging.SpreaderWidth,
                    currentRigging.SpreaderDepth, 2, 2, currentRigging.SpreaderUpperHoleSpacing, currentRigging.SpreaderLowerHoleSpacing,
                    currentRigging.SpreaderUpperHoleY, currentRigging.SpreaderLowerHoleY);
                GameObject rollblockSnapSphere = Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere;

                // Both bars start at the hook snap point; the rotations and the local translation
                // below move them apart.
                upperSpreader.transform.position = lowerSpreader.transform.position = snapPoint;

                // Slant is taken as the angle from vertical; for Slant 30 the bars tilt 60 degrees
                // from horizontal, the upper by +60 and the lower by -60.
                float angleFromVertical = currentRigging.Slant.ToDegrees();
                float angleFromHorizontal = 90 - angleFromVertical;
                float negativeAngle = -1 * angleFromHorizontal;

                // Rotate works in local space, so the 90-degree yaw about up changes the axis the
                // following tilt about forward uses; swapping the yaw and tilt order would give a
                // different pose.
                upperSpreader.transform.Rotate(Vector3.up, 90);
                lowerSpreader.transform.Rotate(Vector3.up, 90);
                upperSpreader.transform.Rotate(Vector3.forward, angleFromHorizontal);
                // The opposite sign gives the lower bar the mirror image of the upper bar's tilt.
                lowerSpreader.transform.Rotate(Vector3.forward, negativeAngle);

                // The bars' centres lie the drop Slant was worked out from below the hook: Leg1Height,
                // the upper hole offset and half the bar's depth.
                float translateBy = (currentRigging.Leg1Height + currentRigging.SpreaderUpperHoleY + currentRigging.SpreaderDepth * 0.5f).ToMeters();
                // Translate works in local space by default, so each bar moves that drop along
                // its own tilted down axis and not straight down. This is why the rotations must
                // come before the translation.
                upperSpreader.transform.Translate(0, -translateBy, 0);
                lowerSpreader.transform.Translate(0, -translateBy, 0);

                // Four named objects are created as load endpoints for the lower slings and are
                // positioned from Get4PickPoints below.
                GameObject[] snapPointsTwoSpreaders = new[] { new GameObject("Load Snap 1"), new GameObject("Load Snap 2"), new GameObject("Load Snap 3"), new GameObject("Load Snap 4") };

                // Each bar's two upper lugs are slung to the same roll block snap sphere; null is
                // passed for the load because these slings end on the bars.
                SlingLogic[] upperSlingsLeft = LayerConnector(2, new[] { rollblockSnapSphere.transform }, new[] { upperSpreader.UpperLugArray[0].transform, upperSpreader.UpperLugArray[1].transform }, null);
                SlingLogic[] upperSlingsRight = LayerConnector(2, new[] { rollblockSnapSphere.transform }, new[] { lowerSpreader.UpperLugArray[0].transform, lowerSpreader.UpperLugArray[1].transform }, null);
                // The extra length check means neither array gets names if LayerConnector returned
                // different counts for the two bars.
                for (int i = 0; i < upperSlingsRight.Length && upperSlingsRight.Length == upperSlingsLeft.Length; i++)
                {
                    upperSlingsLeft[i].MyDisplayName = "Upper Slings";
                    upperSlingsRight[i].MyDisplayName = "Upper Slings";
                }

                upperSpreader.MyDisplayName = "Spreader Bars";
                lowerSpreader.MyDisplayName = "Spreader Bars";

                // Each snap object takes the pick point with its own index, so the order of the
                // four assignments does not matter.
                Vector3[] fourPickPoints = Get4PickPoints();

                snapPointsTwoSpreaders[1].transform.position = fourPickPoints[1];
                snapPointsTwoSpreaders[0].transform.position = fourPickPoints[0];
                snapPointsTwoSpreaders[2].transform.position = fourPickPoints[2];
                snapPointsTwoSpreaders[3].transform.position = fourPickPoints[3];
                // The pairing fixes which load corner each lug reaches: the upper bar's lugs 0 and
                // 1 go to points 2 and 1, and the lower bar's lugs go to points 3 and 0.
                SlingLogic[] lowerSlingsLeft = LayerConnector(2, new[] { upperSpreader.LowerLugArray[0].transform, upperSpreader.LowerLugArray[1].transform }, new[] { snapPointsTwoSpreaders[2].transform, snapPointsTwoSpreaders[1].transform }, Load);
                SlingLogic[] lowerSlingsRight = LayerConnector(2, new[] { lowerSpreader.LowerLugArray[0].transform, lowerSpreader.LowerLugArray[1].transform }, new[] { snapPointsTwoSpreaders[3].transform, snapPointsTwoSpreaders[0].transform }, Load);
                for (int i = 0; i < lowerSlingsLeft.Length && lowerSlingsLeft.Length == lowerSlingsRight.Length; i++)
                {
                    lowerSlingsLeft[i].MyDisplayName = "Lower Slings";
                    lowerSlingsRight[i].MyDisplayName = "Lower Slings";
                }

                // The snap objects are removed only after both lower layers have been connected to
                // them.
                Utilities.DestroyObject(snapPointsTwoSpreaders);
                break;

            case CRPP_Rigging.RigType.ThreeSpreaders:
                // As with the one-spreader cases, the hook goes to a fixed world height of 150
                // above the load's x and z.
                Vector3 snapPoint3 = new Vector3(Load.transform.position.x, 150f, Load.transform.position.z);
                Hook.transform.position = snapPoint3;
                GameObject rollblockSnapSphere3 = Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere;

                SpreaderbarLogic UpperSpreader = CreateSpreaderAndSlingTriangleToHook(currentRigging, out SlingLogic[] bridle, Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere.transform, currentRigging.SpreaderUpperHoleSpacing, currentRigging.SpreaderLowerHoleSpacing);
                // The upper bar hangs Leg1Height below the hook; if Leg1Height converts to 10 m,
                // its center sits at y 140, over the load's x and z.
                UpperSpreader.transform.position = new Vector3(Load.transform.position.x, snapPoint3.y - currentRigging.Leg1Height.ToMeters(), Load.transform.position.z);

                // The lower bars hang from the upper bar's two lower lugs instead of from the
                // hook. They use the second spreader's hole spacings, and isSecondarySpreader is set to
                // true.
                SpreaderbarLogic LowerSpreader1 = CreateSpreaderAndSlingTriangleToHook(currentRigging, out SlingLogic[] rightBridle, UpperSpreader.LowerLugArray[0].transform, currentRigging.Spreader2UpperHoleSpacing, currentRigging.Spreader2LowerHoleSpacing, isSecondarySpreader: true);
                SpreaderbarLogic LowerSpreader2 = CreateSpreaderAndSlingTriangleToHook(currentRigging, out SlingLogic[] leftBridle, UpperSpreader.LowerLugArray[1].transform, currentRigging.Spreader2UpperHoleSpacing, currentRigging.Spreader2LowerHoleSpacing, isSecondarySpreader: true);

                UpperSpreader.MyDisplayName = "Upper Spreader Bar";
                LowerSpreader1.MyDisplayName = "Lower Spreader Bars";
                LowerSpreader2.MyDisplayName = "Lower Spreader Bars";

                // Half of PickPointZ in meters sets how far each lower bar moves along z from the
                // upper bar.
                float spacingZ3 = (currentRigging.PickPointZ * .5f).ToMeters();
                // The bar length decides how the lower bars reach the load: bars of 25 m or more
                // are set to the leg angle and linked by ConnectSpreadersToLoad, while shorter
                // bars get vertical slings and a fixed 60-degree layer angle.
                if (currentRigging.SpreaderLength.ToMeters() >= 25f)
                {

                    // Both branches place the lower bars the same way; only the load connection
                    // differs.
                    LowerSpreader1.transform.position = UpperSpreader.transform.position;
                    // Translate runs before the 90-degree yaw, so these offsets use each bar's
                    // local axes as they stand before that turn; LowerSpreader1 also drops 5 units
                    // while LowerSpreader2 only shifts along z.
                    LowerSpreader1.transform.Translate(0, -5, -spacingZ3);
                    LowerSpreader1.transform.Rotate(Vector3.up, 90);
                    LowerSpreader2.transform.position = UpperSpreader.transform.position;
                    LowerSpreader2.transform.Translate(0, 0, spacingZ3);
                    LowerSpreader2.transform.Rotate(Vector3.up, 90);
                    // LowerSpreader2 fills the first bar argument and LowerSpreader1 the second;
                    // both angle outputs are discarded.
                    SetDualSpreadersToLegAngle(currentRigging, rollblockSnapSphere3.transform, LowerSpreader2, LowerSpreader1, out _, out _);
                    ConnectSpreadersToLoad(currentRigging, LowerSpreader1, LowerSpreader2);
                }
                else
                {
                    LowerSpreader1.transform.position = UpperSpreader.transform.position;
                    LowerSpreader1.transform.Translate(0, -5, -spacingZ3);
                    LowerSpreader1.transform.Rotate(Vector3.up, 90);
                    LowerSpreader2.transform.position = UpperSpreader.transform.position;
                    LowerSpreader2.transform.Translate(0, 0, spacingZ3);
                    LowerSpreader2.transform.Rotate(Vector3.up, 90);

                    // Each lower bar hangs its slings straight down to the load with Leg3Length in
                    // meters, reusing the bridle that lifts that bar.
                    SlingLogic[] rightBottomSlings = ConnectSpreaderVerticallyToLoad(currentRigging, LowerSpreader1, rightBridle, currentRigging.Leg3Length.ToMeters());
                    SlingLogic[] leftBottomSlings = ConnectSpreaderVerticallyToLoad(currentRigging, LowerSpreader2, leftBridle, currentRigging.Leg3Length.ToMeters());

                    // All three bridle layers are set to a fixed 60 degrees, not to Leg1Angle, in
                    // this branch.
                    IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerAngle(rightBridle[0], 60);
                    IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerAngle(leftBridle[0], 60);
                    IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerAngle(bridle[0], 60);
                }
                break;
            case CRPP_Rigging.RigType.ThreeSpreadersInline:
                Vector3 snapPoint4 = new Vector3(Load.transform.position.x, 150f, Load.transform.position.z);
                Hook.transform.position = snapPoint4;

                SpreaderbarLogic UpperSpreader2 = CreateSpreaderAndSlingTriangleToHook(currentRigging, out SlingLogic[] bridle3, Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere.transform, currentRigging.SpreaderUpperHoleSpacing, currentRigging.SpreaderLowerHoleSpacing);
                // The upper bar is placed at a fixed y of 100, which is 50 below the hook set at
                // 150.
                UpperSpreader2.transform.position = new Vector3(Load.transform.position.x, 100f, Load.transform.position.z);

                // isSecondarySpreader is set to true for both lower bars, as in the other three-spreader
                // rigs.
                SpreaderbarLogic LowerSpreader3 = CreateSpreaderAndSlingTriangleToHook(currentRigging, out SlingLogic[] rightBridle3, UpperSpreader2.LowerLugArray[0].transform, currentRigging.Spreader2UpperHoleSpacing, currentRigging.Spreader2LowerHoleSpacing, isSecondarySpreader: true);
                SpreaderbarLogic LowerSpreader4 = CreateSpreaderAndSlingTriangleToHook(currentRigging, out SlingLogic[] leftBridle3, UpperSpreader2.LowerLugArray[1].transform, currentRigging.Spreader2UpperHoleSpacing, currentRigging.Spreader2LowerHoleSpacing, isSecondarySpreader: true);

                UpperSpreader2.MyDisplayName = "Upper Spreader Bar";
                LowerSpreader3.MyDisplayName = "Lower Spreader Bars";
                LowerSpreader4.MyDisplayName = "Lower Spreader Bars";

                // Both lower bars' bridles are collected so one loop can name them together.
                List<SlingLogic> bothInlineSlings = new List<SlingLogic>();
                bothInlineSlings.AddRange(rightBridle3);
                bothInlineSlings.AddRange(leftBridle3);

                foreach (SlingLogic sling in bothInlineSlings)
                {
                    sling.MyDisplayName = "Middle Slings";
                }

                // The lug's world z is reused as a local z offset from the upper bar's position,
                // so it must be read after UpperSpreader2 has been moved; these bars are not
                // yawed, so they stay in line with the upper bar.
                float offsetRight = UpperSpreader2.LowerLugArray[0].transform.position.z;
                LowerSpreader3.transform.position = UpperSpreader2.transform.position;
                LowerSpreader3.transform.Translate(0, -5, offsetRight);

                float offsetLeft = UpperSpreader2.LowerLugArray[1].transform.position.z;
                LowerSpreader4.transform.position = UpperSpreader2.transform.position;
                LowerSpreader4.transform.Translate(0, 0, offsetLeft);

                // The lower slings use Leg3Length in meters, and the same length is set again on
                // each layer below.
                SlingLogic[] rightBottomSlings4 = ConnectSpreaderVerticallyToLoad(currentRigging, LowerSpreader3, rightBridle3, currentRigging.Leg3Length.ToMeters());
                SlingLogic[] leftBottomSlings4 = ConnectSpreaderVerticallyToLoad(currentRigging, LowerSpreader4, leftBridle3, currentRigging.Leg3Length.ToMeters());

                List<SlingLogic> bothInlineTopSlings = new List<SlingLogic>();
                bothInlineTopSlings.AddRange(rightBottomSlings4);
                bothInlineTopSlings.AddRange(leftBottomSlings4);

                foreach (SlingLogic sling in bothInlineTopSlings)
                {
                    sling.MyDisplayName = "Lower Slings";
                }

                // The middle and top bridle layers all get a fixed 60-degree angle.
                IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerAngle(rightBridle3[0], 60);
                IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerAngle(leftBridle3[0], 60);
                IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerAngle(bridle3[0], 60);
                // Each lower layer's leg length is set through its first sling, which requires
                // both arrays from the connection calls to be non-empty.
                IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLegLength(rightBottomSlings4[0], currentRigging.Leg3Length.ToMeters());
                IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLegLength(leftBottomSlings4[0], currentRigging.Leg3Length.ToMeters());
                break;

            case CRPP_Rigging.RigType.ThreeSpreadersInline2:
                // The placement matches ThreeSpreadersInline; the two cases differ in how the
                // lower bars meet the load and in which layer values are set at the end.
                Vector3 snapPoint5 = new Vector3(Load.transform.position.x, 150f, Load.transform.position.z);
                Hook.transform.position = snapPoint5;

                SpreaderbarLogic UpperSpreader5 = CreateSpreaderAndSlingTriangleToHook(currentRigging, out SlingLogic[] bridle5, Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere.transform, currentRigging.SpreaderUpperHoleSpacing, currentRigging.SpreaderLowerHoleSpacing);
                UpperSpreader5.transform.position = new Vector3(Load.transform.position.x, 100f, Load.transform.position.z);

                SpreaderbarLogic LowerSpreader5 = CreateSpreaderAndSlingTriangleToHook(currentRigging, out SlingLogic[] rightBridle5, UpperSpreader5.LowerLugArray[0].transform, currentRigging.Spreader2UpperHoleSpacing, currentRigging.Spreader2LowerHoleSpacing, isSecondarySpreader: true);
                SpreaderbarLogic LowerSpreader6 = CreateSpreaderAndSlingTriangleToHook(currentRigging, out SlingLogic[] leftBridle6, UpperSpreader5.LowerLugArray[1].transform, currentRigging.Spreader2UpperHoleSpacing, currentRigging.Spreader2LowerHoleSpacing, isSecondarySpreader: true);

                UpperSpreader5.MyDisplayName = "Upper Spreader Bar";
                LowerSpreader5.MyDisplayName = "Lower Spreader Bars";
                LowerSpreader6.MyDisplayName = "Lower Spreader Bars";

                List<SlingLogic> bothInlineSlings2 = new List<SlingLogic>();
                bothInlineSlings2.AddRange(rightBridle5);
                bothInlineSlings2.AddRange(leftBridle6);

                foreach (SlingLogic sling in bothInlineSlings2)
                {
                    sling.MyDisplayName = "Middle Slings";
                }

                float offsetRight2 = UpperSpreader5.LowerLugArray[0].transform.position.z;
                LowerSpreader5.transform.position = UpperSpreader5.transform.position;
                LowerSpreader5.transform.Translate(0, -5, offsetRight2);

                float offsetLeft2 = UpperSpreader5.LowerLugArray[1].transform.position.z;
                LowerSpreader6.transform.position = UpperSpreader5.transform.position;
                LowerSpreader6.transform.Translate(0, 0, offsetLeft2);

                // The returned slings are not kept, so the lower slings get no display name in
                // this case.
                ConnectSpreaderVerticallyToLoadTwoSlingXOffset(currentRigging, LowerSpreader5, rightBridle5);
                ConnectSpreaderVerticallyToLoadTwoSlingXOffset(currentRigging, LowerSpreader6, leftBridle6);

                // Heights rather than angles are set here: the middle layers take Leg2Height and
                // the top bridle takes Leg1Height, all in meters.
                IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerLegHeight(rightBridle5[0], currentRigging.Leg2Height.ToMeters());
                IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerLegHeight(leftBridle6[0], currentRigging.Leg2Height.ToMeters());
                IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerLegHeight(bridle5[0], currentRigging.Leg1Height.ToMeters());
                break;
            case CRPP_Rigging.RigType.ThreeSpreaders2:
                Vector3 snapPoint6 = new Vector3(Load.transform.position.x, 150f, Load.transform.position.z);
                Hook.transform.position = snapPoint6;

                SpreaderbarLogic UpperSpreader6 = CreateSpreaderAndSlingTriangleToHook(currentRigging, out SlingLogic[] bridle6, Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere.transform, currentRigging.SpreaderUpperHoleSpacing, currentRigging.SpreaderLowerHoleSpacing);
                UpperSpreader6.transform.position = new Vector3(Load.transform.position.x, 100f, Load.transform.position.z);

                // The positional true is the isSecondarySpreader argument, the same one the other
                // three-spreader cases pass by name.
                SpreaderbarLogic LowerSpreader7 = CreateSpreaderAndSlingTriangleToHook(currentRigging, out SlingLogic[] rightBridle6, UpperSpreader6.LowerLugArray[0].transform, currentRigging.Spreader2UpperHoleSpacing, currentRigging.Spreader2LowerHoleSpacing, true);
                SpreaderbarLogic LowerSpreader8 = CreateSpreaderAndSlingTriangleToHook(currentRigging, out SlingLogic[] leftBridle7, UpperSpreader6.LowerLugArray[1].transform, currentRigging.Spreader2UpperHoleSpacing, currentRigging.Spreader2LowerHoleSpacing, true);

                UpperSpreader6.MyDisplayName = "Upper Spreader Bar";
                LowerSpreader7.MyDisplayName = "Lower Spreader Bars";
                LowerSpreader8.MyDisplayName = "Lower Spreader Bars";

                List<SlingLogic> bothInlineSlings3 = new List<SlingLogic>();
                bothInlineSlings3.AddRange(rightBridle6);
                bothInlineSlings3.AddRange(leftBridle7);

                foreach (SlingLogic sling in bothInlineSlings3)
                {
                    sling.MyDisplayName = "Middle Slings";
                }

                // The offset is half the first spreader's lower hole spacing in meters; if that
                // spacing converts to 8 m, each lower bar shifts 4 m along z.
                float spacingZ6 = .5f * currentRigging.SpreaderLowerHoleSpacing.ToMeters();
                LowerSpreader7.transform.position = UpperSpreader6.transform.position;
                // As in ThreeSpreaders, the translation happens in the bar's local frame before
                // the 90-degree yaw.
                LowerSpreader7.transform.Translate(0, -5, -spacingZ6);
                LowerSpreader7.transform.Rotate(Vector3.up, 90);
                LowerSpreader8.transform.position = UpperSpreader6.transform.position;
                LowerSpreader8.transform.Translate(0, 0, spacingZ6);
                LowerSpreader8.transform.Rotate(Vector3.up, 90);

                // The two-sling helper links each lower bar to the load; its result is not kept,
                // so those slings are not renamed here.
                ConnectSpreaderVerticallyToLoadTwoSling(currentRigging, LowerSpreader7, rightBridle6);
                ConnectSpreaderVerticallyToLoadTwoSling(currentRigging, LowerSpreader8, leftBridle7);

                // The middle and top layers are set to a fixed 60 degrees.
                IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerAngle(rightBridle6[0], 60);
                IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerAngle(leftBridle7[0], 60);
                IXTELIXSingleton<Rigging.RiggingController>.Instance.SetSlingLayerAngle(bridle6[0], 60);
                break;

            case CRPP_Rigging.RigType.TwoSpreaders2:
                SetHookToRiggingHeight(currentRigging, out Vector3 snapPoint7);
                // Each step feeds the next: this returns the roll block snap sphere and both bars,
                // SetDualSpreadersToLegAngle uses them to return the upper bar's position and both
                // angles, and AttachDualInlineSpreadersToLoad consumes those outputs, so the calls
                // cannot be reordered.
                Transform rollblockSnapSphere7 = CreateDualInlineSpreaders(currentRigging, out SpreaderbarLogic upperSpreader7, out SpreaderbarLogic lowerSpreader7, currentRigging.SpreaderUpperHoleSpacing, currentRigging.SpreaderLowerHoleSpacing);
                Vector3 upperSpreaderPosition7 = SetDualSpreadersToLegAngle(currentRigging, rollblockSnapSphere7, upperSpreader7, lowerSpreader7, out float upperSpreaderAngleFromHorizon, out float lowerSpreaderAngleFromHorizon);
                AttachDualInlineSpreadersToLoad(upperSpreaderPosition7, upperSpreaderAngleFromHorizon, lowerSpreaderAngleFromHorizon, upperSpreader7, lowerSpreader7);
                upperSpreader7.MyDisplayName = "Spreader Bars";
                lowerSpreader7.MyDisplayName = "Spreader Bars";
                break;
        }
    }

    #endregion

    #region Spreaders

    /// <summary>
    /// The firstSpreader flag picks between the Spreader and Spreader2 sets of dimensions, hole
    /// spacings and hole heights; both sets pass the same three leading flags, and lug counts
    /// default to two.
    /// </summary>
    private SpreaderbarLogic GetSpreader(CRPP_Rigging currentRigging, int upperLugCount = 2, int lowerLugCount = 2, bool firstSpreader = true)
    {
        if (firstSpreader)
        {
            return Spreader(true, false, true, currentRigging.SpreaderLength, currentRigging.SpreaderWidth,
                currentRigging.SpreaderDepth, upperLugCount, lowerLugCount, currentRigging.SpreaderUpperHoleSpacing, currentRigging.SpreaderLowerHoleSpacing,
                currentRigging.SpreaderUpperHoleY, currentRigging.SpreaderLowerHoleY);
        }
        else
        {
            return Spreader(true, false, true, currentRigging.Spreader2Length, currentRigging.Spreader2Width,
                currentRigging.Spreader2Depth, upperLugCount, lowerLugCount, currentRigging.Spreader2UpperHoleSpacing, currentRigging.Spreader2LowerHoleSpacing,
                currentRigging.Spreader2UpperHoleY, currentRigging.Spreader2LowerHoleY);
        }
    }
    #endregion

    #region BasketsAndChokers

    /// <summary>
    /// Six rig types map onto three helpers: the first argument is true for chokers and false for
    /// baskets, and all six pass 10. Any other type builds nothing.
    /// </summary>
    private void ProcessBasketsAndChokers(CRPP_Rigging currentRigging)
    {
        switch (currentRigging.Type)
        {
            case CRPP_Rigging.RigType.SingleBasket:
                SingleBasketOrChoker(false, 10);
                break;
            case CRPP_Rigging.RigType.DoubleBasket:
                DoubleBasketOrChoker(false, 10);
                break;
            case CRPP_Rigging.RigType.OneSpreaderDoubleBasket:
                SpreaderToDoubleBasketOrChoker(false, 10);
                break;
            case CRPP_Rigging.RigType.SingleChoker:
                SingleBasketOrChoker(true, 10);
                break;
            case CRPP_Rigging.RigType.DoubleChoker:
                DoubleBasketOrChoker(true, 10);
                break;
            case CRPP_Rigging.RigType.OneSpreaderDoubleChoker:
                SpreaderToDoubleBasketOrChoker(true, 10);
                break;
        }
    }
    #endregion
    #endregion // Process

    #region Name
    /// <summary>
    /// A null or empty name, a null params array or an empty one returns without changes. Otherwise
    /// every item in every inner array gets the same display name, so a null inner array or null
    /// item would throw a NullReferenceException.
    /// </summary>
    private void MergeAndNameLayer(string name, params BaseLogic[][] objectsToName)
    {
        if (string.IsNullOrEmpty(name) || objectsToName == null || objectsToName.Length == 0)
        {
            return;
        }
        foreach (BaseLogic[] outerArray in objectsToName)
        {
            foreach (BaseLogic item in outerArray)
            {
                item.MyDisplayName = name;
            }
        }
    }
    #endregion
}
