/*
 * Keeps a print-setup panel in step with a PrintSetupParameter. UpdateMenu copies the parameter's
 * fields into bindable properties, and GetUpdatedParameter writes them back into the same
 * parameter object. InitInspectors looks up one editor per property, CreateProperties binds the
 * editors that were found, and Init then hooks end-edit listeners, clears the panel and calls
 * RequestServerUpdate. Crane entries are shown through a fixed pool of child views that are
 * indexed in parallel with the parameter's list. Changing the layout reloads a preview image from
 * the remote host, the Launch methods open print pages or a worksheet panel, and SetUserMode
 * switches the editor into print mode.
 */
using System;
using System.IO;


using System.Collections.Generic;
using System.Linq;

using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.UIControls;
using Battlehub.Utils;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.UI;
using File = System.IO.File;
using TMPro;


namespace Battlehub.RTEditor
{
    /// <summary>
    /// Fills in the NetworkedPanelManager hooks for print setup: GetURI and GetCommandName supply
    /// the endpoint and command name, and GetUpdatedParameter supplies the payload.
    /// </summary>
    public class _3DLPPrintPanelManager : NetworkedPanelManager
    {
        /// <summary>
        /// Every property bound in CreateProperties uses this one localization id; only the
        /// fallback label text passed with it differs per property.
        /// </summary>
        private const string PropertyLocalizationId = "ID_RTEditor__3DLPPrintPanelManagerNew__3DLPPrintPanelManagerNew";

        /// <summary>
        /// Its name is the key handed to WebCallsUtil.AddTexture in OnLayoutChanged, so it must be
        /// assigned before the user changes the layout.
        /// </summary>
        [SerializeField]
        private GameObject printPreviewImage = null;
        
        
        /// <summary>
        /// Holds the parameter received through UpdateMenu; it stays null until UpdateMenu runs or
        /// the getter fills it.
        /// </summary>
        private PrintSetupParameter panelParameter = null;
        /// <summary>
        /// The getter creates a default PrintSetupParameter on first use, so GetUpdatedParameter
        /// and the crane-info loops work before UpdateMenu has ever run. Because UpdateMenu stores
        /// the incoming object itself, later writes go into that same instance.
        /// </summary>
        private PrintSetupParameter PanelParameter
        {
            get
            {
                if(panelParameter == null)
                {
                    // We have NO parameters set from the other Panel
                    this.panelParameter = new PrintSetupParameter();// Set the panel Parameter with the default values
                }

                return this.panelParameter;
            }
            set
            {
                this.panelParameter = value;
            }
        }

        /// <summary>
        /// Though serialized, this reference and the other editor references are overwritten in
        /// InitInspectors by a lookup on the matching property name.
        /// </summary>
        [SerializeField]
        private EnumEditor m_Layout = null;
        /// <summary>
        /// GetPrintPreviewPath spells the first three values as "1", "2H" and "2V" and falls back
        /// to the numeric value for the rest. ThreeImage therefore maps to "3" and FourImages to
        /// "4", and renumbering these values changes which image file is requested.
        /// </summary>
        public enum LayoutEnums
        {
            OneImage = 0,
            TwoImageHorizontal = 1,
            TwoImagesVertical = 2,
            ThreeImage = 3,
            FourImages = 4
        }
        private LayoutEnums layout;
        public LayoutEnums Layout
        {
            get { return layout; }
            set { layout = value; }
        }
        
        [SerializeField]
        private EnumEditor m_Orientation = null;
        public enum OrientationEnums
        {
            Portrait = 0,
            Landscape = 1
        }
        private OrientationEnums orientation;
        public OrientationEnums Orientation
        {
            get { return orientation; }
            set { orientation = value; }
        }

        [SerializeField]
        private EnumEditor m_Resolution = null;
        /// <summary>
        /// The numbers do not follow declaration order: Low is 3 and Medium is 0. These numbers are
        /// what is cast to and from the parameter's resolution int, and an unset field reads as 0,
        /// which is Medium.
        /// </summary>
        public enum ResolutionEnums
        {
            Low = 3,
            Medium = 0,
            High = 1,
            Highest = 2
            
        }
        private ResolutionEnums resolution;
        public ResolutionEnums Resolution
        {
            get { return resolution; }
            set { resolution = value; }
        }

        [SerializeField]
        private BoolEditor m_ShowCraneInfo = null;
        private bool showCraneInfo;
        public bool ShowCraneInfo
        {
            get { return showCraneInfo; }
            set { showCraneInfo = value; }
        }

        [SerializeField]
        private BoolEditor m_ShowLoadInfo = null;
        private bool showLoadInfo;
        public bool ShowLoadInfo
        {
            get { return showLoadInfo; }
            set { showLoadInfo = value; }
        }

        [SerializeField]
        private BoolEditor m_ShowRiggingDetails = null;
        private bool showRiggingDetails; 
        public bool ShowRiggingDetails
        {
            get { return showRiggingDetails; }
            set { showRiggingDetails = value; }
        }

        [SerializeField]
        private BoolEditor m_ShowSlingTension = null;
        private bool showSlingTension;
        public bool ShowSlingTension
        {
            get { return showSlingTension; }
            set { showSlingTension = value; }
        }

        [SerializeField]
        private StringEditor m_Title = null;
        private string title;
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        [SerializeField]
        private StringEditor m_Project = null;
        private string project;
        public string Project
        {
            get { return project; }
            set { project = value; }
        }

        [SerializeField]
        private StringEditor m_Customer = null;
        private string customer;
        public string Customer
        {
            get { return customer; }
            set { customer = value; }
        }

        [SerializeField]
        private StringEditor m_Description = null;
        private string description;
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        [SerializeField]
        private StringEditor m_DrawnBy = null;
        private string drawnBy;
        public string DrawnBy
        {
            get { return drawnBy; }
            set { drawnBy = value; }
        }

        [SerializeField]
        private StringEditor m_Date = null;
        private string date;
        public string Date
        {
            get { return date; }
            set { date = value; }
        }

        [SerializeField]
        private StringEditor m_Notes = null;
        private string notes;
        public string Notes
        {
            get { return notes; }
            set { notes = value; }
        }

        [SerializeField]
        private StringEditor m_Equipment = null;
        private string equipment;
        public string Equipment
        {
            get { return equipment; }
            set { equipment = value; }
        }

        [SerializeField]
        private StringEditor m_Configuration = null;
        private string configuration;
        public string Configuration
        {
            get { return configuration; }
            set { configuration = value; }
        }


       
        /// <summary>
        /// SetCranePrintInfo and GetCranePrintInfo index this pool by position in the parameter's
        /// cranePrintInfo list. The pool needs at least that many entries, otherwise indexing it
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        [SerializeField]
        private List<CranePrintInfo3DLP> printInfoList = new List<CranePrintInfo3DLP>();
        


        /// <summary>
        /// Each editor is found by the property's name via nameof, so renaming a property keeps the
        /// lookup in sync. The `as` cast leaves a field null if the editor is missing or of another
        /// type.
        /// </summary>
        public override void InitInspectors()
        {
            base.InitInspectors();
            this.m_Layout = this.FindPropertyEditor(nameof(Layout)) as EnumEditor;
            this.m_Orientation = this.FindPropertyEditor(nameof(Orientation)) as EnumEditor;
            this.m_Resolution = this.FindPropertyEditor(nameof(Resolution)) as EnumEditor;
            this.m_ShowCraneInfo = this.FindPropertyEditor(nameof(ShowCraneInfo)) as BoolEditor;
            this.m_ShowLoadInfo = this.FindPropertyEditor(nameof(ShowLoadInfo)) as BoolEditor;
            this.m_ShowRiggingDetails = this.FindPropertyEditor(nameof(ShowRiggingDetails)) as BoolEditor;
            this.m_ShowSlingTension = this.FindPropertyEditor(nameof(ShowSlingTension)) as BoolEditor;
            this.m_Title = this.FindPropertyEditor(nameof(Title)) as StringEditor;
            this.m_Project = this.FindPropertyEditor(nameof(Project)) as StringEditor;
            this.m_Customer = this.FindPropertyEditor(nameof(Customer)) as StringEditor;
            this.m_Description = this.FindPropertyEditor(nameof(Description)) as StringEditor;
            this.m_DrawnBy = this.FindPropertyEditor(nameof(DrawnBy)) as StringEditor;
            this.m_Date = this.FindPropertyEditor(nameof(Date)) as StringEditor;
            this.m_Notes = this.FindPropertyEditor(nameof(Notes)) as StringEditor;
            this.m_Equipment = this.FindPropertyEditor(nameof(Equipment)) as StringEditor;
            this.m_Configuration = this.FindPropertyEditor(nameof(Configuration)) as StringEditor;
        }
        /// <summary>
        /// Binds each editor that was found to the getter and setter of the matching property on
        /// this instance, with a fallback label. An editor that is still null is skipped, so its
        /// property has no UI binding.
        /// </summary>
        public override void CreateProperties()
        {
            base.CreateProperties();
            if (this.m_Layout != null)
            {
                BHPropertyUtil.CreateProperty(this.m_Layout, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPPrintPanelManager x) => x.Layout), m_localization, PropertyLocalizationId, "Layout: ");
            }
            if (this.m_Orientation != null)
            {
                BHPropertyUtil.CreateProperty(this.m_Orientation, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPPrintPanelManager x) => x.Orientation), m_localization, PropertyLocalizationId, "Orientation: ");
            }
            if (this.m_Resolution != null)
            {
                BHPropertyUtil.CreateProperty(this.m_Resolution, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPPrintPanelManager x) => x.Resolution), m_localization, PropertyLocalizationId, "Resolution: ");
            }
            if (this.m_ShowCraneInfo != null)
            {
                BHPropertyUtil.CreateProperty(this.m_ShowCraneInfo, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPPrintPanelManager x) => x.ShowCraneInfo), m_localization, PropertyLocalizationId, "Show Crane Info: ");
            }
            if (this.m_ShowLoadInfo != null)
            {
                BHPropertyUtil.CreateProperty(this.m_ShowLoadInfo, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPPrintPanelManager x) => x.ShowLoadInfo), m_localization, PropertyLocalizationId, "Show Load Info: ");
            }
            if (this.m_ShowRiggingDetails != null)
            {
                BHPropertyUtil.CreateProperty(this.m_ShowRiggingDetails, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPPrintPanelManager x) => x.ShowRiggingDetails), m_localization, PropertyLocalizationId, "Show Rigging Details: ");
            }
            if (this.m_ShowSlingTension != null)
            {
                BHPropertyUtil.CreateProperty(this.m_ShowSlingTension, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPPrintPanelManager x) => x.ShowSlingTension), m_localization, PropertyLocalizationId, "Show Sling Tension: ");
            }
            if (this.m_Title != null)
            {
                BHPropertyUtil.CreateProperty(this.m_Title, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPPrintPanelManager x) => x.Title), m_localization, PropertyLocalizationId, "Title: ");
            }
            if (this.m_Project != null)
            {
                BHPropertyUtil.CreateProperty(this.m_Project, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPPrintPanelManager x) => x.Project), m_localization, PropertyLocalizationId, "Project: ");
            }
            if (this.m_Customer != null)
            {
                BHPropertyUtil.CreateProperty(this.m_Customer, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPPrintPanelManager x) => x.Customer), m_localization, PropertyLocalizationId, "Customer: ");
            }
            if (this.m_Description != null)
            {
                BHPropertyUtil.CreateProperty(this.m_Description, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPPrintPanelManager x) => x.Description), m_localization, PropertyLocalizationId, "Description: ");
            }
            if (this.m_DrawnBy != null)
            {
                BHPropertyUtil.CreateProperty(this.m_DrawnBy, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPPrintPanelManager x) => x.DrawnBy), m_localization, PropertyLocalizationId, "Drawn By: ");
            }
            if (this.m_Date != null)
            {
                BHPropertyUtil.CreateProperty(this.m_Date, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPPrintPanelManager x) => x.Date), m_localization, PropertyLocalizationId, "Date: ");
            }
            if (this.m_Notes != null)
            {
                BHPropertyUtil.CreateProperty(this.m_Notes, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPPrintPanelManager x) => x.Notes), m_localization, PropertyLocalizationId, "Notes: ");
            }
            if (this.m_Equipment != null)
            {
                BHPropertyUtil.CreateProperty(this.m_Equipment, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPPrintPanelManager x) => x.Equipment), m_localization, PropertyLocalizationId, "Equipment: ");
            }
            if (this.m_Configuration != null)
            {
                BHPropertyUtil.CreateProperty(this.m_Configuration, this, Battlehub.Utils.Strong.PropertyInfo((_3DLPPrintPanelManager x) => x.Configuration), m_localization, PropertyLocalizationId, "Configuration: ");
            }

        }



        /// <summary>
        /// Properties are bound before listeners are attached, and SetupInputFieldListeners uses
        /// the enum and toggle editors directly. Those seven editors must therefore have been found
        /// by InitInspectors before Init runs.
        /// </summary>
        public override void Init()
        {
            base.Init();

            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();
            RequestServerUpdate();
        }

        public override void OnDestroy()
        {

        }



        public override void ClearPanel()
        {
            base.ClearPanel();
        }

        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            base.UpdatePanel(_objectDataDisplay);            
        }

        public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
        }

        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);
        }

        /// <summary>
        /// The cast throws InvalidCastException for any other AbstractParameter subtype. A null
        /// argument clears the stored field, so the getter then supplies defaults. The ints are
        /// cast to enums without a range check: orientation 1 becomes Landscape, while 7 is stored
        /// as an undefined enum value.
        /// </summary>
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            PanelParameter = (PrintSetupParameter)_abstractParameter;
            Layout = (LayoutEnums) PanelParameter.layout;
            Orientation = (OrientationEnums)PanelParameter.orientation;
            Resolution = (ResolutionEnums)PanelParameter.resolution;
            Title = PanelParameter.title;
            Project = PanelParameter.project;
            Customer = PanelParameter.customer;
            Description = PanelParameter.projectDescription;
            DrawnBy = PanelParameter.drawnBy;
            Date = PanelParameter.dateText;
            Notes = PanelParameter.notes;
            Equipment = PanelParameter.equipmentText;
            Configuration = PanelParameter.configurationNotes;
            // Runs after the scalar fields so the crane views reflect the parameter that was just
            // stored.
            SetCranePrintInfo();

            
        }

        /// <summary>
        /// Builds the preview URL from the remote host and the layout. For example,
        /// TwoImagesVertical gives host + "/Images/Print/Layout_2V.png", and FourImages takes the
        /// else branch to give "Layout_4.png".
        /// </summary>
        private String GetPrintPreviewPath()
        {
            String layoutPostfix;
            if (Layout == LayoutEnums.OneImage)
            {
                layoutPostfix = "1";
            }
            else if (Layout == LayoutEnums.TwoImageHorizontal)
            {
                layoutPostfix = "2H";
            }
            else if(Layout == LayoutEnums.TwoImagesVertical)
            {
                layoutPostfix = "2V";
            }
            else
            {
                // Covers ThreeImage, FourImages and any out-of-range value cast in by UpdateMenu,
                // using the raw integer as the suffix.
                layoutPostfix = ((int)Layout).ToString();
            }

            return URILibrary.GetRemoteHost() + "/Images/Print/" + "Layout_" + layoutPostfix + ".png";
        }


        /// <summary>
        /// Hides every pooled view first, then shows and fills only the first N, where N is
        /// cranePrintInfo.Count. With 2 entries and a pool of 4, views 0 and 1 are shown and views
        /// 2 and 3 stay hidden.
        /// </summary>
        private void SetCranePrintInfo()
        {
            // Resetting every view here keeps views that were filled by a longer earlier list from
            // staying visible.
            foreach (var info in printInfoList)
            {
                info.gameObject.SetActive(false);
            }

            for (int i = 0; i < PanelParameter.cranePrintInfo.Count; i++)
            {
                printInfoList[i].gameObject.SetActive(true);
                printInfoList[i].SetCraneInfo(PanelParameter.cranePrintInfo[i]);
            }
            
        }

        /// <summary>
        /// Replaces each cranePrintInfo entry in place with the data read back from the view at the
        /// same index. The list keeps its count, so entries are never added or removed here.
        /// </summary>
        private void GetCranePrintInfo()
        {
            for (int i = 0; i < PanelParameter.cranePrintInfo.Count; i++)
            {
                PanelParameter.cranePrintInfo[i] = printInfoList[i].GetCraneInfo();
            }
        }

        public override string GetURI()
        {
            return URILibrary.PrintSetup();
        }
        public override string GetCommandName()
        {
            return "PrintSetupCommand";
        }

        /// <summary>
        /// Copies the panel's current values into the stored parameter and returns that same
        /// object, not a copy. Before any UpdateMenu call, this is the default instance created by
        /// the getter.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {
            // Enums are stored as their integer values, so Resolution.Low is written as 3, not as
            // its position in the list.
            PanelParameter.layout = (int)Layout;
            PanelParameter.orientation = (int)Orientation;
            PanelParameter.resolution = (int) Resolution;
            PanelParameter.title = Title;
            PanelParameter.project = Project;
            PanelParameter.customer = Customer;
            PanelParameter.projectDescription = Description;
            PanelParameter.drawnBy = DrawnBy;
            PanelParameter.dateText = Date;
            PanelParameter.notes = Notes;
            PanelParameter.equipmentText = Equipment;
            PanelParameter.configurationNotes= Configuration;
            // Runs last so the crane entries read back from the views are in the parameter before
            // it is returned.
            GetCranePrintInfo();
            return PanelParameter;
        }

        /// <summary>
        /// Listeners are attached only to the enum and toggle editors; the string editors get none
        /// here. Of these handlers, only OnLayoutChanged currently does anything.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
            m_Layout.transform.OnEndEditListenerToEnumField(OnLayoutChanged);
            m_Orientation.transform.OnEndEditListenerToEnumField(OnOrientationChanged);
            m_Resolution.transform.OnEndEditListenerToEnumField(OnResolutionChanged);

            m_ShowCraneInfo.transform.OnEndEditListenerToToggle(OnShowCraneInfoChanged);
            m_ShowLoadInfo.transform.OnEndEditListenerToToggle(OnShowLoadInfoChanged);
            m_ShowRiggingDetails.transform.OnEndEditListenerToToggle(OnShowRiggingDetailsChanged);
            m_ShowSlingTension.transform.OnEndEditListenerToToggle(OnShowSlingTensionChanged);
        }

        /// <summary>
        /// Loads the preview image for the new layout into the object named after
        /// printPreviewImage. The property setter must already hold the new Layout when this fires,
        /// or the path will describe the previous layout.
        /// </summary>
        private void OnLayoutChanged()
        {
            WebCallsUtil.AddTexture(printPreviewImage.name, GetPrintPreviewPath());

            Debug.Log("Path " + GetPrintPreviewPath());
        }

        private void OnOrientationChanged()
        {
        }

        private void OnResolutionChanged()
        {
        }

        private void OnShowCraneInfoChanged()
        {
        }

        private void OnShowLoadInfoChanged()
        {
        }

        private void OnShowRiggingDetailsChanged()
        {
        }

        private void OnShowSlingTensionChanged()
        {
        }

        /// <summary>
        /// Loads the worksheet prefab from Resources and shows it in the active dialog's extended
        /// screen. If the resource is missing or is not a GameObject, the `as` cast passes null on.
        /// </summary>
        public void LaunchCriticalLiftWorksheetBeta()
        {
            object content = Resources.Load("3DLP/Publish/3DLPCriticalLiftWorksheetPanel");
            
            IXTELIXSceneManager.Instance.ActiveDialog.OverrideActiveMenuExtendedScreen(content as GameObject);

        }

        /// <summary>
        /// These Launch methods open a print page URL built by URILibrary in the system's handler
        /// for URLs instead of building anything in-app.
        /// </summary>
        public void LaunchCriticalLiftWorksheet()
        {   
            Application.OpenURL(URILibrary.OpenCriticalLiftWorkSheetPrintPage());
        }

        public void LaunchLoadChart()
        {
            Application.OpenURL(URILibrary.OpenLoadChartPrintPage());
        }

        public void LaunchRiggingList()
        {
            Application.OpenURL(URILibrary.OpenRiggingListPrintPage());
        }

        public void LaunchCraneLoads()
        {
            Application.OpenURL(URILibrary.OpenCraneLoadsPrintPage());
        }

        public void LaunchCraneMats()
        {
            Application.OpenURL(URILibrary.OpenCraneMatPrintPage());
        }

        /// <summary>
        /// Switches the menu state to Print, then sends the same mode as JSON of the form
        /// {"ViewMode":N}, where N is the integer value of EUserModes.Print. Both calls use the
        /// same enum value so the two stay in agreement.
        /// </summary>
        public void SetUserMode()
        {
            WebCallsUtil.SetMenuState(EUserModes.Print);
            CommLineIn.Instance.SetViewMode("{\"ViewMode\":" + ((int)EUserModes.Print).ToString() + "}");
        }

        
    }
}
