using System.Linq;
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
    }
}
