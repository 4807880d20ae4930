using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests.Rigging
{
    public class RiggingSceneTests : AppTest
    {
        [Fact]
        public void The_rigging_designer_opens_without_errors()
        {
            var errors = new List<string>();
            Application.LogCallback log = (m, st, t) => { if (t == LogType.Exception || t == LogType.Assert) errors.Add(t + ": " + m + "\n" + st); };
            Application.logMessageReceived += log;
            try
            {
                LogIn();
                Open(Player.Scenes.RiggingDesigner, SubApps._RiggingDesigner);
                EngineHost.RunFrames(30);
            }
            finally
            {
                Application.logMessageReceived -= log;
            }
            Assert.True(errors.Count == 0, string.Join("\n----\n", errors));
            Assert.NotNull(SettingsManager.Instance.CurrentSettings);
            Assert.NotNull(Object.FindObjectOfType<Battlehub.RTEditor.RiggingAdvancedLoadSetupPanelManager>());
        }
    }
}
