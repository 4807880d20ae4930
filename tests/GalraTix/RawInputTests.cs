using System.Collections.Generic;
using GalraTix;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Tests.GalraTix
{
    // The raw PQC readings as the crane controller gets them: PQStick rescales each stick around its rest reading and drops a
    // small wobble, JoystickFilter and PQButton keep each joystick's stick and buttons to its own actions.
    public class RawInputTests : SimulatorTest
    {
        [Fact]
        public void Each_joystick_reaches_only_its_own_slot_rescaled_and_without_wobble()
        {
            GameObject crane = null;
            OpenSimulator(() => crane = SimulatorCrane.Build());
            IXTELIXSingleton<LVCraneControlManager>.Instance
                .LoadCraneControlsFromServer("[{\"craneID\":\"C0\"}]");
            LVCraneController controller = crane.GetComponent<LVCraneController>();
            var sticks = new Dictionary<int, Vector2>();
            controller.joystickMovement += (index, value) => sticks[index] = value;
            var buttons = new List<(VRJoystickSlot, VRButtonActions, float)>();
            controller.buttonMovement += (slot, action, button, value) => { if (value != 0) buttons.Add((slot, action, value)); };

            Joystick first = PlugJoystick(1);
            Joystick second = PlugJoystick(2);
            // By the defaults joystick 1 sits in the first slot (index 0), joystick 2 in the fourth (Right1, index 3).
            InputHost.Set(first.stick, FullForward);
            EngineHost.RunFrames(2);
            Assert.Equal(Vector2.up * Time.fixedDeltaTime, sticks[0]);
            Assert.Equal(Vector2.zero, sticks[3]);

            // A raw reading just off rest is inside PQStick's dead zone: the stick reads as released.
            InputHost.Set(second.stick, Rest + new Vector2(0.01f, 0f));
            InputHost.Set(first.stick, Rest + new Vector2(0.01f, 0f));
            EngineHost.RunFrames(2);
            Assert.Equal(Vector2.zero, sticks[0]);
            Assert.Equal(Vector2.zero, sticks[3]);

            // Joystick 2's trigger is its first button, the horn by the defaults; joystick 1's buttons stay up.
            InputHost.Set(second.trigger, 1f);
            EngineHost.RunFrames(2);
            Assert.Contains((VRJoystickSlot.Right1, VRButtonActions.HORN, 1f), buttons);
            Assert.DoesNotContain(buttons, b => b.Item1 == VRJoystickSlot.Left1);
        }
    }
}
