using System.Linq;
using Battlehub.RTEditor;
using Rigging;
using TMPro;
using UnityEngine;
using Xunit;

namespace Tests.Rigging
{
    // The edit menu: selecting a rigging piece opens its edit panel; a value typed into one of the panel's fields
    // changes the piece in the scene.
    public class RiggingPanelTests : RiggingTest
    {
        static T Edit<T>(Component piece) where T : PanelManager
        {
            Find<RiggingMenuDialog>().SetMenuIndex((int)RiggingMenuDialog.RiggingMenus.EDIT_RIGGING);
            A1ABHEventController.Instance.SelectObject(piece.gameObject);
            EngineHost.RunFrames(3);
            T panel = Find<T>();
            Assert.NotNull(panel);
            return panel;
        }

        // Typing into a field of the panel: the text, then the end of the edit.
        static void Enter(Component panel, string field, string text)
        {
            TMP_InputField input = panel.transform.Find(field).GetComponentInChildren<TMP_InputField>();
            input.text = text;
            input.onEndEdit.Invoke(text);
            EngineHost.RunFrames(3);
        }

        [Fact]
        public void The_load_panel_resizes_the_load()
        {
            CreateBoxLoad();
            var panel = Edit<RiggingEditLoadPanelManager>(Find<LoadLogic>());

            Enter(panel, "ObjectLength", "10");

            NoExceptions();
            Assert.Equal(10 * 0.3048f, Find<LoadLogic>().transform.localScale.x, 3);
        }

        // A tilt just past 90 degrees is held at 90, the nearer end, so the load's top leans towards +z; 270 would turn it over.
        [Fact]
        public void A_tilt_just_past_90_is_held_at_90()
        {
            CreateBoxLoad();
            var panel = Edit<RiggingEditLoadPanelManager>(Find<LoadLogic>());

            Enter(panel, "ObjectTilt", "100");

            NoExceptions();
            Assert.Equal(1f, Find<LoadLogic>().transform.up.z, 3);
        }

        // Two parts of different colours merged into the load (as its panel merges a tilt-up panel's parts): the load's
        // mesh holds both, 3 m across, and no merged object is left under the jobsite.
        [Fact]
        public void The_load_panel_merges_parts_of_every_colour()
        {
            CreateBoxLoad();
            var panel = Edit<RiggingEditLoadPanelManager>(Find<LoadLogic>());

            panel.MergeChilds(TwoColouredParts());
            EngineHost.RunFrames(2);

            NoExceptions();
            Assert.Equal(3f, Find<LoadLogic>().GetComponent<MeshFilter>().sharedMesh.bounds.size.x, 3);
            Assert.DoesNotContain(Jobsite.Instance.GetComponentsInChildren<Transform>(), t => t.name.Contains("_mesh"));
        }

        // A tilted load's bottom is no longer half its height below its centre, so the panel offers Center Y instead.
        [Fact]
        public void A_tilted_load_shows_center_y_instead_of_bottom()
        {
            CreateBoxLoad();
            var panel = Edit<RiggingEditLoadPanelManager>(Find<LoadLogic>());

            Enter(panel, "ObjectTilt", "30");

            NoExceptions();
            Assert.True(panel.transform.Find("ObjectCenterY").gameObject.activeSelf);
            Assert.False(panel.transform.Find("ObjectBottom").gameObject.activeSelf);
        }

        // Two snatch blocks along z: each outer pair of pick points keeps its point nearer the centre and moves the other.
        // On a load tilted 30 degrees the pair no longer lies along z alone, so a pair walked a second time would move again.
        [Fact]
        public void The_outer_pick_point_spacing_moves_only_the_outer_point_of_each_pair()
        {
            CreateBoxLoad();
            SetRigType(CRPP_Rigging.RigType.OneSpreaderTwoSnatchBlocksZ);
            SlingLogic[] inner = Object.FindObjectsOfType<SlingLogic>().Where(s => s.MyDisplayName == "Lower Slings" && Mathf.Abs(s.LowerPoint().z) < 0.3f).ToArray();
            Assert.Equal(2, inner.Length);
            Enter(Edit<RiggingEditLoadPanelManager>(Find<LoadLogic>()), "ObjectTilt", "30");
            Vector3[] before = inner.Select(s => s.LowerPoint()).ToArray();
            Find<RiggingMenuDialog>().SetMenuIndex((int)RiggingMenuDialog.RiggingMenus.RIGGING_DETAILS);
            EngineHost.RunFrames(3);

            Enter(Find<RiggingDetailsPanelManager>(), "distanceBetweenOuterPickPoints", "6");

            NoExceptions();
            for (int i = 0; i < inner.Length; i++)
            {
                Assert.True(Vector3.Distance(before[i], inner[i].LowerPoint()) < 0.001f, before[i] + " / " + inner[i].LowerPoint());
            }
        }

        // A Z cylinder's rig takes its load's place from the load: moved 10 ft along x in the load panel, the load the rig
        // holds stands 10 ft further along x, as far from the cylinder as before.
        [Fact]
        public void A_z_cylinder_moved_along_x_keeps_its_place_in_the_rig()
        {
            Assert.Null(Player.UserInput.Click("RiggingAdvancedLoadSetupPanel(Clone)/ZCylinderButton"));
            EngineHost.RunFrames(5);
            SetRigType(CRPP_Rigging.RigType.FourSlings);
            float x = RiggingComponentFactory.Instance.CurrentRigging.Load.X;

            Enter(Edit<RiggingEditLoadPanelManager>(Find<LoadLogic>()), "ObjectCenterX", "10");
            SetRigType(CRPP_Rigging.RigType.FourSlings);

            NoExceptions();
            Assert.Equal(10 * 0.3048f, Find<LoadLogic>().transform.position.x, 3);
            Assert.Equal(x + 10 * 0.3048f, RiggingComponentFactory.Instance.CurrentRigging.Load.X, 3);
        }

        [Fact]
        public void The_hook_panel_reeves_more_parts_of_line()
        {
            CreateBoxLoad();
            SetRigType(CRPP_Rigging.RigType.FourSlings);
            var panel = Edit<RiggingEditHookPanelManager>(Find<HookLogic>());

            Enter(panel, "partsOfLine", "4");

            NoExceptions();
            RollBlockLogic block = Find<HookLogic>().GetComponentInChildren<RollBlockLogic>();
            Assert.Equal(4, block.PartsOfLine);
            Assert.Equal(2, block.RollBlockCount);
        }

        [Fact]
        public void The_sling_panel_lengthens_the_sling_leg()
        {
            CreateBoxLoad();
            SetRigType(CRPP_Rigging.RigType.FourSlings);
            SlingLogic sling = Find<SlingLogic>();
            var panel = Edit<RiggingEditSlingPanelManager>(sling);

            Enter(panel, "legLengthEditor", "6");

            NoExceptions();
            Assert.Equal(6 * 0.3048f, sling.GetLegLength(), 2);
        }

        [Fact]
        public void The_spreader_panel_lengthens_the_bar()
        {
            CreateBoxLoad();
            SetRigType(CRPP_Rigging.RigType.OneSpreader);
            SpreaderbarLogic spreader = Find<SpreaderbarLogic>();
            var panel = Edit<RiggingEditSpreaderPanelManager>(spreader);

            Enter(panel, "ObjectLength", "8");

            NoExceptions();
            Assert.Equal(8 * 0.3048f, spreader.Length, 3);
        }

        [Fact]
        public void The_snatch_block_panel_resizes_the_block()
        {
            // The rigging details menu's Add Hook and Add Snatch Block buttons: the new block opens in its edit panel.
            CreateBoxLoad();
            RiggingMenuDialog menu = Find<RiggingMenuDialog>();
            menu.SetMenuIndex((int)RiggingMenuDialog.RiggingMenus.RIGGING_DETAILS);
            EngineHost.RunFrames(2);
            Player.UserInput.Click("RiggingDetailsPanel(Clone)/AddHook");
            menu.SetMenuIndex((int)RiggingMenuDialog.RiggingMenus.RIGGING_DETAILS);
            EngineHost.RunFrames(2);
            Player.UserInput.Click("RiggingDetailsPanel(Clone)/createSnatchblockButton");
            EngineHost.RunFrames(5);
            SnatchBlockLogic block = Find<SnatchBlockLogic>();
            var panel = Find<RiggingEditSnatchBlockPanelManager>();
            Assert.NotNull(panel);

            Enter(panel, "ObjectSize", "3");

            NoExceptions();
            Assert.Equal(3 * 0.3048f, block.Size, 3);
            // The eye the upper sling hangs from sits the size above the sheave.
            Assert.Equal(3 * 0.3048f, block.snapPoints[2].transform.localPosition.y, 3);
        }
    }
}
