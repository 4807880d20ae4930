using System;
using StandIn.Server;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Base of the tests that run the program as the start does: a fresh engine, the stand-in server on this machine,
    /// the start's scenes registered. LogIn goes through the launcher's login (no licence is granted), so a test that
    /// then loads a later scene itself begins behind the launcher's licence check.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        protected readonly StandInServer Server = new StandInServer();

        protected AppTest()
        {
            EngineHost.Reset();
            Utilities.appIsQuitting = Utilities.changingScenes = false; // statics a scene switch sets and a later frame clears
            GlobalSettings.ActivePanelManager = null; // a fresh start has no menu open
            // The last ID given to an object (a fresh start has none): a later test's IDs would follow an earlier one's, and a
            // hidden model's ID could then fall on an object the test names (the snatch-block preload destroys what bears it).
            typeof(Utilities).GetField("mLastAssignedId", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 0);
            Server.Start(StandInServer.DefaultPort);
            Player.Scenes.PointAtThisMachine();
            Player.Scenes.RegisterAll();
        }

        public virtual void Dispose()
        {
            Server.Stop();
            EngineHost.Reset();
        }

        protected static void LoadScene(string name)
        {
            SceneManager.LoadScene(name);
            EngineHost.Frame();
        }

        /// <summary>Logs in on the launcher as a user would.</summary>
        protected static void LogIn(string name = "tester", string password = "secret")
        {
            if (SceneManager.GetActiveScene().name != Player.Scenes.Launcher) LoadScene(Player.Scenes.Launcher);
            Assert.Null(Player.UserInput.Type("UsernameInput", name));
            Assert.Null(Player.UserInput.Type("PasswordInput", password));
            Assert.Null(Player.UserInput.Click("LoginButton"));
            Assert.True(EngineHost.RunUntil(() => IXTELIXSingleton<DoNotDestroyData>.Instance.Account != null));
        }

        /// <summary>Presses the mouse on the ground at a point (in feet), drags it there in four steps and lets go, as a user draws.</summary>
        protected static void DragOnGround(Camera camera, Vector3 from, Vector3 to)
        {
            Input.mousePosition = camera.WorldToScreenPoint(from * 0.3048f);
            EngineHost.RunFrames(2);
            Input.SetMouseButton(0, true);
            EngineHost.RunFrames(1);
            for (int i = 1; i <= 4; i++)
            {
                Input.mousePosition = camera.WorldToScreenPoint(Vector3.Lerp(from, to, i / 4f) * 0.3048f);
                EngineHost.RunFrames(1);
            }
            Input.SetMouseButton(0, false);
        }

        /// <summary>Opens a sub-app's scene after a login, with the sub-app set as its launcher tab sets it.</summary>
        protected static void Open(string scene, SubApps subApp)
        {
            IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp = subApp;
            LoadScene(scene);
        }
    }
}
