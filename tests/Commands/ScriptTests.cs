using System.IO;
using System.Linq;
using System.Text;
using LitJson;
using UnityEngine;
using Xunit;

namespace Tests.Commands
{
    // The command script: one "Name: {json}" line a command, whose last character is dropped; the wrappings it comes in
    // (a server reply with unityCommands, a file of page calls, a file at a URL).
    public class ScriptTests : CommandTest
    {
        [Fact]
        public void A_server_reply_with_unityCommands_runs_its_lines_in_order()
        {
            string reply = "{\"liftPlanID\":\"42\",\"unityCommands\":\"AddObject: {\\\"Type\\\":\\\"Complex\\\",\\\"ID\\\":10,\\\"Parent\\\":\\\"Jobsite\\\",\\\"Description\\\":\\\"Joe's shed\\\"} \\r\\n"
                + "AddObject: {\\\"Type\\\":\\\"Box\\\",\\\"ID\\\":11,\\\"Parent\\\":\\\"10\\\"} \\r\\n\"}";

            IXTELIXSingleton<CommLineIn>.Instance.ExecuteCommands(reply);

            Assert.Empty(Errors);
            Assert.Equal(Obj("10").transform, Obj("11").transform.parent);
            // A quote inside the commands is turned into a space on the way.
            Assert.Equal("Joe s shed", Obj("10").GetComponent<BasicObjectLogic>().Settings.Description);
            // The script is kept with the plan (it goes with a support request).
            Assert.Contains("AddObject: {\"Type\":\"Box\",\"ID\":11,\"Parent\":\"10\"} \n", IXTELIXSingleton<IXTELIXSessionManager>.Instance.CurrentLiftPlan.RecentCommands.Last());
        }

        // Each line's last character is the one the server adds after the JSON; a line that ends at its JSON loses its
        // closing brace and stops the script there.
        [Fact]
        public void The_last_character_of_a_line_is_dropped_so_a_bare_JSON_line_breaks_the_script()
        {
            Assert.ThrowsAny<JsonException>(() => IXTELIXSingleton<CommLineIn>.Instance.ExecuteCommands(
                "AddObject: {\"Type\":\"Box\",\"ID\":1,\"Parent\":\"Jobsite\"}\nAddObject: {\"Type\":\"Box\",\"ID\":2,\"Parent\":\"Jobsite\"} "));
            Assert.Null(Obj("1"));
            Assert.Null(Obj("2"));
        }

        // A server message is only logged, an unknown name is reported, the names kept for other paths are passed over
        // and a line without a name is skipped: the lines around them still run.
        [Fact]
        public void Messages_unknown_and_passed_over_names_run_nothing_and_the_rest_still_runs()
        {
            AppSettingsParameter appSettings = SettingsManager.Instance.CurrentAppSettings;
            Run("AddObject: {\"Type\":\"Box\",\"ID\":1,\"Parent\":\"Jobsite\"}",
                "AddObject: {\"Message\":\"Plan is read-only\"}",
                "MakeCoffee: {\"Cups\":2}",
                "EditAppSettings: {\"appDimensionTextSize\":3}",
                "ResetScene: {\"UnityPlayerID\":\"x\"}",
                "no command here",
                "AddObject: {\"Type\":\"Box\",\"ID\":2,\"Parent\":\"Jobsite\"}");

            Assert.NotNull(Obj("1"));
            Assert.NotNull(Obj("2"));
            Assert.Equal(new[] { "Server Message:\n{\"Message\":\"Plan is read-only\"}", "You forgot to add MakeCoffee command" }, Errors.ToArray());
            Assert.Same(appSettings, SettingsManager.Instance.CurrentAppSettings);
        }

        // The page's calls saved in data.json, one a line, as the page would make them.
        [Fact]
        public void LoadFromFile_runs_the_page_calls_saved_in_data_json()
        {
            File.WriteAllText(Path.Combine(Application.persistentDataPath, "data.json"),
                "mCommandLineIn.AddObject(\"{\\\"Type\\\":\\\"Box\\\",\\\"ID\\\":1,\\\"Parent\\\":\\\"Jobsite\\\",\\\"X\\\":10}\");\r\n"
                + "mCommandLineIn.AddSkybox(\"{\\\"Sky\\\":5}\");\r\n");
            try
            {
                IXTELIXSingleton<CommLineIn>.Instance.LoadFromFile();
            }
            finally
            {
                File.Delete(Path.Combine(Application.persistentDataPath, "data.json"));
            }

            Assert.Empty(Errors);
            Near(new Vector3(M(10), 0, 0), Obj("1").transform.position);
            Assert.Equal(5, IXTELIXSingleton<DoNotDestroyData>.Instance.skyboxID);
        }

        // A script file at a URL: fetched, run, then the page is told the file is loaded.
        [Fact]
        public void GetCommandsFromFile_fetches_the_script_runs_it_and_tells_the_page()
        {
            lock (Server.Store)
            {
                Server.Store.User("tester").Images["plan.txt"] = Encoding.UTF8.GetBytes("AddObject: {\"Type\":\"Sphere\",\"ID\":4,\"Parent\":\"Jobsite\",\"Radius\":2} \n");
            }

            IXTELIXSingleton<CommLineIn>.Instance.GetCommandsFromFile("{\"URL\":\"http://localhost:59513/Upload/tester/plan.txt\"}");
            Assert.True(EngineHost.RunUntil(() => PageCalls().Any(c => c.StartsWith("fileLoaded("))));

            Assert.Empty(Errors);
            Near(new Vector3(M(4), M(4), M(4)), Obj("4").transform.localScale);
        }
    }
}
