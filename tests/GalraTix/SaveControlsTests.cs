using System.Linq;
using GalraTix;
using UnityEngine;
using Xunit;

namespace Tests.GalraTix
{
    // Saving a crane's controls as the configuration panel saves them: posted to the plan on the server (without the
    // sticks' live readings), and fetched back onto the crane; controls the server flags with a mapping error are kept on
    // this machine instead, and come back from there.
    public class SaveControlsTests : SimulatorTest
    {
        /// <summary>
        /// Set by OpenWithControls and used by the helpers of each test.
        /// </summary>
        LVCraneControlManager manager;
        LVCraneController controller;

        void OpenWithControls(string serverControls)
        {
            GameObject crane = null;
            OpenSimulator(() => crane = SimulatorCrane.Build());
            lock (Server.Store) Server.Store.Plan(URILibrary.CurrentLiftPlanID).Panels["LVUserSetControls"] = serverControls;
            manager = IXTELIXSingleton<LVCraneControlManager>.Instance;
            controller = crane.GetComponent<LVCraneController>();
            manager.SendMessage("GetCraneDataFromTheServer");
            // The defaults put a joystick on Right1, so its assignment shows the fetched controls
            // are on the crane.
            Assert.True(EngineHost.RunUntil(() => controller.IsSlotAssigned(VRJoystickSlot.Right1)));
        }

        // The panel's change: joystick 4 on the first left slot, hoisting and booming, its first button the horn.
        void ChangeAndSave()
        {
            controller.SetJoyStickConfig(new LVCraneController.JoystickConfig(VRJoystickSlot.Left1)
            {
                joystick = VRJoystick.JOYSTICK_4,
                verticalControl = VRJoystickActions.HOIST,
                horizontalControl = VRJoystickActions.BOOM
            });
            // On the first left slot the first button is the horn; the second and third do
            // nothing.
            controller.SetButtonConfig(VRJoystickSlot.Left1, VRJoystick.JOYSTICK_4, VRButtonActions.HORN, VRButtonActions.NONE, VRButtonActions.NONE);
            CraneControlsParameter controls = manager.GetCraneControls(0);
            // A live reading put on the saved copy, so the test can check it is not posted and
            // comes back as zero.
            controls.joysticks[0].value = new Vector2(0.5f, 0.5f);
            manager.SaveCraneControlsToServer(0, controls);
            // The outcome of this wait is not asserted; each test checks the store itself
            // afterwards.
            EngineHost.RunUntil(() => { lock (Server.Store) return Server.Store.Requests.Any(r => r.Method == "POST" && r.Path.EndsWith("LVUserSetControls")); }, 60);
            // Meanwhile the crane is back on the defaults.
            manager.LoadCraneControlsFromServer("[{\"craneID\":\"C0\"}]");
            Assert.Equal(VRJoystick.JOYSTICK_1, Left1().joystick);
        }

        LVCraneController.Joystick Left1()
        {
            controller.TryGetJoystick(VRJoystickSlot.Left1, out LVCraneController.Joystick joystick);
            return joystick;
        }

        [Fact]
        public void Saved_controls_are_posted_to_the_plan_and_fetched_back_onto_the_crane()
        {
            OpenWithControls("[{\"craneID\":\"C0\"}]");
            ChangeAndSave();

            string posted;
            lock (Server.Store) posted = Server.Store.Plan(URILibrary.CurrentLiftPlanID).Panels["LVUserSetControls"];
            // Joystick 4 is posted as the number 4.
            Assert.Contains("\"joystick\":4", posted);
            Assert.DoesNotContain("\"value\"", posted);
            Assert.DoesNotContain("useVerticalAlt", posted);

            manager.SendMessage("GetCraneDataFromTheServer");
            Assert.True(EngineHost.RunUntil(() => Left1().joystick == VRJoystick.JOYSTICK_4));
            Assert.Equal(VRJoystickActions.HOIST, Left1().verticalControl);
            Assert.Equal(VRJoystickActions.BOOM, Left1().horizontalControl);
            Assert.Equal(VRButtonActions.HORN, Left1().button1);
            Assert.Equal(Vector2.zero, Left1().value);
        }

        [Fact]
        public void Controls_the_server_flags_as_a_mapping_error_are_kept_on_this_machine_and_loaded_back_from_it()
        {
            const string Flagged = "[{\"craneID\":\"C0\",\"mapError\":true}]";
            OpenWithControls(Flagged);
            ChangeAndSave();
            // The server's copy is unchanged: the change was not posted over it.
            lock (Server.Store) Assert.Equal(Flagged, Server.Store.Plan(URILibrary.CurrentLiftPlanID).Panels["LVUserSetControls"]);

            manager.SendMessage("GetCraneDataFromTheServer");
            // The change comes back though the server's copy lacks it.
            Assert.True(EngineHost.RunUntil(() => Left1().joystick == VRJoystick.JOYSTICK_4));
            Assert.Equal(VRJoystickActions.HOIST, Left1().verticalControl);
            Assert.Equal(VRButtonActions.HORN, Left1().button1);
        }
    }
}
