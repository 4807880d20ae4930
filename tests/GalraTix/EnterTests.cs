using System.Collections.Generic;
using System.Linq;
using GalraTix;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests.GalraTix
{
    // Entering the simulator from a plan: the 3DLP scene's loader checks the plan's cranes and loads, then swaps to the
    // GalraTix scene with the jobsite, where each crane becomes a controlled machine with its server description.
    // GalraTix's licence gate is the 3DLP menu's (ChangeSubApp); the test, behind it, calls the loader itself.
    public class EnterTests : AppTest
    {
        const string Descriptions = "{\"cranes\":[{\"index\":0,\"id\":\"C0\",\"description\":{\"make\":\"Grove\",\"model\":\"GMK5250L\",\"baseType\":3,\"boomType\":2,\"boomLength\":100,\"boomConfig\":\"A\"},\"boomModes\":[\"A\"],\"boomConfigs\":[]}]}";
        const string SingleCraneLift = "{\"crane1List\":{\"selectedIndex\":0},\"crane2List\":{\"selectedIndex\":0}}";

        GameObject PlanWithCrane(float loadY)
        {
            LogIn();
            Open(Player.Scenes.LiftPlan3D, SubApps.None);
            Assert.True(EngineHost.RunUntil(() => IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera != null));
            lock (Server.Store)
            {
                Server.Store.Plan(URILibrary.CurrentLiftPlanID).Panels["CraneDescriptions"] = Descriptions;
                Server.Store.Plan(URILibrary.CurrentLiftPlanID).Panels["MultiCraneLift"] = SingleCraneLift;
            }
            string[] levels =
            {
                "EditSettings: {\"Units\":0,\"Ground\":3,\"Sky\":4,\"ShowGrid\":true,\"GridSpacing\":5.0,\"DimensionMode\":0}",
                "AddCrane: {\"ID\":\"C0\"}",
                "AddCraneLevel: {\"ID\":\"C0_L1\",\"Parent\":\"C0\",\"Level\":1,\"X\":100,\"Z\":50}",
                "AddCraneLevel: {\"ID\":\"C0_L4\",\"Parent\":\"C0_L1\",\"Level\":4,\"Y\":6}",
                "AddCraneLevel: {\"ID\":\"C0_L6\",\"Parent\":\"C0_L4\",\"Level\":6,\"Y\":2}",
                "AddCraneLevel: {\"ID\":\"C0_L8\",\"Parent\":\"C0_L4\",\"Level\":8}",
                "AddCraneLevel: {\"ID\":\"C0_L9\",\"Parent\":\"C0_L4\",\"Level\":9,\"Y\":4,\"RotationZ\":45}",
                "AddCraneLevel: {\"ID\":\"C0_L10\",\"Parent\":\"C0_L9\",\"Level\":10,\"X\":100}",
                "AddCraneLevel: {\"ID\":\"C0_L16\",\"Parent\":\"C0_L10\",\"Level\":16}",
                "AddCraneLevel: {\"ID\":\"C0_L17\",\"Parent\":\"C0_L16\",\"Level\":17}",
                "AddCraneLevel: {\"ID\":\"C0_L18\",\"Parent\":\"C0_L17\",\"Level\":18}",
                "AddCraneLevel: {\"ID\":\"C0_L19\",\"Parent\":\"C0_L18\",\"Level\":19}",
                "AddObject: {\"Type\":\"Box\",\"ID\":30,\"Parent\":\"C0_L19\",\"CraneID\":0,\"Y\":" + loadY + ",\"Length\":8,\"Width\":8,\"Depth\":4}",
            };
            IXTELIXSingleton<CommLineIn>.Instance.ExecuteCommands(string.Join("\n", levels.Select(l => l + " ")));
            EngineHost.RunFrames(5);

            // The crane model's parts as its art names them: the upperworks, the boom's sheave, the hook and ball.
            GameObject crane = Jobsite.Instance.FindGameObjectInJobSite("C0");
            Part(Utilities.GetLevelObjOnCrane(0, CraneLevel.SLEWING), "Upperworks");
            Part(Utilities.GetLevelObjOnCrane(0, CraneLevel.BOOMATTACHMENT), "Sheave");
            Transform rigging = Utilities.GetLevelObjOnCrane(0, CraneLevel.RIGGING).transform;
            while (rigging.childCount < 2) new GameObject("Rigging" + rigging.childCount).transform.SetParent(rigging, false);
            GameObject parts = rigging.GetChild(1).gameObject;
            Part(parts, "Hook").transform.localPosition = Vector3.up * 3f;
            Part(parts, "Headache Ball").transform.localPosition = Vector3.up * 4f;
            return crane;
        }

        static GameObject Part(GameObject parent, string description)
        {
            GameObject part = new GameObject(description);
            part.transform.SetParent(parent.transform, false);
            part.AddComponent<Description>().description = description;
            return part;
        }

        // The plan's box on the crane's load level, named a load as a load's model is, and the model's hoist line from the
        // boom's sheave (its cylinder) down to the hook.
        static GameObject HeldLoad()
        {
            GameObject load = Utilities.GetLevelObjOnCrane(0, CraneLevel.LOAD).transform.GetChild(0).gameObject;
            load.AddComponent<Description>().description = "Load";
            GameObject sheave = Utilities.GetLevelObjOnCrane(0, CraneLevel.BOOMATTACHMENT).transform.Find("Sheave").gameObject;
            new GameObject("Cylinder").AddComponent<CylinderObjectLogic>().transform.SetParent(sheave.transform, false);
            GameObject line = new GameObject("Line");
            line.transform.SetParent(Part(sheave, "Hoist Line").transform, false);
            line.AddComponent<MeshRenderer>();
            new GameObject("startPoint").transform.SetParent(line.transform, false);
            new GameObject("endPoint").transform.SetParent(line.transform, false);
            return load;
        }

        [Fact]
        public void LoadVR_takes_the_plans_crane_into_the_simulator_as_a_controlled_machine()
        {
            GameObject crane = PlanWithCrane(loadY: 0f);

            Object.FindObjectOfType<LoadGalraTix>().LoadVR();
            Assert.True(EngineHost.RunUntil(() => crane.GetComponent<LVCraneData>()?.MyCraneParameter != null));

            Assert.Equal(Player.Scenes.GalraTix, crane.scene.name);
            Assert.False(SceneManager.GetSceneByName(Player.Scenes.LiftPlan3D).isLoaded);
            Assert.Equal(SubApps._GalraTix, IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp);
            LVCraneData data = crane.GetComponent<LVCraneData>();
            Assert.Equal("GMK5250L", data.CraneDescription.model);
            Assert.Same(data, crane.GetComponent<LVCraneController>().MyCraneData);
            Assert.Same(data, IXTELIXSingleton<LVCranesManager>.Instance.craneDatas.Single());
            // The sheave wraps hang from the boom's sheave, and the crane is offered in the simulator's crane list.
            Assert.Equal("Sheave", Utilities.GetLevelObjOnCrane(0, CraneLevel.HOISTLINE).transform.parent.name);
            Assert.Equal("Grove GMK5250L", Object.FindObjectOfType<LVActiveCraneDropdown>().activeCranesDropdown.options[0].text);
        }

        // A crane model without a sheave enters too: it still gets its server description, its wraps left where they hang.
        [Fact]
        public void A_crane_without_a_sheave_enters_with_its_server_description()
        {
            GameObject crane = PlanWithCrane(loadY: 0f);
            Object.DestroyImmediate(Utilities.GetLevelObjOnCrane(0, CraneLevel.BOOMATTACHMENT).transform.Find("Sheave").gameObject);

            Object.FindObjectOfType<LoadGalraTix>().LoadVR();

            Assert.True(EngineHost.RunUntil(() => crane.GetComponent<LVCraneData>()?.MyCraneParameter != null));
            Assert.Equal("GMK5250L", crane.GetComponent<LVCraneData>().CraneDescription.model);
        }

        // A crane holding its load: its rigging is built on entry (the load hangs from the hook), its cab arriving makes it
        // the crane of the menus with no exception, and the load control panel turns its load.
        [Fact]
        public void A_crane_holding_its_load_enters_with_its_rigging_built_and_its_panel_turns_the_load()
        {
            GameObject crane = PlanWithCrane(loadY: 0f);
            GameObject load = HeldLoad();
            List<string> exceptions = new List<string>();
            Application.LogCallback onLog = (message, stack, type) => { if (type == LogType.Exception) exceptions.Add(message + "\n" + stack); };
            Application.logMessageReceived += onLog;
            try
            {
                Object.FindObjectOfType<LoadGalraTix>().LoadVR();
                Assert.True(EngineHost.RunUntil(() => load.GetComponent<LoadRotationControl>() != null));
                LVCraneData data = crane.GetComponent<LVCraneData>();
                Assert.Same(data.RiggingBuilder.hook.GetComponent<Rigidbody>(), load.GetComponent<FixedJoint>().connectedBody);

                // The cab the server streams (its model: the operator's head and seat, the six joysticks) arrives.
                GameObject cab = new GameObject("120HT_Cabcrane0");
                foreach (string part in new[] { "HeadTarget", "SeatBase", "Operator_Position", "LJoy1", "LJoy2", "LJoy3", "RJoy1", "RJoy2", "RJoy3" })
                    new GameObject(part).transform.SetParent(cab.transform, false);
                Assert.True(EngineHost.RunUntil(() => IXTELIXSingleton<LVCranesManager>.Instance.ActiveCraneInMenusData == data));

                GalraTixLoadControlPanel panel = Object.FindObjectOfType<GalraTixLoadControlPanel>();
                panel.Init();
                TMP_InputField target = GameObject.Find("TargetRotation").GetComponentInChildren<TMP_InputField>();
                target.text = "30";
                target.onEndEdit.Invoke("30");
                GameObject.Find("EnableLoadControl").GetComponentInChildren<Toggle>().isOn = true;
                LoadRotationControl control = load.GetComponent<LoadRotationControl>();
                Assert.True(EngineHost.RunUntil(() => control.isMoving));
                Assert.True(EngineHost.RunUntil(() => !control.isMoving, 3000));
                Assert.Equal(30f, load.transform.eulerAngles.y, 2);
                Assert.Empty(exceptions);
            }
            finally
            {
                Application.logMessageReceived -= onLog;
            }
        }

        // A box on the jobsite (a plain shape: no model, so no description) becomes a load the hook can lift once the plan is in
        // the simulator: once it has settled, its pick point (the start's marker) stands over it.
        [Fact]
        public void The_jobsite_boxes_become_liftable_loads_in_the_simulator()
        {
            GameObject crane = PlanWithCrane(loadY: 0f);
            IXTELIXSingleton<CommLineIn>.Instance.ExecuteCommands("AddObject: {\"Type\":\"Box\",\"ID\":31,\"Parent\":\"Jobsite\",\"X\":-100,\"Length\":8,\"Width\":8,\"Depth\":4} ");
            EngineHost.RunFrames(2);
            GameObject box = Jobsite.Instance.FindGameObjectInJobSite("31");
            Assert.Null(box.GetComponent<Description>());

            List<string> errors = new List<string>();
            Application.LogCallback onLog = (message, stack, type) => { if (type == LogType.Exception) errors.Add(message); };
            Application.logMessageReceived += onLog;
            try
            {
                Object.FindObjectOfType<LoadGalraTix>().LoadVR();
                Assert.True(EngineHost.RunUntil(() => crane.GetComponent<LVCraneData>()?.MyCraneParameter != null));
                Assert.NotNull(box.GetComponent<LiftableLoad>());
                Assert.True(EngineHost.RunUntil(() => box.transform.Find("SimplifiedHook(Clone)") != null));
                Assert.Empty(errors);
            }
            finally
            {
                Application.logMessageReceived -= onLog;
            }
        }

        // The weather panel, opened in the simulator, turns the wind on: the crane's load takes the panel's wind (5 mph by
        // default). Opening it logs no exception: with no weather scene loaded its Show Weather shows off and unloads nothing.
        [Fact]
        public void The_weather_panel_turns_the_wind_on_for_the_cranes_load()
        {
            GameObject crane = PlanWithCrane(loadY: 0f);
            GameObject load = HeldLoad();
            Object.FindObjectOfType<LoadGalraTix>().LoadVR();
            Assert.True(EngineHost.RunUntil(() => load.GetComponent<LoadRotationControl>() != null));
            WindTarget wind = load.GetComponent<WindTarget>();
            Assert.False(wind.enabled);

            List<string> exceptions = new List<string>();
            Application.LogCallback onLog = (message, stack, type) => { if (type == LogType.Exception) exceptions.Add(message + "\n" + stack); };
            Application.logMessageReceived += onLog;
            Object.FindObjectOfType<Battlehub.RTEditor.WeatherPanel>().Init();
            GameObject.Find("EnableWind").GetComponentInChildren<Toggle>().isOn = true;
            EngineHost.RunFrames(3);
            Application.logMessageReceived -= onLog;
            Assert.True(wind.enabled);
            Assert.InRange(wind.WindSpeed, 5f * 0.44704f * 0.9f, 5f * 0.44704f * 1.1f);
            Assert.Empty(exceptions);
        }

        // An object at the scene's root (no parent) where the held load hangs: the loader warns of it, as of any object the
        // load runs into, and stays in the plan.
        [Fact]
        public void A_root_object_in_the_load_keeps_the_plan_out_of_the_simulator_with_its_message()
        {
            GameObject crane = PlanWithCrane(loadY: 0f);
            GameObject load = HeldLoad();
            GameObject ground = new GameObject("Ground");
            ground.transform.position = load.transform.position;
            ground.AddComponent<BoxCollider>();

            Object.FindObjectOfType<LoadGalraTix>().LoadVR();
            EngineHost.RunFrames(30);

            Assert.Equal(Player.Scenes.LiftPlan3D, crane.scene.name);
            Assert.Contains(Object.FindObjectsOfType<TextMeshProUGUI>(), t => t.text == "The load on crane 1 may be intersecting another object.");
        }

        [Fact]
        public void A_load_below_ground_keeps_the_plan_out_of_the_simulator_with_its_message()
        {
            GameObject crane = PlanWithCrane(loadY: -300f);

            Object.FindObjectOfType<LoadGalraTix>().LoadVR();
            EngineHost.RunFrames(30);

            Assert.Equal(Player.Scenes.LiftPlan3D, crane.scene.name);
            Assert.Null(crane.GetComponent<LVCraneData>());
            Assert.Contains(Object.FindObjectsOfType<TextMeshProUGUI>(), t => t.text == "The load on crane 1 appears to be below ground level.");
        }
    }
}
