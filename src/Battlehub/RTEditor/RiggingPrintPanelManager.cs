/*
 * Edits the title-block data and display options used when printing a lift plan. The title,
 * project, customer, description, drawn-by and date editors, plus three TMP notes fields, read and
 * write straight through to the LiftPlanInfo found in the scene, so no copy of that text is cached
 * here. Layout and orientation are held only in this panel. Pick-point visibility is mirrored to
 * the LoadPickPointManager singleton, and rigging-detail visibility is persisted through
 * PlayerPrefsUtil. ShowPrintPreview hands off to the scene's PrintManager.
 */
using UnityEngine;
using TelveVo;
using TMPro;
using UnityEngine.UI;
using Rigging;
using SimpleMan;
using Nova.Compat;

namespace Battlehub.RTEditor
{
    public class RiggingPrintPanelManager : PanelManager
    {
        public EnumEditor m_layout;
        /// <summary>
        /// Layout and orientation are kept only in these fields; nothing in this class passes them
        /// on.
        /// </summary>
        PrintManager.PrintLayout layout;
        public EnumEditor m_Orientation;
        PrintManager.PrintOrientation orientation;
        public EnumEditor resolutionEditor;


        public StringEditor titleEditor;
        public StringEditor projectEditor;
        public StringEditor customerEditor;
        public StringEditor descriptionEditor;
        public StringEditor drawnByEditor;
        public StringEditor dateEditor;

        public BoolEditor m_ShowPickPoints;
        /// <summary>
        /// Starts false and is overwritten from LoadPickPointManager by ShowPickpointsDelay, which
        /// Init schedules.
        /// </summary>
        bool showPickPoints = false;
        public BoolEditor m_ShowRiggingDetails;
        /// <summary>
        /// Overwritten in Init from the ShowRiggingDetails preference, which defaults to true.
        /// </summary>
        bool showRiggingDetails = false;

        [Header("Notes Section(s)")]
        public TMP_InputField notesEditor;
        public TMP_InputField equipmentEditor;
        public TMP_InputField configurationEditor;

        private const int m_portraitWidth = 848;
        private const int m_portraitHeight = 1061;



        public PrintManager.PrintLayout Layout
        {
            get { return layout; }
            set
            {
                layout = value;
            }
        }

        public PrintManager.PrintOrientation Orientation
        {
            get { return orientation; }
            set
            {
                orientation = value;
            }
        }

        public LiftPlanInfo LiftPlanInfo
        {
            // Searched with FindObjectOfType on every access, so each property below performs a
            // scene search per get or set. A LiftPlanInfo must exist in the scene, or those
            // accessors throw a NullReferenceException.
            get { return FindObjectOfType<LiftPlanInfo>(); }
        }

        public string Title
        {
            get { return LiftPlanInfo.Name; }
            set
            {
                LiftPlanInfo.Name = value;
            }
        }

        public string Project
        {
            get { return LiftPlanInfo.Project; }
            set
            {
                LiftPlanInfo.Project = value;
            }
        }

        public string Customer
        {
            get { return LiftPlanInfo.Customer; }
            set
            {
                LiftPlanInfo.Customer = value;
            }
        }

        public string Description
        {
            get { return LiftPlanInfo.Description; }
            set
            {
                LiftPlanInfo.Description = value;
            }
        }

        public string DrawnBy
        {
            get { return LiftPlanInfo.DrawnBy; }
            set
            {
                LiftPlanInfo.DrawnBy = value;
            }
        }

        public string Date
        {
            get { return LiftPlanInfo.Date; }
            set
            {
                LiftPlanInfo.Date = value;
            }
        }

        public string Notes
        {
            get { return LiftPlanInfo.Notes; }
            set
            {
                LiftPlanInfo.Notes = value;
            }
        }

        public string EquipmentNotes
        {
            get { return LiftPlanInfo.EquipmentNotes; }
            set
            {
                LiftPlanInfo.EquipmentNotes = value;
            }
        }

        public string ConfigurationNotes
        {
            get { return LiftPlanInfo.ConfigurationNotes; }
            set
            {
                LiftPlanInfo.ConfigurationNotes = value;
            }
        }


        public bool ShowPickPoints
        {
            get { return showPickPoints; }
            set
            {
                showPickPoints = value;
            }
        }

        public bool ShowRiggingDetails
        {
            get { return showRiggingDetails; }
            set
            {
                showRiggingDetails = value;
            }
        }


        public override void CreateProperties()
        {
            BHPropertyUtil.CreateProperty(m_layout, this, p => p.Layout, m_localization, "ID_RTEditor_RiggingPrintPanel_LayoutEditor", "Layout:");
            BHPropertyUtil.CreateProperty(m_Orientation, this, p => p.Orientation, m_localization, "ID_RTEditor_RiggingPrintPanel_PrintOrientation", "Print Orientation:");
            BHPropertyUtil.CreateProperty(titleEditor, this, p => p.Title, m_localization, "ID_RTEditor_RiggingPrintPanel_Title", "Title:");
            BHPropertyUtil.CreateProperty(projectEditor, this, p => p.Project, m_localization, "ID_RTEditor_RiggingPrintPanel_Project", "Project:");
            BHPropertyUtil.CreateProperty(customerEditor, this, p => p.Customer, m_localization, "ID_RTEditor_RiggingPrintPanel_Customer", "Customer:");
            BHPropertyUtil.CreateProperty(descriptionEditor, this, p => p.Description, m_localization, "ID_RTEditor_RiggingPrintPanel_Description", "Description:");
            BHPropertyUtil.CreateProperty(drawnByEditor, this, p => p.DrawnBy, m_localization, "ID_RTEditor_RiggingPrintPanel_DrawnBy", "DrawnBy:");
            BHPropertyUtil.CreateProperty(dateEditor, this, p => p.Date, m_localization, "ID_RTEditor_RiggingPrintPanel_Date", "Date:");
            BHPropertyUtil.CreateProperty(m_ShowPickPoints, this, p => p.ShowPickPoints, m_localization, "ID_RTEditor_RiggingPrintPanel_ShowPickPoints", "Show Pick Points:");
            BHPropertyUtil.CreateProperty(m_ShowRiggingDetails, this, p => p.ShowRiggingDetails, m_localization, "ID_RTEditor_RiggingPrintPanel_ShowRiggingDetails", "Show Rigging Details:");
            

            // The notes fields are TMP inputs rather than property editors, so they are filled by
            // hand here. Init calls this before SetupInputFieldListeners, so setting their text
            // here triggers no write-back to LiftPlanInfo.
            notesEditor.text = Notes;
            equipmentEditor.text = EquipmentNotes;
            configurationEditor.text = ConfigurationNotes;
        }

        public override void Init()
        {
            base.Init();

            CreateProperties();

            SetupInputFieldListeners();

            ClearPanel();

            // Passed to FunctionDelayer with a 0 delay rather than called inline.
            // ShowPickpointsDelay copies LoadPickPointManager's current IsShowingDisplays into
            // ShowPickPoints and re-applies it to the measurement displays.
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(ShowPickpointsDelay, 0f);

            // Restores the saved choice, defaulting to true; OnShowRiggingDetailsChanged saves it
            // under the same key.
            ShowRiggingDetails = PlayerPrefsUtil.GetBool("ShowRiggingDetails", true);
        }

        private void ShowPickpointsDelay()
        {
            ShowPickPoints = IXTELIXSingleton<LoadPickPointManager>.Instance.IsShowingDisplays;
            IXTELIXSingleton<LoadPickPointManager>.Instance.ShowMeasurementDisplays(ShowPickPoints);
        }

        public void OnDestroy()
        {
            // While quitting or changing scenes, the LoadPickPointManager call is skipped;
            // otherwise, destroying the panel hides the measurement displays.
            if (Utilities.appIsQuitting || Utilities.changingScenes)
            {
                return;
            }
            IXTELIXSingleton<LoadPickPointManager>.Instance.ShowMeasurementDisplays(false);
        }

        public override void ClearPanel()
        {

        }

        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {

        }

        public override void SetupInputFieldListeners()
        {
            // onValueChanged writes every keystroke directly into LiftPlanInfo, not only at the
            // end of an edit.
            notesEditor.onValueChanged.AddListener(SetNotes);
            equipmentEditor.onValueChanged.AddListener(SetEquipmentNotes);
            configurationEditor.onValueChanged.AddListener(SetConfigurationNotes);
            
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowPickPoints.transform, OnShowPickPointsChanged, false);
            BHPropertyUtil.OnEndEditListenerToToggle(m_ShowRiggingDetails.transform, OnShowRiggingDetailsChanged, false);

        }

        void SetNotes(string value)
        {
            Notes = value;
        }
        void SetEquipmentNotes(string value)
        {
            EquipmentNotes = value;
        }
        void SetConfigurationNotes(string value)
        {
            ConfigurationNotes = value;
        }

        void OnShowPickPointsChanged()
        {
            // Stores the flag on the manager first, so a later ShowPickpointsDelay reads this
            // choice back, then shows or hides the displays to match.
            IXTELIXSingleton<LoadPickPointManager>.Instance.IsShowingDisplays = ShowPickPoints;
            IXTELIXSingleton<LoadPickPointManager>.Instance.ShowMeasurementDisplays(ShowPickPoints);
        }
        void OnShowRiggingDetailsChanged()
        {
            // Persists the backing field under the key that Init reads the next time the panel
            // opens.
            PlayerPrefsUtil.SetBool("ShowRiggingDetails", showRiggingDetails);
        }


        public void ShowPrintPreview()
        {
            // Uses whichever PrintManager FindObjectOfType returns, so one must be present in the
            // scene.
            FindObjectOfType<PrintManager>().SetPrintmode(true);
        }
    }
}
