using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Commands
{
    /// <summary>
    /// A logged-in user in the 3DLP scene, as a server plan would start it: the settings line first, then the test's
    /// command lines, each as the server sends it ("Name: {json} ").
    /// </summary>
    public abstract class CommandTest : AppTest
    {
        protected const string Settings = "EditSettings: {\"Units\":0,\"Ground\":3,\"Sky\":4,\"ShowGrid\":true,\"GridSpacing\":5.0,\"DimensionMode\":0,\"IsCorporateAccount\":true,\"DimensionLineColor\":\"#000000\",\"DimensionTextColor\":\"#000000\",\"ClearanceLineColor\":\"#008000\",\"ClearanceTextColor\":\"#000000\"}";

        /// <summary>Exceptions and errors the program logged.</summary>
        protected readonly List<string> Errors = new List<string>();

        protected CommandTest()
        {
            LogIn();
            Open("_3DLiftPlanNova", SubApps.None);
            Assert.True(EngineHost.RunUntil(() => IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera != null));
            Application.logMessageReceived += OnLog;
            Run(Settings);
        }

        public override void Dispose()
        {
            Application.logMessageReceived -= OnLog;
            base.Dispose();
        }

        void OnLog(string message, string stack, LogType type)
        {
            if (type == LogType.Exception || type == LogType.Error) Errors.Add(message);
        }

        /// <summary>Runs the lines as one script from the server, then lets a few frames pass.</summary>
        protected static void Run(params string[] lines)
        {
            IXTELIXSingleton<CommLineIn>.Instance.ExecuteCommands(string.Join("\n", lines.Select(l => l + " ")));
            EngineHost.RunFrames(5);
        }

        protected static GameObject Obj(string name)
        {
            return Jobsite.Instance.FindGameObjectInJobSite(name);
        }

        /// <summary>Feet (the commands' unit) in metres (the scene's).</summary>
        protected static float M(float feet)
        {
            return feet * 0.3048f;
        }

        protected static void Near(Vector3 expected, Vector3 actual)
        {
            Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", was " + actual);
        }

        protected List<string> PageCalls()
        {
            lock (Server.Store)
            {
                return Server.Store.Requests.Where(r => r.Path.ToLowerInvariant() == "/api/plan/updateliftplan").Select(r => r.Body).ToList();
            }
        }
    }
}
