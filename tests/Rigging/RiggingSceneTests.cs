using Battlehub.RTEditor;
using Rigging;
using UnityEngine;
using Xunit;

namespace Tests.Rigging
{
    public class RiggingSceneTests : RiggingTest
    {
        // The designer starts on its load setup menu, with the settings InitRD sends through the command line.
        [Fact]
        public void The_rigging_designer_opens_on_its_load_setup_menu()
        {
            NoExceptions();
            Assert.NotNull(SettingsManager.Instance.CurrentSettings);
            Assert.NotNull(Find<RiggingAdvancedLoadSetupPanelManager>());
        }

        // The designer opened again takes the rigging text colour the user's preferences hold, apart from the dimension line colour.
        [Fact]
        public void The_rigging_designer_takes_the_saved_rigging_text_colour()
        {
            PlayerPrefsUtil.SetColor("AppRiggingTextColor", Color.red);
            PlayerPrefsUtil.SetColor("AppDimensionLineColor", Color.blue);
            try
            {
                Open(Player.Scenes.RiggingDesigner, SubApps._RiggingDesigner);
                EngineHost.RunFrames(5);
                NoExceptions();
                Assert.Equal("#FF0000", SettingsManager.Instance.CurrentAppSettings.appRiggingTextColor);
                Assert.Equal("#0000FF", SettingsManager.Instance.CurrentAppSettings.appDimensionLineColor);
            }
            finally
            {
                PlayerPrefsUtil.SetColor("AppRiggingTextColor", Color.black);
                PlayerPrefsUtil.SetColor("AppDimensionLineColor", Color.black);
            }
        }

        // The Box button of the load setup menu builds a 5 ft box load on the ground, tracked in its own layer.
        [Fact]
        public void The_box_button_creates_a_load_tracked_in_a_layer()
        {
            Assert.Null(Player.UserInput.Click("RiggingAdvancedLoadSetupPanel(Clone)/BoxButton"));
            EngineHost.RunFrames(10);

            NoExceptions();
            LoadLogic load = Find<LoadLogic>();
            Assert.NotNull(load);
            Assert.Equal(1.524f, load.transform.localScale.x, 3);
            Assert.Equal(0.762f, load.transform.position.y, 3);
            RiggingLayer layer = Assert.Single(RiggingController.Instance.ActiveHookRiggingList);
            Assert.Equal(BaseLogic.LayerType.LOAD, layer.LayerDescription);
            Assert.Same(load, layer.LayerObjects[0]);
        }
    

        // The Building button of the load setup menu builds a building load, a 5 ft block on the ground, that the menu's
        // size fields resize.
        [Fact]
        public void The_building_button_creates_a_building_load()
        {
            Assert.Null(Player.UserInput.Click("RiggingAdvancedLoadSetupPanel(Clone)/BuildingButton"));
            EngineHost.RunFrames(10);

            NoExceptions();
            LoadLogic load = Find<LoadLogic>();
            Assert.NotNull(load);
            Assert.Equal(PossibleShapes.ConstrBuilding, load.MyShape);
            Assert.Equal(0.762f, load.transform.position.y, 3);
            Assert.Equal(5f, Find<RiggingAdvancedLoadSetupPanelManager>().ObjectLength, 2);

            SizeLoad("LengthEditor", "10");
            NoExceptions();
            Assert.Equal(10 * 0.3048f, load.transform.localScale.x, 3);
        }

        // A building load opened from a plan (as the plan reader hands it to the load command) takes its saved size.
        [Fact]
        public void A_building_load_opens_at_its_saved_size()
        {
            new AddRiggingLoadCommand(new AddRiggingLoadParameter { Shape = "Building", Length = 10, Depth = 5, Width = 5 }).Execute();
            EngineHost.RunFrames(5);

            NoExceptions();
            Assert.Equal(10 * 0.3048f, Find<LoadLogic>().transform.localScale.x, 3);
        }

        // The Add Hook button of the rigging details menu stands a hook above the load, in a hoist-line layer, and
        // opens the edit menu on it.
        [Fact]
        public void The_add_hook_button_builds_a_hook_above_the_load()
        {
            Player.UserInput.Click("RiggingAdvancedLoadSetupPanel(Clone)/BoxButton");
            EngineHost.RunFrames(5);
            RiggingMenuDialog menu = Find<RiggingMenuDialog>();
            menu.SetMenuIndex((int)RiggingMenuDialog.RiggingMenus.RIGGING_DETAILS);
            EngineHost.RunFrames(2);

            Assert.Null(Player.UserInput.Click("RiggingDetailsPanel(Clone)/AddHook"));
            EngineHost.RunFrames(5);

            NoExceptions();
            HookLogic hook = Find<HookLogic>();
            LoadLogic load = Find<LoadLogic>();
            Assert.Equal(load.transform.position.y + 5.334f, hook.transform.position.y, 3);
            Assert.Same(hook.gameObject, RiggingController.Instance.ActiveHook);
            Assert.Contains(RiggingController.Instance.ActiveHookRiggingList, l => l.LayerDescription == BaseLogic.LayerType.HOIST_LINE);
            Assert.Equal(RiggingMenuDialog.RiggingMenus.EDIT_RIGGING, menu.RiggingMenu);
        }
    

        // A click in the scene as the mouse makes it: the pointer over the point, the left button down, then up.
        static void ClickAt(Vector3 world)
        {
            Input.mousePosition = IXTELIXSceneManager.Instance.SceneCamera.WorldToScreenPoint(world);
            EngineHost.RunFrames(1);
            Input.SetMouseButton(0, true);
            EngineHost.RunFrames(1);
            Input.SetMouseButton(0, false);
            EngineHost.RunFrames(1);
        }

        // Add Sling (the sling options, then their Add button), then a click on the hook's snap sphere and one on a top
        // corner of the load: a sling joins the hook to that corner, in a sling layer of its own.
        [Fact]
        public void Two_clicks_draw_a_sling_from_the_hook_to_the_load()
        {
            Player.UserInput.Click("RiggingAdvancedLoadSetupPanel(Clone)/BoxButton");
            EngineHost.RunFrames(5);
            RiggingMenuDialog menu = Find<RiggingMenuDialog>();
            menu.SetMenuIndex((int)RiggingMenuDialog.RiggingMenus.RIGGING_DETAILS);
            EngineHost.RunFrames(2);
            Player.UserInput.Click("RiggingDetailsPanel(Clone)/AddHook");
            EngineHost.RunFrames(2);
            menu.SetMenuIndex((int)RiggingMenuDialog.RiggingMenus.RIGGING_DETAILS);
            EngineHost.RunFrames(2);
            Vector3 hookSnap = Find<HookLogic>().hookSnapObj.transform.position;
            Vector3 corner = GameObject.Find("LoadCornerSnapTarget - TOP_FRONT_LEFT").transform.position;

            Assert.Null(Player.UserInput.Click("RiggingDetailsPanel(Clone)/AddSling"));
            Assert.Null(Player.UserInput.Click("AddSlingButton"));
            EngineHost.RunFrames(40);
            ClickAt(hookSnap);
            ClickAt(corner);
            EngineHost.RunFrames(5);

            NoExceptions();
            SlingLogic sling = Assert.Single(Object.FindObjectsOfType<SlingLogic>());
            // The clicks were 15.41 ft apart; with sling resizing on (the default) the leg is rounded to 15 ft and the
            // hook comes down to it.
            Assert.Equal(Mathf.Round(Vector3.Distance(hookSnap, corner) / 0.3048f) * 0.3048f, sling.GetLegLength(), 3);
            Assert.True(Vector3.Distance(corner, sling.LowerPoint()) < 0.01f, sling.LowerPoint().ToString());
            Assert.True(Vector3.Distance(Find<HookLogic>().hookSnapObj.transform.position, sling.UpperPoint()) < 0.01f, sling.UpperPoint().ToString());
            Assert.Contains(RiggingController.Instance.ActiveHookRiggingList, l => l.LayerDescription == BaseLogic.LayerType.SLINGS && l.LayerObjects.Contains(sling));
        }

        // A sling end of a four-sling rig selected (its drag starts), then Escape: the end goes back and the load still
        // lists the sling among its upper slings.
        [Fact]
        public void Escape_during_a_sling_end_drag_keeps_the_sling_on_the_load()
        {
            CreateBoxLoad();
            SetRigType(CRPP_Rigging.RigType.FourSlings);
            SlingLogic sling = Object.FindObjectsOfType<SlingLogic>()[0];
            RiggingSnapTarget end = sling.LowerPointSnapTarget();
            BaseLogic load = end.GetAttachedBaseLogic();
            Vector3 before = end.transform.position;
            Assert.Contains(sling.gameObject, load.UpperSlings);

            A1ABHEventController.Instance.SelectObject(end.gameObject);
            EngineHost.RunFrames(2);
            Assert.True(end.m_isSelected);
            Assert.Null(Player.UserInput.Key("Escape"));
            EngineHost.RunFrames(2);

            NoExceptions();
            Assert.False(end.m_isSelected);
            Assert.Equal(before, end.transform.position);
            Assert.Contains(sling.gameObject, load.UpperSlings);
        }

        // The edit-jobsite menu's Box button, then a press on the ground, a drag of 20 ft by 10 ft and the release: a box
        // of that footprint (the tool's 10 ft height) stands on the ground under the jobsite, its corner at the press, and
        // is selected.
        [Fact]
        public void A_drag_on_the_ground_draws_a_box()
        {
            Find<RiggingMenuDialog>().SetMenuIndex((int)RiggingMenuDialog.RiggingMenus.EDIT_JOBSITE);
            EngineHost.RunFrames(2);
            Camera camera = IXTELIXSceneManager.Instance.SceneCamera;

            Assert.Null(Player.UserInput.Click("RiggingEditObjectPanel(Clone)/boxButton"));
            DragOnGround(camera, new Vector3(10, 0, 4), new Vector3(30, 0, 14));
            EngineHost.RunFrames(3);

            NoExceptions();
            BoxObjectLogic box = Assert.Single(Object.FindObjectsOfType<BoxObjectLogic>());
            BoxSettingsParameter settings = (BoxSettingsParameter)box.Settings;
            Assert.Equal("Jobsite", box.transform.parent.name);
            Assert.Equal((20f, 10f, 10f), (settings.Length, settings.Width, settings.Depth));
            Assert.Equal((20f, 5f, -9f), (settings.X, settings.Y, settings.Z));
            Assert.Same(box.gameObject, A1ABHEventController.Instance.ActiveSelectedObj);
        }

        // With no server (the designer), a drawn box's show-length flag, sent as the jobsite menu's toggle sends it, is
        // applied to the box's settings.
        [Fact]
        public void A_drawn_box_takes_its_show_length_flag()
        {
            Find<RiggingMenuDialog>().SetMenuIndex((int)RiggingMenuDialog.RiggingMenus.EDIT_JOBSITE);
            EngineHost.RunFrames(2);
            Assert.Null(Player.UserInput.Click("RiggingEditObjectPanel(Clone)/boxButton"));
            DragOnGround(IXTELIXSceneManager.Instance.SceneCamera, new Vector3(10, 0, 4), new Vector3(30, 0, 14));
            EngineHost.RunFrames(3);
            BoxObjectLogic box = Assert.Single(Object.FindObjectsOfType<BoxObjectLogic>());

            box.SendShowX(true);

            NoExceptions();
            Assert.True(((BoxSettingsParameter)box.Settings).ShowLength);
        }

        // The load command merging parts of two colours (as it merges a tilt-up panel's parts): the load's mesh holds
        // both, 3 m across, and no merged object is left under the jobsite.
        [Fact]
        public void The_load_command_merges_parts_of_every_colour()
        {
            var command = new AddRiggingLoadCommand(new AddRiggingLoadParameter { Shape = "Box", Length = 5, Depth = 5, Width = 5 });
            command.Execute();
            EngineHost.RunFrames(5);

            command.MergeChilds(TwoColouredParts());
            EngineHost.RunFrames(2);

            NoExceptions();
            Assert.Equal(3f, Find<LoadLogic>().GetComponent<MeshFilter>().sharedMesh.bounds.size.x, 3);
            Assert.DoesNotContain(Jobsite.Instance.GetComponentsInChildren<Transform>(), t => t.name.Contains("_mesh"));
        }

        // A tilt-up panel drawn with the edit-jobsite menu's Panel button, then parts of two colours merged into it by
        // that menu (as its opening edits merge the panel's parts): the panel's mesh holds both, 3 m across, and no
        // merged object is left under the jobsite.
        [Fact]
        public void The_object_panel_merges_parts_of_every_colour()
        {
            Find<RiggingMenuDialog>().SetMenuIndex((int)RiggingMenuDialog.RiggingMenus.EDIT_JOBSITE);
            EngineHost.RunFrames(2);
            Assert.Null(Player.UserInput.Click("RiggingEditObjectPanel(Clone)/panelButton"));
            DragOnGround(IXTELIXSceneManager.Instance.SceneCamera, new Vector3(10, 0, 4), new Vector3(30, 0, 14));
            EngineHost.RunFrames(5);
            ComplexObjectLogic panel = Assert.Single(Object.FindObjectsOfType<ComplexObjectLogic>());
            // The jobsite menu opened again with the drawn panel selected shows that panel.
            Find<RiggingMenuDialog>().SetMenuIndex((int)RiggingMenuDialog.RiggingMenus.EDIT_RIGGING);
            Find<RiggingMenuDialog>().SetMenuIndex((int)RiggingMenuDialog.RiggingMenus.EDIT_JOBSITE);
            EngineHost.RunFrames(3);

            Find<RiggingEditObjectPanelManager>().MergeChilds(TwoColouredParts());
            EngineHost.RunFrames(2);

            NoExceptions();
            Assert.Equal(3f, panel.GetComponent<MeshFilter>().sharedMesh.bounds.size.x, 3);
            Assert.DoesNotContain(Jobsite.Instance.GetComponentsInChildren<Transform>(), t => t.name.Contains("_mesh"));
        }
    }
}
