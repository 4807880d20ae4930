/*
 * Builds the snatch-block rigging for the current rig description, with one switch branch per
 * layout. Each branch sets the hook height first, then places spreader bars and snatch blocks from
 * the top down, because each lower position is computed from transforms already placed above it.
 * LayerConnector then joins sources to targets into sling layers, and only the lowest layer is
 * given Load. Load pick points are temporary GameObjects placed around GetLoadTopCenter and
 * destroyed once their slings exist. The last few branches hand the whole chain to shared
 * triangle, spreader and load-attachment helpers.
 */
using System.Collections.Generic;
using Rigging;
using UnityEngine;

public partial class RiggingComponentFactory : IXTELIXSingleton<RiggingComponentFactory>
{
    /// <summary>
    /// Reads currentRigging.Type and builds only the matching assembly; a Type with no case here
    /// falls out of the switch and creates nothing. Lengths from currentRigging pass through
    /// ExtensionMethods.ToMeters before they are added to world positions. Snap point roles on a
    /// block stay the same in every case: indices 0 and 1 take the slings that run downward and
    /// index 2 takes the sling from above.
    /// </summary>
    private void ProcessSnatchBlocks(CRPP_Rigging currentRigging)
    {
        switch (currentRigging.Type)
        {
            case CRPP_Rigging.RigType.OneSnatchBlockZ:
            {
                // The hook is placed first, so its roll block's SnapSphere is already at its final
                // height when the upper sling is attached to it. This branch does not read start.
                SetHookToRiggingHeight(currentRigging, out var start);

                // One block: its top snap point 2 receives the single upper sling, and its lower
                // snap points 0 and 1 each feed one lower sling.
                var sb0 = CreateSnatchBlock().GetComponent<SnatchBlockLogic>();
                var r = new GameObject();
                var l = new GameObject();
                // r and l sit on the load top, on its centre in X, shifted along Z by half of
                // PickPointZ each way. Example: if 0.5*PickPointZ converts to 1, r is at z+1 and l
                // at z-1, so the two are one full PickPointZ apart.
                r.transform.position = new Vector3(GetLoadTopCenter.x, GetLoadTopCenter.y, GetLoadTopCenter.z + ExtensionMethods.ToMeters(0.5f * currentRigging.PickPointZ));
                l.transform.position = new Vector3(GetLoadTopCenter.x, GetLoadTopCenter.y, GetLoadTopCenter.z - ExtensionMethods.ToMeters(0.5f * currentRigging.PickPointZ));
                // One source and one target give one upper sling, from the hook's snap sphere to
                // the block's top snap point.
                var topSlings = LayerConnector(1, new[] { Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere.transform }, new[] { sb0.snapPoints[2].transform });
                // Both lower slings start at the block's lower snap points and end at r and l.
                // Passing Load ties this layer to the load, and the upper layer has no such
                // argument.
                var bottomSlings =
                    LayerConnector(2, new[] { sb0.snapPoints[0].transform, sb0.snapPoints[1].transform }, new[] { r.transform, l.transform }, Load);
                foreach (var sling in topSlings) sling.MyDisplayName = "Upper Slings";
                foreach (var sling in bottomSlings) sling.MyDisplayName = "Lower Slings";
                // Leg heights are set on the first sling of each layer: Leg2Height for the lower
                // layer and Leg1Height for the upper one. Both calls index [0], so each
                // LayerConnector call must return at least one sling.
                RiggingController.Instance.SetSlingLayerLegHeight(bottomSlings[0], ExtensionMethods.ToMeters(currentRigging.Leg2Height));
                RiggingController.Instance.SetSlingLayerLegHeight(topSlings[0], ExtensionMethods.ToMeters(currentRigging.Leg1Height));
                // r and l act only as targets for the connector call above. They are destroyed
                // after the slings and their heights are set.
                Utilities.DestroyObject(new[] { r, l });
                break;
            }
            case CRPP_Rigging.RigType.TwoSnatchBlocksZ:
            {
                // The position from the hook call is discarded. The chain starts from the hook's
                // snap sphere, which is read next.
                SetHookToRiggingHeight(currentRigging, out var _);
                var orig = Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere.transform;

                // Two blocks are hung from orig, using Leg1Angle and Leg1Length converted to
                // meters. The upper layer below then ties both top snap points back to orig.
                var blocks = CreateSnatchTriangleAttachedTo(currentRigging, orig, currentRigging.Leg1Angle, ExtensionMethods.ToMeters(currentRigging.Leg1Length));

                // A single source with two targets: both upper slings start at the same hook snap
                // sphere, and each ends at one block's top snap point.
                var topSlings = LayerConnector(2, new[] { orig }, new[] { blocks[0].snapPoints[2].transform, blocks[1].snapPoints[2].transform });

                blocks[0].MyDisplayName = "Snatch Blocks";
                blocks[1].MyDisplayName = "Snatch Blocks";
                foreach (var sling in topSlings) sling.MyDisplayName = "Upper Slings";

                var t1 = new GameObject();
                var t2 = new GameObject();
                var d1 = new GameObject();
                var d2 = new GameObject();

                // The centre is read once into origin, so all four markers are offset from the
                // same point.
                var origin = GetLoadTopCenter;

                // Holds the full PickPointZ in meters, so the markers end up at 0.5 and 1.5 times
                // it on each side of the centre. Example: a value of 2 puts d1 at z-1, d2 at z-3,
                // t2 at z+1 and t1 at z+3, so the four points are evenly spaced 2 apart.
                var halfPPZ = ExtensionMethods.ToMeters(currentRigging.PickPointZ);

                d1.transform.position = new Vector3(origin.x, origin.y, origin.z - 0.5f * halfPPZ);
                d2.transform.position = new Vector3(origin.x, origin.y, origin.z - 1.5f * halfPPZ);
                t1.transform.position = new Vector3(origin.x, origin.y, origin.z + 1.5f * halfPPZ);
                t2.transform.position = new Vector3(origin.x, origin.y, origin.z + 0.5f * halfPPZ);

                // blocks[0] takes the two negative-Z markers d1 and d2, and blocks[1] takes the
                // two positive-Z markers t1 and t2. Each block therefore serves one half of the
                // load.
                var bottomSlingsLeft = LayerConnector(2, new[]
                { blocks[0].snapPoints[0].transform, blocks[0].snapPoints[1].transform },
                    new[] { d1.transform, d2.transform }, Load);
                var bottomSlingsRight = LayerConnector(2, new[]
                { blocks[1].snapPoints[0].transform, blocks[1].snapPoints[1].transform },
                    new[] { t1.transform, t2.transform }, Load);

                // The two side layers are joined into one list only so they can share the "Lower
                // Slings" label. Leg heights are still set on each side separately.
                var bottomSlings = new List<SlingLogic>();
                bottomSlings.AddRange(bottomSlingsLeft);
                bottomSlings.AddRange(bottomSlingsRight);
                foreach (var sling in bottomSlings) sling.MyDisplayName = "Lower Slings";
                // Each side comes from its own LayerConnector call, so Leg2Height is applied to
                // the first sling of both lists. The upper layer gets no leg height in this
                // branch.
                RiggingController.Instance.SetSlingLayerLegHeight(bottomSlingsLeft[0], ExtensionMethods.ToMeters(currentRigging.Leg2Height));
                RiggingController.Instance.SetSlingLayerLegHeight(bottomSlingsRight[0], ExtensionMethods.ToMeters(currentRigging.Leg2Height));
                // All four markers are destroyed after both lower layers exist.
                Utilities.DestroyObject(new[] { t1, t2 });
                Utilities.DestroyObject(new[] { d1, d2 });
                break;
            }
            case CRPP_Rigging.RigType.OneSpreaderTwoSnatchBlocksZ:
            {
                // hookPos is the spreader's starting position before it is lowered.
                SetHookToRiggingHeight(currentRigging, out var hookPos);
                var s1 = Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere;
                // The code below reads lugs 0 and 1 of both UpperLugArray and LowerLugArray, so
                // the spreader built from these rig values must have at least two of each.
                var spreaderLogic = Spreader(true, false, true, currentRigging.SpreaderLength, currentRigging.SpreaderWidth, currentRigging.SpreaderDepth, 2, 2
                    , currentRigging.SpreaderUpperHoleSpacing, currentRigging.SpreaderLowerHoleSpacing, currentRigging.SpreaderUpperHoleY, currentRigging.SpreaderLowerHoleY);
                spreaderLogic.transform.position = hookPos;
                // Translate works in the spreader's local space by default. No rotation has been
                // applied yet, so this is a straight drop. The drop is Leg1Height plus the upper
                // hole Y plus half the depth, summed before conversion. Example: a sum that
                // converts to 1.25 puts the spreader centre 1.25 below hookPos.
                spreaderLogic.transform.Translate(Vector3.down * ExtensionMethods.ToMeters(currentRigging.Leg1Height + currentRigging.SpreaderUpperHoleY + currentRigging.SpreaderDepth * 0.5f));

                // Two upper slings from the single hook snap sphere, one to each upper lug of the
                // spreader.
                var t_01a = LayerConnector(2, new[] { s1.transform },
                    new[] { spreaderLogic.UpperLugArray[0].transform, spreaderLogic.UpperLugArray[1].transform });
                // Four load markers, created now and positioned after the blocks are placed.
                var t_02a = new[] { new GameObject(), new GameObject(), new GameObject(), new GameObject() };

                foreach (SlingLogic sling in t_01a)
                {
                    sling.MyDisplayName = "Upper Slings";
                }


                // The lower lug positions are read after the spreader has been translated, so the
                // blocks follow its final position.
                var p4 = spreaderLogic.LowerLugArray[0].transform.position;
                var p5 = spreaderLogic.LowerLugArray[1].transform.position;

                // The vertical gap from each lower lug down to its block: half the block height,
                // half the spreader depth, the lower hole Y and Leg2Height. Example: if the sum
                // converts to 1.45, each block centre sits 1.45 below its lug.
                var blockoffset = ExtensionMethods.ToMeters(currentRigging.SnatchHeight * 0.5f
                         + currentRigging.SpreaderDepth * 0.5f
                         + currentRigging.SpreaderLowerHoleY
                         + currentRigging.Leg2Height);

                // Only Y changes, so each block hangs directly under its own lug in X and Z.
                var s4Pos = new Vector3(p4.x, p4.y - blockoffset, p4.z);
                var s5Pos = new Vector3(p5.x, p5.y - blockoffset, p5.z);

                // Two blocks are created, and the next lines move them to their computed positions
                // below the lugs.
                var t_01b = CreateSnatchBlockLayer(2);

                t_01b[0].transform.position = s4Pos;
                t_01b[1].transform.position = s5Pos;

                t_01b[0].MyDisplayName = "Snatch Blocks";
                t_01b[1].MyDisplayName = "Snatch Blocks";

                // The middle layer joins lug 0 to block 0's top snap point and lug 1 to block 1's
                // top snap point.
                var t_02b = LayerConnector(2, new[] { spreaderLogic.LowerLugArray[0].transform, spreaderLogic.LowerLugArray[1].transform }, new[] { t_01b[0].snapPoints[2].transform, t_01b[1].snapPoints[2].transform });
                foreach (SlingLogic sl in t_02b)
                {
                    sl.MyDisplayName = "Middle Slings";
                }

                var s1p = GetLoadTopCenter;

                // This branch uses PickPointZ2, not PickPointZ, at its full converted value. The
                // markers therefore sit at ±0.5 and ±1.5 times it along Z. Example: 2 gives z
                // offsets +3, +1, -3 and -1 for markers 0 to 3.
                var halfP = ExtensionMethods.ToMeters(currentRigging.PickPointZ2);

                t_02a[0].transform.position = new Vector3(s1p.x, s1p.y, s1p.z + 1.5f * halfP);
                t_02a[1].transform.position = new Vector3(s1p.x, s1p.y, s1p.z + 0.5f * halfP);
                t_02a[2].transform.position = new Vector3(s1p.x, s1p.y, s1p.z - 1.5f * halfP);
                t_02a[3].transform.position = new Vector3(s1p.x, s1p.y, s1p.z - 0.5f * halfP);

                // Block 0 is listed against the negative-Z markers 3 and then 2, and block 1 (next
                // call) against the positive-Z markers 0 and then 1.
                var t_03a = LayerConnector(2, new[] { t_01b[0].snapPoints[0].transform, t_01b[0].snapPoints[1].transform }, new[]
                {
                    t_02a[3].transform,
                    t_02a[2].transform
                }, Load);

                var t_03b = LayerConnector(2, new[] { t_01b[1].snapPoints[0].transform, t_01b[1].snapPoints[1].transform }, new[]
                {
                    t_02a[0].transform,
                    t_02a[1].transform
                }, Load);

                // Both block-side layers are combined only to give them the "Lower Slings" label.
                var bottomSlings2 = new List<SlingLogic>();
                bottomSlings2.AddRange(t_03a);
                bottomSlings2.AddRange(t_03b);
                foreach (var sling in bottomSlings2) sling.MyDisplayName = "Lower Slings";

                // Only the four load markers are destroyed. This branch sets no leg heights.
                Utilities.DestroyObject(t_02a);
                break;
            }
            case CRPP_Rigging.RigType.OneSnatchBlockX:
            {
                SetHookToRiggingHeight(currentRigging, out var _);
                // Half of PickPointX in meters. The two pick points straddle the load centre along
                // X, not along Z as in OneSnatchBlockZ.
                var halfPp = ExtensionMethods.ToMeters(0.5f * currentRigging.PickPointX);

                var top = CreateSnatchBlock();
                var topSnatchBlock = top.GetComponent<SnatchBlockLogic>();
                // The block gets a quarter turn about its own Y axis. Apart from that turn and the
                // X spread of the targets, this branch builds the same layers as OneSnatchBlockZ.
                top.transform.Rotate(Vector3.up, 90);
                var bottomLr = new[] { new GameObject(), new GameObject() };

                // bottomLr[0] is at +halfPp in X and bottomLr[1] at -halfPp; Y and Z match the
                // load top centre.
                bottomLr[0].transform.position = new Vector3(GetLoadTopCenter.x + halfPp, GetLoadTopCenter.y, GetLoadTopCenter.z);
                bottomLr[1].transform.position = new Vector3(GetLoadTopCenter.x - halfPp, GetLoadTopCenter.y, GetLoadTopCenter.z);
                var topSlings = LayerConnector(1, new[] { Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere.transform }, new[] { topSnatchBlock.snapPoints[2].transform });
                var bottomSlings = LayerConnector(2, new[] { topSnatchBlock.snapPoints[0].transform, topSnatchBlock.snapPoints[1].transform }, new[] { bottomLr[0].transform, bottomLr[1].transform }, Load);

                foreach (var sling in topSlings) sling.MyDisplayName = "Upper Slings";
                foreach (var sling in bottomSlings) sling.MyDisplayName = "Lower Slings";
                // As in the Z case, Leg2Height goes to the first lower sling and Leg1Height to the
                // single upper sling.
                RiggingController.Instance.SetSlingLayerLegHeight(bottomSlings[0], ExtensionMethods.ToMeters(currentRigging.Leg2Height));
                RiggingController.Instance.SetSlingLayerLegHeight(topSlings[0], ExtensionMethods.ToMeters(currentRigging.Leg1Height));
                Utilities.DestroyObject(bottomLr);
                break;
            }
            case CRPP_Rigging.RigType.TwoSnatchBlocksX:
            {
                SetHookToRiggingHeight(currentRigging, out var _);
                var orig = Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere.transform;

                // Same call as in TwoSnatchBlocksZ, with an extra true argument. The pick points
                // below are spread in both X and Z.
                var blocks = CreateSnatchTriangleAttachedTo(currentRigging, orig, currentRigging.Leg1Angle, ExtensionMethods.ToMeters(currentRigging.Leg1Length), true);

                var topSlings = LayerConnector(2, new[] { orig }, new[] { blocks[0].snapPoints[2].transform, blocks[1].snapPoints[2].transform });

                blocks[0].MyDisplayName = "Snatch Blocks";
                blocks[1].MyDisplayName = "Snatch Blocks";

                foreach (var sling in topSlings) sling.MyDisplayName = "Upper Slings";

                var p1 = new GameObject();
                var p2 = new GameObject();
                var m1 = new GameObject();
                var m2 = new GameObject();

                var origin = GetLoadTopCenter;

                // The four corners of a PickPointX by PickPointZ rectangle centred on the load
                // top. Example: halves of 1.5 and 1 place m2 at (+1.5, -1), m1 at (-1.5, -1), p2
                // at (+1.5, +1) and p1 at (-1.5, +1) from origin.
                var halfZ = ExtensionMethods.ToMeters(currentRigging.PickPointZ * 0.5f);
                var halfX = ExtensionMethods.ToMeters(currentRigging.PickPointX * 0.5f);

                m2.transform.position = new Vector3(origin.x + halfX, origin.y, origin.z - halfZ);
                m1.transform.position = new Vector3(origin.x - halfX, origin.y, origin.z - halfZ);
                p2.transform.position = new Vector3(origin.x + halfX, origin.y, origin.z + halfZ);
                p1.transform.position = new Vector3(origin.x - halfX, origin.y, origin.z + halfZ);

                // blocks[0] is joined to the negative-Z corners m2 and m1, and blocks[1] to the
                // positive-Z corners p2 and p1. Each block therefore spans both X sides of one Z
                // edge.
                var bottomSlingsLeft = LayerConnector(2, new[]
                { blocks[0].snapPoints[0].transform, blocks[0].snapPoints[1].transform },
                    new[] { m2.transform, m1.transform }, Load);
                var bottomSlingsRight = LayerConnector(2, new[]
                { blocks[1].snapPoints[0].transform, blocks[1].snapPoints[1].transform },
                    new[] { p2.transform, p1.transform }, Load);

                var bottomSlings = new List<SlingLogic>();
                bottomSlings.AddRange(bottomSlingsLeft);
                bottomSlings.AddRange(bottomSlingsRight);
                foreach (var sling in bottomSlings) sling.MyDisplayName = "Lower Slings";
                // Leg2Height is set on the first sling of each side layer, as in TwoSnatchBlocksZ.
                RiggingController.Instance.SetSlingLayerLegHeight(bottomSlingsLeft[0], ExtensionMethods.ToMeters(currentRigging.Leg2Height));
                RiggingController.Instance.SetSlingLayerLegHeight(bottomSlingsRight[0], ExtensionMethods.ToMeters(currentRigging.Leg2Height));
                Utilities.DestroyObject(new[] { p1, p2 });
                Utilities.DestroyObject(new[] { m1, m2 });
                break;
            }
            case CRPP_Rigging.RigType.OneSpreaderTwoSnatchBlocksX:
            {
                SetHookToRiggingHeight(currentRigging, out var hookPos);
                var s1x = Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere;
                // This is the same spreader and drop as OneSpreaderTwoSnatchBlocksZ. Only the
                // block rotation and the load markers differ.
                var spreaderLogicx = Spreader(true, false, true, currentRigging.SpreaderLength, currentRigging.SpreaderWidth, currentRigging.SpreaderDepth, 2, 2
                    , currentRigging.SpreaderUpperHoleSpacing, currentRigging.SpreaderLowerHoleSpacing, currentRigging.SpreaderUpperHoleY, currentRigging.SpreaderLowerHoleY);
                spreaderLogicx.transform.position = hookPos;
                spreaderLogicx.transform.Translate(Vector3.down * ExtensionMethods.ToMeters(currentRigging.Leg1Height + currentRigging.SpreaderUpperHoleY + currentRigging.SpreaderDepth * 0.5f));

                var t_02ax = LayerConnector(2, new[] { s1x.transform },
                    new[] { spreaderLogicx.UpperLugArray[0].transform, spreaderLogicx.UpperLugArray[1].transform });
                var t_03ax = new[] { new GameObject(), new GameObject(), new GameObject(), new GameObject() };

                foreach (SlingLogic sl in t_02ax)
                {
                    sl.MyDisplayName = "Upper Slings";
                }


                var p4x = spreaderLogicx.LowerLugArray[0].transform.position;
                var p5x = spreaderLogicx.LowerLugArray[1].transform.position;

                // The same lug-to-block gap as the Z spreader branch: half the block height, half
                // the spreader depth, the lower hole Y and Leg2Height.
                var blockoffsetx = ExtensionMethods.ToMeters(currentRigging.SnatchHeight * 0.5f
                         + currentRigging.SpreaderDepth * 0.5f
                         + currentRigging.SpreaderLowerHoleY
                         + currentRigging.Leg2Height);

                var s4Posx = new Vector3(p4x.x, p4x.y - blockoffsetx, p4x.z);
                var s5Posx = new Vector3(p5x.x, p5x.y - blockoffsetx, p5x.z);

                var t_02bx = CreateSnatchBlockLayer(2);
                t_02bx[0].MyDisplayName = "Snatch Blocks";
                t_02bx[1].MyDisplayName = "Snatch Blocks";

                t_02bx[0].transform.position = s4Posx;
                t_02bx[1].transform.position = s5Posx;
                // Unlike the Z spreader branch, both lower blocks get a quarter turn about Y. The
                // rotation does not move them away from s4Posx and s5Posx.
                t_02bx[0].transform.Rotate(Vector3.up, 90);
                t_02bx[1].transform.Rotate(Vector3.up, 90);

                var t_03bx = LayerConnector(2, new[] { spreaderLogicx.LowerLugArray[0].transform, spreaderLogicx.LowerLugArray[1].transform }, new[] { t_02bx[0].snapPoints[2].transform, t_02bx[1].snapPoints[2].transform });
                foreach (SlingLogic sl in t_03bx)
                {
                    sl.MyDisplayName = "Middle Slings";
                }

                var s1px = GetLoadTopCenter;

                // Corner markers sit at ±half PickPointX and ±half PickPointZ. They go round the
                // rectangle: 0 is (+x,+z), 1 is (-x,+z), 2 is (-x,-z) and 3 is (+x,-z).
                var halfxl = ExtensionMethods.ToMeters(currentRigging.PickPointX * 0.5f);
                var halfzl = ExtensionMethods.ToMeters(currentRigging.PickPointZ * 0.5f);

                t_03ax[0].transform.position = new Vector3(s1px.x + halfxl, s1px.y, s1px.z + halfzl);
                t_03ax[1].transform.position = new Vector3(s1px.x - halfxl, s1px.y, s1px.z + halfzl);
                t_03ax[2].transform.position = new Vector3(s1px.x - halfxl, s1px.y, s1px.z - halfzl);
                t_03ax[3].transform.position = new Vector3(s1px.x + halfxl, s1px.y, s1px.z - halfzl);

                // Block 0 is listed against the negative-Z corners 3 and then 2, and block 1
                // against the positive-Z corners 0 and then 1.
                var t_04ax = LayerConnector(2, new[]
                {
                    t_02bx[0].snapPoints[0].transform,
                    t_02bx[0].snapPoints[1].transform
                }, new[]
                {
                    t_03ax[3].transform,
                    t_03ax[2].transform
                }, Load);

                var t_04bx = LayerConnector(2, new[] { t_02bx[1].snapPoints[0].transform, t_02bx[1].snapPoints[1].transform }, new[]
                {
                    t_03ax[0].transform,
                    t_03ax[1].transform
                }, Load);

                var bottomSlings2x = new List<SlingLogic>();
                bottomSlings2x.AddRange(t_04ax);
                bottomSlings2x.AddRange(t_04bx);
                foreach (var sling in bottomSlings2x) sling.MyDisplayName = "Lower Slings";

                // Only the four corner markers are destroyed. The spreader and blocks remain.
                Utilities.DestroyObject(t_03ax);
                break;
            }
            case CRPP_Rigging.RigType.TwoSpreadersFourSnatchBlocksX:
            {
                // Two spreaders hang from the same hookPos and are tilted in opposite directions
                // below.
                SetHookToRiggingHeight(currentRigging, out var hookPos);
                var s1xx = Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere;
                // Two separate GetSpreader calls with the same rig values give two identical
                // spreaders, each with at least two upper and two lower lugs read below.
                var spreaderLogicxx = GetSpreader(currentRigging, 2, 2, true);
                var spreaderLogicx2 = GetSpreader(currentRigging, 2, 2, true);
                // angle is 90 degrees minus Slant, after Slant passes through Utils.ToDegrees.
                // Example: a Slant that converts to 60 degrees gives a 30-degree tilt.
                var angle = 90f - Utils.ToDegrees(currentRigging.Slant);
                spreaderLogicxx.MyDisplayName = "Spreader Bars";
                spreaderLogicx2.MyDisplayName = "Spreader Bars";
                spreaderLogicxx.transform.position = hookPos;
                // Vector3.back*angle here and Vector3.forward*angle below tilt the two spreaders
                // by the same angle in opposite senses about Z. The rotation comes before
                // Translate, which works in local space, so each spreader moves down its own
                // tilted axis and the two end up on opposite sides of the hook.
                spreaderLogicxx.transform.Rotate(Vector3.back * angle);
                spreaderLogicxx.transform.Translate(Vector3.down * ExtensionMethods.ToMeters(currentRigging.Leg1Height + currentRigging.SpreaderUpperHoleY + currentRigging.SpreaderDepth * 0.5f));

                spreaderLogicx2.transform.position = hookPos;
                spreaderLogicx2.transform.Rotate(Vector3.forward * angle);
                spreaderLogicx2.transform.Translate(Vector3.down * ExtensionMethods.ToMeters(currentRigging.Leg1Height + currentRigging.SpreaderUpperHoleY + currentRigging.SpreaderDepth * 0.5f));


                // Each spreader gets its own pair of upper slings, and all four start at the one
                // hook snap sphere.
                var t_02axx = LayerConnector(2, new[] { s1xx.transform },
                    new[] { spreaderLogicxx.UpperLugArray[0].transform, spreaderLogicxx.UpperLugArray[1].transform });

                var t_02ax2 = LayerConnector(2, new[] { s1xx.transform },
                    new[] { spreaderLogicx2.UpperLugArray[0].transform, spreaderLogicx2.UpperLugArray[1].transform });

                // MergeAndNameLayer takes both spreaders' upper sling groups at once, so all four
                // slings share one label.
                MergeAndNameLayer("Upper Slings", t_02axx, t_02ax2);

                // Eight markers created here are only destroyed at the end of the branch. The load
                // side is built by AttachToLoad8PP.
                var t_03ax = new[] { new GameObject(), new GameObject(), new GameObject(), new GameObject(), new GameObject(), new GameObject(), new GameObject(), new GameObject() };

                // The lug positions are read after both rotation and translation, so they already
                // include each spreader's tilt.
                var p3 = spreaderLogicxx.LowerLugArray[0].transform.position;
                var p4 = spreaderLogicxx.LowerLugArray[1].transform.position;

                var p5 = spreaderLogicx2.LowerLugArray[0].transform.position;
                var p6 = spreaderLogicx2.LowerLugArray[1].transform.position;

                var blockoffset = ExtensionMethods.ToMeters(currentRigging.SnatchHeight * 0.5f
                         + currentRigging.SpreaderDepth * 0.5f
                         + currentRigging.SpreaderLowerHoleY
                         + currentRigging.Leg2Height);

                // The blocks start exactly at their lugs. The vertical offset is applied later by
                // Translate in each block's local frame, not by subtracting from Y here.
                var s3Pos = new Vector3(p3.x, p3.y, p3.z);
                var s4Pos = new Vector3(p4.x, p4.y, p4.z);
                var s5Pos = new Vector3(p5.x, p5.y, p5.z);
                var s6Pos = new Vector3(p6.x, p6.y, p6.z);

                var t_02bxx = CreateSnatchBlockLayer(4);

                t_02bxx[0].MyDisplayName = "Snatch Blocks";
                t_02bxx[1].MyDisplayName = "Snatch Blocks";
                t_02bxx[2].MyDisplayName = "Snatch Blocks";
                t_02bxx[3].MyDisplayName = "Snatch Blocks";

                t_02bxx[0].transform.position = s3Pos;
                t_02bxx[1].transform.position = s4Pos;
                t_02bxx[2].transform.position = s5Pos;
                t_02bxx[3].transform.position = s6Pos;

                //Z AXIS
                t_02bxx[0].transform.Rotate(Vector3.back, angle);
                t_02bxx[1].transform.Rotate(Vector3.back, angle);

                // Each block first takes the same Z tilt as its spreader, then a quarter turn
                // about Y. Both Rotate calls work in local space, so the Y turn is about the
                // already tilted axis.
                t_02bxx[0].transform.Rotate(Vector3.up, 90);
                t_02bxx[1].transform.Rotate(Vector3.up, 90);

                //Z Axis
                t_02bxx[2].transform.Rotate(Vector3.forward, angle);
                // Blocks 2 and 3 take the forward tilt, matching the second spreader.
                t_02bxx[3].transform.Rotate(Vector3.forward, angle);

                //Y Axis
                t_02bxx[2].transform.Rotate(Vector3.up, 90);
                t_02bxx[3].transform.Rotate(Vector3.up, 90);

                //Height
                //Up to Down
                t_02bxx[0].transform.Translate(Vector3.down * blockoffset);
                // Translate in local space moves each block along its tilted down axis, so the
                // offset follows its spreader's slant rather than world vertical. The quarter turn
                // about local Y does not change that axis.
                t_02bxx[1].transform.Translate(Vector3.down * blockoffset);
                t_02bxx[2].transform.Translate(Vector3.down * blockoffset);
                t_02bxx[3].transform.Translate(Vector3.down * blockoffset);

                // The first spreader's lugs feed blocks 0 and 1, and the second spreader's lugs
                // feed blocks 2 and 3.
                var t_03bxxLeft = LayerConnector(2, new[]
                {
                    spreaderLogicxx.LowerLugArray[0].transform, spreaderLogicxx.LowerLugArray[1].transform
                }, new[] { t_02bxx[0].snapPoints[2].transform, t_02bxx[1].snapPoints[2].transform });
                var t_03bxxRight = LayerConnector(2, new[]
                {
                    spreaderLogicx2.LowerLugArray[0].transform, spreaderLogicx2.LowerLugArray[1].transform
                }, new[] { t_02bxx[2].snapPoints[2].transform, t_02bxx[3].snapPoints[2].transform });

                MergeAndNameLayer("Middle Slings", t_03bxxLeft, t_03bxxRight);

                // The lower slings and the load side are left to AttachToLoad8PP, which receives
                // blocks 3 and 2 as one group and blocks 1 and 0 as the other.
                AttachToLoad8PP(currentRigging, new[] { t_02bxx[3], t_02bxx[2] }, new[] { t_02bxx[1], t_02bxx[0] });
                Utilities.DestroyObject(t_03ax);
                break;
            }
            case CRPP_Rigging.RigType.OneSpreaderFourSnatchBlocksX:
            {
                SetHookToRiggingHeight(currentRigging, out var hookPos);
                var s1xxx = Hook.GetComponentInChildren<RollBlockLogic>().SnapSphere;
                var spreaderLogicxxx = GetSpreader(currentRigging, 2, 2, true);
                // angle is 90 minus Leg2Angle, used directly without the Utils.ToDegrees step of
                // the branch above. Example: a Leg2Angle of 60 gives 30.
                var angle = 90f - currentRigging.Leg2Angle;

                spreaderLogicxxx.transform.position = hookPos;
                // No rotation is applied to this spreader, so it drops straight down from hookPos.
                spreaderLogicxxx.transform.Translate(Vector3.down * ExtensionMethods.ToMeters(currentRigging.Leg1Height + currentRigging.SpreaderUpperHoleY + currentRigging.SpreaderDepth * 0.5f));


                var t_02axxx = LayerConnector(2, new[] { s1xxx.transform },
                    new[] { spreaderLogicxxx.UpperLugArray[0].transform, spreaderLogicxxx.UpperLugArray[1].transform });
                spreaderLogicxxx.MyDisplayName = "Spreader Bar";
                MergeAndNameLayer("Upper Slings", t_02axxx);

                var t_03ax = new[] { new GameObject(), new GameObject(), new GameObject(), new GameObject(), new GameObject(), new GameObject(), new GameObject(), new GameObject() };

                var p3 = spreaderLogicxxx.LowerLugArray[0].transform.position;
                var p4 = spreaderLogicxxx.LowerLugArray[1].transform.position;

                var blockoffset = ExtensionMethods.ToMeters(currentRigging.SnatchHeight * 0.5f
                         + currentRigging.SpreaderDepth * 0.5f
                         + currentRigging.SpreaderLowerHoleY
                         + currentRigging.Leg2Height);

                // Blocks 0 and 1 both start at lug 0, and blocks 2 and 3 both start at lug 1. The
                // opposite tilts below, followed by the local downward Translate, pull each pair
                // apart.
                var s3Pos = new Vector3(p3.x, p3.y, p3.z);
                var s4Pos = new Vector3(p3.x, p3.y, p3.z);
                var s5Pos = new Vector3(p4.x, p4.y, p4.z);
                var s6Pos = new Vector3(p4.x, p4.y, p4.z);

                var t_02bxx = CreateSnatchBlockLayer(4);

                t_02bxx[0].MyDisplayName = "Snatch Blocks";
                t_02bxx[1].MyDisplayName = "Snatch Blocks";
                t_02bxx[2].MyDisplayName = "Snatch Blocks";
                t_02bxx[3].MyDisplayName = "Snatch Blocks";

                t_02bxx[0].transform.position = s3Pos;
                t_02bxx[1].transform.position = s4Pos;
                t_02bxx[2].transform.position = s5Pos;
                t_02bxx[3].transform.position = s6Pos;

                // Within each pair, one block turns about Vector3.right and the other about
                // Vector3.left by the same angle, so they tilt opposite ways about X. A quarter
                // turn about local Y follows.
                t_02bxx[0].transform.Rotate(Vector3.right, angle);
                t_02bxx[1].transform.Rotate(Vector3.left, angle);

                t_02bxx[0].transform.Rotate(Vector3.up, 90);
                t_02bxx[1].transform.Rotate(Vector3.up, 90);

                t_02bxx[2].transform.Rotate(Vector3.right, angle);
                t_02bxx[3].transform.Rotate(Vector3.left, angle);

                //Y Axis
                t_02bxx[2].transform.Rotate(Vector3.up, 90);
                t_02bxx[3].transform.Rotate(Vector3.up, 90);

                //Height
                //Up to Down
                t_02bxx[0].transform.Translate(Vector3.down * blockoffset);
                // Because each pair is tilted in opposite directions, moving blockoffset along
                // local down sends the two blocks of a pair apart in Z. Example: at 30 degrees and
                // blockoffset 1, each block drops about 0.87 and shifts 0.5 along Z, one each way.
                t_02bxx[1].transform.Translate(Vector3.down * blockoffset);
                t_02bxx[2].transform.Translate(Vector3.down * blockoffset);
                t_02bxx[3].transform.Translate(Vector3.down * blockoffset);

                // Both middle slings on each side start at the same lug: lug 0 feeds blocks 0 and
                // 1, and lug 1 feeds blocks 2 and 3.
                var t_03bxxLeft = LayerConnector(2, new[]
                {
                    spreaderLogicxxx.LowerLugArray[0].transform, spreaderLogicxxx.LowerLugArray[0].transform
                }, new[] { t_02bxx[0].snapPoints[2].transform, t_02bxx[1].snapPoints[2].transform });
                var t_03bxxRight = LayerConnector(2, new[]
                {
                    spreaderLogicxxx.LowerLugArray[1].transform, spreaderLogicxxx.LowerLugArray[1].transform
                }, new[] { t_02bxx[2].snapPoints[2].transform, t_02bxx[3].snapPoints[2].transform });
                MergeAndNameLayer("Middle Slings", t_03bxxLeft, t_03bxxRight);

                // Eight load markers are each placed at the load top centre first, then moved by
                // Translate. A new GameObject has no parent and no rotation, so these local
                // offsets equal world offsets.
                var t_04ax = new GameObject[8];

                for(int i = 0; i < t_04ax.Length; i++)
                {
                    t_04ax[i] = new GameObject();
                    t_04ax[i].transform.position = new Vector3(GetLoadTopCenter.x, GetLoadTopCenter.y, GetLoadTopCenter.z);
                }

                // zOffset2 is built from 1.5 times PickPointZ and zOffset1 from 0.5 times.
                // Example: if xOffset and zOffset1 come to 1 and zOffset2 to 3, markers 0 to 3 sit
                // at x+1 with z at +3, +1, -1 and -3, and markers 4 to 7 mirror them at x-1.
                var xOffset = ExtensionMethods.ToMeters(0.5f * currentRigging.PickPointX);
                var zOffset1 = ExtensionMethods.ToMeters(0.5f * currentRigging.PickPointZ);
                var zOffset2 = ExtensionMethods.ToMeters(1.5f * currentRigging.PickPointZ);

                t_04ax[0].transform.Translate(xOffset, 0, zOffset2);
                t_04ax[1].transform.Translate(xOffset, 0, zOffset1);
                t_04ax[2].transform.Translate(xOffset, 0, -zOffset1);
                t_04ax[3].transform.Translate(xOffset, 0, -zOffset2);

                t_04ax[4].transform.Translate(-xOffset, 0, zOffset2);
                t_04ax[5].transform.Translate(-xOffset, 0, zOffset1);
                t_04ax[6].transform.Translate(-xOffset, 0, -zOffset1);
                t_04ax[7].transform.Translate(-xOffset, 0, -zOffset2);

                // One layer of eight slings; blocks 2 and 3 list snap point 1 before 0. Targets in
                // order: block 0 to markers 3 and 7 (row -1.5), block 1 to 2 and 6 (row -0.5),
                // block 2 to 5 and 1 (row +0.5), block 3 to 4 and 0 (row +1.5). Each block
                // therefore spans both X columns of one Z row.
                var t_02axxx2 = LayerConnector(8, new[]
                {
                    t_02bxx[0].snapPoints[0].transform,
                    t_02bxx[0].snapPoints[1].transform,
                    t_02bxx[1].snapPoints[0].transform,
                    t_02bxx[1].snapPoints[1].transform,
                    t_02bxx[2].snapPoints[1].transform,
                    t_02bxx[2].snapPoints[0].transform,
                    t_02bxx[3].snapPoints[1].transform,
                    t_02bxx[3].snapPoints[0].transform,

                }, new[]
                {
                    t_04ax[3].transform,
                    t_04ax[7].transform,
                    t_04ax[2].transform,
                    t_04ax[6].transform,
                    t_04ax[5].transform,
                    t_04ax[1].transform,
                    t_04ax[4].transform,
                    t_04ax[0].transform,
                }, Load);
                MergeAndNameLayer("Lower Slings", t_02axxx2);
                // Both marker arrays are destroyed after the lower layer is built.
                Utilities.DestroyObject(t_03ax);
                Utilities.DestroyObject(t_04ax);
                break;
            }

            case CRPP_Rigging.RigType.ThreeSpreadersTwoSnatchBlocksX:
            {
                SetHookToRiggingHeight(currentRigging, out var start2);
                // Builds the three-spreader arrangement from the hook and returns the spreaders.
                // This branch then reads lug 0 of the first two entries.
                Create3SpreaderTFromHook(currentRigging, out start2, out var tripleSpreaderTLeft);

                var s1p = tripleSpreaderTLeft[0].LowerLugArray[0].MySnapSphere.transform.position;

                var s2p = tripleSpreaderTLeft[1].LowerLugArray[0].MySnapSphere.transform.position;

                // Each block sits SnatchBlockSize plus Leg1Height below its lug snap sphere, with
                // no half-size terms as in the spreader branches above. Example: 0.3 and 1 in
                // meters put the block 1.3 below its lug.
                var snatchBlockSize = ExtensionMethods.ToMeters(currentRigging.SnatchBlockSize);

                var s1post = new Vector3(s1p.x, s1p.y - snatchBlockSize - ExtensionMethods.ToMeters(currentRigging.Leg1Height), s1p.z);
                var s2post = new Vector3(s2p.x, s2p.y - snatchBlockSize - ExtensionMethods.ToMeters(currentRigging.Leg1Height), s2p.z);

                // This CreateSnatchBlockLayer overload takes a position and a rotation vector for
                // each block. Both blocks here get (0, 90, 0).
                var t_01 = CreateSnatchBlockLayer(2, new[] { s1post, s2post }, new[] { new Vector3(0, 90, 0), new Vector3(0, 90, 0) });
                t_01[0].MyDisplayName = "Snatch Blocks";
                t_01[1].MyDisplayName = "Snatch Blocks";

                // The full pick spans in meters. The four corners use half of each: t_02 has 0 at
                // (-x,-z), 1 at (+x,-z), 2 at (-x,+z) and 3 at (+x,+z).
                var halfpZ = ExtensionMethods.ToMeters(currentRigging.PickPointZ);
                var halfpX = ExtensionMethods.ToMeters(currentRigging.PickPointX);

                var t_02 = new[] { new GameObject(), new GameObject(), new GameObject(), new GameObject() };
                t_02[0].transform.position = new Vector3(GetLoadTopCenter.x - halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z - halfpZ * 0.5f);
                t_02[1].transform.position = new Vector3(GetLoadTopCenter.x + halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z - halfpZ * 0.5f);
                t_02[2].transform.position = new Vector3(GetLoadTopCenter.x - halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z + halfpZ * 0.5f);
                t_02[3].transform.position = new Vector3(GetLoadTopCenter.x + halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z + halfpZ * 0.5f);

                // Block 0 is listed against the positive-Z corners 3 and 2, and block 1 against
                // the negative-Z corners 1 and 0.
                var t_03 = LayerConnector(4, new[]
                {
                    t_01[0].snapPoints[0].transform,
                    t_01[0].snapPoints[1].transform,
                    t_01[1].snapPoints[0].transform,
                    t_01[1].snapPoints[1].transform
                }, new[]
                {
                   t_02[3].transform,
                   t_02[2].transform,
                   t_02[1].transform,
                   t_02[0].transform
                }, Load);
                // Upper slings run from each spreader's lug-0 snap sphere to the top snap point of
                // the block hung under it.
                var t_04 = LayerConnector(2, new[]
                {
                    tripleSpreaderTLeft[0].LowerLugArray[0].MySnapSphere,
                    tripleSpreaderTLeft[1].LowerLugArray[0].MySnapSphere,
                }, new[]
                {
                    t_01[0].snapPoints[2].transform,
                    t_01[1].snapPoints[2].transform
                });

                // The layers are named after both exist. Only the corner markers are destroyed;
                // the blocks and slings stay.
                MergeAndNameLayer("Upper Slings", t_04);
                MergeAndNameLayer("Lower Slings", t_03);
                Utilities.DestroyObject(t_02);
                break;
            }


            case CRPP_Rigging.RigType.ThreeSpreadersFourSnatchBlocksX:
            {
                SetHookToRiggingHeight(currentRigging, out var top);
                Create3SpreaderTFromHook(currentRigging, out top, out var tripleSpreaderTLeft);

                // The full PickPointZ and PickPointX spans in meters. The block rows and load
                // markers below use 0.5 and 1.5 multiples of them.
                var halfpZ = ExtensionMethods.ToMeters(currentRigging.PickPointZ);
                var halfpX = ExtensionMethods.ToMeters(currentRigging.PickPointX);


                // The four upper blocks share one height, the block size and Leg1Height below the first
                // spreader's lug. They are centered over the load and not under the lugs.
                var toph2 = new Vector3(
                    GetLoadTopCenter.x,
                    tripleSpreaderTLeft[0].LowerLugArray[0].MySnapSphere.position.y - ExtensionMethods.ToMeters(currentRigging.SnatchBlockSize + currentRigging.Leg1Height),
                    GetLoadTopCenter.z);


                // Vector3 is a value type, so each slot is an independent copy of toph2, and
                // changing one slot's z leaves the others unchanged. Example: with halfpZ 2, the
                // blocks land at z-3, z-1, z+1 and z+3 from the load centre.
                var topsnatchBlockLocation = new[]{ toph2, toph2,toph2,toph2};
                topsnatchBlockLocation[0].z -= 1.5f * halfpZ;
                topsnatchBlockLocation[1].z -= 0.5f * halfpZ;
                topsnatchBlockLocation[2].z += 0.5f * halfpZ;
                topsnatchBlockLocation[3].z += 1.5f * halfpZ;

                var t_01 = CreateSnatchBlockLayer(4, topsnatchBlockLocation, new[] {
                     new Vector3(0,90,0),
                     new Vector3(0, 90, 0) ,
                     new Vector3(0, 90, 0) ,
                     new Vector3(0, 90, 0)

                });
                t_01[0].MyDisplayName = "Snatch Blocks";
                t_01[1].MyDisplayName = "Snatch Blocks";
                t_01[2].MyDisplayName = "Snatch Blocks";
                t_01[3].MyDisplayName = "Snatch Blocks";

                var t_02 = new[] { new GameObject(), new GameObject(), new GameObject(), new GameObject()
                    , new GameObject(), new GameObject(), new GameObject(), new GameObject()};
                // Eight markers in four Z rows of two: even indices at +x and odd at -x, with rows
                // from -1.5 to +1.5 spans. Block k's two lower snap points are listed against
                // markers 2k and 2k+1, which lie in that block's own row.
                t_02[0].transform.position = new Vector3(GetLoadTopCenter.x + halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z - halfpZ * 1.5f);
                t_02[1].transform.position = new Vector3(GetLoadTopCenter.x - halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z - halfpZ * 1.5f);
                t_02[2].transform.position = new Vector3(GetLoadTopCenter.x + halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z - halfpZ * 0.5f);
                t_02[3].transform.position = new Vector3(GetLoadTopCenter.x - halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z - halfpZ * 0.5f);
                t_02[4].transform.position = new Vector3(GetLoadTopCenter.x + halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z + halfpZ * 0.5f);
                t_02[5].transform.position = new Vector3(GetLoadTopCenter.x - halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z + halfpZ * 0.5f);
                t_02[6].transform.position = new Vector3(GetLoadTopCenter.x + halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z + halfpZ * 1.5f);
                t_02[7].transform.position = new Vector3(GetLoadTopCenter.x - halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z + halfpZ * 1.5f);

                var t_03 = LayerConnector(8, new[]
                {
                    t_01[0].snapPoints[0].transform,
                    t_01[0].snapPoints[1].transform,
                    t_01[1].snapPoints[0].transform,
                    t_01[1].snapPoints[1].transform,
                    t_01[2].snapPoints[0].transform,
                    t_01[2].snapPoints[1].transform,
                    t_01[3].snapPoints[0].transform,
                    t_01[3].snapPoints[1].transform
                }, new[]
                {
                   t_02[0].transform,
                   t_02[1].transform,
                   t_02[2].transform,
                   t_02[3].transform,
                   t_02[4].transform,
                   t_02[5].transform,
                   t_02[6].transform,
                   t_02[7].transform
                }, Load);
                // Four upper slings: the first spreader's lugs 1 and 0 go to blocks 3 and 2, and
                // the second spreader's lugs 1 and 0 go to blocks 1 and 0.
                var t_04 = LayerConnector(4, new[]
                {
                    tripleSpreaderTLeft[0].LowerLugArray[1].MySnapSphere.transform,
                    tripleSpreaderTLeft[0].LowerLugArray[0].MySnapSphere.transform,
                    tripleSpreaderTLeft[1].LowerLugArray[1].MySnapSphere.transform,
                    tripleSpreaderTLeft[1].LowerLugArray[0].MySnapSphere.transform,
                }, new[]
                {
                   t_01[3].snapPoints[2].transform,
                   t_01[2].snapPoints[2].transform,
                    t_01[1].snapPoints[2].transform,
                    t_01[0].snapPoints[2].transform
                });

                MergeAndNameLayer("Upper Slings", t_04);
                MergeAndNameLayer("Lower Slings", t_03);
                // Only the eight load markers are destroyed.
                Utilities.DestroyObject(t_02);
                break;
            }

            case CRPP_Rigging.RigType.OneSpreaderSixSnatchBlocksX:
            {
                SetHookToRiggingHeight(currentRigging, out var top);
                // This spreader call passes 1 and 2 where the other Spreader calls pass 2 and 2.
                // The branch reads lugs 0 and 1 of LowerLugArray only and never reads
                // UpperLugArray.
                var spreader = Spreader(true, false, true, currentRigging.SpreaderLength, currentRigging.SpreaderWidth, currentRigging.SpreaderDepth, 1, 2
                    , currentRigging.SpreaderUpperHoleSpacing, currentRigging.SpreaderLowerHoleSpacing, currentRigging.SpreaderUpperHoleY, currentRigging.SpreaderLowerHoleY);
                // The spreader is lowered by half its depth and its upper hole Y, both converted
                // together, so its upper lug is at the hook point.
                spreader.transform.position = new Vector3(top.x, top.y - ExtensionMethods.ToMeters(currentRigging.SpreaderDepth * 0.5f
                    + currentRigging.SpreaderUpperHoleY), top.z);

                // p3 comes from lug 1 and p4 from lug 0, so upper block 0 hangs under lug 1.
                var p3 = spreader.LowerLugArray[1].MySnapSphere.transform.position;

                var p4 = spreader.LowerLugArray[0].MySnapSphere.transform.position;

                var snatchBlockSize = ExtensionMethods.ToMeters(currentRigging.SnatchBlockSize);
                var snatchBlock2Size = ExtensionMethods.ToMeters(currentRigging.SnatchBlock2Size);

                // The upper blocks sit one SnatchBlockSize below their lugs and get zero rotation,
                // unlike the quarter-turned lower blocks.
                var s3pos = new Vector3(p3.x, p3.y - snatchBlockSize, p3.z);
                var s4pos = new Vector3(p4.x, p4.y - snatchBlockSize, p4.z);

                var upperSnatchBlocks = CreateSnatchBlockLayer(2, new[] { s3pos, s4pos}, new[] { Vector3.zero, Vector3.zero });

                MergeAndNameLayer("Upper Snatch Blocks", upperSnatchBlocks);

                var halfpZ = ExtensionMethods.ToMeters(currentRigging.PickPointZ);
                var halfpX = ExtensionMethods.ToMeters(currentRigging.PickPointX);

                // The lower-block height is measured down from upper block 0's centre by half of
                // each block size and Leg1Height. Example: sizes 0.4 and 0.3 with Leg1Height 1
                // give 0.2 + 0.15 + 1 = 1.35 below. X and Z come from the load centre.
                var toph2 = new Vector3(
                    GetLoadTopCenter.x,
                    upperSnatchBlocks[0].transform.position.y
                        - 0.5f * snatchBlockSize
                        - 0.5f * snatchBlock2Size
                        - ExtensionMethods.ToMeters(currentRigging.Leg1Height),
                    GetLoadTopCenter.z);


                // Value-type copies again: four lower blocks in Z rows at -1.5, -0.5, +0.5 and
                // +1.5 times halfpZ.
                var topsnatchBlockLocation = new[] { toph2, toph2, toph2, toph2 };
                topsnatchBlockLocation[0].z -= 1.5f * halfpZ;
                topsnatchBlockLocation[1].z -= 0.5f * halfpZ;
                topsnatchBlockLocation[2].z += 0.5f * halfpZ;
                topsnatchBlockLocation[3].z += 1.5f * halfpZ;

                var lowerSnatchBlocks = CreateSnatchBlockLayer(4, topsnatchBlockLocation, new[] {
                     new Vector3(0,90,0),
                     new Vector3(0, 90, 0) ,
                     new Vector3(0, 90, 0) ,
                     new Vector3(0, 90, 0)

                });

                MergeAndNameLayer("Lower Snatch Blocks", lowerSnatchBlocks);

                var bottomsnatchBlockLocation = new[] { 
                    new GameObject(), new GameObject(),new GameObject(), 
                    new GameObject(), new GameObject(),new GameObject(),
                    new GameObject(),new GameObject()};

                bottomsnatchBlockLocation[0].transform.position 
                    = new Vector3(GetLoadTopCenter.x + halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z - halfpZ * 1.5f);
                bottomsnatchBlockLocation[1].transform.position 
                    = new Vector3(GetLoadTopCenter.x - halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z - halfpZ * 1.5f);
                bottomsnatchBlockLocation[2].transform.position 
                    = new Vector3(GetLoadTopCenter.x + halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z - halfpZ * 0.5f);
                bottomsnatchBlockLocation[3].transform.position 
                    = new Vector3(GetLoadTopCenter.x - halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z - halfpZ * 0.5f);
                bottomsnatchBlockLocation[4].transform.position 
                    = new Vector3(GetLoadTopCenter.x + halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z + halfpZ * 0.5f);
                bottomsnatchBlockLocation[5].transform.position 
                    = new Vector3(GetLoadTopCenter.x - halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z + halfpZ * 0.5f);
                bottomsnatchBlockLocation[6].transform.position 
                    = new Vector3(GetLoadTopCenter.x + halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z + halfpZ * 1.5f);
                bottomsnatchBlockLocation[7].transform.position 
                    = new Vector3(GetLoadTopCenter.x - halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z + halfpZ * 1.5f);

                // Each lower block k is listed against markers 2k and 2k+1, which share its Z row
                // and sit on opposite X sides.
                var bottomslings = LayerConnector(8, new[]
                {
                    lowerSnatchBlocks[0].snapPoints[0].transform,
                    lowerSnatchBlocks[0].snapPoints[1].transform,
                    lowerSnatchBlocks[1].snapPoints[0].transform,
                    lowerSnatchBlocks[1].snapPoints[1].transform,
                    lowerSnatchBlocks[2].snapPoints[0].transform,
                    lowerSnatchBlocks[2].snapPoints[1].transform,
                    lowerSnatchBlocks[3].snapPoints[0].transform,
                    lowerSnatchBlocks[3].snapPoints[1].transform
                }, new[]
                {
                   bottomsnatchBlockLocation[0].transform,
                   bottomsnatchBlockLocation[1].transform,
                  bottomsnatchBlockLocation[2].transform,
                   bottomsnatchBlockLocation[3].transform,
                    bottomsnatchBlockLocation[4].transform,
                    bottomsnatchBlockLocation[5].transform,
                    bottomsnatchBlockLocation[6].transform,
                    bottomsnatchBlockLocation[7].transform
                }, Load);

                MergeAndNameLayer("Lower Slings", bottomslings);

                // Upper block 0's two lower snap points feed lower blocks 3 and 2, and upper block
                // 1's feed blocks 1 and 0. Each sling ends at the lower block's top snap point.
                var upperSlings = LayerConnector(4, new[]
                {
                    upperSnatchBlocks[0].snapPoints[0].transform,
                    upperSnatchBlocks[0].snapPoints[1].transform,
                    upperSnatchBlocks[1].snapPoints[0].transform,
                    upperSnatchBlocks[1].snapPoints[1].transform
                }, new[]
                {
                   lowerSnatchBlocks[3].snapPoints[2].transform,
                   lowerSnatchBlocks[2].snapPoints[2].transform,
                    lowerSnatchBlocks[1].snapPoints[2].transform,
                    lowerSnatchBlocks[0].snapPoints[2].transform
                });

                MergeAndNameLayer("Upper Slings", upperSlings);

                // Only the load markers are destroyed. Both block layers and all sling layers
                // remain.
                Utilities.DestroyObject(bottomsnatchBlockLocation);
                break;
            }

            case CRPP_Rigging.RigType.ThreeSpreadersSixSnatchBlocksX:
            {
                SetHookToRiggingHeight(currentRigging, out var top);
                Create3SpreaderTFromHook(currentRigging, out top, out var tripleSpreaderTLeft);


                // The upper blocks hang one SnatchBlockSize below lug 0 of the first two
                // spreaders. From here on, the branch builds the same layers as
                // OneSpreaderSixSnatchBlocksX.
                var p3 = tripleSpreaderTLeft[0].LowerLugArray[0].MySnapSphere.transform.position;

                var p4 = tripleSpreaderTLeft[1].LowerLugArray[0].MySnapSphere.transform.position;

                var snatchBlockSize = ExtensionMethods.ToMeters(currentRigging.SnatchBlockSize);
                var snatchBlock2Size = ExtensionMethods.ToMeters(currentRigging.SnatchBlock2Size);

                var s3pos = new Vector3(p3.x, p3.y - snatchBlockSize, p3.z);
                var s4pos = new Vector3(p4.x, p4.y - snatchBlockSize, p4.z);

                var upperSnatchBlocks = CreateSnatchBlockLayer(2, new[] { s3pos, s4pos }, new[] { Vector3.zero, Vector3.zero });

                MergeAndNameLayer("Upper Snatch Blocks", upperSnatchBlocks);

                var halfpZ = ExtensionMethods.ToMeters(currentRigging.PickPointZ);
                var halfpX = ExtensionMethods.ToMeters(currentRigging.PickPointX);

                // Same lower-block height rule: from upper block 0, down half of each block size
                // plus Leg1Height, then centred on the load in X and Z.
                var toph2 = new Vector3(
                    GetLoadTopCenter.x,
                    upperSnatchBlocks[0].transform.position.y
                        - 0.5f * snatchBlockSize
                        - 0.5f * snatchBlock2Size
                        - ExtensionMethods.ToMeters(currentRigging.Leg1Height),
                    GetLoadTopCenter.z);


                var topsnatchBlockLocation = new[] { toph2, toph2, toph2, toph2 };
                topsnatchBlockLocation[0].z -= 1.5f * halfpZ;
                topsnatchBlockLocation[1].z -= 0.5f * halfpZ;
                topsnatchBlockLocation[2].z += 0.5f * halfpZ;
                topsnatchBlockLocation[3].z += 1.5f * halfpZ;

                var lowerSnatchBlocks = CreateSnatchBlockLayer(4, topsnatchBlockLocation, new[] {
                     new Vector3(0,90,0),
                     new Vector3(0, 90, 0) ,
                     new Vector3(0, 90, 0) ,
                     new Vector3(0, 90, 0)

                });

                MergeAndNameLayer("Lower Snatch Blocks", lowerSnatchBlocks);

                var t_02 = new[] { new GameObject(), new GameObject(),new GameObject(), new GameObject()
                    , new GameObject(), new GameObject(), new GameObject(), new GameObject()};
                t_02[0].transform.position =
                    new Vector3(GetLoadTopCenter.x + halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z - halfpZ * 1.5f);
                t_02[1].transform.position =
                    new Vector3(GetLoadTopCenter.x - halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z - halfpZ * 1.5f);
                t_02[2].transform.position =
                    new Vector3(GetLoadTopCenter.x + halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z - halfpZ * 0.5f);
                t_02[3].transform.position =
                    new Vector3(GetLoadTopCenter.x - halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z - halfpZ * 0.5f);
                t_02[4].transform.position =
                    new Vector3(GetLoadTopCenter.x + halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z + halfpZ * 0.5f);
                t_02[5].transform.position =
                    new Vector3(GetLoadTopCenter.x - halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z + halfpZ * 0.5f);
                t_02[6].transform.position =
                    new Vector3(GetLoadTopCenter.x + halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z + halfpZ * 1.5f);
                t_02[7].transform.position =
                    new Vector3(GetLoadTopCenter.x - halfpX * 0.5f, GetLoadTopCenter.y, GetLoadTopCenter.z + halfpZ * 1.5f);

                // Each lower block k is listed against its own row's markers 2k and 2k+1.
                var t_03 = LayerConnector(8, new[]
                {
                    lowerSnatchBlocks[0].snapPoints[0].transform,
                    lowerSnatchBlocks[0].snapPoints[1].transform,
                    lowerSnatchBlocks[1].snapPoints[0].transform,
                    lowerSnatchBlocks[1].snapPoints[1].transform,
                    lowerSnatchBlocks[2].snapPoints[0].transform,
                    lowerSnatchBlocks[2].snapPoints[1].transform,
                    lowerSnatchBlocks[3].snapPoints[0].transform,
                    lowerSnatchBlocks[3].snapPoints[1].transform
                }, new[]
                {
                   t_02[0].transform,
                   t_02[1].transform,
                   t_02[2].transform,
                   t_02[3].transform,
                   t_02[4].transform,
                   t_02[5].transform,
                   t_02[6].transform,
                   t_02[7].transform
                }, Load);

                MergeAndNameLayer("Lower Slings", t_03);

                // The crossing pattern is the same as in the single-spreader case: upper block 0
                // feeds lower blocks 3 and 2, and upper block 1 feeds lower blocks 1 and 0.
                var t_04 = LayerConnector(4, new[]
                {
                    upperSnatchBlocks[0].snapPoints[0].transform,
                    upperSnatchBlocks[0].snapPoints[1].transform,
                    upperSnatchBlocks[1].snapPoints[0].transform,
                    upperSnatchBlocks[1].snapPoints[1].transform
                }, new[]
                {
                   lowerSnatchBlocks[3].snapPoints[2].transform,
                   lowerSnatchBlocks[2].snapPoints[2].transform,
                    lowerSnatchBlocks[1].snapPoints[2].transform,
                    lowerSnatchBlocks[0].snapPoints[2].transform
                });


                MergeAndNameLayer("Upper Slings", t_04);
                Utilities.DestroyObject(t_02);
                break;
            }
            case CRPP_Rigging.RigType.ThreeSnatchBlocksX:
            {
                SetHookToRiggingHeight(currentRigging, out var start2);
                // start2 is passed twice, as the start point and as its Y. The converted
                // PickPointZ is the distance argument, and the helper returns two groups of end
                // points through rightTop2 and leftBottom2.
                var responseSnatch = CreateSingleSnatchTriangle(currentRigging, start2, start2.y,
                    ExtensionMethods.ToMeters(currentRigging.PickPointZ), out var rightTop2,
                    out var leftBottom2);
                    // AttachSnatchTriangle labels the upper slings, and AttachToload4PP then joins
                    // the two returned groups to the load.
                    AttachSnatchTriangle(responseSnatch, rightTop2, leftBottom2, "Upper Slings");
                    AttachToload4PP(currentRigging, rightTop2, leftBottom2);
                    break;
            }
            case CRPP_Rigging.RigType.SixSnatchBlocksX:
            {
                SetHookToRiggingHeight(currentRigging, out var start2);
                // Same flow as ThreeSnatchBlocksX, but through the direct-attach triangle helper
                // with 2 as its last argument, and with AttachToLoad8PP on the load side.
                var responseSnatch = CreateSnatchBlockTriangleDirectAttach(currentRigging, start2, start2.y,
                    ExtensionMethods.ToMeters(currentRigging.PickPointZ), out var rightTop2,
                    out var leftBottom2, 2);
                AttachSnatchTriangle(responseSnatch, rightTop2, leftBottom2, "Upper Slings");
                AttachToLoad8PP(currentRigging, rightTop2, leftBottom2);
                break;
            }

            case CRPP_Rigging.RigType.OneSpreaderSixSnatchBlocksX2:
            {
                // The spreader helper returns the offset used as the triangle's distance argument,
                // and gives back the start position and the spreader through its out parameters.
                var offset = CreateSpreaderAttachedToHook(currentRigging, out var start2, out var spreaderLogicS);

                // The triangle starts at the spreader's lower channel: the spreader's Y plus the
                // SnatchTop offset, less half its height and its lower-lug distance.
                var lowerChannelOffsetSnatch = spreaderLogicS.transform.position.y +
                                               ExtensionMethods.ToMeters(currentRigging.SnatchTop.Y)
                                               - spreaderLogicS.YLowerDistance - 0.5f * spreaderLogicS.Height;

                // The triangle starts at lowerChannelOffsetSnatch instead of start2.y, and takes
                // the helper's offset in place of a pick-point span.
                var responseSnatch = CreateSnatchBlockTriangle(currentRigging, start2,
                    lowerChannelOffsetSnatch, offset, out var rightTop2,
                    out var leftBottom2, 2);
                AttachSnatchTriangle(responseSnatch, rightTop2, leftBottom2, "Upper Slings");
                AttachToLoad8PP(currentRigging, rightTop2, leftBottom2);
                break;
            }

            case CRPP_Rigging.RigType.ThreeSpreadersSixSnatchBlocksX2:
            {
                var offset = Create3SpreaderTFromHook(currentRigging, out var start2, out var endSpreaderLogic);

                // Same rule as the single-spreader branch above, but the channel height comes from
                // the first spreader returned by Create3SpreaderTFromHook.
                var lowerChannelOffsetSnatch = endSpreaderLogic[0].transform.position.y
                   + ExtensionMethods.ToMeters(currentRigging.SnatchTop.Y)
                   - endSpreaderLogic[0].YLowerDistance - 0.5f * endSpreaderLogic[0].Height;

                // Two as the last argument, with AttachToLoad8PP on the load side, as in
                // OneSpreaderSixSnatchBlocksX2.
                var responseSnatch = CreateSnatchBlockTriangle(currentRigging, start2,
                    lowerChannelOffsetSnatch, offset, out var rightTop2,
                    out var leftBottom2, 2);
                AttachSnatchTriangle(responseSnatch, rightTop2, leftBottom2, "Upper Slings");
                AttachToLoad8PP(currentRigging, rightTop2, leftBottom2);
                break;
            }
            case CRPP_Rigging.RigType.ThreeSpreadersTwelveSnatchBlocksX:
            {
                var offset = Create3SpreaderTFromHook(currentRigging, out var start2a, out var endSpreaderLogic);

                // The channel height is computed from the first returned spreader, exactly as in
                // ThreeSpreadersSixSnatchBlocksX2.
                var lowerChannelOffsetSnatch = endSpreaderLogic[0].transform.position.y
                                               + ExtensionMethods.ToMeters(currentRigging.SnatchTop.Y)
                - endSpreaderLogic[0].YLowerDistance - 0.5f * endSpreaderLogic[0].Height;

                // Passes 4 instead of 2 as the last argument and uses AttachToLoad16PP for the
                // load side; otherwise the same as ThreeSpreadersSixSnatchBlocksX2.
                var responseSnatch = CreateSnatchBlockTriangle(currentRigging, start2a,
                    lowerChannelOffsetSnatch, offset, out var rightTop2,
                    out var leftBottom2, 4);
                AttachSnatchTriangle(responseSnatch, rightTop2, leftBottom2, "Upper Slings");
                AttachToLoad16PP(currentRigging, rightTop2, leftBottom2);
                break;
            }
        }
    }
}
