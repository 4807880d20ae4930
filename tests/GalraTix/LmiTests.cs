using System.Linq;
using GalraTix;
using UnityEngine;
using Xunit;

namespace Tests.GalraTix
{
    // The cab's load moment indicator: the crane's swing, radius, boom and load as labels, the capacity asked of the
    // page for the crane's pose and its reply shown with its warning colour; a moved boom refreshes them.
    public class LmiTests : SimulatorTest
    {
        [Fact]
        public void The_LMI_shows_the_cranes_pose_and_load_and_the_capacity_the_page_replies()
        {
            GameObject crane = null;
            OpenSimulator(() => crane = SimulatorCrane.Build(boomAngle: 30f));
            // The plan's settings (US units), kept from the lift plan scene.
            SettingsManager.Instance.ChangeSettings(new Settings { Units = 0 });
            SimulatorCrane.LevelObject(CraneLevel.SLEWING).transform.localEulerAngles = new Vector3(0f, 30f, 0f);
            GameObject boom = SimulatorCrane.LevelObject(CraneLevel.BOOM);
            SimulatorCrane.LevelObject(CraneLevel.HOISTLINE).transform.localPosition = new Vector3(30f, 0f, 0f);
            foreach (CraneLevel jib in new[] { CraneLevel.JIB, CraneLevel.JIB2 })
                new GameObject("C0_L" + (int)jib).transform.SetParent(boom.transform, false);
            GameObject sheave = new GameObject("Sheave");
            sheave.transform.SetParent(boom.transform, false);
            sheave.transform.localPosition = new Vector3(30f, 0f, 0f);
            sheave.AddComponent<Description>().description = "Sheave";
            GameObject load = GameObject.CreatePrimitive(PrimitiveType.Cube);
            load.transform.SetParent(crane.transform);
            load.AddComponent<Description>().description = "Load";
            LVCraneData data = crane.GetComponent<LVCraneData>();
            data.CreateCraneData(new MyCraneParameter
            {
                id = "C0",
                description = new MyCraneDetailsParameter { make = "Grove", model = "GMK5250L", baseType = 3, boomType = 2, netLoadWeight = 12000f, counterweight = 25000f },
                boomConfigs = new BoomConfigParameter[0]
            });
            IXTELIXSingleton<LVCranesManager>.Instance.ActiveCraneInMenusData = data;

            // The LMI display as the cab sets it up for its crane.
            GameObject display = Object.Instantiate(Resources.Load("IXTELIX_LMI/LV_LMI") as GameObject);
            ixtelixLMILabels lmi = display.GetComponentInChildren<ixtelixLMILabels>();
            lmi.SetLMIForActiveCrane(data);

            Assert.Equal("210° Swing Angle", lmi.swingAngle.text);
            Assert.Equal("85.24 ft Load Radius", lmi.loadRadius.text);
            Assert.Equal("98.40 ft Boom Length", lmi.boomLength.text);
            Assert.Equal("30.0° Boom Angle", lmi.boomAngle.text);
            Assert.Equal("12,000lbs", lmi.loadWeight.text);
            Assert.Equal("25,000lbs ctwt", lmi.counterWeights.text);
            Assert.True(lmi.telescoping_Outriggers.gameObject.activeSelf);
            Assert.False(lmi.lattice_Crawlers.gameObject.activeSelf);

            // The capacity for this pose is asked of the page; its reply comes back as a command.
            Assert.True(EngineHost.RunUntil(() => CapacityCalls().Count == 1));
            Assert.Contains("\"BoomAngle\":30", CapacityCalls()[0]);
            Assert.Contains("\"LiftRadius\":85.24", CapacityCalls()[0]);
            IXTELIXSingleton<CommLineIn>.Instance.ExecuteCommands("UpdateCraneCapacity: {\"CraneID\":0,\"CapacityWeight\":20000,\"CapacityPercentage\":92.4} ");
            Assert.Equal("20,000 lbs (92%)", lmi.loadCapacity.text);
            Assert.Equal(new Color(1.0f, 0.36f, 0.36f, 1.0f), lmi.loadCapacity.color);

            // The boom raised: the labels follow each frame, and the capacity is asked again (a change over a degree).
            boom.transform.localEulerAngles = new Vector3(0f, 0f, 45f);
            Assert.True(EngineHost.RunUntil(() => CapacityCalls().Count == 2));
            Assert.Equal("45.0° Boom Angle", lmi.boomAngle.text);
            Assert.Contains("\"BoomAngle\":45", CapacityCalls()[1]);
        }

        System.Collections.Generic.List<string> CapacityCalls()
        {
            lock (Server.Store)
                return Server.Store.Plan(URILibrary.CurrentLiftPlanID).UpdateCalls.Where(c => c.Contains("UpdateCraneCapacity")).ToList();
        }
    }
}
