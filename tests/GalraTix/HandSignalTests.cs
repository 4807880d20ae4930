using System.Linq;
using GalraTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.GalraTix
{
    // Hand signals: the signals panel offers a button per signal; a pressed one shows that signal in the world (and
    // plays its call), beside the hook and following it when "track the hook" is on; the end signal takes it away.
    public class HandSignalTests : SimulatorTest
    {
        [Fact]
        public void A_signal_button_shows_the_signal_by_the_hook_and_follows_it_until_the_end_signal()
        {
            GameObject hook = null;
            OpenSimulator(() =>
            {
                GameObject crane = SimulatorCrane.Build();
                hook = new GameObject("hook");
                hook.transform.position = new Vector3(10f, 3f, 0f);
                // The crane's rigging as its builder found it: the hook.
                LVCraneData data = crane.GetComponent<LVCraneData>();
                data.RiggingBuilder = crane.AddComponent<RiggingBuilder>();
                data.RiggingBuilder.hook = hook;
                IXTELIXSingleton<LVCranesManager>.Instance.ActiveCraneInOperationData = data;
            });
            // The menu opens the panel: a button for each signal.
            LVHandSignalsManager panel = Object.FindObjectOfType<LVHandSignalsManager>();
            panel.Init();
            Button[] buttons = panel.handSignalsContainer.GetComponentsInChildren<Button>();
            Assert.Equal(new[] { "Hoist Up", "Lower Boom", "End Signal" }, buttons.Select(b => b.GetComponentInChildren<TMPro.TextMeshProUGUI>().text).ToArray());

            GameObject.Find("TrackTheHook").GetComponentInChildren<Toggle>().isOn = true;
            GameObject.Find("PlayAudioWithSignals").GetComponentInChildren<Toggle>().isOn = true;
            buttons[0].onClick.Invoke();
            EngineHost.RunFrames(2);
            HandSignals signal = Object.FindObjectOfType<HandSignals>();
            Image shown = signal.GetComponentInChildren<Image>(true);
            Assert.True(shown.gameObject.activeSelf);
            Assert.Equal("Hoist_Up", shown.sprite.name);
            // Its call is the clip of the signal's name.
            Assert.Equal("Hoist_Up(Clone)", LVManager.Instance.LVAudioManager.GetComponents<AudioSource>().Last().clip.name);
            // Beside the hook (4 m to its side).
            Assert.Equal(4f, Vector3.Distance(hook.transform.position, signal.transform.position), 3);

            hook.transform.position += new Vector3(0f, 0f, 20f);
            EngineHost.RunFrames(2);
            Assert.Equal(4f, Vector3.Distance(hook.transform.position, signal.transform.position), 3);

            buttons[2].onClick.Invoke();
            EngineHost.RunFrames(2);
            Assert.False(shown.gameObject.activeSelf);
        }
    }
}
