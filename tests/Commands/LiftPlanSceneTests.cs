using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Xunit;

namespace Tests.Commands
{
    // The 3DLP scene as the start builds it, opened after a login (behind the launcher's licence check).
    public class LiftPlanSceneTests : AppTest
    {
        [Fact]
        public void The_3DLP_scene_starts_without_exceptions_and_asks_to_load_or_create_a_plan()
        {
            List<string> errors = new List<string>();
            LogIn();
            // The stack is kept with each message so a failure shows where the error came from.
            Application.logMessageReceived += (m, s, t) => { if (t == LogType.Exception || t == LogType.Error) errors.Add(m + "\n" + s); };
            Open("_3DLiftPlanNova", SubApps.None);
            // 120 frames let the scene's start-up finish before anything is checked.
            EngineHost.RunFrames(120);

            Assert.True(errors.Count == 0, string.Join("\n", errors));
            Assert.NotNull(IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera);
            Assert.Equal("Getting Started", GameObject.Find("Header").GetComponent<TextMeshProUGUI>().text);
            Assert.NotNull(GameObject.Find("Load Plan"));
            Assert.NotNull(GameObject.Find("New Plan"));
        }
    }
}
