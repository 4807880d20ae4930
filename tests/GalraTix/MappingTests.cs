using Battlehub.RTEditor;
using GalraTix;
using UnityEngine;
using Xunit;

namespace Tests.GalraTix
{
    // The joystick mapping: the crane's controls come from the server as the program saved them (actions and buttons as
    // numbers), reach the crane's controller and are changed in the joystick configuration panel.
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

            // The configuration panel, opened for the crane, shows the slot's mapping; the stick's vertical action and first
            // button chosen there reach the controller and, the panel closed, are saved with the crane's controls.
            IXTELIXSingleton<LVCranesManager>.Instance.ActiveCraneInMenusData = crane.GetComponent<LVCraneData>();
            JoystickConfigPanel panel = Object.FindObjectOfType<JoystickConfigPanel>(true);
            panel.gameObject.SetActive(true);
            panel.Init();
            EngineHost.RunFrames(1);
            EnumEditor vertical = GameObject.Find("LJoy1VerticalAxis").GetComponent<EnumEditor>();
            Assert.Equal("JIB1", vertical.m_input.options[vertical.m_input.value].text);
            Choose(vertical, "HOIST");
            Choose(GameObject.Find("LJoy1Button1").GetComponent<EnumEditor>(), "HORN");
            EngineHost.RunFrames(2);
            controller.TryGetJoystick(VRJoystickSlot.Left1, out left);
            Assert.Equal(VRJoystickActions.HOIST, left.verticalControl);
            Assert.Equal(VRJoystickActions.CAB_SWING, left.horizontalControl);
            Assert.Equal(VRButtonActions.HORN, left.button1);
            panel.gameObject.SetActive(false);
            LVCraneController.Joystick saved = manager.GetCraneControls(0).joysticks[0];
            Assert.Equal(VRJoystick.JOYSTICK_3, saved.joystick);
            Assert.Equal(VRJoystickActions.HOIST, saved.verticalControl);
            Assert.Equal(VRButtonActions.HORN, saved.button1);
        }

        // The menu key (M) shows the cab's displays of the slots that have a joystick (by the defaults, joystick 1 on the
        // first left slot, none on the second) and hides them again.
        [Fact]
        public void The_menu_key_shows_the_cab_displays_of_the_slots_with_a_joystick_and_hides_them()
        {
            OpenSimulator(() => SimulatorCrane.Build());
            IXTELIXSingleton<LVCraneControlManager>.Instance.LoadCraneControlsFromServer("[{\"craneID\":\"C0\"}]");
            CanvasGroup left1 = GameObject.Find("CabControlsLeft1").GetComponent<CanvasGroup>();
            CanvasGroup left2 = GameObject.Find("CabControlsLeft2").GetComponent<CanvasGroup>();
            EngineHost.RunFrames(2);
            Assert.Equal(0f, left1.alpha);

            PressMenuKey();
            Assert.True(EngineHost.RunUntil(() => left1.alpha == 1f));
            Assert.Equal(0f, left2.alpha);
            EngineHost.RunFrames(2);
            PressMenuKey();
            Assert.True(EngineHost.RunUntil(() => left1.alpha == 0f));
        }

        static void PressMenuKey()
        {
            Input.SetKey(KeyCode.M, true);
            EngineHost.RunFrames(1);
            Input.SetKey(KeyCode.M, false);
        }

        static void Choose(EnumEditor editor, string option)
        {
            editor.SetInputValue(editor.m_input.options.FindIndex(o => o.text == option));
        }
    }
}
