using System.Linq;
using System.Text;
using Battlehub.RTEditor;
using Rigging;
using UnityEngine;
using Xunit;

namespace Tests.Rigging
{
    // The rules the rigging jobs rest on.
    public class RiggingRuleTests : RiggingTest
    {
        // The lift's net weight: the crane's share of the load, the rigging weights, the load line, hook and block,
        // and the hardware and slings of every leg (the hook leg without its own hook). Per leg, the load line and
        // the hook count only for the whole lift and for leg 1.
        [Fact]
        public void The_net_weight_sums_the_load_share_the_rigging_and_each_leg_below_the_hook()
        {
            CreateBoxLoad();
            SetRigType(CRPP_Rigging.RigType.FourSlings);
            CRPP_Rigging rig = RiggingComponentFactory.Instance.CurrentRigging;
            rig.LoadWeight = 1000; rig.LoadPercentage = 0.5f;
            rig.RigWeight1 = 10; rig.LoadLineWeight = 5; rig.HookWeight = 40; rig.BlockWeight = 20;
            rig.Leg[0].PrimaryObject.Weight = 100;   // the hook: counted as HookWeight, not again
            rig.Leg[1].PrimaryObject.Weight = 3;     // one sling, four of them
            rig.Leg[2].PrimaryObject.Weight = 0;

            // 500 + 10 + 5 + 40 + 20 + 4 * 3
            Assert.Equal(587f, rig.get_NetLoadWeight(), 3);
            // Leg 2 down: 500 + 10 + 4 * 3
            Assert.Equal(522f, rig.get_NetLoadWeight(false, 2), 3);
            Assert.Equal(12f, rig.get_NetRiggingComponentWeight(), 3);
        }

        // Three slings pick the load at three points on a circle round the top centre, 120 degrees apart, each
        // leg as long as the computed Leg1Length.
        [Fact]
        public void Three_slings_pick_at_points_120_degrees_apart()
        {
            CreateBoxLoad();
            SetRigType(CRPP_Rigging.RigType.ThreeSlings);

            NoExceptions();
            CRPP_Rigging rig = RiggingComponentFactory.Instance.CurrentRigging;
            Vector3 top = Find<LoadLogic>().transform.position + Vector3.up * 0.762f;
            var picks = Object.FindObjectsOfType<SlingLogic>().Select(s => s.LowerPoint() - top).ToList();
            Assert.Equal(3, picks.Count);
            float radius = picks[0].magnitude;
            foreach (Vector3 p in picks)
            {
                Assert.Equal(0f, p.y, 3);
                Assert.Equal(radius, p.magnitude, 3);
            }
            var angles = picks.Select(p => Mathf.Atan2(p.z, p.x) * Mathf.Rad2Deg).OrderBy(a => a).ToList();
            Assert.Equal(120f, angles[1] - angles[0], 1);
            Assert.Equal(120f, angles[2] - angles[1], 1);
            foreach (SlingLogic sling in Object.FindObjectsOfType<SlingLogic>())
            {
                Assert.Equal(rig.Leg1Length * 0.3048f, sling.GetLegLength(), 2);
            }
        }

        // The sizing counts the legs from 1 (the hook) while the leg chain holds them from 0: one spreader gives the
        // upper slings (chain 1), the bar (chain 2) and the lower slings (chain 3) their sizes; the hook and the
        // load keep theirs.
        [Fact]
        public void Leg_sizes_land_on_the_legs_of_the_chain()
        {
            CreateBoxLoad();
            SetRigType(CRPP_Rigging.RigType.OneSpreader);

            CRPP_Rigging rig = RiggingComponentFactory.Instance.CurrentRigging;
            Assert.Equal(CRPP_RiggingLeg.LegType.Sling, rig.Leg[1].Type);
            Assert.Equal(rig.Leg1Length, rig.Leg[1].PrimaryObject.Size, 3);
            Assert.Equal(CRPP_RiggingLeg.LegType.Spreader, rig.Leg[2].Type);
            Assert.Equal(rig.SpreaderUpperHoleY + rig.SpreaderDepth + rig.SpreaderLowerHoleY, rig.Leg[2].PrimaryObject.Size, 3);
            Assert.Equal(CRPP_RiggingLeg.LegType.Sling, rig.Leg[3].Type);
            Assert.Equal(rig.Leg2Length, rig.Leg[3].PrimaryObject.Size, 3);
            Assert.Equal(1f, rig.Leg[0].PrimaryObject.Size, 3);
            Assert.Equal(1f, rig.Leg[4].PrimaryObject.Size, 3);
        }

        // A rigging's text: "^^^ Load" opens the load, "^^^ RiggingLeg_2" the second leg of the chain (index 1), "###"
        // a part of the leg, and the next "***" section ends the rigging: its line is handed back and left unread.
        [Fact]
        public void Section_markers_open_the_load_and_the_legs_and_end_the_rigging()
        {
            CreateBoxLoad();
            string[] lines =
            {
                "=== Rigging",
                "LoadWeight=2000",
                "Type=2",
                "NumLegs=3",
                "^^^ Load",
                " Shape=Box",
                " Length=5",
                " Width=5",
                " Depth=5",
                "^^^ RiggingLeg_2",
                " Type=2",
                " PrimaryQuantity=4",
                " ### PrimaryObject",
                "  Exists=True",
                "  Size=8",
                "*** JobsiteObject_1",
                "Name=Left unread",
            };
            var rig = new CRPP_Rigging();
            int line = 0;

            Assert.Equal("*** JobsiteObject_1", rig.LoadFromFile(ref lines, ref line));

            Assert.Equal(15, line);
            Assert.Equal(2000f, rig.LoadWeight, 3);
            Assert.Equal(CRPP_Rigging.RigType.FourSlings, rig.Type);
            Assert.Equal("5", rig.Load.GetVariable("Length").ToString());
            Assert.Equal(CRPP_RiggingLeg.LegType.Sling, rig.Leg[1].Type);
            Assert.Equal(4, rig.Leg[1].PrimaryQuantity);
            Assert.Equal(8f, rig.Leg[1].PrimaryObject.Size, 3);
        }
    }
}
