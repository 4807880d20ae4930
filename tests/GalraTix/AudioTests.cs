using System;
using System.Collections;
using System.Reflection;
using GalraTix;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace Tests.GalraTix
{
    // Crane audio: a stick driving the boom plays the boom's sound at the joystick volume; let go, it fades.
    public class AudioTests : SimulatorTest
    {
        [Fact]
        public void Moving_the_boom_plays_its_sound_and_releasing_the_stick_fades_it()
        {
            OpenSimulator(() => SimulatorCrane.Build());
            LVAudioManager audio = LVManager.Instance.LVAudioManager;
            IXTELIXSingleton<LVCraneControlManager>.Instance
                .LoadCraneControlsFromServer("[{\"craneID\":\"C0\"}]");

            Joystick pqc = PlugJoystick(2);
            InputHost.Set(pqc.stick, FullRight);
            EngineHost.RunFrames(30);
            AudioSource source = Array.Find(audio.GetComponents<AudioSource>(), s => s.clip != null && s.clip.name == "BOOM_NONE");
            Assert.NotNull(source);
            Assert.True(source.isPlaying);
            float playing = source.volume;
            // The volume eases from the source's full volume toward the joystick volume (0.01).
            Assert.InRange(playing, 0.01f, 0.1f);

            InputHost.Set(pqc.stick, Rest);
            EngineHost.RunFrames(30);
            Assert.True(source.volume < playing / 2);
        }
    }
}
