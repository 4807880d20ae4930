using System.Linq;
using Nova;
using NovaSamples.UIControls;
using UnityEngine;
using Xunit;

namespace Tests.Panels
{
    // Menus whose job takes more than one page of data: a worksheet chosen before its data shows, rows made per item,
    // a capture counted image by image, the bar that is always on screen, the top menus, the colour picker.
    public class PanelFlowTests : PanelTest
    {
        [Fact]
        public void The_worksheet_menu_lists_the_worksheets_shows_the_chosen_one_and_posts_its_edits_and_resets()
        {
            Seed("CurrentWorksheet", "{\"worksheetNames\":[\"North\",\"South\"],\"currentWorksheetIndex\":-1}");
            Seed("WorksheetData", ("{'craneList':{'listText':['AC 100'],'selectedIndex':0},'workSheetName':'South','title':'Roof','customer':'ACME','jibInfoIsDifferent':{},"
                + "'jobInfoIsDifferent':{'text':''},'craneInfoIsDifferent':{'text':''},'liftInfoIsDifferent':{'text':''},'craneConfigIsDifferent':{'text':''},"
                + "'matInfoIsDifferent':{'text':''},'riggingListIsDifferent':{'text':''},'riggingList':''}").Replace('\'', '"'));
            GameObject panel = OpenMenu("CriticalLiftWorksheet", "CurrentWorksheet");

            var choice = Part<NovaEditors.DropDownEditor>(panel, "WorksheetSelection");
            Assert.Equal(new[] { "Select Worksheet", "North", "South" }, choice.GetOptions());

            // Choosing the second sheet tells the server its index (the placeholder is not a sheet), then its data shows.
            int gets = Requests("GET", "WorksheetData");
            Edit(panel, "WorksheetSelection", "2");
            AwaitPost("CurrentWorksheet", b => Same(At(b, "currentWorksheetIndex"), 1));
            Assert.True(EngineHost.RunUntil(() => Requests("GET", "WorksheetData") > gets));
            EngineHost.RunFrames(5);
            Assert.Equal("Roof", Shown(panel, "Title"));
            Assert.Equal("South", Shown(panel, "WorksheetLabel"));

            Edit(panel, "Customer", "ACME West");
            AwaitPost("WorksheetData", b => Same(At(b, "customer"), "ACME West") && Same(At(b, "title"), "Roof"));
            Edit(panel, "Project", "HX-12b");
            Edit(panel, "Sig3", "J. Ortiz");
            AwaitPost("WorksheetData", b => Same(At(b, "project"), "HX-12b") && Same(At(b, "sig3"), "J. Ortiz") && Same(At(b, "customer"), "ACME West"));

            Click(panel, "ResetMatInfo");
            AwaitPost("ResetWorksheet", b => Same(At(b, "reset"), 5));
        }

        // Each panel is reached by a click in the scene: the start page's buttons, each button of the home menu (the home
        // button shows it), and quick lift setup's last page leads on to the crane setup's options. On this new plan, whose
        // panels the server holds nothing for, none of them throws.
        [Fact]
        public void The_start_page_and_the_home_menu_open_their_panels_by_a_click()
        {
            foreach (var (button, menu) in new[] { ("QLSButton", Menus.QLSPg1), ("QCSButton", Menus.QuickCraneSetup), ("ALSButton", Menus.LoadPage),
                ("ChooseCraneButton", Menus.SearchSpecificCranes), ("ImportLiftPlanButton", Menus.ImportLiftPlan),
                ("ImportSketchPlanButton", Menus.ImportSketch) })
            {
                Assert.Same(Menus.StartPage, _3DLPMenusLibrary.ActiveMenu);
                Assert.Null(Player.UserInput.Click(button));
                Assert.Same(menu, _3DLPMenusLibrary.ActiveMenu);
                EngineHost.RunFrames(5);
                Assert.Null(Player.UserInput.Click("HomeButton"));
                Assert.Null(Player.UserInput.Click("StartPage"));
            }
            foreach (string home in new[] { "LoadPage", "Rigging", "JobsiteMenu", "CraneConfiguration", "LiftSimulation", "CraneLoads", "CraneMats", "TiltUpLift",
                "MultiCraneLift", "LoadChart", "LiftSummary", "Dimensions", "SnapShots", "Clearances", "MeasurementTool", "LiftPlanInfo", "Settings", "Preferences", "DTOObjects3DLP" })
            {
                // The rigging button opens advanced lift setup's rigging page (the server sees no error in the plan's load).
                MenuPanel menu = (MenuPanel)typeof(NovaEditors.MenuData).GetField(home == "Rigging" ? "ALSetupPg3" : home).GetValue(Menus);
                Assert.Null(Player.UserInput.Click("HomeButton"));
                Assert.Null(Player.UserInput.Click(home));
                Assert.True(EngineHost.RunUntil(() => _3DLPMenusLibrary.ActiveMenu == menu || menu == Menus.DTOObjects3DLP && menu.MenuPanelObj != null), home);
                EngineHost.RunFrames(5);
            }
            Assert.Empty(Exceptions);

            GameObject last = OpenMenu("QLSPg5", "QuickLiftSetupPg5");
            Click(last, "NextButton");
            Assert.Same(Menus.CraneSetupOptions, _3DLPMenusLibrary.ActiveMenu);
        }

        // A search started from the last setup page on a plan the server holds no progress for is done at once: the
        // results show none found, as the server holds none for this plan, nor its crane groups, makes or branches. A
        // search under way shows its progress and polls again until the server says it is done (here on the second poll).
        [Fact]
        public void A_crane_search_shows_its_progress_polls_until_done_then_the_results()
        {
            GameObject panel = OpenMenu("SearchSetupPg3", "SearchSetupPg3");
            Click(panel, "NextButton");
            Assert.True(EngineHost.RunUntil(() => _3DLPMenusLibrary.ActiveMenu == Menus.SearchResults));
            EngineHost.RunFrames(5);
            Assert.Null(Object.FindFirstObjectByType<ProgressDialog>());
            Assert.Equal(0, Requests("POST", "GenerateSearchResults"));
            Assert.Empty(Exceptions);

            Seed("GenerateSearchResults", "{\"status\":{\"searchIsDone\":false,\"progress\":1,\"maxProgress\":4}}");
            panel = OpenMenu("SearchSetupPg3", "SearchSetupPg3");
            Click(panel, "NextButton");
            Assert.True(EngineHost.RunUntil(() => Object.FindFirstObjectByType<ProgressDialog>() is ProgressDialog p && Part<TextBlock>(p.gameObject, "ProgressMessage").Text.StartsWith("Searching 1 of 4")));
            Seed("GenerateSearchResults", "{\"status\":{\"searchIsDone\":true,\"progress\":4,\"maxProgress\":4}}");
            Assert.True(EngineHost.RunUntil(() => _3DLPMenusLibrary.ActiveMenu == Menus.SearchResults));
            Assert.Equal(1, Requests("POST", "GenerateSearchResults"));
            EngineHost.RunFrames(5);
            Assert.True(SettingsManager.Instance.hasSearchResults);
            Assert.Empty(Part<ListView>(Menus.SearchResults.MenuPanelObj, "SearchResults").GetDataSource<BackendUIModel.SearchResultModel>());
            Assert.Null(Object.FindFirstObjectByType<ProgressDialog>());
            Assert.Empty(Exceptions);
        }

        // A search that matches no crane: the server's results list is empty, and the menu shows no rows.
        [Fact]
        public void A_search_with_no_results_shows_an_empty_results_list()
        {
            Seed("SearchResults", "{\"chartsFoundText\":\"0 charts found\",\"showSearchDetails\":{},\"searchResults\":[]}");
            GameObject panel = OpenMenu("SearchResults", "SearchResults");
            Assert.Empty(Part<ListView>(panel, "SearchResults").GetDataSource<BackendUIModel.SearchResultModel>());
            Assert.Empty(Exceptions);
        }

        // Advanced lift setup's load page leads on to the rigging type, whose Back returns to it; its own Back to the start page.
        [Fact]
        public void The_load_page_leads_on_to_the_rigging_type_and_back_to_the_start_page()
        {
            Assert.Null(Player.UserInput.Click("ALSButton"));
            EngineHost.RunFrames(5);
            Click(Menus.LoadPage.MenuPanelObj, "NextButton");
            Assert.Same(Menus.ALSetupPg3, _3DLPMenusLibrary.ActiveMenu);
            EngineHost.RunFrames(5);
            Click(Menus.ALSetupPg3.MenuPanelObj, "BackButton");
            Assert.Same(Menus.LoadPage, _3DLPMenusLibrary.ActiveMenu);
            EngineHost.RunFrames(5);
            Click(Menus.LoadPage.MenuPanelObj, "BackButton");
            Assert.Same(Menus.StartPage, _3DLPMenusLibrary.ActiveMenu);
            Assert.Empty(Exceptions);
        }

        // A user weight on a level other than the first: the list keeps its rows, so the menu posts the typed weight with
        // its level, once, and then rests.
        [Fact]
        public void Crane_loads_post_a_typed_user_weight_with_its_level_once()
        {
            Seed("CraneLoads", ("{'manufacturerChartsToggle':{},'craneWeightsToggle':{'value':true},'chartsVisible':false,'crawlerTrackDimensions':{'listText':['a']},"
                + "'groundSurfaceType':{'listText':['b']},'craneWeights':{'valueList':[]},'userDefinedWeights':[{'description':'Cab','weight':3.5,'level':1}],"
                + "'levelList':{'listText':['Carrier','Upper'],'listValues':['Carrier','Upper']}}").Replace('\'', '"'));
            GameObject panel = OpenMenu("CraneLoads", "CraneLoads");
            GameObject row = panel.GetComponentsInChildren<ItemView>().Single(v => v.Visuals is NovaEditors.UserDefinedWeights).gameObject;

            Edit(row, "weight", "4.25");
            var body = AwaitPost("CraneLoads", b => Same(At(b, "userDefinedWeights.0.weight"), 4.25));
            Assert.True(Same(At(body, "userDefinedWeights.0.level"), 1));
            int posts = Requests("POST", "CraneLoads");
            Assert.False(EngineHost.RunUntil(() => Requests("POST", "CraneLoads") > posts, 200));
        }

        // In manufacturer-charts mode the crane weights' list is hidden and binds no row: the radius, load, swing and results
        // show. Opened again in crane-weights mode, the weight rows show.
        [Fact]
        public void Crane_loads_in_charts_mode_show_the_results_and_in_weights_mode_the_weight_rows()
        {
            string data = "{'manufacturerChartsToggle':{'value':true},'craneWeightsToggle':{},'chartsVisible':true,'liftRadius':42,'loadWeight':7.5,"
                + "'swingAngle':90,'resultsALabel':{'text':'A 1'},'resultsBLabel':{'text':'B 2'},'resultsCLabel':{'text':'C 3'},'resultsDLabel':{'text':'D 4'},"
                + "'resultsFLabel':{'text':'F 5','visible':true},'crawlerTrackDimensions':{'listText':['a']},'groundSurfaceType':{'listText':['b']},"
                + "'craneWeights':{'valueList':[{'name':'Counterweight','numericValue':20,'isOn':true},{'name':'Jib','numericValue':3}]},'levelList':{}}";
            Seed("CraneLoads", data.Replace('\'', '"'));
            GameObject panel = OpenMenu("CraneLoads", "CraneLoads");
            Assert.Equal(new object[] { 42f, 7.5f, 90f }, new[] { "LiftRadius", "LoadWeight", "SwingAngle" }.Select(n => Shown(panel, n)));
            Assert.Equal(new[] { "A 1", "B 2", "C 3", "D 4", "F 5" }, new[] { "ResultA", "ResultB", "ResultC", "ResultD", "ResultF" }.Select(n => Shown(panel, n)));
            Assert.Empty(Exceptions);

            Seed("CraneLoads", data.Replace("'chartsVisible':true", "'chartsVisible':false").Replace('\'', '"'));
            int gets = Requests("GET", "CraneLoads");
            Assert.Null(Player.UserInput.Click("HomeButton"));
            Assert.Null(Player.UserInput.Click("CraneLoads"));
            Assert.True(EngineHost.RunUntil(() => Requests("GET", "CraneLoads") > gets));
            EngineHost.RunFrames(5);
            Assert.Equal(new[] { "Counterweight", "Jib", "Net Load Weight" }, Menus.CraneLoads.MenuPanelObj.GetComponentsInChildren<ItemView>()
                .Select(v => v.Visuals).OfType<NovaEditors.ToggleNumberVisual>().Select(v => v.label.Text));
            Assert.Empty(Exceptions);
        }

        // A plan with no snapshot yet lists none, and a named snapshot is asked for.
        [Fact]
        public void Snapshots_of_a_new_plan_list_none_and_save_a_named_one()
        {
            GameObject panel = OpenMenu("SnapShots", "SnapShot");
            Assert.Empty(Part<ListView>(panel, "SnapShotList").GetDataSource<string>());
            Edit(panel, "Description", "Crane set");
            Click(panel, "SaveSnapshotButton");
            AwaitPost("SnapShot", b => Same(At(b, "create"), true) && Same(At(b, "newSnapShotName"), "Crane set"));
            Assert.Empty(Exceptions);
        }

        // The print setup asks for the chosen layout's preview picture. Its host is not this machine, so the download
        // fails: the preview stays blank and no broken picture is kept in its place.
        [Fact]
        public void Print_setup_asks_for_the_layouts_preview_picture_and_keeps_none_it_could_not_download()
        {
            Seed("PrintSetup", "{\"layout\":1,\"cranePrintInfo\":[],\"showCraneLoadsLink\":{\"text\":\"\"}}");
            GameObject panel = OpenMenu("Print", "PrintSetup");
            AddTextureParameter preview = Commander.Instance.ExecutedCommands.Select(c => c.Parameters).OfType<AddTextureParameter>().Last(p => p.ID == "printPreviewImage");
            Assert.False(EngineHost.RunUntil(() => AppVersions.mLoadedImages.ContainsKey(preview.URL)));
            Assert.Null(Part<UIBlock2D>(panel, "printPreviewImage").Texture);
            Assert.Empty(Exceptions);
        }

        // The corporate rigging configurations stay shut to an account that is not corporate (the plan's settings say so).
        [Fact]
        public void Advanced_lift_setup_keeps_corporate_rigging_shut_for_other_accounts_and_shows_the_servers_warning()
        {
            Assert.False(SettingsManager.Instance.CurrentSettings.IsCorporateAccount);
            Seed("AdvancedLiftSetupPg3", "{\"errorMessage\":\"Load is not set\"}");
            GameObject panel = OpenMenu("ALSetupPg3", "AdvancedLiftSetupPg3");

            Assert.Equal("Load is not set", Part<TextBlock>(panel, "RiggingWarningText").Text);
            Assert.True(Part<TextBlock>(panel, "CorporateAccountText").gameObject.activeSelf);
            foreach (string corporate in new[] { "Basket1Button1", "Choker2Button6", "OneSnatchBlock", "TwoSpreaderFourSnatchBlock" })
            {
                Assert.False(Part<Button>(panel, corporate).Interactable, corporate);
            }
            Assert.True(Part<Button>(panel, "OneSlingButton").Interactable);

            int posts = Requests("POST", "AdvancedLiftSetupPg3");
            Click(panel, "Basket1Button1");
            EngineHost.RunFrames(10);
            Assert.Equal(posts, Requests("POST", "AdvancedLiftSetupPg3"));
            Assert.Same(Menus.ALSetupPg3, _3DLPMenusLibrary.ActiveMenu);
        }

        // Export is the server's to allow: with the buttons disabled (an expired licence) the message shows.
        [Fact]
        public void Export_follows_the_servers_licence_answer()
        {
            GameObject panel = OpenMenu("Export", "ExportPlan");
            Assert.False(Part<Button>(panel, "DownloadLiftPlanWRLButton").Interactable);
            Assert.False(Part<Button>(panel, "DownloadLiftPlanDXFButton").Interactable);
            Assert.True(Part<UIBlock2D>(panel, "ExpiredLicenseMessage").gameObject.activeSelf);

            int posts = Requests("POST", "ExportPlan");
            Click(panel, "DownloadLiftPlanWRLButton");
            EngineHost.RunFrames(10);
            Assert.Equal(posts, Requests("POST", "ExportPlan"));
        }

        // The capture is counted image by image: while images are left the shot can be taken; after the last one the
        // printout can be opened, which opens the plan's print page.
        [Fact]
        public void Print_capture_counts_the_images_then_opens_the_printout()
        {
            Seed("PrintCapture", "{\"currentImageNumber\":2,\"maxImageNumber\":3,\"backgroundColor\":0,\"imageType\":1}");
            GameObject panel = OpenMenu("PrintCapture", "PrintCapture");
            Assert.Equal("Image #2 of 3", Part<TextBlock>(panel, "imageCountText").Text);
            Assert.True(Part<Button>(panel, "TakeScreenShot").Interactable);
            Assert.False(Part<Button>(panel, "OpenPrintButton").Interactable);

            Seed("PrintCapture", "{\"currentImageNumber\":4,\"maxImageNumber\":3,\"backgroundColor\":0,\"imageType\":1}");
            panel.GetComponent<Battlehub.RTEditor.PanelManager>().RequestServerUpdate();
            Assert.True(EngineHost.RunUntil(() => Part<TextBlock>(panel, "imageCountText").Text == "All Images Captured."));
            Assert.False(Part<Button>(panel, "TakeScreenShot").Interactable);
            Click(panel, "OpenPrintButton");
            Assert.Equal(URILibrary.Open3DLPLiftPlanPrintPage(), EngineHost.OpenedUrls.Last());
        }

        // The rigging hardware of the chosen leg: a row for each piece above the load, and a row's edit posts the whole leg.
        [Fact]
        public void Rigging_hardware_shows_a_row_per_piece_and_posts_a_rows_edit()
        {
            string piece = "{'dropDownA':{'listText':['None','Shackle'],'selectedIndex':1},'dropDownB':{'listText':['x']},'dropDownC':{'listText':['x']},"
                + "'dropDownD':{'listText':['x']},'name':{'text':'Shackle 1'},'size':{'value':1.5},'weight':{'value':12},'capacity':{'value':17000}}";
            Seed("RiggingHardware", ("{'riggingLegList':{'listText':['Leg 1','Leg 2'],'selectedIndex':1},'topHardware':[" + piece + "," + piece.Replace("Shackle 1", "Shackle 2")
                + "],'bottomHardware':[]}").Replace('\'', '"'));
            GameObject panel = OpenMenu("RiggingHardware", "RiggingHardware");

            Assert.Equal(1, Shown(panel, "RiggingLeg"));
            var rows = panel.GetComponentsInChildren<NovaEditors._3DLPRiggingHardware>();
            Assert.Equal(2, rows.Length);
            Assert.Equal("Shackle 2", Shown(rows[1].gameObject, "RiggingName"));
            Assert.Equal(17000f, Shown(rows[0].gameObject, "Capacity"));

            Edit(rows[1].gameObject, "Weight", "14");
            AwaitPost("RiggingHardware", b => Same(At(b, "topHardware.1.weight.value"), 14) && Same(At(b, "topHardware.0.weight.value"), 12)
                && Same(At(b, "riggingLegList.selectedIndex"), 1));
        }

        // A colour is picked from the scene's colour picker, which the colour field opens; the settings post it.
        [Fact]
        public void Settings_post_a_colour_picked_from_the_colour_picker()
        {
            Seed("AppSettings", "{\"appDimensionLineColor\":\"#000000\",\"appDimensionLineWidth\":3}");
            GameObject panel = OpenMenu("Settings", "AppSettings");
            GameObject field = Part<NovaEditors.ColorEditor>(panel, "DimensionLineColor").gameObject;

            Click(field, "OpenPicker");
            var picker = Object.FindFirstObjectByType<NovaEditors.NovaColorPicker>();
            Assert.NotNull(picker);
            Click(picker.gameObject, "Red");

            AwaitPost("AppSettings", b => Same(At(b, "appDimensionLineColor"), "#FF0000") && Same(At(b, "appDimensionLineWidth"), 3));
            Assert.False(picker.gameObject.activeSelf);
            Assert.Equal(Color.red, Shown(panel, "DimensionLineColor"));
        }

        // The bar is always on screen: it shows the current crane from the server and posts the user's edit of it.
        [Fact]
        public void The_top_and_bottom_bar_shows_the_current_crane_and_posts_an_edit()
        {
            var bar = Object.FindFirstObjectByType<NovaEditors.TopAndBottomBar>();
            int gets = Requests("GET", "TopAndBottomBar");
            bar.RequestServerUpdate();
            Assert.True(EngineHost.RunUntil(() => Requests("GET", "TopAndBottomBar") > gets));
            EngineHost.RunFrames(5);
            Assert.Equal("AC 100", Shown(bar.gameObject, "CraneName1"));
            Assert.Equal(40f, Shown(bar.gameObject, "CraneRadius1"));
            Assert.Equal("25000", Shown(bar.gameObject, "CraneCapacity1"));
            Assert.Equal(80f, Shown(bar.gameObject, "CurCraneHookHeight"));

            Edit(bar.gameObject, "CurCraneHookHeight", "95");
            AwaitPost("TopAndBottomBar", b => Same(At(b, "txtHH.text"), "95") && Same(At(b, "hookHeightChanged"), true));
        }

        // A capacity warning from the server shows on the bar.
        [Fact]
        public void The_top_and_bottom_bar_shows_the_servers_capacity_warning()
        {
            Seed("TopAndBottomBar", BarBody.Replace("'txtHH'", "'customCapacityWarning':'Over capacity','txtHH'").Replace('\'', '"'));
            var bar = Object.FindFirstObjectByType<NovaEditors.TopAndBottomBar>();
            int gets = Requests("GET", "TopAndBottomBar");
            bar.RequestServerUpdate();
            Assert.True(EngineHost.RunUntil(() => Requests("GET", "TopAndBottomBar") > gets));
            EngineHost.RunFrames(5);
            Assert.Equal("Over capacity", Shown(bar.gameObject, "WarningText"));
            Assert.True(Part<NovaEditors.StringEditor>(bar.gameObject, "WarningText").gameObject.activeInHierarchy);
        }

        // A load chart not chosen yet (no rows from the server) shows an empty table.
        [Fact]
        public void A_load_chart_without_rows_shows_an_empty_table()
        {
            Seed("LoadChart", "{\"crane\":\"AC 100\",\"secondaryChart\":{\"text\":\"\"},\"data\":[]}");
            GameObject panel = OpenMenu("LoadChart", "LoadChart");
            Assert.Empty(Part<ListView>(panel, "LoadChart").GetDataSource<BackendUIModel.ListOfStringModel>());
            Assert.Empty(Exceptions);
        }

        // The publish menu opens the print, share and export menus; the help menu opens the support form, whose
        // request reaches the server.
        [Fact]
        public void The_publish_menu_opens_its_menus_and_the_help_menu_sends_a_support_request()
        {
            var publish = Object.FindFirstObjectByType<NovaEditors.PublishMenu>();
            publish.SubAppSet(SubApps.None);
            foreach (var (button, menu) in new[] { ("printButton", Menus.Print), ("shareButton", Menus.Share), ("exportButton", Menus.Export) })
            {
                Click(publish.gameObject, "menuButton");
                Assert.True(Part<UIBlock2D>(publish.gameObject, "menuContainer").gameObject.activeSelf);
                Click(publish.gameObject, button);
                Assert.Same(menu, _3DLPMenusLibrary.ActiveMenu);
                EngineHost.RunFrames(20);
                Assert.False(Part<UIBlock2D>(publish.gameObject, "menuContainer").gameObject.activeSelf);
            }
            publish.SubAppSet(SubApps.Sketchpad);
            Assert.False(Part<Button>(publish.gameObject, "printButton").gameObject.activeSelf);
            Assert.True(Part<Button>(publish.gameObject, "shareSketchplanButton").gameObject.activeSelf);

            // The form comes filled with the account's name and address from the server.
            Seed("SupportEmail", "{\"userName\":\"Jane\",\"email\":\"jane@site\"}");
            var help = Object.FindFirstObjectByType<NovaEditors.HelpMenu>();
            Click(help.gameObject, "menuButton");
            Click(help.gameObject, "supportRequestButton");
            var form = Object.FindFirstObjectByType<SupportRequestPopup>();
            Assert.NotNull(form);
            Assert.True(EngineHost.RunUntil(() => "Jane".Equals(Shown(form.gameObject, "userName"))));
            Edit(form.gameObject, "description", "The boom will not extend");
            Click(form.gameObject, "sendButton");
            AwaitPost("SupportEmail", b => Same(At(b, "email"), "jane@site") && Same(At(b, "description"), "The boom will not extend"));
        }
    }
}
