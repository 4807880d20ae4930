using System.Linq;
using System.Net.Http;
using StandIn.Server;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests.Plans
{
    // The session rules kept by DoNotDestroyData while an app runs: one session per account, idle logout, GalraTix flag.
    public class SessionTests : PlanTest
    {



        [Fact]
        public void A_second_login_with_another_session_id_sends_the_first_back_to_the_launcher()
        {
            OpenLiftPlanScene();
            // Its own session id on the server: the checks every 5 s keep it in.
            EngineHost.RunFrames(700);
            Assert.Equal(Player.Scenes.LiftPlan3D, SceneManager.GetActiveScene().name);
            Assert.True(Requests().Count(r => r.Method == "GET" && r.Path.EndsWith("AppLogin")) >= 2);

            // The same account logs in elsewhere.
            using (var client = new HttpClient())
            {
                // A login with another session id replaces the one the server holds for the
                // account, and the client's next check no longer matches it.
                client.PostAsync(Server.BaseUrl + "/API/TDLP/AppLogin?username=tester&sessionID=ElsewhereSession123", new StringContent("")).Result.EnsureSuccessStatusCode();
            }
            // The logout is given up to 700 frames, enough for the next check to run.
            Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == Player.Scenes.Launcher, 700));
            Assert.True(Data.bForceLogout);
        }

        [Fact]
        public void Twenty_minutes_without_a_key_or_button_loads_the_launcher_and_a_held_key_keeps_the_app()
        {
            OpenLiftPlanScene();
            // LastIdleTime is private and is set by reflection relative to Time.time.
            var idleSince = typeof(DoNotDestroyData).GetField("LastIdleTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

            Input.SetKey(KeyCode.LeftShift, true);
            // 1300 s is past the 1200 s (20 min) limit, yet the held key must keep the app open.
            idleSince.SetValue(Data, Time.time - 1300f);
            EngineHost.RunFrames(5);
            Assert.Equal(Player.Scenes.LiftPlan3D, SceneManager.GetActiveScene().name);

            // The key is released, and five frames pass, before the idle time is set back again.
            Input.SetKey(KeyCode.LeftShift, false);
            EngineHost.RunFrames(5);
            // 1199 s is just under the 1200 s limit, so the app stays.
            idleSince.SetValue(Data, Time.time - 1199f);
            EngineHost.RunFrames(5);
            Assert.Equal(Player.Scenes.LiftPlan3D, SceneManager.GetActiveScene().name);
            // 1201 s is just over the limit, so the launcher must load within five frames.
            idleSince.SetValue(Data, Time.time - 1201f);
            Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().name == Player.Scenes.Launcher, 5));
        }

        [Fact]
        public void A_GalraTix_session_is_flagged_on_the_server_for_the_open_plan()
        {
            OpenLiftPlanScene();
            PlanData plan = OpenSeeded("Bridge", Box(101, 10));
            Data.StartNewGalraTixSession();
            // The flag goes as a POST query carrying the plan id and "True", under the logged-in
            // user.
            Assert.True(EngineHost.RunUntil(() => Requests().Any(r => r.Method == "POST"
                && r.Path == "/API/TDLP/GalraTixSession" && r.Query == "LiftPlanID=" + plan.ID + "&GalraTixActive=True" && r.User == "tester")));
        }
    }
}
