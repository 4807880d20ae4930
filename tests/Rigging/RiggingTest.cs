using System.Collections.Generic;
using Battlehub.RTEditor;
using TMPro;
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

        /// <summary>The server's rigging hardware catalogue (JSON) while the designer opens; none by default.</summary>
        protected virtual string HardwareCatalogue => null;

        protected RiggingTest()
        {
            Application.logMessageReceived += Log;
            lock (Server.Store) Server.Store.RiggingHardware = HardwareCatalogue;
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

        /// <summary>Presses the Box button of the load setup menu the designer opens on: a 5 ft box load.</summary>
        protected static void CreateBoxLoad()
        {
            Assert.Null(Player.UserInput.Click("RiggingAdvancedLoadSetupPanel(Clone)/BoxButton"));
            EngineHost.RunFrames(5);
        }

        /// <summary>Types feet into a size editor of the load setup menu (LengthEditor, WidthEditor ...): the load takes the size.</summary>
        protected static void SizeLoad(string editor, string feet)
        {
            TMP_InputField input = Find<RiggingAdvancedLoadSetupPanelManager>().transform.Find(editor).GetComponentInChildren<TMP_InputField>();
            input.text = feet;
            input.onEndEdit.Invoke(feet);
            EngineHost.RunFrames(3);
        }

        /// <summary>Picks a pre-engineered rig type for the lift, as a command line of the lift setup sends it.</summary>
        protected static void SetRigType(CRPP_Rigging.RigType type)
        {
            IXTELIXSingleton<CommLineIn>.Instance.ExecuteCommands("SetRiggingTypeCommand: {\"riggingType\":" + (int)type + "} ");
            EngineHost.RunFrames(10);
        }

        /// <summary>Parts to merge into one mesh: a red cube at the origin and a blue one 2 m along x.</summary>
        protected static List<GameObject> TwoColouredParts()
        {
            GameObject red = GameObject.CreatePrimitive(PrimitiveType.Cube), blue = GameObject.CreatePrimitive(PrimitiveType.Cube);
            red.GetComponent<Renderer>().material.color = Color.red;
            blue.GetComponent<Renderer>().material.color = Color.blue;
            blue.transform.position = new Vector3(2, 0, 0);
            return new List<GameObject> { red, blue };
        }

        /// <summary>Each sling's upper and lower end, from the top down.</summary>
        protected static List<(Vector3 upper, Vector3 lower)> SlingEnds()
        {
            var ends = new List<(Vector3, Vector3)>();
            foreach (SlingLogic sling in Object.FindObjectsOfType<SlingLogic>()) ends.Add((sling.UpperPoint(), sling.LowerPoint()));
            ends.Sort((a, b) => b.Item1.y != a.Item1.y ? b.Item1.y.CompareTo(a.Item1.y) : (a.Item2.x * 10 + a.Item2.z).CompareTo(b.Item2.x * 10 + b.Item2.z));
            return ends;
        }
    }
}
