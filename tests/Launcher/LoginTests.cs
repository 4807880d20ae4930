using System.Linq;
using StandIn.Server;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests.Launcher
{
    // The launcher as the start builds it, talking to the stand-in server on this machine.
    public class LoginTests : AppTest
    {
        /// <summary>
        /// xUnit makes a new instance for every test, so the launcher scene is loaded again before
        /// each one.
        /// </summary>
        public LoginTests()
        {
            LoadScene(Player.Scenes.Launcher);
        }

        /// <summary>
        /// Each input call must return null. A non-null result fails the test at the step that went
        /// wrong, not later inside a wait.
        /// </summary>
        static void Enter(string name, string password)
        {
            Assert.Null(Player.UserInput.Type("UsernameInput", name));
            Assert.Null(Player.UserInput.Type("PasswordInput", password));
            Assert.Null(Player.UserInput.Click("LoginButton"));
        }

        [Fact]
        public void Logging_in_sets_the_account_starts_the_session_and_locks_every_unlicensed_app()
        {
            Enter("jane", "secret");

            // The account arrives only after the server replies, so frames run until it is set
            // rather than reading it at once.
            Assert.True(EngineHost.RunUntil(() => IXTELIXSingleton<DoNotDestroyData>.Instance.Account != null));
            DoNotDestroyData data = IXTELIXSingleton<DoNotDestroyData>.Instance;
            Assert.Equal("jane", data.username);
            Assert.False(data.Account.has3dlpAppLicense);
            // The server's store is read under its own lock.
            lock (Server.Store) Assert.Contains(Server.Store.Requests, r => r.Path.EndsWith("AccountInfo") && r.User == "jane");

            // The session id goes to the server, which the single-session check then compares with.
            Assert.True(EngineHost.RunUntil(() => { lock (Server.Store) { return Server.Store.Users.ContainsKey("jane") && Server.Store.Users["jane"].SessionID == data.sessionID; } }));
            // The session id sent to the server must be exactly 20 characters long.
            Assert.Equal(20, data.sessionID.Length);

            Assert.False(GameObject.Find("LoginScreen") != null);
            // Every app tab shows the same locked state, because the seeded account holds no
            // licence for any of them.
            foreach (string tab in new[] { "3DLiftPlan", "RiggingDesigner", "Sketchpad_v2", "JobsiteDesigner", "GalraTix" })
            {
                var button = GameObject.Find(tab).GetComponent<NovaSamples.UIControls.Button>();
                Assert.False(button.Interactable);
                Assert.Equal("No License", button.Label.Text);
            }
            Assert.False(GameObject.Find("_3dlpButton").GetComponent<UnityEngine.UI.Button>().enabled);
            Assert.True(GameObject.Find("_3dlpLicenseWarning").GetComponent<UnityEngine.UI.Image>().enabled);

            // A locked app does not open, by a click or by a page's message.
            Player.UserInput.Click("3DLiftPlan");
            // This send is expected to return a non-null result, unlike the successful input calls
            // in Enter.
            Assert.NotNull(Player.UserInput.Send("3DLiftPlan", "LoadScene", Player.Scenes.LiftPlan3D));
            // The frames give a scene load time to start if one had been accepted.
            EngineHost.RunFrames(5);
            Assert.Equal(Player.Scenes.Launcher, SceneManager.GetActiveScene().name);
        }

        // Behind the licence check, the tab's open path (what its click calls once licensed) sets the app and loads its scene.
        [Fact]
        public void A_tabs_open_path_loads_its_apps_scene()
        {
            Enter("jane", "secret");
            Assert.True(EngineHost.RunUntil(() => IXTELIXSingleton<DoNotDestroyData>.Instance.Account != null));

            // Invoking OnClicked directly skips the Interactable lock an unlicensed tab has.
            GameObject.Find("RiggingDesigner").GetComponent<NovaSamples.UIControls.Button>().OnClicked.Invoke();
            Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == Player.Scenes.RiggingDesigner));
            Assert.Equal(SubApps._RiggingDesigner, IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp);
        }

        [Fact]
        public void An_empty_password_or_a_refused_login_leaves_the_login_screen_up()
        {
            // With an empty password no request is made at all.
            Enter("jane", "");
            EngineHost.RunFrames(10);
            Assert.Empty(Server.Store.Requests.ToList());

            // With the server stopped, the login request cannot succeed.
            Server.Stop();
            Enter("jane", "secret");
            // A condition that never holds uses up the whole limit of 120, which gives the failed
            // login time to come back.
            EngineHost.RunUntil(() => false, 120);

            Assert.Null(IXTELIXSingleton<DoNotDestroyData>.Instance.Account);
            Assert.NotNull(GameObject.Find("LoginButton"));
            Assert.Null(GameObject.Find("3DLiftPlan"));
            // The server is started again on its default port for the tests that follow.
            Server.Start(StandInServer.DefaultPort);
        }
    }
}
