using Battlehub.RTEditor;
using GalraTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.GalraTix
{
    // The boom configuration panel: the crane's boom mode offers a button per boom length; the one pressed telescopes the
    // hydraulic boom's sections out until the boom is that long.
    public class BoomConfigTests : SimulatorTest
    {
        const float Feet = 0.3048f;

        [Fact]
        public void A_boom_config_button_telescopes_the_boom_out_to_its_length()
        {
            GameObject crane = null;
            OpenSimulator(() => crane = SimulatorCrane.Build());
            SimulatorCrane.HydraulicBoom();

            LVCraneData data = crane.GetComponent<LVCraneData>();
            data.CreateCraneData(new MyCraneParameter
            {
                id = "C0",
                description = new MyCraneDetailsParameter { make = "Grove", model = "GMK5250L", boomConfig = "A", boomLength = 10f / Feet },
                boomModes = new[] { "", "A" },
                boomConfigs = new[]
                {
                    new BoomConfigParameter { description = "A", boomLength = 10f / Feet, sectionPCT = new[] { 100f, 0f } },
                    new BoomConfigParameter { description = "A", boomLength = 50f, sectionPCT = new[] { 100f, 60f } },
                }
            });
            IXTELIXSingleton<LVCranesManager>.Instance.ActiveCraneInMenusData = data;
            IXTELIXSingleton<LVCraneControlManager>.Instance.LoadCraneControlsFromServer("[{\"craneID\":\"C0\",\"telescopingType\":1,\"telescopeOutSpeed\":10,\"telescopeInSpeed\":10}]");

            // The menu opens the panel: the mode's configurations as buttons, the crane's own selected.
            BoomConfigPanel panel = Object.FindObjectOfType<BoomConfigPanel>();
            panel.Init();
            EngineHost.RunFrames(2);
            BoomConfigSelection[] configs = panel.GetComponentsInChildren<BoomConfigSelection>();
            Assert.Equal(2, configs.Length);
            Assert.True(Selected(configs[0]));

            configs[1].GetComponent<Button>().onClick.Invoke();
            Assert.True(EngineHost.RunUntil(() => data.CalculateBoomLength() / Feet >= 50f, 2000));
            EngineHost.RunFrames(5);
            Assert.InRange(data.CalculateBoomLength() / Feet, 50f, 50.5f);
            Assert.True(Selected(configs[1]));
            Assert.False(Selected(configs[0]));
        }

        // A length past the boom's reach: the section telescopes out to the same limit manual control stops it at (98% of
        // its 10 m less the cap's 0.1 m), not a cap's width past it.
        [Fact]
        public void A_boom_config_past_the_booms_reach_stops_the_section_at_its_manual_limit()
        {
            GameObject crane = null;
            OpenSimulator(() => crane = SimulatorCrane.Build());
            SimulatorCrane.HydraulicBoom();

            LVCraneData data = crane.GetComponent<LVCraneData>();
            data.CreateCraneData(new MyCraneParameter
            {
                id = "C0",
                description = new MyCraneDetailsParameter { make = "Grove", model = "GMK5250L", boomConfig = "A", boomLength = 10f / Feet },
                boomModes = new[] { "", "A" },
                boomConfigs = new[]
                {
                    new BoomConfigParameter { description = "A", boomLength = 10f / Feet, sectionPCT = new[] { 100f, 0f } },
                    new BoomConfigParameter { description = "A", boomLength = 100f, sectionPCT = new[] { 100f, 100f } },
                }
            });
            IXTELIXSingleton<LVCranesManager>.Instance.ActiveCraneInMenusData = data;
            IXTELIXSingleton<LVCraneControlManager>.Instance.LoadCraneControlsFromServer("[{\"craneID\":\"C0\",\"telescopingType\":1,\"telescopeOutSpeed\":1,\"telescopeInSpeed\":1}]");

            BoomConfigPanel panel = Object.FindObjectOfType<BoomConfigPanel>();
            panel.Init();
            EngineHost.RunFrames(2);
            panel.GetComponentsInChildren<BoomConfigSelection>()[1].GetComponent<Button>().onClick.Invoke();
            EngineHost.RunFrames(2500);

            Transform inner = data.TelescopicBoom.BoomSegments[1].Container;
            Assert.InRange(inner.localPosition.x, 9.9f, 9.91f);
        }

        static bool Selected(BoomConfigSelection config)
        {
            return config.GetComponentInChildren<Image>().enabled;
        }
    }
}
