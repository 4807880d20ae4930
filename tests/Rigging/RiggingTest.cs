using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests.Rigging
{
    /// <summary>
    /// Base of the Rigging Designer tests: logs in on the launcher, opens the designer's scene as its tab does, and
    /// gathers every exception the program logs meanwhile (NoExceptions checks there were none).
    /// </summary>
    public abstract class RiggingTest : AppTest
    {
        protected readonly List<string> Exceptions = new List<string>();

        protected RiggingTest()
        {
            Application.logMessageReceived += Log;
            LogIn();
            Open(Player.Scenes.RiggingDesigner, SubApps._RiggingDesigner);
            EngineHost.RunFrames(5);
        }

        void Log(string message, string stackTrace, LogType type)
        {
            if (type == LogType.Exception || type == LogType.Assert) Exceptions.Add(message + "\n" + stackTrace);
        }

        protected void NoExceptions()
        {
            Assert.True(Exceptions.Count == 0, string.Join("\n----\n", Exceptions));
        }

        public override void Dispose()
        {
            Application.logMessageReceived -= Log;
            base.Dispose();
        }

        protected static T Find<T>() where T : Object
        {
            return Object.FindObjectOfType<T>();
        }
    }
}
