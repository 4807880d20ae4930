using Battlehub.RTEditor;
using UnityEngine;
using Xunit;

namespace Tests.Panels
{
    // The path every networked menu takes (NetworkedPanelManager), through the quick lift setup's first page.
    public class NetworkedPanelTests : PanelTest
    {
        [Fact]
        public void A_menu_shows_the_servers_data_posts_a_users_edit_as_its_parameter_and_reads_it_back()
        {
            Seed("QuickLiftSetupPg1", "{\"loadWeight\":12000,\"loadHeight\":10,\"liftRadius\":40,\"loadShape\":1,\"partsOfLine\":2,"
                + "\"height\":{\"value\":4,\"visible\":true},\"width\":{\"value\":6,\"visible\":true},\"length\":{\"value\":8,\"visible\":true},"
                + "\"diameter\":{\"value\":0,\"visible\":false},\"size\":{\"value\":0,\"visible\":false}}");

            GameObject panel = OpenMenu("QLSPg1", "QuickLiftSetupPg1");

            Assert.Same(panel.GetComponent<PanelManager>(), GlobalSettings.ActivePanelManager);
            Assert.Same(Menus.QLSPg1, _3DLPMenusLibrary.ActiveMenu);
            Assert.Equal(12000f, Shown(panel, "LoadWeightEditor"));
            Assert.Equal(40f, Shown(panel, "LiftRadiusEditor"));
            Assert.Equal(8f, Shown(panel, "LoadDimLengthEditor"));
            Assert.Equal(2f, Shown(panel, "PartsOfLineEditor"));
            Assert.False(Part<NovaEditors.NumberEditor>(panel, "LoadDimDiameterEditor").gameObject.activeSelf);
            Assert.True(Part<NovaSamples.UIControls.Button>(panel, "NextButton").Interactable);

            // The user types a new load height: the whole page goes to the server as the panel's parameter.
            int gets = Requests("GET", "QuickLiftSetupPg1");
            Edit(panel, "LoadHeightEditor", 25);
            var body = AwaitPost("QuickLiftSetupPg1", b => Same(At(b, "loadHeight"), 25));
            Assert.True(Same(At(body, "loadWeight"), 12000));
            Assert.True(Same(At(body, "width.value"), 6));
            Assert.True(Same(At(body, "partsOfLine"), 2));
            Assert.True(Same(At(body, "loadShape"), 1));

            // The post's reply makes the panel read its data back, and it shows what the server kept.
            Assert.True(EngineHost.RunUntil(() => Requests("GET", "QuickLiftSetupPg1") > gets));
            EngineHost.RunFrames(5);
            Assert.Equal(25f, Shown(panel, "LoadHeightEditor"));

            // A second edit is posted too: the send after the first one cleared its flag.
            Edit(panel, "LoadWeightEditor", 9000);
            AwaitPost("QuickLiftSetupPg1", b => Same(At(b, "loadWeight"), 9000) && Same(At(b, "loadHeight"), 25));

            // The Next button leads to the next page, which replaces this one and asks for its own data.
            Seed("QuickLiftSetupPg2", "{\"riggingType\":0,\"leg1Length\":{\"value\":15}}");
            int pg2 = Requests("GET", "QuickLiftSetupPg2");
            Click(panel, "NextButton");
            Assert.True(EngineHost.RunUntil(() => Requests("GET", "QuickLiftSetupPg2") > pg2));
            EngineHost.RunFrames(5);
            Assert.True(panel == null);
            Assert.Same(Menus.QLSPg2, _3DLPMenusLibrary.ActiveMenu);
            Assert.Equal(15f, Shown(Menus.QLSPg2.MenuPanelObj, "LegLength"));

            // The closed page no longer takes its command: an edit of page 2 reaches page 2's address only.
            Edit(Menus.QLSPg2.MenuPanelObj, "LegLength", 18);
            AwaitPost("QuickLiftSetupPg2", b => Same(At(b, "leg1Length.value"), 18));
            Assert.True(Same(At(AwaitPost("QuickLiftSetupPg1"), "loadWeight"), 9000));
        }
    }
}
