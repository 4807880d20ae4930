using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

namespace Tests.GalraTix
{
    /// <summary>
    /// Base of the simulator's tests: after a login through the launcher (no licence is granted), the GalraTix scene is
    /// opened with what the test puts in it; the PQC joysticks a test plugs in are taken out again.
    /// </summary>
    public abstract class SimulatorTest : AppTest
    {
        public const string Scene = "_GalraTix";

        readonly List<InputDevice> devices = new List<InputDevice>();

        /// <summary>Opens the GalraTix scene as the start builds it, with what the test adds to it (build).</summary>
        protected void OpenSimulator(Action build)
        {
            LogIn();
            Open(Scene, SubApps._GalraTix);
            build();
            EngineHost.Frame();
        }

        /// <summary>PQC joystick N is the device the system names "PQCJoystick" (N = 1), "PQCJoystick1" (N = 2) ...</summary>
        protected Joystick PlugJoystick(int number)
        {
            Joystick joystick = InputSystem.AddDevice<Joystick>("PQCJoystick" + (number == 1 ? "" : (number - 1).ToString()));
            devices.Add(joystick);
            // The stick's first reading is at rest: PQStick takes it as the neutral point.
            InputHost.Set(joystick.stick, Rest);
            return joystick;
        }

        /// <summary>Raw PQC stick readings: at rest, and pushed fully right or forward.</summary>
        protected static readonly Vector2 Rest = new Vector2(-0.9f, 0.9f);
        protected static readonly Vector2 FullRight = new Vector2(-0.26f, 0.9f);
        protected static readonly Vector2 FullForward = new Vector2(-0.9f, 0.22f);

        public override void Dispose()
        {
            devices.ForEach(InputSystem.RemoveDevice);
            base.Dispose();
        }
    }
}
