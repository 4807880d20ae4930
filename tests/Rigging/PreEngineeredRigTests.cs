using System.Linq;
using System.Threading.Tasks;
using Rigging;
using UnityEngine;
using Xunit;

namespace Tests.Rigging
{
    public class PreEngineeredRigTests : RiggingTest
    {
        // Four slings on the 5 ft box: SetType puts the pick points 1 ft in from each side (a 3 x 3 ft square) and
        // the legs at 60 degrees. A leg spans the half diagonal sqrt(1.5² + 1.5²) = 2.1213 ft, so it is
        // 2.1213 / cos 60 = 4.2426 ft long and rises 2.1213 * tan 60 = 3.6742 ft. The factory hangs four slings
        // of that length and angle from the hook to the corners of the square on the load's top.
        [Fact]
        public void Four_slings_get_their_legs_computed_and_hung_from_the_hook_to_the_pick_points()
        {
            CreateBoxLoad();

            SetRigType(CRPP_Rigging.RigType.FourSlings);

            NoExceptions();
            CRPP_Rigging rig = RiggingComponentFactory.Instance.CurrentRigging;
            Assert.Equal(3f, rig.PickPointX, 3);
            Assert.Equal(3f, rig.PickPointZ, 3);
            Assert.Equal(60f, rig.Leg1Angle, 3);
            Assert.Equal(4.2426f, rig.Leg1Length, 3);
            Assert.Equal(3.6742f, rig.Leg1Height, 3);

            var slings = Object.FindObjectsOfType<SlingLogic>();
            Assert.Equal(4, slings.Length);
            float top = 1.524f;
            foreach (SlingLogic sling in slings)
            {
                Assert.Equal(4.2426f * 0.3048f, sling.GetLegLength(), 3);
                Assert.Equal(60f, sling.MyAngle(), 1);
                Assert.Equal(top, sling.LowerPoint().y, 3);
                Assert.Equal(1.5f * 0.3048f, Mathf.Abs(sling.LowerPoint().x), 3);
                Assert.Equal(1.5f * 0.3048f, Mathf.Abs(sling.LowerPoint().z), 3);
            }
            Assert.Equal(new[] { BaseLogic.LayerType.HOIST_LINE, BaseLogic.LayerType.SLINGS, BaseLogic.LayerType.LOAD },
                RiggingController.Instance.ActiveHookRiggingList.Select(l => l.LayerDescription));
        }

        // A basket picked after another rig replaces it: the old slings go, and the basket wraps the load.
        [Fact]
        public void A_basket_replaces_the_rig_before_it()
        {
            CreateBoxLoad();
            SetRigType(CRPP_Rigging.RigType.FourSlings);

            SetRigType(CRPP_Rigging.RigType.SingleBasket);

            NoExceptions();
            SlingLogic sling = Assert.Single(Object.FindObjectsOfType<SlingLogic>());
            Assert.True(sling.HasHitch);
        }

        // A basket's leg asked taller than the sling rises above the load (20 ft on the 8 ft sling) ends at the sling's
        // upper end: the hitch is drawn and the designer goes on.
        [Theory]
        [InlineData("BoxButton")]
        [InlineData("CylinderButton")]
        public void A_basket_leg_taller_than_the_sling_ends_at_its_upper_end(string load)
        {
            Assert.Null(Player.UserInput.Click("RiggingAdvancedLoadSetupPanel(Clone)/" + load));
            EngineHost.RunFrames(5);
            SetRigType(CRPP_Rigging.RigType.SingleBasket);
            SlingLogic sling = Assert.Single(Object.FindObjectsOfType<SlingLogic>());

            Assert.True(Task.Run(() => sling.CreateBasketChockerHitch(20 * 0.3048f, sling.NumOfWraps, sling.WrapSpacing, sling.WrapDirection)).Wait(10000));
            NoExceptions();
            Assert.True(sling.HasHitch);
        }

        // One row a branch family of the factory, on the 5 ft box (pick points 5 - 2 = 3 ft apart, load top at 1.524 m):
        // - OneSling: SetType sets a leg height of 8 ft over no pick-point spread, so the leg is vertical and 8 ft long.
        // - OneSpreader: the upper slings run 60 degrees over half the 3 ft hole spacing, 1.5 / cos 60 = 3 ft; the lower
        //   slings hang straight down the spreader's Leg2Height, trunc(0.65 * (3 + 2)) = 3 ft.
        // - SingleBasket: as OneSling (8 ft, vertical), and the sling wraps round the load: the wrap's 7 points
        //   (leg start, four corners, leg start, upper end) make 6 segments.
        // - OneSnatchBlockZ: the upper sling drops Leg1Height = 3 / 2 = 1.5 ft; each lower sling leaves the 1 ft sheave
        //   0.5 ft from its centre for a pick point 1.5 ft out, a 1 ft run at 60 degrees: 1 / cos 60 = 2 ft.
        // - ThreeSpreaders: the bridle runs 60 degrees over half the upper bar's (3 + 2) - 2 = 3 ft holes, 3 ft; each lower
        //   bar hangs from it and its four slings reach all four pick points straight down Leg3Length, 8 ft (a bar under 25 ft).
        // - ThreeSpreadersSixSnatchBlocksX2: the fit keeps the asked 5 ft bridle. Each block's centre stands its Mid offset below
        //   the lower bars' lower hole, so the slings from the lower blocks to the pick points 1.5 and 0.5 ft out run at the fit's
        //   Leg2Angle, 84.2 degrees (84.28 and 84.08 on the two sides; their lengths differ, none given); each upper run, from an
        //   upper block's sheave to a lower block's eye (its size above its centre), is half of Leg1 less half the sheave's turn,
        //   (5 - pi * 1 / 2) / 2 = 1.71 ft.
        // - ThreeSpreadersFourSnatchBlocksX: each block hangs its size and Leg1Height, 7.5 ft, below its bar's lug, as in the
        //   two-block rig; each run from a block to a pick point 1 ft out and 3 ft down is the rig's 3.16 ft at Leg2Angle, 71.6;
        //   the upper slings, lug to eye, are Leg1's 6 ft.
        // - OneSpreaderSixSnatchBlocksX: the bar hangs half its depth and its upper hole offset below the hook (its upper lug
        //   at the hook), so the lower blocks stand where the rig's stack puts them: 3.16 ft runs at 71.6 degrees; the upper
        //   blocks' eyes are at the bar's lugs, and each upper run is (8 - pi * 1 / 2) / 2 = 3.21 ft.
        [Theory]
        [InlineData(CRPP_Rigging.RigType.OneSling, 1, 0, 0, 0, 8f, 1, 8f, 90f)]
        [InlineData(CRPP_Rigging.RigType.OneSpreader, 4, 1, 0, 0, 3f, 2, 3f, 90f)]
        [InlineData(CRPP_Rigging.RigType.SingleBasket, 1, 0, 0, 6, 8f, 1, 8f, 90f)]
        [InlineData(CRPP_Rigging.RigType.OneSnatchBlockZ, 3, 0, 1, 0, 1.5f, 2, 2f, 60f)]
        [InlineData(CRPP_Rigging.RigType.ThreeSpreaders, 10, 3, 0, 0, 3f, 4, 8f, 90f)]
        [InlineData(CRPP_Rigging.RigType.ThreeSpreadersSixSnatchBlocksX2, 12, 3, 6, 0, 5f, 8, null, 84f, 1.71f)]
        [InlineData(CRPP_Rigging.RigType.ThreeSpreadersFourSnatchBlocksX, 12, 3, 4, 0, 6f, 8, 3.16f, 72f, 6f)]
        [InlineData(CRPP_Rigging.RigType.OneSpreaderSixSnatchBlocksX, 12, 1, 6, 0, 8f, 8, 3.16f, 72f, 3.21f)]
        public void Each_rig_family_builds_its_pieces_with_the_computed_legs(CRPP_Rigging.RigType type, int slings, int spreaders,
            int snatchBlocks, int wrapSegments, float leg1Length, int loadSlings, float? lowerSlingLength, float lowerSlingAngle,
            float? upperSlingLength = null)
        {
            CreateBoxLoad();

            SetRigType(type);

            NoExceptions();
            Assert.Equal(leg1Length, RiggingComponentFactory.Instance.CurrentRigging.Leg1Length, 3);
            SlingLogic[] built = Object.FindObjectsOfType<SlingLogic>();
            Assert.Equal(slings, built.Length);
            Assert.Equal(spreaders, Object.FindObjectsOfType<SpreaderbarLogic>().Length);
            Assert.Equal(snatchBlocks, Object.FindObjectsOfType<SnatchBlockLogic>().Length);
            Assert.Equal(wrapSegments, built.Where(s => s.HasHitch).Sum(s => s.HitchContainer.GetComponentsInChildren<A1ABHSelectParent>().Length));
            SlingLogic[] lower = built.Where(s => Mathf.Abs(s.LowerPoint().y - 1.524f) < 0.001f).ToArray();
            Assert.Equal(loadSlings, lower.Length);
            foreach (SlingLogic sling in lower)
            {
                if (lowerSlingLength.HasValue) Assert.Equal(lowerSlingLength.Value * 0.3048f, sling.GetLegLength(), 2);
                Assert.Equal(lowerSlingAngle, sling.MyAngle(), 0);
            }
            foreach (SlingLogic sling in built.Where(s => upperSlingLength.HasValue && s.MyDisplayName == "Upper Slings"))
            {
                Assert.Equal(upperSlingLength.Value * 0.3048f, sling.GetLegLength(), 2);
            }
        }

        // On a 6 ft wide box the legs of the spreader rigs differ: OneSpreader's upper slings run 60 degrees over half the 4 ft
        // holes, 4 ft, its lower ones hang trunc(0.65 * 6) = 3 ft; TwoSpreaders asks 8 ft above and below the tilted bars. Each
        // sling the factory hangs is as long as the rig's leg of its layer; over the snatch-block rigs' bar, the upper slings
        // are Leg1's (the bar hangs Leg1Height, its upper hole offset and half its depth below the hook, along its tilt where
        // two bars splay), and the middle slings, from the bar's lower lugs to the blocks' eyes, Leg2's.
        [Theory]
        [InlineData(CRPP_Rigging.RigType.OneSpreader, true)]
        [InlineData(CRPP_Rigging.RigType.TwoSpreaders, true)]
        [InlineData(CRPP_Rigging.RigType.OneSpreaderTwoSnatchBlocksZ, false)]
        [InlineData(CRPP_Rigging.RigType.OneSpreaderTwoSnatchBlocksX, false)]
        [InlineData(CRPP_Rigging.RigType.OneSpreaderFourSnatchBlocksX, false)]
        [InlineData(CRPP_Rigging.RigType.TwoSpreadersFourSnatchBlocksX, false)]
        public void Spreader_rigs_hang_each_sling_layer_at_its_legs_length(CRPP_Rigging.RigType type, bool lowerSlingsAreLeg2)
        {
            CreateBoxLoad();
            SizeLoad("WidthEditor", "6");

            SetRigType(type);

            NoExceptions();
            CRPP_Rigging rig = RiggingComponentFactory.Instance.CurrentRigging;
            SlingLogic[] slings = Object.FindObjectsOfType<SlingLogic>();
            Assert.Contains(slings, s => s.MyDisplayName == "Upper Slings");
            foreach (SlingLogic sling in slings)
            {
                if (sling.MyDisplayName == "Upper Slings" || sling.MyDisplayName == "Middle Slings" || lowerSlingsAreLeg2)
                {
                    float leg = (sling.MyDisplayName == "Upper Slings" ? rig.Leg1Length : rig.Leg2Length) * 0.3048f;
                    Assert.InRange(sling.GetLegLength(), leg - 0.005f, leg + 0.005f);
                }
            }
        }
    }
}
