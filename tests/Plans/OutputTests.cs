using System.Linq;
using StandIn.Server;
using TMPro;
using UnityEngine;
using Xunit;

namespace Tests.Plans
{
    // Printing, captures, snapshots and the update check of the 3DLP scene, against the stand-in server.
    public class OutputTests : PlanTest
    {
        const string Png = "\u0089PNG";

        string PostUrl(string file) => Server.BaseUrl + "/SketchpadImagePost?un=&fn=" + file;

        static void Script(params string[] lines)
        {
            IXTELIXSingleton<CommLineIn>.Instance.ExecuteCommands(string.Join("\n", lines.Select(l => l + " ")));
            EngineHost.RunFrames(3);
        }

        byte[] Image(string user, string file)
        {
            lock (Server.Store) { return Server.Store.Users.TryGetValue(user, out UserData u) && u.Images.TryGetValue(file, out byte[] b) ? b : null; }
        }

        static T Find<T>(string name) where T : Component
        {
            T found = Object.FindObjectsOfType<T>(true).FirstOrDefault(c => c.name == name);
            Assert.True(found != null, "no " + typeof(T).Name + " named " + name);
            return found;
        }

        static string Headers() => string.Join("|", Object.FindObjectsOfType<TextMeshProUGUI>().Where(t => t.name == "Header").Select(t => t.text));

        [Fact]
        public void The_update_check_asks_only_for_another_version_and_downloads_nothing_without_the_users_ok()
        {
            OpenLiftPlanScene();
            Assert.True(EngineHost.RunUntil(() => Requests().Any(r => r.Path.EndsWith("AppVersioning"))));
            EngineHost.RunFrames(10);
            Assert.DoesNotContain("Available!", Headers());

            Server.AppVersion = "99.1";
            Open(Player.Scenes.LiftPlan3D, SubApps.None);
            Assert.True(EngineHost.RunUntil(() => Headers().Contains("Version 99.1 Available!")));
            Assert.Null(Player.UserInput.Click("Cancel"));
            EngineHost.RunFrames(10);
            Assert.DoesNotContain("Available!", Headers());
            Assert.DoesNotContain(Requests(), r => r.Path.StartsWith("/Download"));
        }

        [Fact]
        public void Print_setup_then_capture_posts_the_framed_shot_to_the_address_the_server_asked_for()
        {
            OpenLiftPlanScene();
            PlanData plan = OpenSeeded("Bridge", Box(101, 10));
            lock (Server.Store)
            {
                Server.Store.Plan(plan.ID).Panels["PrintSetup"] = "{\"layout\":0,\"orientation\":0,\"title\":\"Bridge lift\",\"cranePrintInfo\":[]}";
                Server.Store.Plan(plan.ID).Panels["PrintCapture"] = "{\"currentImageNumber\":1,\"maxImageNumber\":1,\"backgroundColor\":1,\"imageType\":0}";
            }

            // Print setup: the page's fields from the server, a printout page opened for the plan, then on to the capture.
            Find<NovaSamples.UIControls.Button>("printButton").SimulateClick();
            Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<NovaEditors._3DLPPrintPanelManager>() != null
                && Find<NovaEditors.StringEditor>("Title").GetValue() == "Bridge lift"));
            Find<NovaSamples.UIControls.Button>("loadChartButton").SimulateClick();
            Assert.Contains(Server.BaseUrl + "/Print/PrintLoadChart.aspx?LiftPlanID=" + plan.ID, EngineHost.OpenedUrls);
            Script("RequestImageCapture: {\"PostUrl\":\"" + PostUrl("print1.png") + "\",\"AspectRatio\":1.52,\"IsHighRes\":false,\"ColorBackground\":true,\"AntiAlias\":0,\"Type\":0}");
            Find<NovaSamples.UIControls.Button>("nextButton").SimulateClick();
            Assert.True(EngineHost.RunUntil(() => Requests().Any(r => r.Method == "POST" && r.Path.EndsWith("/PrintSetup"))));

            Assert.True(EngineHost.RunUntil(() => GameObject.Find("TakeScreenShot")?.GetComponent<NovaSamples.UIControls.Button>().Interactable == true));
            Assert.Null(Player.UserInput.Click("TakeScreenShot"));
            Assert.NotNull(GameObject.Find("PrintCaptureOverlay"));
            Assert.Null(Player.UserInput.Click("TakeShotButton"));

            Assert.True(EngineHost.RunUntil(() => Image("localuser", "print1.png") != null));
            byte[] image = Image("localuser", "print1.png");
            Assert.Equal(Png, System.Text.Encoding.Latin1.GetString(image, 0, 4));
            Assert.True(EngineHost.RunUntil(() => plan.UpdateCalls.Any(c => c.StartsWith("unityImageUploaded("))));
            Assert.Null(GameObject.Find("PrintCaptureOverlay"));
        }

        // A crane row's show-crane-info toggle shows and sends the crane's own flag, apart from its load information.
        [Fact]
        public void The_crane_info_toggle_of_a_print_row_keeps_its_own_flag()
        {
            OpenLiftPlanScene();
            PlanData plan = OpenSeeded("Bridge", Box(101, 10));
            lock (Server.Store) Server.Store.Plan(plan.ID).Panels["PrintSetup"] = "{\"layout\":0,\"orientation\":0,\"cranePrintInfo\":[{\"showCraneInformation\":true,\"showLoadInformation\":false}]}";

            Find<NovaSamples.UIControls.Button>("printButton").SimulateClick();
            PrintCraneInfoVisuals row = null;
            Assert.True(EngineHost.RunUntil(() => (row = Object.FindObjectsOfType<Nova.ItemView>(true).Select(v => v.Visuals).OfType<PrintCraneInfoVisuals>().FirstOrDefault()) != null));
            Assert.True(row.showCraneInfo.ToggledOn);

            row.showCraneInfo.ToggledOn = false;
            Find<NovaSamples.UIControls.Button>("nextButton").SimulateClick();
            Assert.True(EngineHost.RunUntil(() => Requests().Any(r => r.Method == "POST" && r.Path.EndsWith("/PrintSetup"))));
            string sent = Requests().Last(r => r.Method == "POST" && r.Path.EndsWith("/PrintSetup")).Body;
            Assert.Contains("\"showCraneInformation\":false", sent);
            Assert.Contains("\"showLoadInformation\":false", sent);
        }

        [Fact]
        public void A_capture_request_puts_the_scene_in_print_mode_and_a_window_capture_posts_the_screen()
        {
            OpenLiftPlanScene();
            OpenSeeded("Bridge", Box(101, 10));
            Script("RequestImageCapture: {\"PostUrl\":\"" + PostUrl("plan.png") + "\",\"AspectRatio\":0.8,\"IsHighRes\":false,\"ColorBackground\":false,\"AntiAlias\":0,\"Type\":1}");
            Assert.Equal(EUserModes.Print, GlobalSettings.currentUserMode);
            Assert.True(IXTELIXSingleton<PrintModeLogic>.Instance.enabled);
            Assert.False(GameObject.Find("BaseTerrain") != null);

            Script("RequestWindowCapture: {\"PostUrl\":\"" + PostUrl("window.png") + "\",\"IsHighRes\":false,\"AntiAlias\":0}");
            Assert.True(EngineHost.RunUntil(() => Image("DemoUser", "window.png") != null));
            Texture2D shot = ScreenShot.Instance.mScreenShot;
            Assert.Equal(Screen.width, shot.width);
            Assert.Equal(Screen.height, shot.height);
        }

        [Fact]
        public void A_hi_res_snapshot_is_kept_and_shown_without_a_capture_address()
        {
            OpenLiftPlanScene();
            var errors = new System.Collections.Generic.List<string>();
            Application.LogCallback onLog = (m, s, t) => { if (t == LogType.Error || t == LogType.Exception) errors.Add(m); };
            Application.logMessageReceived += onLog;
            IXTELIXSingleton<CommLineIn>.Instance.TakeSnapshot();
            Assert.True(EngineHost.RunUntil(() => ScreenShot.Instance.mScreenShot != null));
            Texture2D shot = ScreenShot.Instance.mScreenShot;
            Assert.Equal(3840, shot.width);
            Assert.Equal(2160, shot.height);
            Assert.Same(shot, GameObject.Find("SnapshotPreview").GetComponent<Renderer>().sharedMaterial.mainTexture);
            EngineHost.RunFrames(5);
            Assert.DoesNotContain(Requests(), r => r.Path.StartsWith("/SketchpadImagePost"));
            Application.logMessageReceived -= onLog;
            Assert.Empty(errors);
        }
    }
}
