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
    }
}
