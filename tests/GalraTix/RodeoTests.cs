using System;
using System.Reflection;
using GalraTix;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.GalraTix
{
    // The rodeo game: the course chosen in the rodeo panel's list is loaded, its start gate, barrel and target pad get their
    // behaviour from LVRodeoObjectManager; the hook passing the gate starts the clock, a barrel it knocks counts, the target
    // pad stops the run; the rodeo panel shows it.
    public class RodeoTests : SimulatorTest
    {
        [Fact]
        public void A_run_is_timed_from_the_start_gate_to_the_target_with_its_barrel_hits()
        {
            OpenSimulator(() => { });
            // The rodeo panel's stats line.
            TextMeshProUGUI stats = GameObject.Find("statsText").GetComponent<TextMeshProUGUI>();

            // Barrel Slalom chosen in the panel's list and loaded.
            TMP_Dropdown levels = GameObject.Find("rodeoDropdown").GetComponent<TMP_Dropdown>();
            levels.value = levels.options.FindIndex(o => o.text == "Barrel Slalom");
            GameObject.Find("loadRodeo").GetComponent<Button>().onClick.Invoke();
            EngineHost.RunFrames(2);

            // The course as it arrives from the server, under the rodeo container.
            GameObject course = new GameObject("BarrelSlalom");
            course.transform.SetParent(GameObject.Find("RodeoLevels").transform);
            GameObject gate = Child(course, "Start_Target");
            GameObject barrel = Child(course, "Metal_Barrel");
            GameObject pad = Child(course, "Load_Target");
            EngineHost.RunFrames(2);
            Assert.NotNull(gate.GetComponent<StartGate>());
            Assert.NotNull(barrel.GetComponent<Barrel>());
            Assert.NotNull(pad.GetComponent<TargetPad>());

            GameObject hook = new GameObject("hook");
            hook.AddComponent<RiggingObject>().riggingType = RiggingType.hook;
            Collider hookCollider = hook.AddComponent<SphereCollider>();

            gate.SendMessage("OnTriggerEnter", hookCollider);
            EngineHost.RunFrames(60);
            barrel.SendMessage("OnCollisionEnter", Collision(hookCollider));
            EngineHost.RunFrames(90);
            pad.SendMessage("OnTriggerEnter", hookCollider);
            EngineHost.RunFrames(60);

            Assert.Equal("Rodeo Time: 0:02\n\nBarrels Hit: 1\n", stats.text);
            Assert.False(gate.activeSelf);
        }

        // The environment panel's level button with the rodeo level already there: the level is asked of the server again
        // (the old copy cleared first), so the button loads the environment rather than only removing it.
        [Fact]
        public void The_level_button_loads_the_rodeo_level_even_when_it_is_already_loaded()
        {
            OpenSimulator(() => { });
            GameObject panel = new GameObject("EnvironmentPanel");
            panel.SetActive(false);
            EnvironmentPanel environment = panel.AddComponent<EnvironmentPanel>();
            Button level = new GameObject("level4Button").AddComponent<Button>();
            typeof(EnvironmentPanel).GetField("level4Button", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(environment, level);
            typeof(EnvironmentPanel).GetField("clearEvironment", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(environment, new GameObject("clear").AddComponent<Button>());
            panel.SetActive(true);

            // The level as it arrived from the server, under the levels container.
            new GameObject("RodeoLevel").transform.SetParent(GameObject.Find("RodeoLevels").transform);
            // Pressed inside a frame, as the event system delivers a click in its update.
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionOneFrame(() => level.onClick.Invoke());
            EngineHost.RunFrames(4);

            Assert.Contains(Commander.Instance.ExecutedCommands, c => (c.Parameters as Add3DObjectParameter)?.Description == "RodeoLevel");
        }

        static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            go.AddComponent<MeshCollider>();
            return go;
        }

        // What the physics engine tells a body the hook ran into.
        static Collision Collision(Collider other)
        {
            return (Collision)Activator.CreateInstance(typeof(Collision), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { other, null }, null);
        }
    }
}
