using System.Collections.Generic;
using System.Linq;
using StandIn.Server;
using UnityEngine;
using Xunit;

namespace Tests.Plans
{
    /// <summary>
    /// Base of the plan and output tests: a fresh program (no plan left open in the statics, before and after), the
    /// 3DLP scene opened after a login, plans seeded as the server holds them.
    /// </summary>
    public abstract class PlanTest : AppTest
    {
        protected PlanTest()
        {
            NoPlanOpen();
        }

        // The plan id and name stay in statics, as in the program; a later test starts without them.
        public override void Dispose()
        {
            base.Dispose();
            NoPlanOpen();
        }

        static void NoPlanOpen()
        {
            typeof(LiftPlanManager).GetField("currentLiftPlanID", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, "");
            LiftPlanManager.currentLiftPlanName = null;
            URILibrary.CurrentLiftPlanID = "";
        }

        protected static DoNotDestroyData Data => IXTELIXSingleton<DoNotDestroyData>.Instance;

        /// <summary>Logs in, waits for the session to start (the user picks an app after that), opens the sub-app's 3DLP scene.</summary>
        protected void OpenLiftPlanScene(SubApps subApp = SubApps.None)
        {
            LogIn();
            Assert.True(EngineHost.RunUntil(() => { lock (Server.Store) { return Server.Store.Users.TryGetValue("tester", out UserData u) && u.SessionID == Data.sessionID; } }));
            EngineHost.RunFrames(5);
            Open(Player.Scenes.LiftPlan3D, subApp);
            Assert.True(EngineHost.RunUntil(() => GameObject.Find("New Plan") != null));
        }

        /// <summary>A plan as the server holds it: its script rebuilds the scene's objects when it is opened.</summary>
        protected PlanData Seed(string name, params string[] script)
        {
            lock (Server.Store)
            {
                PlanData plan = Server.Store.CreatePlan("tester", name, "seeded", "Acme");
                plan.Text = "";
                plan.Script.AddRange(script);
                return plan;
            }
        }

        /// <summary>Opens a seeded plan as the load dialog does, and waits for its objects.</summary>
        protected PlanData OpenSeeded(string name, params string[] script)
        {
            PlanData plan = Seed(name, script);
            Object.FindObjectOfType<LiftPlanManager>().OpenLiftPlanOnServer(name);
            Assert.True(EngineHost.RunUntil(() => URILibrary.CurrentLiftPlanID == plan.ID));
            EngineHost.RunFrames(5);
            return plan;
        }

        protected static string Box(int id, float x) => "AddObject: {\"Type\":\"Box\",\"ID\":" + id + ",\"Parent\":\"Jobsite\",\"X\":" + x + ",\"Y\":0,\"Z\":5,\"Length\":20,\"Width\":10,\"Depth\":8}";

        protected List<RecordedRequest> Requests()
        {
            lock (Server.Store) { return Server.Store.Requests.ToList(); }
        }

        protected PlanData Plan(string name)
        {
            lock (Server.Store) { return Server.Store.FindPlan("tester", name); }
        }
    }
}
