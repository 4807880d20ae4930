/*
 * Drives an inspector-style results panel with seven enum pickers and one toggle, and can fill
 * three lists of result rows from prefabs. InitInspectors finds each property editor by its
 * property's name, and CreateProperties binds each editor to the matching property on this panel.
 * Init then registers end-of-edit handlers and clears the panel, so the editor fields must already
 * be set when Init runs. Each Load method destroys the rows it spawned last time, instantiates ten
 * striped rows under its parent Transform and reapplies the scene colors. Update reloads only the
 * load chart rows.
 */
using System.Collections.Generic;
using Battlehub.Utils;
using TMPro;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class _LCVResultsPagePanelManager : PanelManager
    {
        /// <summary>
        /// Each of the seven picker enums has the same three members, ITEM1 to ITEM2 to ITEM3 with
        /// values 0, 1 and 2, so every backing field starts at ITEM1, the enum default of 0.
        /// </summary>
        public enum MakeEnums
        {
            ITEM1,
            ITEM2,
            ITEM3
        }

        public enum ModelEnums
        {
            ITEM1,
            ITEM2,
            ITEM3
        }

        public enum ChartEnums
        {
            ITEM1,
            ITEM2,
            ITEM3
        }

        public enum BoomLengthEnums
        {
            ITEM1,
            ITEM2,
            ITEM3
        }

        public enum BoomAngleEnums
        {
            ITEM1,
            ITEM2,
            ITEM3
        }

        public enum JibLengthEnums
        {
            ITEM1,
            ITEM2,
            ITEM3
        }

        public enum JibOffsetEnums
        {
            ITEM1,
            ITEM2,
            ITEM3
        }

        /// <summary>
        /// Overwritten by InitInspectors, so an Inspector assignment does not survive that call;
        /// the as cast leaves it null when no editor is found or the found one is not an
        /// EnumEditor.
        /// </summary>
        [SerializeField] private EnumEditor m_Make;
        private MakeEnums make;

        /// <summary>
        /// The setter only stores the value, with no event or refresh; the same plain pattern
        /// repeats for every property below.
        /// </summary>
        public MakeEnums Make
        {
            get { return make; }
            set
            {
                make = value;
            }
        }
        [SerializeField] private EnumEditor m_Model;
        private ModelEnums model;

        public ModelEnums Model
        {
            get { return model; }
            set
            {
                model = value;
            }
        }
        [SerializeField] private EnumEditor m_Chart;
        private ChartEnums chart;

        public ChartEnums Chart
        {
            get { return chart; }
            set
            {
                chart = value;
            }
        }
        [SerializeField] private EnumEditor m_BoomLength;
        private BoomLengthEnums boomLength;

        public BoomLengthEnums BoomLength
        {
            get { return boomLength; }
            set
            {
                boomLength = value;
            }
        }
        [SerializeField] private EnumEditor m_BoomAngle;
        private BoomAngleEnums boomAngle;

        public BoomAngleEnums BoomAngle
        {
            get { return boomAngle; }
            set
            {
                boomAngle = value;
            }
        }
        [SerializeField] private EnumEditor m_JibLength;
        private JibLengthEnums jibLength;

        public JibLengthEnums JibLength
        {
            get { return jibLength; }
            set
            {
                jibLength = value;
            }
        }
        [SerializeField] private EnumEditor m_JibOffset;
        private JibOffsetEnums jibOffset;

        public JibOffsetEnums JibOffset
        {
            get { return jibOffset; }
            set
            {
                jibOffset = value;
            }
        }
        /// <summary>
        /// A BoolEditor rather than an EnumEditor, matching the bool property it edits, and cast
        /// accordingly in InitInspectors.
        /// </summary>
        [SerializeField] private BoolEditor m_ShowCapacityOnRange;
        private bool showCapacityOnRange;

        public bool ShowCapacityOnRange
        {
            get { return showCapacityOnRange; }
            set
            {
                showCapacityOnRange = value;
            }
        }

        public override void InitInspectors()
        {
            base.InitInspectors();
            // nameof keeps each lookup key equal to the property's name, so renaming a property
            // also renames its key; the lookup succeeds only if FindPropertyEditor has an editor
            // under that same name.
            m_Make = FindPropertyEditor(nameof(Make)) as EnumEditor;
            m_Model = FindPropertyEditor(nameof(Model)) as EnumEditor;
            m_Chart = FindPropertyEditor(nameof(Chart)) as EnumEditor;
            m_BoomLength = FindPropertyEditor(nameof(BoomLength)) as EnumEditor;
            m_BoomAngle = FindPropertyEditor(nameof(BoomAngle)) as EnumEditor;
            m_JibLength = FindPropertyEditor(nameof(JibLength)) as EnumEditor;
            m_JibOffset = FindPropertyEditor(nameof(JibOffset)) as EnumEditor;
            m_ShowCapacityOnRange = FindPropertyEditor(nameof(ShowCapacityOnRange)) as BoolEditor;
        }

        public override void CreateProperties()
        {
            base.CreateProperties();

            // Strong.PropertyInfo turns the lambda into the PropertyInfo of Make, so the editor is
            // bound to this panel's Make property. All eight calls pass the same localization key
            // and differ only in the property and the trailing label text.
            m_Make.CreateProperty(this, Strong.PropertyInfo((_LCVResultsPagePanelManager x) => x.Make), m_localization, "ID_RTEditor__LCVResultsPagePanelManager__LCVResultsPagePanelManager", "Make: ");
            m_Model.CreateProperty(this, Strong.PropertyInfo((_LCVResultsPagePanelManager x) => x.Model), m_localization, "ID_RTEditor__LCVResultsPagePanelManager__LCVResultsPagePanelManager", "Model: ");
            m_Chart.CreateProperty(this, Strong.PropertyInfo((_LCVResultsPagePanelManager x) => x.Chart), m_localization, "ID_RTEditor__LCVResultsPagePanelManager__LCVResultsPagePanelManager", "Chart: ");
            m_BoomLength.CreateProperty(this, Strong.PropertyInfo((_LCVResultsPagePanelManager x) => x.BoomLength), m_localization, "ID_RTEditor__LCVResultsPagePanelManager__LCVResultsPagePanelManager", "Boom Length: ");
            m_BoomAngle.CreateProperty(this, Strong.PropertyInfo((_LCVResultsPagePanelManager x) => x.BoomAngle), m_localization, "ID_RTEditor__LCVResultsPagePanelManager__LCVResultsPagePanelManager", "Boom Angle: ");
            m_JibLength.CreateProperty(this, Strong.PropertyInfo((_LCVResultsPagePanelManager x) => x.JibLength), m_localization, "ID_RTEditor__LCVResultsPagePanelManager__LCVResultsPagePanelManager", "Jib Length: ");
            m_JibOffset.CreateProperty(this, Strong.PropertyInfo((_LCVResultsPagePanelManager x) => x.JibOffset), m_localization, "ID_RTEditor__LCVResultsPagePanelManager__LCVResultsPagePanelManager", "Jib Offset: ");
            m_ShowCapacityOnRange.CreateProperty(this, Strong.PropertyInfo((_LCVResultsPagePanelManager x) => x.ShowCapacityOnRange), m_localization, "ID_RTEditor__LCVResultsPagePanelManager__LCVResultsPagePanelManager", "Show Capacity On Range: ");
        }

        public override void Init()
        {
            // Runs CreateProperties, SetupInputFieldListeners and ClearPanel in that order after
            // base.Init. The first two dereference the editor fields, so those fields must already
            // be set, normally by InitInspectors.
            base.Init();

            // Create Component Editor Property Panels

            CreateProperties();

            // Add any dedicated Input Field Functionality

            SetupInputFieldListeners();

            // Clear Display Panel

            ClearPanel();
        }

        // Called when this Panel is destroyed 

        public void OnDestroy()
        {
        }

        public override void ClearPanel()
        {
            // Do Base Panel Clearing
            base.ClearPanel();

        }

        // Display Object Data

        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            // Do Base Panel Updating
            base.UpdatePanel(_objectDataDisplay);

        }

        // Switch On Active Inspectors - Update the values of active editors

        public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
        }

        // Update the values of an individual editor

        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            // Update Base Panel Variables
            base.UpdateEditorValues(bTransformOnly);
        }

        // Set any extra property editor event listeners

        public override void SetupInputFieldListeners()
        {
            // Do base SetupInputFieldListeners
            base.SetupInputFieldListeners();

            // Setup event chain listeners
            m_Make.transform.OnEndEditListenerToEnumField(OnMakeChanged);
            // Every enum editor is wired through its Transform with the same extension method, and
            // each property gets its own handler.
            m_Model.transform.OnEndEditListenerToEnumField(OnModelChanged);
            m_Chart.transform.OnEndEditListenerToEnumField(OnChartChanged);
            m_BoomLength.transform.OnEndEditListenerToEnumField(OnBoomLengthChanged);
            m_BoomAngle.transform.OnEndEditListenerToEnumField(OnBoomAngleChanged);
            m_JibLength.transform.OnEndEditListenerToEnumField(OnJibLengthChanged);
            m_JibOffset.transform.OnEndEditListenerToEnumField(OnJibOffsetChanged);
            // The bool editor uses the toggle variant of the extension instead of the enum one.
            m_ShowCapacityOnRange.transform.OnEndEditListenerToToggle(OnShowCapacityOnRangeChanged);
        }

        private void OnMakeChanged()
        {

        }

        private void OnModelChanged()
        {

        }

        private void OnChartChanged()
        {

        }

        private void OnBoomLengthChanged()
        {

        }

        private void OnBoomAngleChanged()
        {

        }

        private void OnJibLengthChanged()
        {

        }

        private void OnJibOffsetChanged()
        {

        }

        private void OnShowCapacityOnRangeChanged()
        {

        }

        /// <summary>
        /// Public so it can be assigned in the Inspector; LoadLCVLoadChartResultItem parents every
        /// row it spawns under this Transform.
        /// </summary>
        public Transform lCDataTitleBar;
        /// <summary>
        /// Holds the rows spawned by the last load, so the next load can pass them to
        /// Utilities.DestroyObjectsInList before spawning new ones.
        /// </summary>
        private List<GameObject> lCVLoadChartResultItems = new List<GameObject>();

        /// <summary>
        /// Rebuilds the load chart list. It first tears down the previous rows, then instantiates
        /// count rows from the Resources prefab and fills every text field with a fixed value
        /// followed by a space and the row index.
        /// </summary>
        private void LoadLCVLoadChartResultItem()
        {
            // Spawn the new Menu Items and destroy any else
            Utilities.DestroyObjectsInList(lCVLoadChartResultItems);

            int count = 10;
            for(int i = 0; i < count; i++)
            {
                // Resources.Load needs the prefab at LCV/LCVLoadChartResultItem inside a Resources
                // folder. Unity's Instantiate throws when handed null, so a missing prefab stops
                // the loop at the first row.
                GameObject g_Item = (GameObject)GameObject.Instantiate(
                    Resources.Load("LCV/LCVLoadChartResultItem"),
                    lCDataTitleBar);
                // The prefab root must carry _LCVLoadChartResultItemData, because GetComponent
                // looks only on that GameObject and g_Data is dereferenced right away.
                _LCVLoadChartResultItemData g_Data = g_Item.GetComponent<_LCVLoadChartResultItemData>();
                // The index suffix makes each row's text distinct; for i = 3 the boom length reads
                // "75 3" and the capacity reads "24,000 3".
                g_Data.BoomLength.text = "75 " + i;
                g_Data.BoomConfiguration.text = "78.9 " + i;
                g_Data.BoomAngle.text = "30 " + i;
                g_Data.JibLength.text = "10 " + i;
                g_Data.JibOffset.text = "113.1 " + i;
                g_Data.TipHeight.text = "30 " + i;
                g_Data.LiftRadius.text = "15 " + i;
                g_Data.Capacity.text = "24,000 " + i;

                // Stripes the rows: even indexes 0, 2, 4 and so on get the lighter grey 178, odd
                // ones get the darker 140, and all rows are fully opaque.
                if (i % 2 == 0)
                {
                    g_Data.bgImage.color = new Color32(178, 178, 178, 255);
                }
                else
                {
                    g_Data.bgImage.color = new Color32(140, 140, 140, 255);
                }
                lCVLoadChartResultItems.Add(g_Item);
            }
            // Called once after the loop, so all ten new rows exist by the time the appearance
            // colors are applied.
            IXTELIXSceneManager.Instance.RTEAppearance.ApplyColors();
        }

        /// <summary>
        /// Parent Transform for the rows spawned by LoadLCVRangeDiagramResultItem.
        /// </summary>
        public Transform lCDataTopBarSection;
        private List<GameObject> lCVRangeDiagramResultItems = new List<GameObject>();

        /// <summary>
        /// Unity calls Update every frame; on each frame in which Utilities.DebugInput() returns
        /// true, the load chart rows are rebuilt from scratch.
        /// </summary>
        private void Update()
        {
            if (Utilities.DebugInput())
            {
                LoadLCVLoadChartResultItem();
            }
        }

        /// <summary>
        /// Follows the same teardown, spawn and stripe routine as the load chart, but uses the
        /// range diagram prefab, its own data component and four text fields.
        /// </summary>
        private void LoadLCVRangeDiagramResultItem()
        {
            // Spawn the new Menu Items and destroy any else
            Utilities.DestroyObjectsInList(lCVRangeDiagramResultItems);

            int count = 10;
            for (int i = 0; i < count; i++)
            {
                GameObject g_Item = (GameObject)GameObject.Instantiate(
                    Resources.Load("LCV/LCVRangeDiagramResultItem"),
                    lCDataTopBarSection);
                _LCVRangeDiagramResultItemData g_Data = g_Item.GetComponent<_LCVRangeDiagramResultItemData>();
                g_Data.BoomLength.text = "Main Boom (Mode EM1) " + i;
                g_Data.BoomConfig.text = "28.2 " + i;
                g_Data.JibLength.text = "100% Outriggers " + i;
                g_Data.JibOffset.text = "0 lbs " + i;

                if (i % 2 == 0)
                {
                    g_Data.bgImage.color = new Color32(178, 178, 178, 255);
                }
                else
                {
                    g_Data.bgImage.color = new Color32(140, 140, 140, 255);
                }
                lCVRangeDiagramResultItems.Add(g_Item);
            }
            IXTELIXSceneManager.Instance.RTEAppearance.ApplyColors();
        }

        /// <summary>
        /// Parent Transform for the capacity chart rows; those rows get the same four text values
        /// that the range diagram uses.
        /// </summary>
        public Transform lCDataTopBarProperties;
        private List<GameObject> _LCVCapacityChartDiagramResultItems = new List<GameObject>();

        /// <summary>
        /// Spawns rows from LCV/LCVCapacityChartDiagramResultItem and tracks them in their own
        /// list, so rebuilding one list never destroys the rows of another.
        /// </summary>
        private void LoadLCVCapacityChartDiagramResultItem()
        {
            // Spawn the new Menu Items and destroy any else
            Utilities.DestroyObjectsInList(_LCVCapacityChartDiagramResultItems);

            int count = 10;
            for (int i = 0; i < count; i++)
            {
                GameObject g_Item = (GameObject)GameObject.Instantiate(
                    Resources.Load("LCV/LCVCapacityChartDiagramResultItem"),
                    lCDataTopBarProperties);
                _LCVCapacityChartDiagramResultItemData g_Data = g_Item.GetComponent<_LCVCapacityChartDiagramResultItemData>();
                g_Data.BoomLength.text = "Main Boom (Mode EM1) " + i;
                g_Data.BoomConfig.text = "28.2 " + i;
                g_Data.JibLength.text = "100% Outriggers " + i;
                g_Data.JibOffset.text = "0 lbs " + i;

                if (i % 2 == 0)
                {
                    g_Data.bgImage.color = new Color32(178, 178, 178, 255);
                }
                else
                {
                    g_Data.bgImage.color = new Color32(140, 140, 140, 255);
                }
                _LCVCapacityChartDiagramResultItems.Add(g_Item);
            }
            IXTELIXSceneManager.Instance.RTEAppearance.ApplyColors();
        }
    }
}
