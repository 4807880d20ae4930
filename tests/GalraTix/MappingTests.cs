using GalraTix;
using UnityEngine;
using Xunit;

namespace Tests.GalraTix
{
    // The joystick mapping: the crane's controls come from the server as the program saved them (actions and buttons as
    // numbers), reach the crane's controller and are changed as the configuration panel changes them.
    public class MappingTests : SimulatorTest
    {
        const string Saved = "[{\"craneID\":\"C0\",\"numberLeftJoysticks\":1,\"numberRightJoysticks\":1,\"joysticks\":["
            + "{\"slot\":1,\"joystick\":3,\"verticalControl\":4,\"horizontalControl\":2,\"button1\":1,\"deadzone\":0.2,\"isActive\":true},"
            + "{\"slot\":2},{\"slot\":3},{\"slot\":4},{\"slot\":5},{\"slot\":6}]}]";

        [Fact]
        public void A_saved_mapping_is_loaded_onto_the_crane_and_changed_for_saving()
        {
            GameObject crane = null;
            OpenSimulator(() => crane = SimulatorCrane.Build());
            lock (Server.Store) Server.Store.Plan(URILibrary.CurrentLiftPlanID).Panels["LVUserSetControls"] = Saved;
            LVCraneControlManager manager = IXTELIXSingleton<LVCraneControlManager>.Instance;
            LVCraneController controller = crane.GetComponent<LVCraneController>();

            // Once every cab is in, the manager fetches the plan's crane controls.
            manager.SendMessage("GetCraneDataFromTheServer");
            Assert.True(EngineHost.RunUntil(() => controller.IsSlotAssigned(VRJoystickSlot.Left1)));
            controller.TryGetJoystick(VRJoystickSlot.Left1, out LVCraneController.Joystick left);
            Assert.Equal(VRJoystick.JOYSTICK_3, left.joystick);
            Assert.Equal(VRJoystickActions.JIB1, left.verticalControl);
            Assert.Equal(VRJoystickActions.CAB_SWING, left.horizontalControl);
            Assert.Equal(VRButtonActions.RELEASE_LOAD, left.button1);

            // The configuration panel sets a slot's stick and buttons on the controller, then saves the crane's controls.
            controller.SetJoyStickConfig(new LVCraneController.JoystickConfig(VRJoystickSlot.Left1)
            {
                joystick = VRJoystick.JOYSTICK_4,
                verticalControl = VRJoystickActions.HOIST,
                horizontalControl = VRJoystickActions.BOOM
            });
            controller.SetButtonConfig(VRJoystickSlot.Left1, VRJoystick.JOYSTICK_4, VRButtonActions.HORN, VRButtonActions.NONE, VRButtonActions.TELESCOPE_OUT);
            // What the panel then saves is the crane's controls as the manager holds them: the new mapping.
            LVCraneController.Joystick saved = manager.GetCraneControls(0).joysticks[0];
            Assert.Equal(VRJoystick.JOYSTICK_4, saved.joystick);
            Assert.Equal(VRJoystickActions.HOIST, saved.verticalControl);
            Assert.Equal(VRJoystickActions.BOOM, saved.horizontalControl);
            Assert.Equal(VRButtonActions.HORN, saved.button1);
            Assert.Equal(VRButtonActions.TELESCOPE_OUT, saved.button3);
        }
    }
}
