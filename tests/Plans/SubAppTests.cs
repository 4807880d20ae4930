using System.Linq;
using StandIn.Server;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests.Plans
{
    // The Sketchpad and the Jobsite Designer in the 3DLP scene, and switching sub-apps as the licence allows.
    public class SubAppTests : PlanTest
    {
        static T Find<T>(string name) where T : Component
        {
            T found = Object.FindObjectsOfType<T>(true).FirstOrDefault(c => c.name == name);
            Assert.True(found != null, "no " + typeof(T).Name + " named " + name);
            return found;
        }

        // The top view: orthographic, straight down over the origin.
        static void SeenFromTop(Camera camera)
        {
            Assert.True(camera.orthographic);
            Assert.True(Vector3.Angle(Vector3.down, camera.transform.forward) < 0.1f, "looking " + camera.transform.forward);
            Assert.True(new Vector2(camera.transform.position.x, camera.transform.position.z).magnitude < 0.01f, "at " + camera.transform.position);
        }

        [Fact]
        public void Without_licences_every_sub_app_switch_is_locked_and_a_click_or_a_message_switches_nothing()
        {
            OpenLiftPlanScene();
            foreach (string app in new[] { "3DLP", "Sketchpad", "JobsiteDesigner", "RiggingDesigner", "GalraTix" })
            {
                Assert.False(Find<NovaSamples.UIControls.Button>("SubApp" + app).Interactable, app);
            }
            Assert.Null(Player.UserInput.Click("SubAppSketchpad"));
            Assert.Null(Player.UserInput.Click("SubAppRiggingDesigner"));
            Assert.NotNull(Player.UserInput.Send("SubAppRiggingDesigner", "LoadScene", Player.Scenes.RiggingDesigner));
            Assert.NotNull(Player.UserInput.Send("LoadGalraTix", "LoadVR", null));
            EngineHost.RunFrames(10);
            Assert.Equal(SubApps.None, Data.ActiveSubApp);
            Assert.Equal(Player.Scenes.LiftPlan3D, SceneManager.GetActiveScene().name);
            Assert.False(SceneManager.GetSceneByName(Player.Scenes.Sketchpad).isLoaded);
        }

        [Fact]
        public void The_Sketchpad_sets_up_its_top_down_view_and_its_info_panel_sends_the_remembered_contact()
        {
            PlayerPrefs.SetString("SalesPerson", "Ann Lee");
            PlayerPrefs.SetString("Phone", "555 0100");
            OpenLiftPlanScene(SubApps.Sketchpad);

            Assert.True(SceneManager.GetSceneByName(Player.Scenes.Sketchpad).isLoaded);
            Assert.Equal(" Welcome to Sketchpad", Object.FindObjectOfType<LiftPlanManager>().NoPlanLoadedWelcomeScreen.GetComponentInChildren<Nova.TextBlock>().Text);
            Assert.True(EngineHost.RunUntil(() => IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.orthographicSize == 37f));
            Assert.Equal(SubApps.Sketchpad, Data.ActiveSubApp);
            Assert.Same(GlobalSettings.MenuData.JobsiteInfo, _3DLPMenusLibrary.ActiveMenu);
            Assert.True(EngineHost.RunUntil(() => Requests().Any(r => r.Path == "/api/plan/UpdateLiftPlan" && r.Body.StartsWith("SettingEdited("))));
            // Before any plan, once the camera is raised (a second after the setup), the Sketchpad is seen from the top view.
            Assert.True(EngineHost.RunUntil(() => IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.transform.position.y > 6999f));
            SeenFromTop(IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera);

            PlanData plan = OpenSeeded("Yard sketch", Box(101, 10));
            SeenFromTop(IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera);
            Player.UserInput.Click("LoadDetails");
            Assert.True(EngineHost.RunUntil(() => Requests().Any(r => r.Method == "POST" && r.Path.EndsWith("/JobsiteInfo") && r.Query == "LiftPlanID=" + plan.ID
                && r.Body.Contains("\"salesPerson\":\"Ann Lee\"") && r.Body.Contains("\"phone\":\"555 0100\""))));
        }

        // An action bar that wakes in the Sketchpad with a plan open shows the Sketchpad's buttons, not every button it holds.
        [Fact]
        public void An_action_bar_waking_in_the_Sketchpad_with_a_plan_open_shows_the_Sketchpad_buttons()
        {
            OpenLiftPlanScene(SubApps.Sketchpad);
            OpenSeeded("Yard sketch", Box(101, 10));
            GameObject bar = new GameObject("ActionBar");
            bar.SetActive(false);
            GameObject container = new GameObject("Buttons");
            container.AddComponent<RectTransform>();
            container.transform.SetParent(bar.transform, false);
            ActionBar actionBar = bar.AddComponent<ActionBar>();
            Player.Own.Set(actionBar, "actionBarContainer", container);
            foreach (string field in new[] { "GroupSelectionActionButton", "CombineObjectsActionButton", "DrawMeshButton", "CancelActionButton",
                "UndoActionButton", "LaunchAssetViewerActionButton", "AddBuildingButton", "BuildingSelectionActionButton", "OverlayMyLocationButton",
                "SetCraneCenterPinActionButton", "SetLoadLocationActionButton", "CreateCustomDimensionActionButton", "DrawBoxActionButton" })
            {
                GameObject prefab = EngineHost.CreatePrefab(field);
                prefab.AddComponent<UnityEngine.UI.Button>();
                prefab.AddComponent<Battlehub.UIControls.TooltipControl.Tooltip>();
                Player.Own.Set(actionBar, field, prefab);
            }
            bar.SetActive(true);

            Assert.Equal(new[] { "CreateCustomDimensionActionButton(Clone)", "DrawBoxActionButton(Clone)", "SetCraneCenterPinActionButton(Clone)", "SetLoadLocationActionButton(Clone)" },
                container.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).OrderBy(n => n));
        }

        // A plan closed (by quitting to the launcher) leaves no plan in use: back in the Sketchpad with none open, the info
        // panel asks for and posts to no plan (it reached the closed one).
        [Fact]
        public void After_the_plan_is_closed_the_Sketchpad_info_panel_reaches_no_plan()
        {
            OpenLiftPlanScene(SubApps.Sketchpad);
            PlanData plan = OpenSeeded("Yard sketch", Box(101, 10));
            Assert.Null(Player.UserInput.Send("IXTELIXSceneManager", "QuitToLauncher", null));
            Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == Player.Scenes.Launcher && !LiftPlanManager.LiftPlanCurrentlyLoaded));

            int before = Requests().Count;
            Open(Player.Scenes.LiftPlan3D, SubApps.Sketchpad);
            Assert.True(EngineHost.RunUntil(() => GameObject.Find("LoadDetails") != null));
            Player.UserInput.Click("LoadDetails");
            Assert.True(EngineHost.RunUntil(() => Requests().Skip(before).Any(r => r.Method == "POST" && r.Path.EndsWith("/JobsiteInfo"))));
            Assert.DoesNotContain(Requests().Skip(before), r => r.Query.Contains("LiftPlanID=" + plan.ID));
        }

        [Fact]
        public void The_Jobsite_Designer_adds_its_side_menu_and_returning_to_3DLP_takes_it_away()
        {
            OpenLiftPlanScene(SubApps.JobsiteDesigner);
            Assert.True(EngineHost.RunUntil(() => GameObject.Find("JobsiteDesignerSideMenu(Clone)") != null));
            Assert.Same(GameObject.Find("_3DLPSidePanel").transform, GameObject.Find("JobsiteDesignerSideMenu(Clone)").transform.parent);
            Assert.Equal(SubApps.JobsiteDesigner, Data.ActiveSubApp);
            Assert.Same(GlobalSettings.MenuData.JobsiteMenu, _3DLPMenusLibrary.ActiveMenu);

            Object.FindObjectOfType<JobsiteDesigner.JDSceneManager>().ReturnTo3DLPView();
            Assert.True(EngineHost.RunUntil(() => !SceneManager.GetSceneByName(Player.Scenes.JobsiteDesigner).isLoaded));
            Assert.Equal(SubApps.None, Data.ActiveSubApp);
            Assert.Null(GameObject.Find("JobsiteDesignerSideMenu(Clone)"));
            Assert.Equal(Player.Scenes.LiftPlan3D, SceneManager.GetActiveScene().name);
        }

        // In the Jobsite Designer's jobsite menu, the Box button, then a press on the ground, a drag of 20 ft by 10 ft and
        // the release: the drawn box goes to the server, whose answer adds its box of that size under the Jobsite
        // and closes the wait dialog.
        [Fact]
        public void A_drag_on_the_ground_after_the_Box_button_adds_the_servers_box_of_that_size()
        {
            OpenLiftPlanScene(SubApps.JobsiteDesigner);
            PlanData plan = OpenSeeded("Yard", Box(101, 10));
            Assert.True(EngineHost.RunUntil(() => _3DLPMenusLibrary.ActiveMenu == GlobalSettings.MenuData.JobsiteMenu && GameObject.Find("boxButton") != null));
            Camera camera = IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera;
            camera.transform.position = new Vector3(0, 30, 0);
            camera.transform.rotation = Quaternion.Euler(90, 0, 0);
            const float ft = 0.3048f;

            Assert.Null(Player.UserInput.Click("boxButton"));
            DragOnGround(camera, new Vector3(10, 0, 4), new Vector3(30, 0, 14));
            Assert.True(EngineHost.RunUntil(() => Jobsite.Instance.FindGameObjectInJobSite("102") != null));

            string posted = Requests().Single(r => r.Body.StartsWith("CreateJobsiteObject(") && r.Query == "LiftPlanID=" + plan.ID).Body;
            Assert.StartsWith("CreateJobsiteObject({\"Shape\":1,\"Length\":20,\"Width\":10,", posted);
            GameObject box = Jobsite.Instance.FindGameObjectInJobSite("102");
            BoxSettingsParameter settings = (BoxSettingsParameter)box.GetComponent<BoxObjectLogic>().Settings;
            Assert.Equal("Jobsite", box.transform.parent.name);
            Assert.Equal((20f, 10f, 20f, -9f), (settings.Length, settings.Width, settings.X, settings.Z));
            Assert.Equal((20 * ft, 10 * ft), (box.transform.localScale.x, box.transform.localScale.z));
            EngineHost.RunFrames(2);
            Assert.Null(Object.FindObjectOfType<ProgressDialog>());
        }

        // The Box button, then the Escape key: the box is no longer being drawn.
        [Fact]
        public void Escape_after_the_Box_button_cancels_the_draw()
        {
            OpenLiftPlanScene(SubApps.JobsiteDesigner);
            OpenSeeded("Yard", Box(101, 10));
            Assert.True(EngineHost.RunUntil(() => GameObject.Find("boxButton") != null));
            CreateJobsiteObjects draw = Object.FindObjectOfType<CreateJobsiteObjects>();

            Assert.Null(Player.UserInput.Click("boxButton"));
            Assert.Equal(PossibleShapes.Box, draw.activeShape);
            Assert.Null(Player.UserInput.Key("Escape"));
            Assert.Equal(PossibleShapes.NONE, draw.activeShape);
        }
    }
}
