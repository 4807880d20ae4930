using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Tests.Commands
{
    // Cranes from the server's command lines: the crane, its levels (each level mounted on the one below) and its parts.
    public class CraneCommandTests : CommandTest
    {
        const string Crane = "AddCrane: {\"ID\":\"C0\"}";
        /// <summary>
        /// Base at X = 100, Z = 50; the carrier 4 ft above it and the slewing level 6 ft above that
        /// put level 4 at a height of 10 ft.
        /// </summary>
        const string Base = "AddCraneLevel: {\"ID\":\"C0_L1\",\"Parent\":\"C0\",\"Level\":1,\"X\":100,\"Z\":50}";
        const string Carrier = "AddCraneLevel: {\"ID\":\"C0_L2\",\"Parent\":\"C0_L1\",\"Level\":2,\"Y\":4}";
        const string Slewing = "AddCraneLevel: {\"ID\":\"C0_L4\",\"Parent\":\"C0_L2\",\"Level\":4,\"Y\":6}";

        [Fact]
        public void A_crane_gets_its_levels_one_on_another_and_a_level_edit_moves_what_is_mounted_on_it()
        {
            var added = new List<string>();
            var edited = new List<string>();
            System.Action<GameObject, CraneLevelParameters> onAdded = (go, p) => added.Add(go.name);
            System.Action<GameObject, CraneLevelParameters> onEdited = (go, p) => edited.Add(go.name);
            // Both events are static; the handlers come off in finally so a failing run leaves
            // nothing attached.
            AddCraneLevel.CraneLevelAdded += onAdded;
            EditCraneLevelCommand.CraneLevelEdited += onEdited;
            try
            {
                Run(Crane, Base, Carrier, Slewing,
                    "AddObject: {\"Type\":\"Box\",\"ID\":20,\"Parent\":\"C0_L4\",\"CraneID\":0,\"X\":10,\"Length\":20,\"Width\":8,\"Depth\":8}",
                    "EditCraneLevel: {\"ID\":\"C0_L4\",\"RotationY\":90}");
            }
            finally
            {
                AddCraneLevel.CraneLevelAdded -= onAdded;
                EditCraneLevelCommand.CraneLevelEdited -= onEdited;
            }

            Assert.Empty(Errors);
            GameObject crane = Obj("C0");
            Assert.Equal("Crane", crane.tag);
            Assert.Equal(Jobsite.Instance.transform, crane.transform.parent);
            Assert.True(crane.GetComponent<CraneLogic>().IsLoaded);
            Assert.Equal(Obj("C0_L2").transform, Obj("C0_L4").transform.parent);
            // Added in the order the lines mount them.
            Assert.Equal(new[] { "C0_L1", "C0_L2", "C0_L4" }, added.ToArray());
            Assert.Equal(new[] { "C0_L4" }, edited.ToArray());

            // The edit keeps the level's place (only the rotation was named) and turns its part with it.
            Near(new Vector3(M(100), M(10), -M(50)), Obj("C0_L4").transform.position);
            GameObject part = Obj("20");
            // Part 20 sits 10 ft along X; the 90° turn about Y carries +X to -Z, so it lands 10 ft
            // further toward -Z.
            Near(new Vector3(M(100), M(10), -M(50) - M(10)), part.transform.position);
            Assert.True(part.GetComponent<AbstractObjectLogic>().wasEdited);
            Assert.Equal((int)ObjectLayer.CRANE, part.layer);
            Assert.Equal(4, part.GetComponent<BasicObjectLogic>().GetCraneLevel());
        }

        [Fact]
        public void A_level_for_something_that_is_not_a_crane_and_an_edit_of_a_missing_level_are_refused()
        {
            Run("AddObject: {\"Type\":\"Box\",\"ID\":1,\"Parent\":\"Jobsite\"}",
                "AddCraneLevel: {\"ID\":\"C0_L1\",\"Parent\":\"1\",\"Level\":1}",
                "EditCraneLevel: {\"ID\":\"C0_L9\",\"RotationY\":90}");

            // Neither refused line leaves anything behind: no level under the box, and exactly the
            // two errors, in order.
            Assert.Null(Obj("1_L1"));
            Assert.Equal(0, Obj("1").transform.childCount);
            Assert.Equal(new[] { "A crane level was added to something that is not a crane.", "The required crane level does not exist." }, Errors.ToArray());
        }

        // The server's colour line colours each named part: the parts the crane's objects are described as, and an undescribed
        // object by its own level, not the levels mounted on it; the page's colour call only tells the crane colours panel.
        [Fact]
        public void SetCraneColors_colours_the_named_parts_from_a_script_and_tells_the_panel_from_the_page()
        {
            Run(Crane, Base, Carrier, Slewing,
                "AddObject: {\"Type\":\"Box\",\"ID\":21,\"Parent\":\"C0_L2\",\"CraneID\":0}",
                "AddObject: {\"Type\":\"Box\",\"ID\":22,\"Parent\":\"C0_L4\",\"CraneID\":0,\"strColor\":\"#0000FF\"}",
                "AddObject: {\"Type\":\"Box\",\"ID\":23,\"Parent\":\"C0_L4\",\"CraneID\":0,\"Description\":\"Upperworks\"}",
                "AddObject: {\"Type\":\"Box\",\"ID\":24,\"Parent\":\"C0_L4\",\"CraneID\":0,\"Description\":\"Boom Section\"}");

            // Part 21 is undescribed on the carrier level and takes the carrier's green; part 22
            // on level 4 keeps its own blue, as the carrier colour does not reach the level
            // mounted on it. "Boom Section" takes the BoomSection colour.
            Run("SetCraneColors: {\"Parent\":\"C0\",\"Carrier\":\"#00FF00\",\"Upperworks\":\"#FF0000\",\"BoomSection\":\"#000000\"}");
            Assert.Empty(Errors);
            Assert.Equal(Color.green, Obj("21").GetComponent<Renderer>().material.color);
            Assert.Equal(Color.blue, Obj("22").GetComponent<Renderer>().material.color);
            Assert.Equal(Color.red, Obj("23").GetComponent<Renderer>().material.color);
            Assert.Equal(Color.black, Obj("24").GetComponent<Renderer>().material.color);

            CraneColorsParameter told = null;
            System.Action<CraneColorsParameter> onColors = p => told = p;
            CraneColorsCommand.SettingsChanged += onColors;
            try
            {
                // The page's call, unlike the script's line, only raises SettingsChanged: part 21
                // stays green.
                IXTELIXSingleton<CommLineIn>.Instance.SetCraneColors("{\"Crane\":\"#FF0000\"}");
            }
            finally
            {
                CraneColorsCommand.SettingsChanged -= onColors;
            }
            Assert.Equal("#FF0000", told.Crane);
            Assert.Equal(Color.green, Obj("21").GetComponent<Renderer>().material.color);
        }

        // The camera follows the chosen crane only once the user has unlocked it.
        [Fact]
        public void SetCurrentCrane_makes_it_the_active_crane_and_an_unlocked_camera_looks_at_its_base()
        {
            Run(Crane, Base, "AddCrane: {\"ID\":\"C1\"}", "AddCraneLevel: {\"ID\":\"C1_L1\",\"Parent\":\"C1\",\"Level\":1}");
            Camera camera = IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera;
            Vector3 start = camera.transform.position;
            int changedTo = -1;
            System.Action<int> onChanged = id => changedTo = id;
            SetCurrentCraneCommand.CurrentCraneChanged += onChanged;
            try
            {
                Run("SetCurrentCrane: {\"ID\":\"C1\"}");
                // The crane's number is given, 1 for "C1".
                Assert.Equal(1, changedTo);
                Assert.Equal(Obj("C1").GetComponent<CraneLogic>(), GlobalSettings.ActiveCrane);
                // Locked, the camera stays where it was.
                Assert.Equal(start, camera.transform.position);

                // Unlocks the camera, so the next SetCurrentCrane turns it toward the chosen
                // crane.
                IXTELIXSingleton<IXTELIXSceneManager>.Instance.ToggleLockCamera();
                Run("SetCurrentCrane: {\"ID\":\"C0\"}");
            }
            finally
            {
                SetCurrentCraneCommand.CurrentCraneChanged -= onChanged;
            }

            Assert.Empty(Errors);
            Assert.Equal(0, changedTo);
            Assert.Equal(Obj("C0").GetComponent<CraneLogic>(), GlobalSettings.ActiveCrane);
            Vector3 toBase = Obj("C0_L1").transform.position - camera.transform.position;
            // Looks at the base to within 1°.
            Assert.True(Vector3.Angle(camera.transform.forward, toBase) < 1f);
        }

        [Fact]
        public void RemoveCrane_takes_the_crane_with_its_levels_and_parts()
        {
            Run(Crane, Base, Carrier, "AddObject: {\"Type\":\"Box\",\"ID\":21,\"Parent\":\"C0_L2\",\"CraneID\":0}");
            Run("RemoveCrane: {\"ID\":\"C0\"}");

            Assert.Empty(Errors);
            Assert.Null(Obj("C0"));
            Assert.Null(Obj("21"));
            // The crane count drops back to 0.
            Assert.Equal(0, GlobalSettings.CraneCount);
        }
    }
}
