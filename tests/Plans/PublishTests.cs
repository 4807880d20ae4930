using System.Linq;
using StandIn.Server;
using UnityEngine;
using Xunit;

namespace Tests.Plans
{
    // Export, share (plan and sketch), snapshots, video and the support e-mail, from the 3DLP's menus and pop-ups.
    public class PublishTests : PlanTest
    {
        static T Find<T>(string name) where T : Component
        {
            T found = Object.FindObjectsOfType<T>(true).FirstOrDefault(c => c.name == name);
            Assert.True(found != null, "no " + typeof(T).Name + " named " + name);
            return found;
        }

        static void Click(string name) => Find<NovaSamples.UIControls.Button>(name).SimulateClick();

        // A user's typing in a text editor: focus, the text, focus lost.
        static void Type(GameObject root, string name, string text)
        {
            // Inactive children are searched too. First throws when no object has the name.
            GameObject go = root.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
            NovaSamples.UIControls.TextFieldSelector focus = go.GetComponentInChildren<NovaSamples.UIControls.TextFieldSelector>(true);
            focus.GetFocus();
            go.GetComponentInChildren<NovaSamples.UIControls.TextField>(true).Text = text;
            // Focus is removed last, so the edit ends as a user's would.
            focus.RemoveFocus();
        }

        void Hold(PlanData plan, string address, string json)
        {
            lock (Server.Store) { Server.Store.Plan(plan.ID).Panels[address] = json; }
        }

        string Posted(string address)
        {
            // The last matching POST is taken, so repeated posts give the newest body. The result
            // is null until one is made, which the waits poll for.
            return Requests().LastOrDefault(r => r.Method == "POST" && r.Path.EndsWith("/" + address))?.Body;
        }

        [Fact]
        public void Share_preview_opens_the_link_the_server_gave_the_plan()
        {
            OpenLiftPlanScene();
            PlanData plan = OpenSeeded("Bridge", Box(101, 10));
            Hold(plan, "ShareLiftPlan", "{\"linkID\":\"k7Q\",\"notes\":\"gate 4\"}");

            Click("shareButton");
            // The panel shows before the server's link fills the URL field, so the wait needs
            // both.
            Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<NovaEditors._3DLPSharePanelManager>() != null
                && Find<NovaEditors.StringEditor>("URLField").GetValue() != ""));
            Click("previewButton");
            Assert.Contains(Server.BaseUrl + "/View2.aspx?id=k7Q", EngineHost.OpenedUrls);
        }

        // Behind the export lock (the stand-in's licence answer keeps the downloads shut), what the buttons call: each asks
        // the server for the open plan in its format and opens the download the answer names (none: no file is made).
        [Fact]
        public void Export_asks_for_the_open_plan_in_the_buttons_format_and_opens_the_download_the_answer_names()
        {
            OpenLiftPlanScene();
            PlanData plan = OpenSeeded("Bridge", Box(101, 10));
            Click("exportButton");
            NovaEditors._3DLPExportPanelManager panel = null;
            // panel is assigned inside the wait, so it is the instance found. The panel's GET for
            // the plan must also have been made.
            Assert.True(EngineHost.RunUntil(() => (panel = Object.FindObjectOfType<NovaEditors._3DLPExportPanelManager>()) != null
                && Requests().Any(r => r.Method == "GET" && r.Path.EndsWith("/ExportPlan"))));

            panel.DownloadLiftPlanDXF();
            // Each download opens exactly one address, so the count of opened URLs marks each
            // call's end.
            Assert.True(EngineHost.RunUntil(() => EngineHost.OpenedUrls.Count == 1));
            RecordedRequest post = Requests().Last(r => r.Method == "POST" && r.Path.EndsWith("/ExportPlan"));
            Assert.Equal("LiftPlanID=" + plan.ID, post.Query);
            Assert.Contains("\"convertToDXF\":true", post.Body);
            Assert.Equal("", EngineHost.OpenedUrls[0]);

            panel.DownloadLiftPlanWRL();
            Assert.True(EngineHost.RunUntil(() => EngineHost.OpenedUrls.Count == 2));
            // WRL goes through the same export post, with convertToDXF false.
            Assert.Contains("\"convertToDXF\":false", Posted("ExportPlan"));
        }

        [Fact]
        public void Share_sketch_sends_the_notes_to_the_address_typed_and_remembers_the_address()
        {
            // Remembered addresses are cleared so that the later check sees only this test's
            // address.
            PlayerPrefs.DeleteKey("ShareWithEmails");
            OpenLiftPlanScene(SubApps.Sketchpad);
            PlanData plan = OpenSeeded("Yard sketch", Box(101, 10));

            Click("shareSketchplanButton");
            ShareSketchplanPopUp popup = Object.FindObjectOfType<ShareSketchplanPopUp>();
            Assert.NotNull(popup);
            Type(popup.gameObject, "sendToEmail", "crew@site.example");
            Type(popup.gameObject, "notes", "north gate");
            Click("sendButton");

            Assert.True(EngineHost.RunUntil(() => Posted("ShareSketchPlan") != null));
            Assert.Contains("\"SendToEmail\":\"crew@site.example\"", Posted("ShareSketchPlan"));
            Assert.Contains("\"Notes\":\"north gate\"", Posted("ShareSketchPlan"));
            // The plan id travels in the query, not in the body.
            Assert.Contains("LiftPlanID=" + plan.ID, Requests().Last(r => r.Path.EndsWith("/ShareSketchPlan")).Query);
            Assert.Contains("crew@site.example", PlayerPrefs.GetString("ShareWithEmails"));
            // The pop-up closes a couple of frames after the send.
            EngineHost.RunFrames(2);
            Assert.Null(Object.FindObjectOfType<ShareSketchplanPopUp>());
        }

        [Fact]
        public void Snapshots_are_saved_loaded_and_played_as_a_video_through_the_server()
        {
            OpenLiftPlanScene();
            PlanData plan = OpenSeeded("Bridge", Box(101, 10));
            // The load list starts with an empty entry. The list view shows two items (North,
            // South), so the view's index 1 is "South", which is the server list's index 2.
            Hold(plan, "SnapShot", "{\"newSnapShotName\":\"\",\"loadSnapShot\":{\"listText\":[\"\",\"North\",\"South\"],\"selectedIndex\":0},\"deleteSnapShot\":{\"listText\":[],\"selectedIndex\":0}}");
            Hold(plan, "Video", "{\"increments\":{\"listText\":[\"10\",\"20\"],\"selectedIndex\":0},\"frameTime\":{\"listText\":[\"0.1\",\"0.5\"],\"selectedIndex\":0},\"loadSnapShot\":{\"listText\":[],\"selectedIndex\":0}}");

            GlobalSettings.MenuData.SnapShots.LoadMenu();
            NovaEditors._3DLPSnapshotsPanelManager panel = null;
            Assert.True(EngineHost.RunUntil(() => (panel = Object.FindObjectOfType<NovaEditors._3DLPSnapshotsPanelManager>()) != null
                && panel.GetComponentInChildren<Nova.ListView>(true).DataSourceItemCount == 2));

            Type(panel.gameObject, "Description", "East");
            Click("SaveSnapshotButton");
            // Save must post create:true with the name typed into Description.
            Assert.True(EngineHost.RunUntil(() => Posted("SnapShot")?.Contains("\"create\":true") == true && Posted("SnapShot").Contains("\"newSnapShotName\":\"East\"")));

            Nova.ListView list = panel.GetComponentInChildren<Nova.ListView>(true);
            list.TryGetItemView(1, out Nova.ItemView south);
            ((SnapShotImageVisual)south.Visuals).loadButton.SimulateClick();
            Assert.True(EngineHost.RunUntil(() => Posted("SnapShot")?.Contains("\"load\":true") == true));
            // A load posts create:false, and is checked so it is not taken for a second save.
            Assert.Contains("\"create\":false", Posted("SnapShot")); // the load makes no second snapshot

            // The condition is never true, so this just runs 60 frames and its result is ignored.
            EngineHost.RunUntil(() => false, 60); // the load's answer is taken in before the next click, as a user's pace allows

            // The video: the server's frames (worked out from its crane states) play one after another.
            lock (Server.Store)
                Server.Store.Plan(plan.ID).VideoFrames.AddRange(new[] { "EditObject: {\"ID\":101,\"X\":20}", "END_OF_FRAME", "EditObject: {\"ID\":101,\"X\":30}", "END_OF_FRAME" });
            list = panel.GetComponentInChildren<Nova.ListView>(true);
            list.TryGetItemView(1, out south);
            ((SnapShotImageVisual)south.Visuals).videoButton.SimulateClick();
            Assert.True(EngineHost.RunUntil(() => Posted("Video") != null));
            var video = System.Text.Json.JsonDocument.Parse(Posted("Video")).RootElement;
            // The video is for "South", index 2 in the server's list, because that list counts the
            // leading empty entry.
            Assert.Equal(2, video.GetProperty("loadSnapShot").GetProperty("selectedIndex").GetInt32());
            // Index 0 of frameTime is "0.1" s.
            Assert.Equal(0, video.GetProperty("frameTime").GetProperty("selectedIndex").GetInt32());
            // Each frame is shown for the frame time picked (0.1 s) before the next.
            Transform box = Jobsite.Instance.FindGameObjectInJobSite("101").transform;
            // The wait ends once the box has left its seeded 10 ft (3.048 m), that is, once the
            // first frame has been applied.
            Assert.True(EngineHost.RunUntil(() => Mathf.Abs(box.position.x - 10 * 0.3048f) > 0.01f));
            var xs = new System.Collections.Generic.List<float> { box.position.x };
            for (int i = 0; i < 30; i++)
            {
                EngineHost.Frame();
                xs.Add(box.position.x);
            }
            int first = xs.FindIndex(x => Mathf.Abs(x - 20 * 0.3048f) < 0.01f);
            // The 20 ft position (6.096 m) must hold for at least five frames in a row, so the
            // first frame is shown and not skipped.
            Assert.True(first >= 0 && xs.Skip(first).Take(5).All(x => Mathf.Abs(x - 20 * 0.3048f) < 0.01f), string.Join(",", xs));
            // The last frame leaves the box at 30 ft, 9.144 m, to three decimals.
            Assert.Equal(30 * 0.3048f, xs[^1], 3);
        }

        [Fact]
        public void A_support_request_sends_the_form_with_the_recent_commands()
        {
            OpenLiftPlanScene();
            PlanData plan = OpenSeeded("Bridge", Box(101, 10));
            // The held answer prefills the form, and the wait below checks its email field.
            lock (Server.Store) { Server.Store.Plan(plan.ID).Panels["SupportEmail"] = "{\"userName\":\"Tess Ter\",\"email\":\"tess@site.example\"}"; }

            Click("supportRequestButton");
            SupportRequestPopup popup = null;
            Assert.True(EngineHost.RunUntil(() => (popup = Object.FindObjectOfType<SupportRequestPopup>()) != null
                && Find<NovaEditors.StringEditor>("email").GetValue() == "tess@site.example"));
            Type(popup.gameObject, "description", "The crane will not show");
            Click("sendButton");

            Assert.True(EngineHost.RunUntil(() => Posted("SupportEmail") != null));
            string body = Posted("SupportEmail");
            Assert.Contains("\"userName\":\"Tess Ter\"", body);
            Assert.Contains("\"description\":\"The crane will not show\"", body);
            // The recent commands sent along include the seeded AddObject line.
            Assert.Contains("AddObject: {", body);
            Assert.Null(Object.FindObjectOfType<SupportRequestPopup>());
        }
    }
}
