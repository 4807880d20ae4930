using Battlehub.RTEditor;
using Rigging;
using UnityEngine;
using Xunit;

namespace Tests.Rigging
{
    public class RiggingSceneTests : RiggingTest
    {
        // The designer starts on its load setup menu, with the settings InitRD sends through the command line.
        [Fact]
        public void The_rigging_designer_opens_on_its_load_setup_menu()
        {
            NoExceptions();
            Assert.NotNull(SettingsManager.Instance.CurrentSettings);
            Assert.NotNull(Find<RiggingAdvancedLoadSetupPanelManager>());
        }

        // The Box button of the load setup menu builds a 5 ft box load on the ground, tracked in its own layer.
        [Fact]
        public void The_box_button_creates_a_load_tracked_in_a_layer()
        {
            Assert.Null(Player.UserInput.Send("RiggingAdvancedLoadSetupPanel(Clone)", "ChangeIntoBox", null));
            EngineHost.RunFrames(10);

            NoExceptions();
            LoadLogic load = Find<LoadLogic>();
            Assert.NotNull(load);
            Assert.Equal(1.524f, load.transform.localScale.x, 3);
            Assert.Equal(0.762f, load.transform.position.y, 3);
            RiggingLayer layer = Assert.Single(RiggingController.Instance.ActiveHookRiggingList);
            Assert.Equal(BaseLogic.LayerType.LOAD, layer.LayerDescription);
            Assert.Same(load, layer.LayerObjects[0]);
        }
    

        // The Add Hook button of the rigging details menu stands a hook above the load, in a hoist-line layer, and
        // opens the edit menu on it.
        [Fact]
        public void The_add_hook_button_builds_a_hook_above_the_load()
        {
            Player.UserInput.Send("RiggingAdvancedLoadSetupPanel(Clone)", "ChangeIntoBox", null);
            EngineHost.RunFrames(5);
            RiggingMenuDialog menu = Find<RiggingMenuDialog>();
            menu.SetMenuIndex((int)RiggingMenuDialog.RiggingMenus.RIGGING_DETAILS);
            EngineHost.RunFrames(2);

            Assert.Null(Player.UserInput.Send("RiggingDetailsPanel(Clone)", "CreateHook", null));
            EngineHost.RunFrames(5);

            NoExceptions();
            HookLogic hook = Find<HookLogic>();
            LoadLogic load = Find<LoadLogic>();
            Assert.Equal(load.transform.position.y + 5.334f, hook.transform.position.y, 3);
            Assert.Same(hook.gameObject, RiggingController.Instance.ActiveHook);
            Assert.Contains(RiggingController.Instance.ActiveHookRiggingList, l => l.LayerDescription == BaseLogic.LayerType.HOIST_LINE);
            Assert.Equal(RiggingMenuDialog.RiggingMenus.EDIT_RIGGING, menu.RiggingMenu);
        }
    }
}
