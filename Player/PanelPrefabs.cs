// The 3DLP menu panels' prefabs, built as the prefab files would hold them (there are none): the panel component on a
// Nova block, a child named after each of its editor fields carrying the component the field's type needs (with the
// editor's own parts), the fields then assigned as PanelManager.Reset() -> TryAssignNovaFields() does and, for the
// types it skips, by name as the inspector does. MenuData's entries get these prefabs as their Nova menus.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Battlehub.RTEditor;
using Nova;
using NovaSamples.UIControls;
using UnityEngine;
using Button = NovaSamples.UIControls.Button;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>
        /// Each live 3DLP menu: its MenuData entry, its panel (the Nova twin), the sections its prefab holds, and the
        /// menus its Next and Back buttons (NextPanel/PreviousPanel) lead to. Advanced lift setup runs from the start page
        /// through the load page (the older panels' ALS page 2 edits the load) to the rigging type (page 3) and rigging (page 4).
        /// </summary>
        static readonly (string Menu, Type Panel, Type[] Sections, string Next, string Previous)[] LiftPlan3DPanels =
        {
            ("StartPage", typeof(NovaEditors._3DLPStartPagePanelManager), null, null, null),
            ("QLSPg1", typeof(NovaEditors._3DLPQLSPg1Manager), null, "QLSPg2", "StartPage"),
            ("QLSPg2", typeof(NovaEditors._3DLPQLSPg2PanelManager), null, "QLSPg3", "QLSPg1"),
            ("QLSPg3", typeof(NovaEditors._3DLPQLSPg3PanelManager), null, "QLSPg4", "QLSPg2"),
            ("QLSPg4", typeof(NovaEditors._3DLPQLSPg4PanelManager), null, "QLSPg5", "QLSPg3"),
            ("QLSPg5", typeof(NovaEditors._3DLPQLSPg5PanelManager), null, "CraneSetupOptions", "QLSPg4"),
            ("ALSetupPg3", typeof(NovaEditors._3DLPALSetupPg3PanelManager), null, "ALSetupPg4", "LoadPage"),
            ("ALSetupPg4", typeof(NovaEditors._3DLPALSetupPg4PanelManager), null, null, "ALSetupPg3"),
            ("Rigging", typeof(NovaEditors._3DLPALSetupPg4PanelManager), null, null, "ALSetupPg3"),
            ("CustomRigging", typeof(NovaEditors._3DLPCustomRiggingPanelManager), null, null, "ALSetupPg4"),
            ("RiggingHardware", typeof(_3DLPRiggingHardwarePanelManager), null, null, "ALSetupPg4"),
            ("QuickCraneSetup", typeof(NovaEditors._3DLPQuickCraneSetupPanelManager), null, "CraneSetupOptions", "StartPage"),
            ("CraneSetupOptions", typeof(NovaEditors._3DLPCraneSetupOptionsPanelManager), null, null, "QuickCraneSetup"),
            ("SearchSetupPg1", typeof(NovaEditors._3DLPSearchSetupPg1PanelManager), null, "SearchSetupPg2", "CraneSetupOptions"),
            ("SearchSetupPg2", typeof(NovaEditors._3DLPSearchSetupPg2PanelManager), null, "SearchSetupPg3", "SearchSetupPg1"),
            ("SearchSetupPg3", typeof(NovaEditors._3DLPSearchSetupPg3PanelManager), null, "SearchResults", "SearchSetupPg2"),
            ("SearchSpecificCranes", typeof(NovaEditors._3DLPSearchSpecificCranesManager), null, "SearchResults", "CraneSetupOptions"),
            ("SearchResults", typeof(NovaEditors._3DLPSearchResultsPanelManager), null, "LiftSimulation", "SearchSetupPg3"),
            ("CraneConfiguration", typeof(NovaEditors._3DLPCraneConfigurationManager), null, "LiftSimulation", "LiftSimulation"),
            ("CraneLoads", typeof(NovaEditors._3DLPCraneLoadsPanelManager), null, null, "LiftSimulation"),
            ("CraneMats", typeof(NovaEditors._3DLPCraneMatsPanelManager), null, null, "LiftSimulation"),
            ("TiltUpLift", typeof(NovaEditors._3DLPTiltUpPanelManager), null, null, "LiftSimulation"),
            ("MultiCraneLift", typeof(NovaEditors._3DLPMultiCraneLiftPanelManager), null, null, "LiftSimulation"),
            ("LiftSimulation", typeof(NovaEditors._3DLPLiftSimulationPanelManager), null, null, "CraneConfiguration"),
            ("LoadChart", typeof(NovaEditors._LoadChartPanelManager), null, null, "LiftSimulation"),
            ("LiftSummary", typeof(NovaEditors._3DLPLiftSummaryPanelManager), null, null, "LiftSimulation"),
            ("LoadPage", typeof(NovaEditors._3DLPLoadPanelManager), null, "ALSetupPg3", "StartPage"),
            ("JobsiteMenu", typeof(NovaEditors._3DLPEditJobsitePanelManager), null, null, null),
            ("DTOObjects3DLP", typeof(NovaEditors.DTOModels3DLP), null, null, null),
            ("JobsiteInfo", typeof(NovaEditors.JobsiteInfoPanel), null, null, null),
            ("LiftPlanInfo", typeof(NovaEditors._3DLPLiftPlanInfoPanelManager), null, null, null),
            ("Settings", typeof(NovaEditors._3DLPSettingsPanelManager), null, null, null),
            ("Dimensions", typeof(NovaEditors.GeneralDimensionSettings),
                new[] { typeof(NovaEditors.RiggingDimensionSettings), typeof(NovaEditors.ClearancesDimensionSettings) }, null, null),
            ("Preferences", typeof(NovaEditors.PreferencesPanelManager), null, null, null),
            ("Print", typeof(NovaEditors._3DLPPrintPanelManager), null, "PrintCapture", null),
            ("PrintCapture", typeof(NovaEditors._3DLPPrintCaptureManager), null, null, "Print"),
            ("CriticalLiftWorksheet", typeof(NovaEditors._3DLPCriticalLiftWorksheetPanelManager), null, null, "Print"),
            ("Share", typeof(NovaEditors._3DLPSharePanelManager), null, null, null),
            ("Export", typeof(NovaEditors._3DLPExportPanelManager), null, null, null),
            ("SnapShots", typeof(NovaEditors._3DLPSnapshotsPanelManager), null, null, null),
            ("ImportLiftPlan", typeof(NovaEditors._3DLPImportLiftPlanPanelManager), null, null, "StartPage"),
            ("ImportRigging", typeof(NovaEditors._3DLPImportLiftPlanPanelManager), null, null, "ALSetupPg3"),
            ("ImportSketch", typeof(NovaEditors._3DLPImportLiftPlanPanelManager), null, null, "StartPage"),
            ("Clearances", typeof(NovaEditors.ClearancesToWorldPanelManager), new[] { typeof(NovaEditors.ClearancesToCranesPanelManager) }, null, null),
            ("MeasurementTool", typeof(NovaEditors.MeasuringToolPanelManager), null, null, null),
        };

        // Menus a panel's other MenuPanelSelect fields lead to, as the prefab sets them: panel field -> MenuData entry.
        static readonly Dictionary<string, string> LiftPlan3DMenuLinks = new Dictionary<string, string>
        {
            { "ImportRiggingPanel", "ImportRigging" },
            { "searchNowMenu", "SearchSetupPg1" },
            { "chooseCraneMenu", "SearchSpecificCranes" },
            { "tiltUpLiftPanel", "TiltUpLift" },
            { "IndividualCraneSearch", "SearchSpecificCranes" },
            { "printMenu", "Print" },
            { "shareMenu", "Share" },
            { "exportMenu", "Export" },
        };

        // Other inspector values a menu's prefab sets on its panel: MenuData entry -> (field, value).
        static readonly Dictionary<string, (string Field, object Value)> LiftPlan3DPanelValues = new Dictionary<string, (string, object)>
        {
            { "ImportRigging", ("planType", "RiggingPlan") },
            { "ImportSketch", ("planType", "SketchpadPlan") },
        };

        // Parts a panel reaches through their section (foreach over the section's children), and parts of a section no
        // heading names: section -> its parts (their path from the panel).
        static readonly Dictionary<string, string[]> LiftPlan3DSections = new Dictionary<string, string[]>
        {
            { "change3DObject", new[] { "DescriptionContainer/Change3DObjectButton" } },
            { "BasketsAndChokersSection", new[] { "Basket1Button1", "Choker1Button2", "Spreader1Basket2Button3", "Spreader1Choker2Button4", "Basket2Button5", "Choker2Button6" } },
            { "SnatchBlocksSection", new[] { "OneSnatchBlock", "TwoSnatchBlock", "OneSpreaderTwoSnatchBlock", "OneSnatchBlockX", "TwoSnatchBlockX", "OneSpreaderTwoSnatchBlockX",
                "OneSpreaderFourSnatchBlockX", "ThreeSpreaderTwoSnatchBlockX", "ThreeSpreaderFourSnatchBlockX", "OneSpreaderSixSnatchBlockX", "ThreeSpreaderSixSnatchBlockX",
                "ThreeSnatchBlockX", "SixSnatchBlockX", "OneSpreaderSixSnatchBlockX2", "ThreeSpreaderSixSnatchBlockX2", "ThreeSpeader12SnatchBlock", "TwoSpreaderFourSnatchBlock" } },
        };

        const BindingFlags DeclaredFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // The number fields' units asset and the menus' prefabs: assets, made once and kept over scene loads.
        static FloatFieldData floatFieldData;
        static readonly Dictionary<string, GameObject> menuPrefabs = new Dictionary<string, GameObject>();

        /// <summary>The menu library of the 3DLP scene: every live menu entry gets its panel's prefab.</summary>
        internal static NovaEditors.MenuData LiftPlan3DMenus(NovaEditors.MenuData data, GameObject menus)
        {
            foreach (var entry in LiftPlan3DPanels)
            {
                MenuPanel menu = (MenuPanel)typeof(NovaEditors.MenuData).GetField(entry.Menu).GetValue(data);
                if (menuPrefabs.TryGetValue(entry.Menu, out GameObject built) && built != null)
                {
                    Own.Set(menu, "primaryNovaMenu", built);
                    continue;
                }
                GameObject prefab = menuPrefabs[entry.Menu] = PanelPrefab(entry.Panel, entry.Sections);
                Component panel = prefab.GetComponent(entry.Panel);
                SetMenuLink(panel, "NextPanel", entry.Next);
                SetMenuLink(panel, "PreviousPanel", entry.Previous);
                if (LiftPlan3DPanelValues.TryGetValue(entry.Menu, out var value)) Own.Set(panel, value.Field, value.Value);
                if (entry.Menu == "JobsiteMenu") JobsiteShapeButtons(prefab);
                Own.Set(menu, "primaryNovaMenu", prefab);
            }
            LiftPlan3DBars(menus);
            return data;
        }

        /// <summary>
        /// The jobsite menu's shape buttons: each button field's button starts the drawing tool on its shape (the
        /// model button, on none, opens the object catalogue).
        /// </summary>
        static void JobsiteShapeButtons(GameObject menu)
        {
            var shapes = new Dictionary<string, PossibleShapes>
            {
                { "modelButton", PossibleShapes.NONE }, { "boxButton", PossibleShapes.Box }, { "zCylinderButton", PossibleShapes.ZCylinder },
                { "cylinderButton", PossibleShapes.Cylinder }, { "sphereButton", PossibleShapes.Sphere }, { "buildingButton", PossibleShapes.ConstrBuilding },
                { "beamButton", PossibleShapes.Beam }, { "latticeButton", PossibleShapes.LatticeSection }, { "ropeButton", PossibleShapes.Rope },
                { "textButton", PossibleShapes.Text }, { "panelButton", PossibleShapes.TiltUpPanel }, { "groundButton", PossibleShapes.Ground },
                { "imageButton", PossibleShapes.Image }, { "mapButton", PossibleShapes.Map },
            };
            foreach (var shape in shapes)
            {
                Own.Set(menu.transform.Find(shape.Key).gameObject.AddComponent<CreateJobsiteObjectButton>(), "shapeToCreate", shape.Value);
            }
        }

        static void SetMenuLink(Component panel, string field, string menu)
        {
            for (Type t = panel.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, DeclaredFields);
                if (f != null && f.FieldType == typeof(MenuPanelSelect))
                {
                    ((MenuPanelSelect)f.GetValue(panel)).menuPanelFieldName = menu ?? "";
                    return;
                }
            }
        }

        /// <summary>
        /// The bars always on the 3DLP screen, on the menus' canvas: the top and bottom bar (the current crane's
        /// values) and the top menus (help, publish), each filled as its scene object is.
        /// </summary>
        static void LiftPlan3DBars(GameObject menus)
        {
            foreach (Type bar in new[] { typeof(NovaEditors.TopAndBottomBar), typeof(NovaEditors.HelpMenu), typeof(NovaEditors.PublishMenu) })
            {
                GameObject go = Child(menus, bar.Name);
                go.AddComponent<UIBlock2D>();
                Fill(go, go.AddComponent(bar), 0);
                // A top menu's list is closed until its button opens it.
                go.transform.Find("menuContainer")?.gameObject.SetActive(false);
            }

            // The support request form the help menu opens (a Resources prefab).
            if (Resources.Load("Dialog/SupportRequestPopup") == null)
            {
                GameObject support = EngineHost.CreatePrefab("SupportRequestPopup");
                support.AddComponent<RectTransform>();
                Fill(support, support.AddComponent<SupportRequestPopup>(), 0);
                EngineHost.RegisterResource("Dialog/SupportRequestPopup", support);
            }

            // The colour picker the colour fields open: a closed box of swatches.
            GameObject picker = Child(menus, "NovaColorPicker");
            picker.AddComponent<UIBlock2D>();
            var swatches = new List<Button>();
            foreach (var (name, color) in new[] { ("Red", Color.red), ("Green", Color.green), ("Blue", Color.blue), ("Black", Color.black), ("White", Color.white) })
            {
                Button swatch = (Button)Part(Child(picker, name), typeof(Button), 1);
                swatch.GetComponent<UIBlock2D>().Color = color;
                swatches.Add(swatch);
            }
            NovaEditors.NovaColorPicker colorPicker = picker.AddComponent<NovaEditors.NovaColorPicker>();
            Own.Set(colorPicker, "swatches", swatches);
            Own.Set(colorPicker, "closeButton", Part(Child(picker, "Close"), typeof(Button), 1));
            picker.SetActive(false);
        }

        /// <summary>A panel's prefab: the panel on a Nova block, its sections as children, each filled as its prefab is.</summary>
        public static GameObject PanelPrefab(Type panel, params Type[] sections)
        {
            GameObject prefab = EngineHost.CreatePrefab(panel.Name);
            prefab.AddComponent<UIBlock2D>();
            Fill(prefab, prefab.AddComponent(panel), 0);
            foreach (Type section in sections ?? Type.EmptyTypes)
            {
                GameObject child = Child(prefab, section.Name);
                child.AddComponent<UIBlock2D>();
                Fill(child, child.AddComponent(section), 0);
            }
            foreach (KeyValuePair<string, string[]> section in LiftPlan3DSections)
            {
                Transform parent = prefab.transform.Find(section.Key);
                if (parent == null) continue;
                foreach (string part in section.Value) prefab.transform.Find(part)?.SetParent(parent, false);
            }
            return prefab;
        }

        // What the prefabs hold beyond a field's own component: field name -> the other components on the field's object
        // (a prefab field: the component the prefab carries; a list: the item prefabs its rows are made from).
        static readonly Dictionary<string, Type[]> LiftPlan3DFieldParts = new Dictionary<string, Type[]>
        {
            { "MoveSmooth", new[] { typeof(Slider) } },
            { "RotateSmooth", new[] { typeof(Slider) } },
            { "ZoomSpeed", new[] { typeof(Slider) } },
            { "LiftPlanSection", new[] { typeof(NovaEditors.ToggleGroup) } },
            { "menuContainer", new[] { typeof(ClipMask) } },
            { "clearanceLevelTogglerPrefab", new[] { typeof(NovaEditors.ClearanceLevelToggler) } },
            { "measurementToolTogglerPrefab", new[] { typeof(NovaEditors.MeasuringToolToggler) } },
            { "craneWeightContainer", new[] { typeof(NovaEditors.ToggleNumberVisual) } },
            { "userDefinedWeightContainer", new[] { typeof(NovaEditors.UserDefinedWeights) } },
        };

        // The number fields that count (copies, floors, wraps, parts of line, pages, the job's number) and the line widths,
        // text sizes and grid thickness the panels read as whole numbers: no unit, as the prefabs tick useIntValue
        // (SetAsIntField then drops the unit and the decimals).
        static readonly HashSet<string> LiftPlan3DCountFields = new HashSet<string>
        {
            "Copies", "Floors", "MinFloors", "MaxFloors", "UpperSlingWraps", "PartsOfLineEditor", "PageNumber", "JobNumber",
            "ClearanceLineWidth", "ClearanceTextSize", "DimensionLineWidth", "DimensionTextSize", "RiggingLineWidth", "RiggingTextSize",
            "AppClearanceLineWidth", "AppClearanceTextSize", "AppDimensionLineWidth", "AppDimensionTextSize", "AppRiggingLineWidth",
            "AppRiggingTextSize", "GridThickness",
        };

        /// <summary>
        /// The inspector's part for one component (or a list item's visuals): a child named after each serialized field
        /// of a component type (or a prefab, for a field named ...Prefab), the fields a panel's Reset matches assigned
        /// by it, the others by name; serializable class fields, lists and arrays get the instances the serializer
        /// gives them. The base panel classes' own fields are left as the prefabs leave them, bar their Next/Back menus.
        /// </summary>
        static void Fill(GameObject go, object c, int depth)
        {
            var parts = new List<(FieldInfo Field, Component Part)>();
            // The section a field sits in: that of its heading's words (its ...Section or ...Container), the panel's root if none.
            Transform section = go.transform;
            string heading = null;
            for (Type t = c.GetType(); t != null && t.Assembly == typeof(PanelManager).Assembly; t = t.BaseType)
            {
                bool panelBase = t == typeof(PanelManager) || t == typeof(NetworkedPanelManager);
                foreach (FieldInfo f in t.GetFields(DeclaredFields))
                {
                    foreach (HeaderAttribute header in f.GetCustomAttributes<HeaderAttribute>(false))
                    {
                        heading = header.header.Replace(" ", "");
                        section = go.transform.Find(heading + "Section") ?? go.transform.Find(heading + "Container") ?? go.transform;
                    }
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral) continue;
                    Type type = f.FieldType;
                    object value = f.GetValue(c);
                    if (type == typeof(MenuPanelSelect))
                    {
                        var link = (MenuPanelSelect)value ?? new MenuPanelSelect();
                        link.menuPanelFieldName = LiftPlan3DMenuLinks.TryGetValue(f.Name, out string menu) ? menu : link.menuPanelFieldName;
                        f.SetValue(c, link);
                        continue;
                    }
                    if (panelBase || value is UnityEngine.Object o && o) continue;
                    bool prefab = f.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
                    LiftPlan3DFieldParts.TryGetValue(f.Name, out Type[] extra);
                    if (type == typeof(GameObject))
                    {
                        GameObject part = prefab ? EngineHost.CreatePrefab(f.Name) : Child(section.gameObject, f.Name);
                        part.AddComponent<UIBlock2D>();
                        foreach (Type e in extra ?? Type.EmptyTypes) Part(part, e, depth + 1);
                        f.SetValue(c, part);
                        // A section declared under its own heading holds the fields after it.
                        if (f.Name == heading + "Section" || f.Name == heading + "Container") section = part.transform;
                    }
                    else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && depth < 3)
                    {
                        GameObject holder = prefab ? EngineHost.CreatePrefab(f.Name) : Child(section.gameObject, f.Name);
                        if (f.Name == heading + "Section" || f.Name == heading + "Container") section = holder.transform;
                        Component part = Part(holder, type, depth + 1);
                        foreach (Type e in extra ?? Type.EmptyTypes)
                        {
                            if (typeof(ItemVisuals).IsAssignableFrom(e)) ((ListView)part).ItemPrefabs.Add(ItemPrefab(e, depth + 1));
                            else Part(holder, e, depth + 1);
                        }
                        if (prefab) f.SetValue(c, part);
                        else parts.Add((f, part));
                    }
                    else if (value == null && type.IsArray)
                    {
                        f.SetValue(c, Array.CreateInstance(type.GetElementType(), 0));
                    }
                    else if (value == null && type == typeof(string))
                    {
                        f.SetValue(c, "");
                    }
                    else if (value == null && !type.IsAbstract && !type.IsInterface && (typeof(IList).IsAssignableFrom(type) || type.IsDefined(typeof(SerializableAttribute), false))
                        && !typeof(UnityEngine.Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                    {
                        f.SetValue(c, Activator.CreateInstance(type));
                    }
                }
            }
            if (c is PanelManager)
            {
                typeof(PanelManager).GetMethod("Reset", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
            }
            foreach (var p in parts)
            {
                if (!(p.Field.GetValue(c) is UnityEngine.Object set && set)) p.Field.SetValue(c, p.Part);
            }
        }

        /// <summary>A list's item prefab: an item view whose visuals point at the item's parts.</summary>
        static ItemView ItemPrefab(Type visualsType, int depth)
        {
            GameObject item = EngineHost.CreatePrefab(visualsType.Name);
            item.AddComponent<UIBlock2D>();
            ItemView view = item.AddComponent<ItemView>();
            ItemVisuals visuals = (ItemVisuals)Activator.CreateInstance(visualsType, true);
            Fill(item, visuals, depth);
            view.Visuals = visuals;
            return view;
        }

        /// <summary>The component a field of this type needs, on its child, with the parts the component reaches for.</summary>
        static Component Part(GameObject go, Type type, int depth)
        {
            // Every part of a Nova menu is a block.
            if (type == typeof(Transform) && go.GetComponent<UIBlock>() == null) go.AddComponent<UIBlock2D>();
            if (type == typeof(Transform)) return go.transform;
            if (type == typeof(NovaEditors.NumberEditor) || type == typeof(NovaEditors.StringEditor))
            {
                go.AddComponent<UIBlock2D>();
                go.AddComponent<ClipMask>();
                GameObject field = Child(go, "TextField");
                field.AddComponent<UIBlock2D>();
                field.AddComponent<Interactable>();
                field.AddComponent<TextField>();
                field.AddComponent<TextFieldSelector>();
                TextBlock label = Child(go, "Label").AddComponent<TextBlock>();
                label.Text = go.name;
                if (type == typeof(NovaEditors.NumberEditor))
                {
                    field.GetComponent<TextField>().Text = "0";
                    IncrementContainer increment = Child(go, "Increment").AddComponent<IncrementContainer>();
                    increment.addButton = (Button)Part(Child(increment.gameObject, "Add"), typeof(Button), depth);
                    increment.subtractButton = (Button)Part(Child(increment.gameObject, "Subtract"), typeof(Button), depth);
                }
                Component editor = go.AddComponent(type);
                Own.Set(editor, "label", label);
                if (editor is NovaEditors.NumberEditor) Own.Set(editor, "floatFieldData", FloatFields());
                if (editor is NovaEditors.NumberEditor && LiftPlan3DCountFields.Contains(go.name))
                {
                    Own.Set(editor, "useIntValue", true);
                    editor.GetType().GetMethod("SetAsIntField", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(editor, null);
                }
                return editor;
            }
            if (type == typeof(NovaEditors.DropDownEditor) || type == typeof(NovaEditors.BoolEditor))
            {
                go.AddComponent<UIBlock2D>();
                go.AddComponent<ClipMask>();
                bool dropdown = type == typeof(NovaEditors.DropDownEditor);
                GameObject control = Child(go, dropdown ? "Dropdown" : "Toggle");
                control.AddComponent<UIBlock2D>();
                control.AddComponent<Interactable>();
                Component inner = dropdown ? (Component)control.AddComponent<Dropdown>() : control.AddComponent<Toggle>();
                Component editor = go.AddComponent(type);
                Own.Set(editor, dropdown ? "dropdown" : "toggle", inner);
                if (dropdown) Own.Set(editor, "label", Child(go, "Label").AddComponent<TextBlock>());
                return editor;
            }
            if (type == typeof(NovaEditors.ColorEditor))
            {
                go.AddComponent<UIBlock2D>();
                UIBlock2D swatch = Child(go, "Swatch").AddComponent<UIBlock2D>();
                Button open = (Button)Part(Child(go, "OpenPicker"), typeof(Button), depth);
                Component editor = go.AddComponent(type);
                Own.Set(editor, "swatch", swatch);
                Own.Set(editor, "openPicker", open);
                return editor;
            }
            if (type == typeof(NovaEditors.LabelEditor))
            {
                go.AddComponent<UIBlock2D>();
                Component editor = go.AddComponent(type);
                Own.Set(editor, "label", Child(go, "Label").AddComponent<TextBlock>());
                return editor;
            }
            if (type == typeof(Button))
            {
                go.AddComponent<UIBlock2D>();
                Button button = go.AddComponent<Button>();
                Child(go, "Label").AddComponent<TextBlock>().Text = go.name;
                return button;
            }
            // Nova controls and the program's own parts sit on a Nova block, as on the menus.
            if (!typeof(UIBlock).IsAssignableFrom(type) && (type.Namespace ?? "").StartsWith("Nova") || type.Assembly == typeof(PanelManager).Assembly)
            {
                if (go.GetComponent<UIBlock>() == null) go.AddComponent<UIBlock2D>();
                if (type == typeof(Toggle)) go.AddComponent<Interactable>();
                if (type == typeof(Toggle)) Child(go, "Label").AddComponent<TextBlock>();
            }
            if (go.GetComponent(type) != null) return go.GetComponent(type);
            Component c = go.AddComponent(type);
            if (type.Assembly == typeof(PanelManager).Assembly) Fill(go, c, depth);
            return c;
        }

        /// <summary>The number fields' units asset: each unit's imperial and metric label and metric units per imperial one.</summary>
        static FloatFieldData FloatFields()
        {
            if (floatFieldData != null) return floatFieldData;
            floatFieldData = ScriptableObject.CreateInstance<FloatFieldData>();
            floatFieldData.name = "FloatFieldData";
            EngineHost.RegisterResource("FloatFieldData", floatFieldData);
            void Unit(FloatType type, string imperial, string metric, float toMetric)
            {
                floatFieldData.floatUnitLabels[type] = new UnitSystem { Imperial = imperial, Metric = metric };
                floatFieldData.conversionToMetric[type] = toMetric;
            }
            Unit(FloatType.feetMeters, "ft", "m", ExtensionMethods.METERS_PER_FOOT);
            Unit(FloatType.inchesCentimeters, "in", "cm", ExtensionMethods.CM_PER_INCH);
            Unit(FloatType.lbsTons, "lbs", "t", 1f / ExtensionMethods.LBS_PER_TON);
            Unit(FloatType.angle, "°", "°", 1f);
            Unit(FloatType.noUnits, "", "", 1f);
            Unit(FloatType.percent, "%", "%", 1f);
            Unit(FloatType.psi, "psi", "kPa", 6.8948f);
            Unit(FloatType.psf, "psf", "kPa", 0.04788f);
            Unit(FloatType.lb_ft, "lb·ft", "N·m", 1.35582f);
            Unit(FloatType.ImperialTons, "tons", "t", 0.907185f);
            return floatFieldData;
        }
    }
}
