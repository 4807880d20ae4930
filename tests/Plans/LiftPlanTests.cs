using System.Linq;
using StandIn.Server;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests.Plans
{
    // Lift plans on the stand-in server, from the 3DLP scene opened after a login.
    public class LiftPlanTests : PlanTest
    {
        static void CreatePlan(string name, string description, string customer)
        {
            Assert.Null(Player.UserInput.Click("New Plan"));
            EngineHost.RunFrames(2);
            Assert.Null(Player.UserInput.Type("LiftPlanNameInput", name));
            Assert.Null(Player.UserInput.Type("LiftPlanDescriptionInput", description));
            Assert.Null(Player.UserInput.Type("LiftPlanCustomerInput", customer));
            Assert.Null(Player.UserInput.Click("Create"));
        }

        [Fact]
        public void New_plan_from_getting_started_is_created_on_the_server_and_a_second_one_of_that_name_warns()
        {
            OpenLiftPlanScene();
            CreatePlan("Tower lift", "Roof units", "Acme");

            Assert.True(EngineHost.RunUntil(() => LiftPlanManager.LiftPlanCurrentlyLoaded));
            PlanData plan = Plan("Tower lift");
            Assert.NotNull(plan);
            Assert.Equal("Roof units", plan.Description);
            Assert.Equal("Acme", plan.Customer);
            Assert.True(plan.Open);
            Assert.Equal(plan.ID, URILibrary.CurrentLiftPlanID);
            Assert.Equal("Tower lift", LiftPlanManager.CurrentLiftPlanName);
            Assert.False(GameObject.Find("NoPlanLoadedWelcomeScreen") != null);

            // The same name again: the plan list shows it, so the user is warned and nothing is created.
            Object.FindObjectOfType<CreateLiftPlanManager>().OpenCreateNewLiftPlanDialog();
            EngineHost.RunFrames(2);
            Assert.Null(Player.UserInput.Type("LiftPlanNameInput", "Tower lift"));
            Assert.Null(Player.UserInput.Click("Create"));
            Assert.True(EngineHost.RunUntil(() => GameObject.Find("Header")?.GetComponent<TextMeshProUGUI>().text == "Warning!"));
            Assert.StartsWith("'Tower lift' already exists", GameObject.Find("Message").GetComponent<TextMeshProUGUI>().text);
            lock (Server.Store) { Assert.Single(Server.Store.PlansOf("tester")); }
            Assert.Equal(plan.ID, URILibrary.CurrentLiftPlanID);
        }

        // A second new plan while the first, still empty, is open: the first is closed before the second is created, and
        // the second keeps its name and ID.
        [Fact]
        public void A_new_plan_made_while_an_empty_plan_is_open_keeps_its_name_and_id()
        {
            OpenLiftPlanScene();
            CreatePlan("Tower lift", "", "");
            Assert.True(EngineHost.RunUntil(() => LiftPlanManager.LiftPlanCurrentlyLoaded));
            PlanData first = Plan("Tower lift");

            Object.FindObjectOfType<CreateLiftPlanManager>().OpenCreateNewLiftPlanDialog();
            EngineHost.RunFrames(2);
            Assert.Null(Player.UserInput.Type("LiftPlanNameInput", "Crane pad"));
            Assert.Null(Player.UserInput.Click("Create"));
            Assert.True(EngineHost.RunUntil(() => Plan("Crane pad") != null && !first.Open));
            EngineHost.RunFrames(10);
            Assert.Equal(Plan("Crane pad").ID, URILibrary.CurrentLiftPlanID);
            Assert.Equal("Crane pad", LiftPlanManager.CurrentLiftPlanName);
        }

        // Load Plan in Getting Started, then the plan picked in the list and Load.
        static LoadLiftPlanPopup LoadFromList(string name)
        {
            Assert.Null(Player.UserInput.Click("Load Plan"));
            LoadLiftPlanPopup popup = null;
            Assert.True(EngineHost.RunUntil(() => (popup = Object.FindObjectOfType<LoadLiftPlanPopup>()) != null
                && popup.GetComponentInChildren<Nova.ListView>().DataSourceItemCount > 0));
            Pick(popup, name);
            return popup;
        }

        static void Pick(LoadLiftPlanPopup popup, string name)
        {
            Nova.ListView list = popup.GetComponentInChildren<Nova.ListView>();
            for (int i = 0; i < list.DataSourceItemCount; i++)
            {
                list.TryGetItemView(i, out Nova.ItemView row);
                LoadLiftPlanVisual visual = (LoadLiftPlanVisual)row.Visuals;
                if (visual.filename.Text == name) visual.button.SimulateClick();
            }
            Assert.Equal(name, popup.GetFileName());
        }

        [Fact]
        public void A_create_the_server_refuses_for_its_name_warns_and_leaves_no_plan_open()
        {
            // The name was taken after the list was read (another session): the server answers without a plan id.
            Seed("Tower lift");
            OpenLiftPlanScene();
            Object.FindObjectOfType<CreateLiftPlanManager>().StoreNewLiftPlanInfo("Tower lift", "", "");
            Object.FindObjectOfType<LiftPlanManager>().CreateNewLiftPlan("Tower lift", "", "");

            Assert.True(EngineHost.RunUntil(() => Object.FindObjectsOfType<TextMeshProUGUI>().Any(t => t.name == "Message" && t.text.StartsWith("'Tower lift' already exists"))));
            Assert.False(LiftPlanManager.LiftPlanCurrentlyLoaded);
            Assert.Equal("", URILibrary.CurrentLiftPlanID);
            lock (Server.Store) { Assert.Single(Server.Store.PlansOf("tester")); }
        }

        [Fact]
        public void A_plan_opened_from_the_list_rebuilds_its_objects_and_the_one_open_before_is_closed()
        {
            PlanData first = Seed("Bridge", Box(101, 10), Box(102, 40));
            PlanData second = Seed("Harbour", Box(201, 0));
            OpenLiftPlanScene();
            bool loaded = false;
            System.Action<SubApps> onLoaded = s => loaded = true;
            LiftPlanManager.LiftPlanLoaded += onLoaded;
            try
            {
                LoadLiftPlanPopup popup = LoadFromList("Bridge");
                Assert.Null(Player.UserInput.Click("LoadButton"));

                Assert.True(EngineHost.RunUntil(() => loaded));
                Assert.Equal(first.ID, URILibrary.CurrentLiftPlanID);
                Assert.Equal(2, Jobsite.Instance.transform.childCount);
                Assert.NotNull(GameObject.Find("101"));
                Assert.True(first.Open);
                Assert.True(EngineHost.RunUntil(() => popup == null));

                // Opening another plan closes this one on the server and clears its objects first.
                loaded = false;
                Object.FindObjectOfType<LiftPlanManager>().OpenLoadLiftPlanDialog();
                Assert.True(EngineHost.RunUntil(() => (popup = Object.FindObjectOfType<LoadLiftPlanPopup>()) != null
                    && popup.GetComponentInChildren<Nova.ListView>().DataSourceItemCount == 2));
                Pick(popup, "Harbour");
                Assert.Null(Player.UserInput.Click("LoadButton"));
                Assert.True(EngineHost.RunUntil(() => loaded));
                Assert.False(first.Open);
                Assert.True(second.Open);
                Assert.Equal(second.ID, URILibrary.CurrentLiftPlanID);
                Assert.Null(GameObject.Find("101"));
                Assert.NotNull(GameObject.Find("201"));
            }
            finally
            {
                LiftPlanManager.LiftPlanLoaded -= onLoaded;
            }
        }
        [Fact]
        public void Quitting_to_the_launcher_closes_the_plan_and_the_next_visit_starts_with_getting_started()
        {
            PlanData plan = Seed("Bridge", Box(101, 10));
            OpenLiftPlanScene();
            LoadFromList("Bridge");
            Assert.Null(Player.UserInput.Click("LoadButton"));
            Assert.True(EngineHost.RunUntil(() => GameObject.Find("101") != null));

            Assert.Null(Player.UserInput.Send("IXTELIXSceneManager", "QuitToLauncher", null));
            Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == Player.Scenes.Launcher));
            Assert.True(EngineHost.RunUntil(() => { lock (Server.Store) { return !plan.Open; } }));
            Assert.True(EngineHost.RunUntil(() => !LiftPlanManager.LiftPlanCurrentlyLoaded));

            Open(Player.Scenes.LiftPlan3D, SubApps.None);
            Assert.True(EngineHost.RunUntil(() => GameObject.Find("Load Plan") != null));
            Assert.Equal(0, Jobsite.Instance.transform.childCount);
        }
        [Fact]
        public void Delete_in_the_load_dialog_removes_the_picked_plan_from_the_server()
        {
            Seed("Bridge", Box(101, 10));
            Seed("Harbour", Box(201, 0));
            OpenLiftPlanScene();
            LoadFromList("Bridge");

            Assert.Null(Player.UserInput.Click("DeleteButton"));
            Assert.True(EngineHost.RunUntil(() => Plan("Bridge") == null));
            Assert.NotNull(Plan("Harbour"));
            Assert.False(LiftPlanManager.LiftPlanCurrentlyLoaded);
        }

        [Fact]
        public void Resetting_the_scene_reloads_it_when_the_jobsite_holds_objects_and_warns_of_another_player_version()
        {
            PlanData plan = Seed("Bridge", Box(101, 10));
            OpenLiftPlanScene();
            IXTELIXSceneManager before = IXTELIXSingleton<IXTELIXSceneManager>.Instance;

            // An empty jobsite: only the version warning, no reload.
            IXTELIXSingleton<CommLineIn>.Instance.ResetScene("{\"UnityPlayerID\":\"other\"}");
            EngineHost.RunFrames(2);
            Assert.True(before.versionWarning.activeSelf);
            Assert.True(before == IXTELIXSingleton<IXTELIXSceneManager>.Instance);

            LoadFromList("Bridge");
            Assert.Null(Player.UserInput.Click("LoadButton"));
            Assert.True(EngineHost.RunUntil(() => GameObject.Find("101") != null));
            IXTELIXSingleton<CommLineIn>.Instance.ResetScene("{\"UnityPlayerID\":\"other\"}");
            Assert.True(EngineHost.RunUntil(() => before == null && IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera != null));
            Assert.Equal(Player.Scenes.LiftPlan3D, SceneManager.GetActiveScene().name);
            Assert.Null(GameObject.Find("101"));
            Assert.True(EngineHost.RunUntil(() => { lock (Server.Store) { return !plan.Open; } }));
        }
    }
}
