using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Commands
{
    // View mode, selection, settings, app settings, sky and hot keys of the 3DLP scene.
    public class SceneStateTests : CommandTest
    {
        // A mode that opens a menu keeps that mode: the menus the start's library holds carry the mode they belong to.
        [Fact]
        public void SetViewMode_to_edit_the_jobsite_or_set_up_a_search_opens_its_menu_and_keeps_the_mode()
        {
            int changes = 0;
            System.Action onChanged = () => changes++;
            ChangeUserModeCommand.userModeChanged += onChanged;
            try
            {
                Run("SetViewMode: {\"ViewMode\":4}");
            }
            finally
            {
                ChangeUserModeCommand.userModeChanged -= onChanged;
            }

            Assert.Empty(Errors);
            Assert.Equal(EUserModes.EditJobsite, GlobalSettings.currentUserMode);
            Assert.Equal(1, changes);
            Assert.Same(GlobalSettings.MenuData.JobsiteMenu, _3DLPMenusLibrary.ActiveMenu);
            Assert.NotNull(GameObject.Find("SideMenu").GetComponentInChildren<NovaEditors._3DLPEditJobsitePanelManager>());
            Assert.True(IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect);
            Assert.DoesNotContain(PageCalls(), c => c.StartsWith("ViewModeEdited("));

            Run("SetViewMode: {\"ViewMode\":5}");
            Assert.Equal(EUserModes.SearchSetup, GlobalSettings.currentUserMode);
            Assert.Same(GlobalSettings.MenuData.SearchSetupPg1, _3DLPMenusLibrary.ActiveMenu);
        }

        [Fact]
        public void SelectObject_selects_it_in_the_editor_and_ID_0_clears_the_selection()
        {
            Run("SetViewMode: {\"ViewMode\":0}", "AddObject: {\"Type\":\"Box\",\"ID\":1,\"Parent\":\"Jobsite\",\"X\":30}");
            Run("SelectObject: {\"ID\":\"1\"}");

            A1ABHEventController events = IXTELIXSingleton<A1ABHEventController>.Instance;
            Assert.Empty(Errors);
            Assert.Equal(new[] { Obj("1") }, events.selectedObjects.ToArray());
            Assert.True(events.IsSelected(Obj("1")));

            // No menu is open yet (the plan's objects are still coming): an edit of the selected object and the clearing
            // line find no panel to show them in, and go on.
            Run("EditObject: {\"ID\":1,\"X\":40}");
            Run("SelectObject: {\"ID\":\"0\"}");
            Assert.Empty(events.selectedObjects);
            Assert.Empty(Errors);
        }

        // A settings line changes only what it names: the sky and ground show the new numbers, a change of units is
        // told, and the settings before the change are kept apart.
        [Fact]
        public void EditSettings_changes_what_it_names_and_keeps_the_settings_before()
        {
            Units told = Units.IMPERIAL_DECIMAL;
            int grid = 0;
            System.Action<Units> onUnits = u => told = u;
            System.Action onGrid = () => grid++;
            SettingsManager.OnUnitsChanged += onUnits;
            SettingsManager.OnGridSettingsChanged += onGrid;
            try
            {
                Run("EditSettings: {\"Sky\":2,\"Units\":1}");
            }
            finally
            {
                SettingsManager.OnUnitsChanged -= onUnits;
                SettingsManager.OnGridSettingsChanged -= onGrid;
            }

            SettingsManager settings = SettingsManager.Instance;
            Assert.Empty(Errors);
            Assert.Equal(2, settings.CurrentSettings.Sky);
            Assert.Equal(3, settings.CurrentSettings.Ground);
            Assert.Equal(5f, settings.CurrentSettings.GridSpacing);
            Assert.Equal(4, settings.mOldSettings.Sky);
            Assert.Equal(0, settings.mOldSettings.Units);
            Assert.Equal(Units.METRIC, told);
            Assert.Equal(0, grid);
            Assert.Equal("Sky2", GameObject.Find("SkyDome").GetComponent<Renderer>().sharedMaterial.name);
            Assert.Equal("Ground3", GameObject.Find("BaseTerrain").GetComponent<Renderer>().sharedMaterial.name);
            Assert.Equal(2, IXTELIXSingleton<DoNotDestroyData>.Instance.skyboxID);
        }

        // App settings come whole: the server's line replaces them and the dimension panels are told.
        [Fact]
        public void AppSettings_replace_the_app_settings_and_keep_the_ones_before()
        {
            Run("AppSettings: {\"appDimensionTextColor\":\"#FF0000\",\"appDimensionTextSize\":9}");
            AppSettingsParameter told = null;
            System.Action<AppSettingsParameter> onChanged = p => told = p;
            EditAppSettingsCommand.SettingsChanged += onChanged;
            try
            {
                Run("AppSettings: {\"appClearanceTextSize\":4}");
            }
            finally
            {
                EditAppSettingsCommand.SettingsChanged -= onChanged;
            }

            SettingsManager settings = SettingsManager.Instance;
            Assert.Empty(Errors);
            Assert.Same(told, settings.CurrentAppSettings);
            Assert.Equal(4, settings.CurrentAppSettings.appClearanceTextSize);
            Assert.Equal("#FF0000", settings.mOldAppSettings.appDimensionTextColor);
            Assert.Equal(9, settings.mOldAppSettings.appDimensionTextSize);
        }

        [Fact]
        public void AddSkybox_shows_the_sky_it_names()
        {
            Run("AddSkybox: {\"Sky\":6}");

            Assert.Empty(Errors);
            Assert.Equal("Sky6", GameObject.Find("SkyDome").GetComponent<Renderer>().sharedMaterial.name);
            Assert.Equal(6, IXTELIXSingleton<DoNotDestroyData>.Instance.skyboxID);
        }

        // A selects every object standing on the jobsite itself: not a crane's parts, not an object's parts, and not
        // with Ctrl held.
        [Fact]
        public void The_select_all_hot_key_selects_the_jobsite_objects()
        {
            Run("SetViewMode: {\"ViewMode\":0}",
                "AddObject: {\"Type\":\"Box\",\"ID\":1,\"Parent\":\"Jobsite\"}",
                "AddObject: {\"Type\":\"Sphere\",\"ID\":2,\"Parent\":\"Jobsite\",\"X\":20}",
                "AddObject: {\"Type\":\"Complex\",\"ID\":3,\"Parent\":\"Jobsite\",\"X\":40}",
                "AddObject: {\"Type\":\"Box\",\"ID\":4,\"Parent\":\"3\"}",
                "AddCrane: {\"ID\":\"C0\"}",
                "AddCraneLevel: {\"ID\":\"C0_L1\",\"Parent\":\"C0\",\"Level\":1}",
                "AddObject: {\"Type\":\"Box\",\"ID\":5,\"Parent\":\"C0_L1\",\"CraneID\":0}");
            A1ABHEventController events = IXTELIXSingleton<A1ABHEventController>.Instance;

            Press(KeyCode.LeftControl, KeyCode.A);
            Assert.Empty(events.selectedObjects);

            Press(KeyCode.A);
            Assert.Empty(Errors);
            Assert.Equal(new[] { "1", "2", "3" }, events.selectedObjects.Select(g => g.name).OrderBy(n => n).ToArray());
        }

        // Ctrl+A selects the buildings the map placed, not the jobsite objects (the map's stand-in places no buildings
        // from its data: one is set down as the map sets them).
        [Fact]
        public void The_select_all_buildings_hot_key_selects_the_map_buildings()
        {
            Run("SetViewMode: {\"ViewMode\":0}", "AddObject: {\"Type\":\"Box\",\"ID\":1,\"Parent\":\"Jobsite\"}");
            GameObject building = new GameObject("Building");
            building.AddComponent<OnlineMapsBuildingBuiltIn>();

            Press(KeyCode.LeftControl, KeyCode.A);
            Assert.Empty(Errors);
            Assert.Equal(new[] { building }, IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects);
        }

        // A file that has run can still reset the scene: the reset runs the file's ResetScene line (another version's
        // player ID shows the version warning), not the file's other lines again.
        [Fact]
        public void A_scene_reset_after_the_file_ran_runs_its_ResetScene_line()
        {
            LoadFileCommand file = new LoadFileCommand(new LoadFileParameter { URL = "",
                fileContent = "AddObject: {\"Type\":\"Box\",\"ID\":1,\"Parent\":\"Jobsite\"} \nResetScene: {\"UnityPlayerID\":\"2\"} " });
            file.Execute();
            file.ExecuteSceneReset();
            Assert.Empty(Errors);
            Assert.True(IXTELIXSingleton<IXTELIXSceneManager>.Instance.versionWarning.activeSelf);
            Assert.Single(Object.FindObjectsOfType<BasicObjectLogic>(), o => o.name == "1");
        }

        static void Press(params KeyCode[] keys)
        {
            foreach (KeyCode key in keys) Input.SetKey(key, true);
            EngineHost.RunFrames(2);
            foreach (KeyCode key in keys) Input.SetKey(key, false);
            EngineHost.RunFrames(2);
        }
    }
}
