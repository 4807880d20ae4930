using System.Collections.Generic;
using System.Linq;
using Nova;
using NovaSamples.UIControls;
using UnityEngine;
using Xunit;

namespace Tests.Panels
{
    // Menus that work with the scene and with lists: the 3D-object catalogue behind its licence, the jobsite object
    // being edited, the measuring tool's dimensions, clearances, picking a crane from results or charts, the import
    // list behind the corporate account.
    public class PanelSceneTests : PanelTest
    {
        protected override void BeforeScene()
        {
            // The server's object catalogue, which the 3DLP scene loads as it starts: one object for credits, one free.
            lock (Server.Store) Server.Store.ObjectCatalogues[""] = "[{\"filename\":\"Dump Truck\",\"category\":\"Vehicles\",\"subCategory\":\"Trucks\",\"price\":10},"
                + "{\"filename\":\"Traffic Cone\",\"category\":\"Vehicles\",\"subCategory\":\"Trucks\",\"price\":0}]";
        }

        static void RunScript(params string[] lines)
        {
            IXTELIXSingleton<CommLineIn>.Instance.ExecuteCommands(string.Join("\n", lines.Select(l => l + " ")));
            EngineHost.RunFrames(5);
        }

        // The account's object licence has no date (the stand-in grants none and sells nothing): the catalogue says so,
        // an object for credits can only be bought (which opens the purchase page), a free one can be placed.
        [Fact]
        public void The_object_catalogue_holds_back_paid_objects_without_an_object_licence()
        {
            Assert.True(EngineHost.RunUntil(() => IXTELIXSingleton<ServerObjectsManager>.Instance.DTOObjects.Count == 2));
            int purchases = Requests("GET", "PurchasedObjectInfo");
            Menus.DTOObjects3DLP.LoadMenu();
            GameObject catalogue = Menus.DTOObjects3DLP.MenuPanelObj;
            Assert.True(EngineHost.RunUntil(() => Requests("GET", "PurchasedObjectInfo") > purchases));
            EngineHost.RunFrames(5);

            Assert.True(Part<UIBlock2D>(catalogue, "licenseMessageParent").gameObject.activeSelf);
            Assert.False(Part<TextBlock>(catalogue, "expirationDateText").gameObject.activeSelf);

            Edit(catalogue, "ObjectCategory", ((int)NovaEditors.DTOModels3DLP.DTOCategory.Vehicles).ToString());
            EngineHost.RunFrames(2);
            var objects = catalogue.GetComponentsInChildren<ItemView>().Select(v => v.Visuals).OfType<DTOButtonVisuals>().ToList();
            Assert.Equal(2, objects.Count);
            DTOButtonVisuals paid = objects.Single(o => o.cost.gameObject.activeSelf);
            DTOButtonVisuals free = objects.Single(o => !o.cost.gameObject.activeSelf);
            Assert.False(paid.addObjectButton.Interactable);
            Assert.Equal("Credits: 10", paid.cost.Text);
            Assert.True(paid.purchaseButton.gameObject.activeSelf);
            Assert.True(free.addObjectButton.Interactable);
            Assert.Equal("Traffic Cone", free.buttonLabel.Text);

            paid.purchaseButton.SimulateClick();
            Assert.EndsWith("/Account/PurchaseCredits.aspx", EngineHost.OpenedUrls.Last());
            Assert.False(paid.addObjectButton.Interactable);
        }

        // The jobsite menu edits the selected object: an edit line for the selected object shows it in the menu, and a
        // typed size goes to the page (the editors of sizes the object has no use for stay hidden).
        [Fact]
        public void The_jobsite_menu_shows_the_selected_object_and_sends_its_edit_to_the_page()
        {
            GameObject panel = OpenMenu("JobsiteMenu");
            RunScript("SetViewMode: {\"ViewMode\":0}", "AddObject: {\"Type\":\"Box\",\"ID\":7,\"Parent\":\"Jobsite\",\"Description\":\"Shed\",\"Length\":40,\"Width\":20,\"Height\":12}");
            RunScript("SelectObject: {\"ID\":\"7\"}");
            RunScript("EditObject: {\"ID\":7,\"Width\":20}");
            Assert.Equal("Shed", Shown(panel, "ObjectName"));
            Assert.Equal(40f, Shown(panel, "ObjectLength"));
            Assert.Equal(20f, Shown(panel, "ObjectWidth"));
            Assert.False(Part<NovaEditors.NumberEditor>(panel, "ObjectDiameter").gameObject.activeInHierarchy);
            Assert.False(Part<Button>(panel, "Change3DObjectButton").gameObject.activeInHierarchy);

            int calls;
            lock (Server.Store) calls = Plan.UpdateCalls.Count;
            Edit(panel, "ObjectLength", "55");
            Assert.True(EngineHost.RunUntil(() => { lock (Server.Store) return Plan.UpdateCalls.Skip(calls).Any(c => c.StartsWith("ObjectSettingEdited(") && c.Contains("\"Length\":55")); }));

            // Opened again while the object is still selected, the menu shows it again.
            panel = OpenMenu("JobsiteMenu");
            Assert.Equal("Shed", Shown(panel, "ObjectName"));
            Assert.Empty(Exceptions);
        }

        // In metric units too, the duplicate's Copies field counts (no unit): two typed copies make two copies.
        [Fact]
        public void The_jobsite_menu_duplicates_the_selected_object_as_many_times_as_typed_in_metric_units()
        {
            RunScript("EditSettings: {\"Units\":1}", "SetViewMode: {\"ViewMode\":0}",
                "AddObject: {\"Type\":\"Box\",\"ID\":7,\"Parent\":\"Jobsite\",\"Length\":40,\"Width\":20,\"Height\":12}", "SelectObject: {\"ID\":\"7\"}");
            GameObject panel = OpenMenu("JobsiteMenu");
            int boxes = Jobsite.Instance.GetComponentsInChildren<BoxObjectLogic>().Length;
            Edit(panel, "Copies", "2");
            Assert.Equal("2", Part<NovaEditors.NumberEditor>(panel, "Copies").GetComponentInChildren<TextField>(true).Text.TrimEnd());
            Click(panel, "DuplicateObjectXBackButton");
            EngineHost.RunFrames(20);
            Assert.Equal(boxes + 2, Jobsite.Instance.GetComponentsInChildren<BoxObjectLogic>().Length);
        }

        // In metric units a field's limit, set in feet, holds the feet the server sends back: a 50 ft length under a
        // 100 ft limit stays 50 ft after another field's edit refreshes the load menu.
        [Fact]
        public void A_limited_length_keeps_the_servers_feet_when_the_load_menu_refreshes_in_metric_units()
        {
            RunScript("EditSettings: {\"Units\":1}");
            Seed("LoadProps", "{\"loadType\":1,\"length\":50,\"divLength\":true,\"imageList\":{\"listText\":[\"none\"],\"selectedIndex\":0}}");
            GameObject panel = OpenMenu("LoadPage", "LoadProps");
            NovaEditors.NumberEditor length = Part<NovaEditors.NumberEditor>(panel, "Length");
            Player.Own.Set(length, "useMax", true);
            Player.Own.Set(length, "maxValue", 100f);
            int gets = Requests("GET", "LoadProps");
            Edit(panel, "CenterZ", "2");
            Assert.True(EngineHost.RunUntil(() => Requests("GET", "LoadProps") > gets));
            EngineHost.RunFrames(5);
            Assert.Equal(50f, length.GetValue());
        }

        // An image upload with scaling on whose file browser is cancelled leaves no spinner waiting for a texture.
        [Fact]
        public void Cancelling_the_image_upload_browser_with_scaling_on_leaves_no_spinner()
        {
            OpenMenu("JobsiteMenu");
            GameObject popup = UploadImagePopup.CreateNew().gameObject;
            Part<Toggle>(popup, "scaleImageToggle").ToggledOn = true;
            Click(popup, "uploadButton");
            EngineHost.RunFrames(2);
            Assert.Null(Object.FindFirstObjectByType<ProgressDialog>());
            Assert.Empty(Exceptions);
        }

        // A message closed with "do not show again" ticked is not shown when it is made again.
        [Fact]
        public void A_message_closed_with_do_not_show_again_ticked_does_not_show_again()
        {
            const string message = "Check the ground bearing.";
            PlayerPrefs.DeleteKey("PopUp_Message_" + message);
            DialogPopUp.CreateNew(message).AddCloseButton("OK");
            EngineHost.RunFrames(2);
            Assert.Null(Player.UserInput.Click("DoNotShow/Toggle"));
            Assert.Null(Player.UserInput.Click("Buttons/OK"));
            EngineHost.RunFrames(2);
            Assert.DoesNotContain(message, Dialogs());

            DialogPopUp.CreateNew(message).AddCloseButton("OK");
            EngineHost.RunFrames(2);
            Assert.DoesNotContain(message, Dialogs());
            PlayerPrefs.DeleteKey("PopUp_Message_" + message);
        }

        // Each dimension drawn with the measuring tool gets a row in its menu; the menu's button starts a new one.
        [Fact]
        public void The_measuring_tool_lists_each_dimension_and_starts_a_new_one()
        {
            GameObject panel = OpenMenu("MeasurementTool");
            Assert.Empty(panel.GetComponentsInChildren<NovaEditors.MeasuringToolToggler>());
            RunScript("SetViewMode: {\"ViewMode\":0}",
                "AddObject: {\"Type\":\"Dimension\",\"ID\":41,\"Parent\":\"Jobsite\",\"X1\":0,\"Y1\":1,\"Z1\":0,\"X2\":30,\"Y2\":1,\"Z2\":40,\"Text\":\"@A 1#\"}");
            var rows = panel.GetComponentsInChildren<NovaEditors.MeasuringToolToggler>();
            Assert.Single(rows);
            Assert.StartsWith("41_", rows[0].name);

            DrawMeasurement tool = Object.FindObjectOfType<DrawMeasurement>();
            Click(panel, "customDimensionButton");
            Assert.Equal("DRAWING_LINE", Private(tool, "customDimensionSelection").ToString());
        }

        // Clearances are off while the plan's settings say so; turning them on is told to the server.
        [Fact]
        public void The_clearance_menu_turns_clearances_on_and_tells_the_server()
        {
            GameObject panel = OpenMenu("Clearances");
            var world = panel.GetComponent<NovaEditors.ClearancesToWorldPanelManager>();
            GameObject show = ((Component)Private(world, "m_ShowClearances")).gameObject;
            Assert.False((bool)Shown(panel, show.name));
            Assert.False(((GameObject)Private(world, "clearancesDataContainer")).activeSelf);

            int calls;
            lock (Server.Store) calls = Plan.UpdateCalls.Count;
            Edit(show.transform.parent.gameObject, show.name, "true");
            Assert.True(((GameObject)Private(world, "clearancesDataContainer")).activeSelf);
            Assert.True(EngineHost.RunUntil(() => { lock (Server.Store) return Plan.UpdateCalls.Skip(calls).Any(c => c.Contains("SettingEdited") && c.Contains("CheckClearances")); }));
        }

        // Results come twenty to a page; picking a crane on a later page picks that crane, and the simulation opens.
        [Fact]
        public void A_crane_picked_from_a_later_page_of_results_is_the_one_posted()
        {
            string results = string.Join(",", Enumerable.Range(0, 25).Select(i => "{'make':'Make" + i + "','model':'M','loadChartDescription':{'boom':'XX'},'craneConfig':{}}"));
            string sponsored = string.Join(",", Enumerable.Range(0, 25).Select(i => "false"));
            Seed("SearchResults", ("{'chartsFoundText':'25 charts','showSearchDetails':{'value':false},'searchResults':[" + results + "],'craneIsSponsored':[" + sponsored + "]}").Replace('\'', '"'));
            GameObject panel = OpenMenu("SearchResults", "SearchResults");

            Click(panel, "NextPage");
            var rows = panel.GetComponentsInChildren<ItemView>().Select(v => v.Visuals).OfType<SearchResultVisuals>().ToList();
            Assert.Equal(5, rows.Count);
            Assert.Equal("Make20 M", rows[0].crane.Text);
            rows[0].selectButton.SimulateClick();

            AwaitPost("SearchResults", b => Same(At(b, "resultIndex"), 20));
            Assert.True(EngineHost.RunUntil(() => _3DLPMenusLibrary.ActiveMenu == Menus.LiftSimulation));
        }

        // A load chart picked from the crane configuration's list is opened on the server, then the simulation shows.
        [Fact]
        public void A_load_chart_picked_in_the_crane_configuration_is_opened_on_the_server()
        {
            RunScript("AddCrane: {\"ID\":\"C0\"}", "SetCurrentCrane: {\"ID\":\"C0\"}");
            Seed("CraneConfiguration", ("{'primaryLoadChartToggle':{'value':true},'secondaryLoadChartToggle':{'value':false},'craneMakeList':{'listText':['All']},"
                + "'craneModelList':{'listText':['GMK5250']},'boomAngle':{'listText':['Any']},'boomLength':{'listText':['60']},'jibLength':{'listText':['0']},"
                + "'jibOffset':{'listText':['0']},'upperJibLength':{'listText':['0']},'mastLength':{'listText':['0']},"
                + "'loadChartList':[{'boomDescription':'60 ft','chartIDDescription':'7','path':'Grove/GMK5250','fileName':'chart7.xml'},{'boomDescription':'80 ft','chartIDDescription':'9','path':'Grove/GMK5250','fileName':'chart9.xml'}]}").Replace('\'', '"'));
            GameObject panel = OpenMenu("CraneConfiguration", "CraneConfiguration");

            var charts = panel.GetComponentsInChildren<ItemView>().Select(v => v.Visuals).OfType<CraneConfigVisuals>().ToList();
            Assert.Equal(2, charts.Count);
            charts[1].selectButton.SimulateClick();

            AwaitPost("OpenLoadChart", b => Same(At(b, "fileName"), "chart9.xml") && Same(At(b, "path"), "Grove/GMK5250"));
            Assert.True(EngineHost.RunUntil(() => _3DLPMenusLibrary.ActiveMenu == Menus.LiftSimulation));
        }

        // Each manufacturer gets one toggle however often the server's list comes back; choosing one narrows the
        // models the server offers.
        [Fact]
        public void Choosing_a_manufacturer_asks_the_server_for_its_models()
        {
            Seed("SearchChooseCrane", "{\"filter\":{\"visible\":true},\"craneMakeList\":{\"listText\":[\"Grove\",\"Liebherr\"]},\"craneModelList\":[],\"cranesToSearch\":[]}");
            GameObject panel = OpenMenu("SearchSpecificCranes", "SearchChooseCrane");
            panel.GetComponent<Battlehub.RTEditor.PanelManager>().RequestServerUpdate();
            EngineHost.RunFrames(10);
            Assert.Equal(2, Part<Transform>(panel, "Manufacturer").GetComponentsInChildren<Toggle>(true).Length);
            Toggle liebherr = panel.GetComponentsInChildren<Toggle>(true).Single(t => t.GetComponentInChildren<TextBlock>() != null && t.GetComponentInChildren<TextBlock>().Text == "Liebherr");
            liebherr.ToggledOn = true;
            AwaitPost("SearchChooseMake", b => Same(At(b, "craneMakeList.selectedIndex"), 1));
        }

        // Importing a plan is a corporate feature: for another account the list stays empty, and the server's answer to
        // the import's settings refuses it (the wait closes, the refusal shows, nothing is imported).
        [Fact]
        public void Import_lists_no_plans_for_an_account_that_is_not_corporate()
        {
            Seed("ImportLiftPlanSettings", "{\"userText\":{},\"userList\":{\"listText\":[\"tester\"]},\"recentLP\":true,\"lpList\":{\"listText\":[\"Tower\",\"Bridge\"],\"selectedIndex\":1},"
                + "\"errorMessage\":\"Importing is for corporate accounts.\"}");
            GameObject panel = OpenMenu("ImportLiftPlan", "ImportLiftPlanSettings");
            Assert.Equal(0, Part<ListView>(panel, "LiftPlanSection").DataSourceItemCount);

            int posts = Requests("POST", "ImportLiftPlan");
            Click(panel, "ImportLiftPlanButton");
            Assert.True(EngineHost.RunUntil(() => Dialogs().Contains("Importing is for corporate accounts.") && !Dialogs().Contains(ImportWait)));
            Assert.Equal(posts, Requests("POST", "ImportLiftPlan"));
        }

        // A corporate account (the plan's settings say so) sees the plans and imports the one it picks.
        [Fact]
        public void A_corporate_account_imports_the_plan_it_picks()
        {
            RunScript("EditSettings: {\"IsCorporateAccount\":true}");
            Seed("ImportLiftPlanSettings", "{\"userText\":{},\"userList\":{\"listText\":[\"tester\"]},\"recentLP\":true,\"lpList\":{\"listText\":[\"Tower\",\"Bridge\"],\"selectedIndex\":-1}}");
            GameObject panel = OpenMenu("ImportLiftPlan", "ImportLiftPlanSettings");
            var plans = panel.GetComponentsInChildren<ItemView>().Select(v => v.Visuals).OfType<SelectPlanVisuals>().ToList();
            Assert.Equal(new[] { "Tower", "Bridge" }, plans.Select(p => p.Label.Text));

            plans[1].toggle.ToggledOn = true;
            Click(panel, "ImportLiftPlanButton");
            AwaitPost("ImportLiftPlan", b => Same(At(b, "lpList.selectedIndex"), 1) && Same(At(b, "recentLP"), true));
            Assert.True(EngineHost.RunUntil(() => !Dialogs().Contains(ImportWait)));
            Assert.Empty(Exceptions);
        }

        // The start page's Import Sketch Plan opens the sketchpad plans; the one picked is imported with the parts ticked.
        [Fact]
        public void The_start_page_imports_the_sketch_a_corporate_account_picks()
        {
            RunScript("EditSettings: {\"IsCorporateAccount\":true}");
            Seed("ImportSketchSettings", "{\"userText\":{},\"userList\":{},\"recentSketch\":false,\"sketchList\":{\"listText\":[\"Yard\",\"Pier\"],\"selectedIndex\":-1},\"craneLocation\":true}");
            Assert.Null(Player.UserInput.Click("ImportSketchPlanButton"));
            Assert.Same(Menus.ImportSketch, _3DLPMenusLibrary.ActiveMenu);
            GameObject panel = Menus.ImportSketch.MenuPanelObj;
            Assert.True(EngineHost.RunUntil(() => panel.GetComponentsInChildren<ItemView>().Length == 2));
            var plans = panel.GetComponentsInChildren<ItemView>().Select(v => v.Visuals).OfType<SelectPlanVisuals>().ToList();
            Assert.Equal(new[] { "Yard", "Pier" }, plans.Select(p => p.Label.Text));
            Assert.Equal(true, Shown(panel, "CraneLocation"));

            plans[0].toggle.ToggledOn = true;
            Edit(panel, "LoadDimensions", "true");
            Click(panel, "ImportLiftPlanButton");
            AwaitPost("ImportSketch", b => Same(At(b, "sketchList.selectedIndex"), 0) && Same(At(b, "craneLocation"), true) && Same(At(b, "loadDimensions"), true)
                && Same(At(b, "recentSketch"), false));
            Assert.True(EngineHost.RunUntil(() => !Dialogs().Contains(ImportWait)));
            Assert.Empty(Exceptions);
        }

        const string ImportWait = "Please wait while we import the plan.";

        // The messages of the dialogs open on screen.
        static IEnumerable<string> Dialogs()
        {
            return Object.FindObjectsOfType<DialogPopUp>().Select(d => d.transform.Find("Message").GetComponent<TMPro.TextMeshProUGUI>().text);
        }
    }
}
