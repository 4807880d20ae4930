using System.Globalization;
using System.IO;
using System.Linq;
using Battlehub.RTEditor;
using Battlehub.UIControls.Dialogs;
using Rigging;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Rigging
{
    public class PlanFileTests : RiggingTest
    {
        // SpreaderPick.lp: a 5 ft box (1000 lb) under one 5 ft spreader bar, two slings above the bar, two below. It opens over
        // the rig the details menu shows, which it clears.
        [Fact]
        public void Opening_a_plan_file_builds_its_load_and_rig()
        {
            CreateBoxLoad();
            SetRigType(CRPP_Rigging.RigType.FourSlings);
            Find<RiggingMenuDialog>().SetMenuIndex((int)RiggingMenuDialog.RiggingMenus.RIGGING_DETAILS);
            EngineHost.RunFrames(3);
            File.Copy(Path.Combine("Rigging", "data", "SpreaderPick.lp"), Find<IXTELIXFileIO>().GetFilePath("SpreaderPick"), true);

            Find<LiftPlanReader>().LoadLocalFile("SpreaderPick");
            EngineHost.RunFrames(40);

            NoExceptions();
            Assert.Equal("Spreader pick", Find<LiftPlanInfo>().Name);
            LoadLogic load = Find<LoadLogic>();
            Assert.Equal(1.524f, load.transform.localScale.y, 3);
            SpreaderbarLogic spreader = Find<SpreaderbarLogic>();
            Assert.Equal(1.524f, spreader.Length, 3);
            Assert.Equal(2, spreader.UpperLiftingLugCount);
            var ends = SlingEnds();
            Assert.Equal(4, ends.Count);
            // The upper pair hangs from the hook to the bar's upper lugs, the lower pair from its lower lugs to the load.
            Assert.Equal(Find<HookLogic>().hookSnapObj.transform.position.y, ends[0].upper.y, 2);
            Assert.True(ends[2].upper.y < spreader.transform.position.y && ends[0].lower.y > spreader.transform.position.y);
            Assert.Equal(1.524f, ends[3].lower.y, 3);
            Assert.Equal(new[] { BaseLogic.LayerType.HOIST_LINE, BaseLogic.LayerType.SLINGS, BaseLogic.LayerType.SPREADER_BAR, BaseLogic.LayerType.SLINGS, BaseLogic.LayerType.LOAD },
                RiggingController.Instance.ActiveHookRiggingList.Select(l => l.LayerDescription));
            Assert.Equal(RiggingMenuDialog.RiggingMenus.RIGGING_DETAILS, Find<RiggingMenuDialog>().RiggingMenu);
        }

        // On a machine whose numbers take a decimal comma, SpreaderPick.lp's dot decimals read as written: the hook stands
        // at its HookY, 12.1 ft, not at 12099999 ft, and the lower slings meet the load's top, 5 ft up.
        [Fact]
        public void A_plan_with_dot_decimals_opens_the_same_on_a_comma_decimal_machine()
        {
            CultureInfo machine = CultureInfo.CurrentCulture;
            var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            comma.NumberFormat.NumberGroupSeparator = ".";
            CultureInfo.CurrentCulture = comma;
            try
            {
                File.Copy(Path.Combine("Rigging", "data", "SpreaderPick.lp"), Find<IXTELIXFileIO>().GetFilePath("SpreaderPick"), true);

                Find<LiftPlanReader>().LoadLocalFile("SpreaderPick");
                EngineHost.RunFrames(40);
            }
            finally
            {
                CultureInfo.CurrentCulture = machine;
            }

            NoExceptions();
            Assert.Equal(12.1f * 0.3048f, Find<HookLogic>().transform.position.y, 3);
            Assert.Equal(1.524f, SlingEnds()[3].lower.y, 3);
        }

        // A plan needs a hook and a load: the save dialog's OK on a load alone opens a warning and writes no file.
        [Fact]
        public void Saving_a_load_without_a_hook_warns_and_writes_nothing()
        {
            CreateBoxLoad();
            File.Delete(Find<IXTELIXFileIO>().GetFilePath("No hook"));
            Find<DialogSaveOpen>().CreateSaveFileDialog();
            EngineHost.RunFrames(2);
            Assert.Null(Player.UserInput.Type("FileName", "No hook"));
            Assert.Null(Player.UserInput.Click("OkButton"));
            EngineHost.RunFrames(5);

            NoExceptions();
            DialogPopUp warning = Find<DialogPopUp>();
            Assert.Equal("Cannot save without a hook and load in the scene", warning.transform.Find("Message").GetComponent<TextMeshProUGUI>().text);
            Assert.False(File.Exists(Find<IXTELIXFileIO>().GetFilePath("No hook")));
        }

        // The save dialog writes the rig to a plan file; the open dialog reads it back into the same rig. On a 12 x 6 ft box the
        // lower slings' ends stand 1 ft in from the load's corners, and stay there (not drawn onto the corners' snap spheres).
        // Three snatch blocks: each block is saved with its sheave width, and the top block's eye hangs at the hook, so the upper
        // slings leave its sheave 1.5 ft below the hook's snap sphere (and stay there, not drawn onto it).
        [Theory]
        [InlineData(CRPP_Rigging.RigType.OneSpreaderTwoSlings)]
        [InlineData(CRPP_Rigging.RigType.ThreeSnatchBlocksX)]
        public void A_saved_plan_opens_with_the_same_rig(CRPP_Rigging.RigType type)
        {
            CreateBoxLoad();
            SizeLoad("LengthEditor", "12");
            SizeLoad("WidthEditor", "6");
            SetRigType(type);
            var before = SlingEnds();
            float[] hardwareBefore = HardwareHeights();

            File.Delete(Find<IXTELIXFileIO>().GetFilePath(type.ToString()));
            DialogSaveOpen dialogs = Find<DialogSaveOpen>();
            dialogs.CreateSaveFileDialog();
            EngineHost.RunFrames(2);
            GameObject.Find("Toggle").GetComponent<Toggle>().isOn = false;
            Assert.Null(Player.UserInput.Type("FileName", type.ToString()));
            Assert.Null(Player.UserInput.Click("OkButton"));
            EngineHost.RunFrames(5);
            Assert.True(File.Exists(Find<IXTELIXFileIO>().GetFilePath(type.ToString())));

            dialogs.CreateOpenFileDialog();
            EngineHost.RunFrames(2);
            Assert.Null(Player.UserInput.Type("FileName", type.ToString()));
            Assert.Null(Player.UserInput.Click("OkButton"));
            EngineHost.RunFrames(80);

            NoExceptions();
            Assert.Single(Object.FindObjectsOfType<LoadLogic>());
            float[] hardwareAfter = HardwareHeights();
            Assert.Equal(hardwareBefore.Length, hardwareAfter.Length);
            Assert.All(hardwareBefore.Zip(hardwareAfter), y => Assert.True(Mathf.Abs(y.First - y.Second) < 0.01f));
            var after = SlingEnds();
            Assert.Equal(before.Count, after.Count);
            for (int i = 0; i < before.Count; i++)
            {
                Assert.True(Vector3.Distance(before[i].upper, after[i].upper) < 0.01f, i + ": " + before[i].upper + " / " + after[i].upper);
                Assert.True(Vector3.Distance(before[i].lower, after[i].lower) < 0.01f, i + ": " + before[i].lower + " / " + after[i].lower);
            }
        }

        // A lattice section saved as a rig's load reads back with its lattice style and its triangular shape (Shape 1).
        [Fact]
        public void A_saved_lattice_section_keeps_its_style_and_shape()
        {
            CreateBoxLoad();
            var section = new GameObject("Section").AddComponent<CrppObj_LatticeSection>();
            section.SetVariable("LatticeStyle", "nosides", Color.clear);
            section.SetVariable("Shape", "1", Color.clear);
            var SB = new System.Text.StringBuilder("=== Rigging\n^^^ Load\n");
            section.Save(ref SB, " ");
            string[] lines = (SB + "*** JobsiteObject_1").Split('\n');
            int line = 0;

            var rig = new CRPP_Rigging();
            rig.LoadFromFile(ref lines, ref line);

            var loaded = Assert.IsType<CrppObj_LatticeSection>(rig.Load);
            Assert.Equal("nosides", loaded.LatticeStyle);
            Assert.Equal(1, loaded.Shape);
        }

        // A rig's text holds its legs: saving a four-sling rig writes the hook, sling and load legs (its leg array's spare
        // last slot is empty and is passed over).
        [Fact]
        public void Saving_a_rig_writes_its_legs()
        {
            CreateBoxLoad();
            SetRigType(CRPP_Rigging.RigType.FourSlings);
            var SB = new System.Text.StringBuilder();

            RiggingComponentFactory.Instance.CurrentRigging.Save(ref SB);

            Assert.Contains("^^^ RiggingLeg_3", SB.ToString());
        }

        // The lift plan saved under two names writes two files, each under its own name.
        [Fact]
        public void A_lift_plan_saved_under_two_names_writes_both_files()
        {
            CreateBoxLoad();
            SetRigType(CRPP_Rigging.RigType.FourSlings);
            CRPP_LiftPlan plan = IXTELIXSingleton<IXTELIXSessionManager>.Instance.CurrentLiftPlan;
            string first = Application.persistentDataPath + "/First pick.lp", second = Application.persistentDataPath + "/Second pick.lp";
            File.Delete(first);
            File.Delete(second);

            plan.Save("First pick");
            plan.Save("Second pick");

            NoExceptions();
            Assert.True(File.Exists(first));
            Assert.True(File.Exists(second));
        }

        /// <summary>The heights of the rig's bars and blocks, from the bottom up.</summary>
        static float[] HardwareHeights()
        {
            return Object.FindObjectsOfType<BaseLogic>().Where(b => b is SpreaderbarLogic || b is SnatchBlockLogic).Select(b => b.transform.position.y).OrderBy(y => y).ToArray();
        }
    }
}
