using GalraTix;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Tests.GalraTix
{
    // Driving a crane: the PQC joysticks' raw readings go through the input actions' bindings (PQStick, JoystickFilter) to
    // LVCraneController, whose FixedUpdate moves the crane part the stick is mapped to.
    public class DriveTests : SimulatorTest
    {
        [Fact]
        public void The_second_joysticks_stick_lowers_the_boom_by_its_default_mapping()
        {
            GameObject crane = null;
            OpenSimulator(() => crane = SimulatorCrane.Build(boomAngle: 45f));
            Transform boom = SimulatorCrane.LevelObject(CraneLevel.BOOM).transform;

            // The server holds no mapping for the crane: the defaults put hoist and boom on joystick 2.
            IXTELIXSingleton<LVCraneControlManager>.Instance
                .LoadCraneControlsFromServer("[{\"craneID\":\"C0\"}]");
            Assert.True(crane.GetComponent<LVCraneController>().TryGetJoystick(VRJoystickSlot.Right1, out LVCraneController.Joystick mapped));
            Assert.Equal(VRJoystick.JOYSTICK_2, mapped.joystick);
            Assert.Equal(VRJoystickActions.BOOM, mapped.horizontalControl);

            Joystick pqc = PlugJoystick(2);
            EngineHost.RunFrames(3);
            Assert.Equal(45f, boom.localEulerAngles.z, 3);

            // Full right: boom down at the default 1 degree per second, less the 0.1 dead zone.
            InputHost.Set(pqc.stick, FullRight);
            EngineHost.RunFrames(10);
            float lowered = 45f - boom.localEulerAngles.z;
            Assert.Equal(10 * (Time.fixedDeltaTime - 0.1f * Time.fixedDeltaTime) / 0.9f, lowered, 3);

            // Released, the boom stays where it is.
            InputHost.Set(pqc.stick, Rest);
            EngineHost.RunFrames(5);
            Assert.Equal(45f - lowered, boom.localEulerAngles.z, 3);
        }

        // Each part on its own control, joystick 1's stick mapped to it, the cab swung a quarter turn, the jib 30 degrees below
        // the boom: pushed right, the part moves as JoystickControlsDisplay names a positive input (the cab and the crane turn
        // right, the jib luffs up, the boom telescopes out, the crane drives along its -X); released, it stays.
        [Theory]
        [InlineData(VRJoystickActions.CAB_SWING)]
        [InlineData(VRJoystickActions.JIB1)]
        [InlineData(VRJoystickActions.TELESCOPE)]
        [InlineData(VRJoystickActions.DRIVE_ACCELERATE)]
        [InlineData(VRJoystickActions.DRIVE_TURN)]
        public void A_stick_pushed_right_moves_the_part_its_axis_is_mapped_to(VRJoystickActions action)
        {
            GameObject crane = null;
            OpenSimulator(() => crane = SimulatorCrane.Build(jibAngle: -30f));
            SimulatorCrane.HydraulicBoom();
            LVCraneData data = crane.GetComponent<LVCraneData>();
            data.CreateCraneData(new MyCraneParameter { id = "C0", description = new MyCraneDetailsParameter(), boomModes = new string[0], boomConfigs = new BoomConfigParameter[0] });
            IXTELIXSingleton<LVCraneControlManager>.Instance.LoadCraneControlsFromServer("[{\"craneID\":\"C0\",\"joysticks\":[{\"slot\":1,\"joystick\":1,\"horizontalControl\":"
                + (int)action + "},{\"slot\":2},{\"slot\":3},{\"slot\":4},{\"slot\":5},{\"slot\":6}]}]");
            Transform cab = SimulatorCrane.LevelObject(CraneLevel.SLEWING).transform;
            Transform jib = SimulatorCrane.LevelObject(CraneLevel.JIB).transform;
            Transform carrier = SimulatorCrane.LevelObject(CraneLevel.BASE).transform;
            cab.localEulerAngles = new Vector3(0f, 90f, 0f);
            float Reading() => action switch
            {
                VRJoystickActions.CAB_SWING => cab.localEulerAngles.y,
                VRJoystickActions.JIB1 => jib.localEulerAngles.z,
                VRJoystickActions.TELESCOPE => data.CalculateBoomLength(),
                VRJoystickActions.DRIVE_ACCELERATE => -carrier.localPosition.x,
                _ => carrier.localEulerAngles.y,
            };

            Joystick pqc = PlugJoystick(1);
            EngineHost.RunFrames(3);
            float before = Reading();
            InputHost.Set(pqc.stick, FullRight);
            EngineHost.RunFrames(10);
            float moved = Reading();
            Assert.True(moved > before + 0.01f, action + ": " + before + " to " + moved);
            // The jib turns about its own luffing axis only.
            Assert.Equal(0f, jib.localEulerAngles.x, 3);
            InputHost.Set(pqc.stick, Rest);
            EngineHost.RunFrames(5);
            Assert.Equal(moved, Reading(), 3);
        }

        // A jib left below its range (250 degrees on the boom; the range is 270 to 360) luffs only back toward it, the boom
        // level or raised steeply (the jib at 330 degrees in the world): pushed left (down) it stays, pushed right (up) it rises.
        [Theory]
        [InlineData(0f)]
        [InlineData(80f)]
        public void A_jib_below_its_range_luffs_only_back_toward_it(float boomAngle)
        {
            OpenSimulator(() => SimulatorCrane.Build(boomAngle, jibAngle: 250f));
            IXTELIXSingleton<LVCraneControlManager>.Instance.LoadCraneControlsFromServer("[{\"craneID\":\"C0\",\"joysticks\":[{\"slot\":1,\"joystick\":1,\"horizontalControl\":"
                + (int)VRJoystickActions.JIB1 + "},{\"slot\":2},{\"slot\":3},{\"slot\":4},{\"slot\":5},{\"slot\":6}]}]");
            Transform jib = SimulatorCrane.LevelObject(CraneLevel.JIB).transform;

            Joystick pqc = PlugJoystick(1);
            EngineHost.RunFrames(3);
            InputHost.Set(pqc.stick, new Vector2(0.44f, 0.9f));
            EngineHost.RunFrames(10);
            Assert.Equal(250f, jib.localEulerAngles.z, 3);
            InputHost.Set(pqc.stick, FullRight);
            EngineHost.RunFrames(10);
            Assert.True(jib.localEulerAngles.z > 250.1f, "jib at " + jib.localEulerAngles.z);
        }

        // Crane data and controls reach every crane's controls: the cab keeps to its own crane's swing limits and glide.
        [Fact]
        public void Another_cranes_swing_settings_leave_the_cab_alone()
        {
            OpenSimulator(() => SimulatorCrane.Build());
            new GameObject("C1").AddComponent<LVCraneData>().CreateCraneData(new MyCraneParameter
            {
                id = "C1", description = new MyCraneDetailsParameter { minSwingAngle = 90f, maxSwingAngle = 180f }, boomModes = new string[0], boomConfigs = new BoomConfigParameter[0]
            });
            // The defaults put the cab swing on joystick 1's stick, sideways; this cab swings on freely once let go, the other doesn't.
            IXTELIXSingleton<LVCraneControlManager>.Instance.LoadCraneControlsFromServer("[{\"craneID\":\"C0\",\"cabFreeSwing\":true},{\"craneID\":\"C1\"}]");
            Transform cab = SimulatorCrane.LevelObject(CraneLevel.SLEWING).transform;

            Joystick pqc = PlugJoystick(1);
            EngineHost.RunFrames(3);
            InputHost.Set(pqc.stick, FullRight);
            EngineHost.RunFrames(10);
            float swung = cab.localEulerAngles.y;
            Assert.True(swung > 0.01f);
            InputHost.Set(pqc.stick, Rest);
            EngineHost.RunFrames(5);
            Assert.True(cab.localEulerAngles.y > swung);
        }

        // A crane that swings from -90 to 90 degrees: its cab, 10 degrees left of ahead (350), swings right, inside its range.
        [Fact]
        public void A_cab_left_of_ahead_swings_inside_a_range_through_zero()
        {
            GameObject crane = null;
            OpenSimulator(() => crane = SimulatorCrane.Build());
            crane.GetComponent<LVCraneData>().CreateCraneData(new MyCraneParameter
            {
                id = "C0", description = new MyCraneDetailsParameter { minSwingAngle = -90f, maxSwingAngle = 90f }, boomModes = new string[0], boomConfigs = new BoomConfigParameter[0]
            });
            IXTELIXSingleton<LVCraneControlManager>.Instance.LoadCraneControlsFromServer("[{\"craneID\":\"C0\"}]");
            Transform cab = SimulatorCrane.LevelObject(CraneLevel.SLEWING).transform;
            cab.localEulerAngles = new Vector3(0f, 350f, 0f);

            Joystick pqc = PlugJoystick(1);
            EngineHost.RunFrames(3);
            InputHost.Set(pqc.stick, FullRight);
            EngineHost.RunFrames(10);
            Assert.True(cab.localEulerAngles.y > 350.01f, "cab at " + cab.localEulerAngles.y);
        }

        // The hoist (the default mapping: joystick 2 pushed forward) pays the hoist line out; released, the line stops.
        [Fact]
        public void The_hoist_stick_pays_out_the_hoist_line()
        {
            OpenSimulator(() => SimulatorCrane.Build());
            SimulatorCrane.Hoist();
            Filo.Cable line = Object.FindObjectOfType<Filo.Cable>();
            IXTELIXSingleton<LVCraneControlManager>.Instance.LoadCraneControlsFromServer("[{\"craneID\":\"C0\"}]");

            Joystick pqc = PlugJoystick(2);
            EngineHost.RunFrames(3);
            InputHost.Set(pqc.stick, FullForward);
            EngineHost.RunFrames(10);
            Assert.True(line.links[1].cableSpawnSpeed > 0f);
            InputHost.Set(pqc.stick, Rest);
            EngineHost.RunFrames(3);
            Assert.Equal(0f, line.links[1].cableSpawnSpeed);
        }
    }
}
