/*
 * Holds references to menu panels as a ScriptableObject asset, grouped under inspector headers by
 * feature area. Other code reads panels from it, as DTOModels3DLP does when it compares the active
 * menu with LoadPage. CopyMenus can fill these fields by reflection from a _3DLPMenusLibrary found
 * in the open scene, pairing fields by name.
 */
using Nova;
using UnityEngine;

namespace NovaEditors
{
    /// <summary>
    /// This adds an asset-menu entry that creates a new library asset named MenuLibrary.
    /// </summary>
    [CreateAssetMenu(fileName = "MenuLibrary", menuName = "Nova Menus/Menu Library")]
    public class MenuData : ScriptableObject
    {
        /// <summary>
        /// These public fields are both serialized and matched by name in CopyMenus, so renaming
        /// one stops it from being filled by that copy.
        /// </summary>
        [Header("Setup")]
        public MenuPanel StartPage;
        public MenuPanel LoadPage;
        public MenuPanel Rigging;
        public MenuPanel RiggingHardware;
        public MenuPanel JobsiteMenu;
        public MenuPanel DTOObjects3DLP;

        [Header("Crane Search")]
        public MenuPanel SearchResults;

        [Header("Lift Details")]
        public MenuPanel CraneConfiguration;
        public MenuPanel CraneLoads;
        public MenuPanel CraneMats;
        public MenuPanel TiltUpLift;
        public MenuPanel MultiCraneLift;

        [Header("Lift Plan")]
        public MenuPanel LoadChart;
        public MenuPanel LiftSimulation;
        public MenuPanel LiftSummary;
        public MenuPanel Dimensions;
        public MenuPanel SnapShots;

        [Header("QLS")]
        public MenuPanel QLSPg1;
        public MenuPanel QLSPg2;
        public MenuPanel QLSPg3;
        public MenuPanel QLSPg4;
        public MenuPanel QLSPg5;

        [Header("ALS")]
        public MenuPanel ALSetupPg1;
        public MenuPanel ALSetupPg2;
        public MenuPanel ALSetupPg3;
        public MenuPanel ALSetupPg4;

        [Header("QCS")]
        public MenuPanel QuickCraneSetup;


        [Header("Search Setup")]
        public MenuPanel CraneSetupOptions;
        public MenuPanel SearchSetupPg1;
        public MenuPanel SearchSetupPg2;
        public MenuPanel SearchSetupPg3;
        public MenuPanel SearchSpecificCranes;

        [Header("Settings")]
        public MenuPanel Settings;
        public MenuPanel Preferences;
        public MenuPanel LiftPlanInfo;

        [Header("Publish")]
        public MenuPanel Print;
        public MenuPanel PrintCapture;
        public MenuPanel Share;
        public MenuPanel Export;

        [Header("Misc")]
        public MenuPanel CorporateFeature;
        public MenuPanel CriticalLiftWorksheet;

        [Header("Clearances")]
        public MenuPanel Clearances;
        public MenuPanel MeasurementTool;

        [Header("Sketchpad")]
        public MenuPanel JobsiteInfo;

        [Header("GalraTix")]
        public MenuPanel ViewScene;
        public MenuPanel HandSignals;
        public MenuPanel LoadControls;
        public MenuPanel JoystickConfig;
        public MenuPanel BoomConfiguration;
        public MenuPanel MoveOperator;
        public MenuPanel CraneLMI;
        public MenuPanel Weather;
        public MenuPanel Rodeo;
        public MenuPanel Environments;
        public MenuPanel ReCenterVR;
        public MenuPanel Keyboard;

        [Header("Import Pages")]
        public MenuPanel ImportRigging;
        public MenuPanel ImportLiftPlan;
        public MenuPanel ImportSketch;

        [Header("RiggingDesigner")]
        public MenuPanel CustomRigging;

        /// <summary>
        /// Every public field whose name also exists on _3DLPMenusLibrary is copied from the first
        /// library object the scene search returns; fields with no counterpart keep their values.
        /// </summary>
        void CopyMenus()
        {
            _3DLPMenusLibrary lp = FindObjectOfType<_3DLPMenusLibrary>();
            // GetFields with no flags returns public fields only, so private members on either
            // type are never paired.
            var fields1 = typeof(_3DLPMenusLibrary).GetFields();
            var fields2 = typeof(MenuData).GetFields();

            foreach (var field1 in fields1)
            {
                foreach (var field2 in fields2)
                {
                    // Names are compared exactly, including case. A paired field must hold a value
                    // assignable to this field's type, or SetValue throws.
                    if (field2.Name == field1.Name)
                    {
                        field2.SetValue(this, field1.GetValue(lp));
                    }
                }
            }
        }
    }
}
