/*
 * Drives a panel for editing custom rigging legs. Sling, spreader and snatch block legs are edited
 * here against data that comes back from a server. OnEnable wires up the controls and asks for a
 * server update. Settings arriving through CustomRiggingCommand.SettingsChanged reach UpdateMenu,
 * which rebuilds the leg list, chooses which fields are visible for the leg's rigging type and
 * fills in their values. Edits and button clicks either change flags on the shared PanelParameter
 * or call SendUpdatesAtEndOfFrame. GetUpdatedParameter copies every control back into that same
 * object and returns it.
 */
using UnityEngine;
using NovaSamples.UIControls;

namespace NovaEditors
{
    /// <summary>
    /// Only the names of the base-class members used here are visible: PreviousPanel, NextPanel,
    /// RequestServerUpdate and SendUpdatesAtEndOfFrame.
    /// </summary>
    public class _3DLPCustomRiggingPanelManager : Battlehub.RTEditor.NetworkedPanelManager
    {       
        //Default
        [Header("Options")]
        [SerializeField] private Button btnNewSling; //Refers to popup_btn_new_sling 
        [SerializeField] private Button btnNewSpreader; //Refers to popup_btn_new_spreader
        [SerializeField] private Button btnNewSnatchBlock; //Refers to popup_btn_new_snatch_block

        //Custom Rigging
        [Header("Custom Rigging Properties")]
        [SerializeField] private DropDownEditor legDropdown; //Refers to CustomLegDropdown in inspector
        /// <summary>
        /// The leg name is always written into this editor by UpdateMenu, even when the editor is
        /// then left hidden.
        /// </summary>
        [SerializeField] private StringEditor nameInput; //Refers to nameTextField in inspector
        
        [Header("Upper Point")]
        [SerializeField] private NumberEditor upperX; //aka X1 field in inspector
        [SerializeField] private NumberEditor upperY; //aka Y1 field in inspector
        [SerializeField] private NumberEditor upperZ; //aka Z1 field in inspector
        [SerializeField] private DropDownEditor upperRelativeTo; //aka upperRelativeTo in inspector
        [Header("Lower Point")]
        [SerializeField] private NumberEditor lowerX; //aka X2 field in inspector
        [SerializeField] private NumberEditor lowerY; //aka Y2 field in inspector
        [SerializeField] private NumberEditor lowerZ; //aka Z2 field in inspector
        [SerializeField] private DropDownEditor lowerRelativeTo; //aka lowerRelativeTo in inspector
        [Header("Rotation Controls")]
        [SerializeField] private NumberEditor rotation;
        [SerializeField] private NumberEditor angle;
        [SerializeField] private Toggle mirrorX;
        [SerializeField] private Toggle mirrorZ;

        [Header("Dimension Properties")]
        [SerializeField] private NumberEditor dim1;
        [SerializeField] private NumberEditor dim2;
        [SerializeField] private NumberEditor dim3;
        [SerializeField] private NumberEditor dim4;
        [SerializeField] private NumberEditor dim5;
        [SerializeField] private NumberEditor dim6;
        [SerializeField] private NumberEditor dim7;
        [SerializeField] private NumberEditor dim8;
        [SerializeField] private NumberEditor dim9;

        /// <summary>
        /// A header object that is shown only for the spreader layout and hidden in every other
        /// case.
        /// </summary>
        [SerializeField] private GameObject liftlingLugsHeader;

        //Delete
        [Header("Delete")]
        [SerializeField] private Button deleteButton;

        //Next/Back Navigation
        [Header("Navigation")]
        [SerializeField] private Button backButton; //Refers to backBtn in inspector
        [SerializeField] private Button nextButton; //Refers to nextBtn in inspector

        /// <summary>
        /// The getter creates an empty CustomRiggingParameter when none is held, so reading
        /// PanelParameter never returns null. The private field can still be null after UpdateMenu
        /// assigns a null parameter.
        /// </summary>
        private CustomRiggingParameter PanelParameter
        {
            get
            {
                return panelParameter ?? (panelParameter = new CustomRiggingParameter());
            }
            set
            {                
                panelParameter = value;
            }
        }
        /// <summary>
        /// Backing store for PanelParameter. The button handlers and GetUpdatedParameter mutate
        /// this one object in place, and UpdateMenu replaces it.
        /// </summary>
        private CustomRiggingParameter panelParameter;


        /// <summary>
        /// Every TextField under this panel, including inactive ones, is gathered in OnEnable.
        /// HideFieldVisuals iterates this array, so it has to be filled before any UpdateMenu call.
        /// </summary>
        private TextField[] textFields = null;

        /// <summary>
        /// Order matters here: textFields is collected before the SettingsChanged subscription and
        /// before RequestServerUpdate. This ensures that any UpdateMenu call that follows can run
        /// HideFieldVisuals over a filled array.
        /// </summary>
        private void OnEnable()
        {
            // Needed to prevent clearing of inputs when back button is clicked, since Show/Hide won't work here
            textFields = this.GetComponentsInChildren<TextField>(true);

            CommLineOut.PostToServerComplete += RequestServerUpdate;
            CustomRiggingCommand.SettingsChanged += UpdateMenu;

            // Dropdown options are set and listeners attached before the server update is
            // requested, so the first UpdateMenu call can select indexes in populated dropdowns.
            SetupInputFieldListeners();
            RequestServerUpdate();

            //Default
            btnNewSling.Clicked += OnNewSling;
            btnNewSpreader.Clicked += OnNewSpreader;
            btnNewSnatchBlock.Clicked += OnNewSnatchBlock;

            //Custom Rigging
            backButton.Clicked += PreviousPanel.LoadMenu;
            nextButton.Clicked += NextPanel.LoadMenu;
        }

        /// <summary>
        /// Undoes OnEnable so a disabled panel reacts neither to server posts nor to settings
        /// changes. RemoveAllClickListeners clears every click handler on these buttons, not only
        /// the ones added in OnEnable.
        /// </summary>
        private void OnDisable()
        {
            CommLineOut.PostToServerComplete -= RequestServerUpdate;
            CustomRiggingCommand.SettingsChanged -= UpdateMenu;

            RemoveInputFieldListeners();

            //Default
            btnNewSling.RemoveAllClickListeners();
            btnNewSpreader.RemoveAllClickListeners();
            btnNewSnatchBlock.RemoveAllClickListeners();

            //Custom Rigging
            backButton.RemoveAllClickListeners();
            nextButton.RemoveAllClickListeners();
        }

        /// <summary>
        /// Adapter for the two-argument Toggled event. The toggle and value are discarded because
        /// GetUpdatedParameter later reads ToggledOn directly from both mirror toggles.
        /// </summary>
        private void SendToggleUpdatesAtEndOfFrame(Toggle toggle, bool value)
        {
            SendUpdatesAtEndOfFrame();
        }

        #region Input Handling
        /// <summary>
        /// Sets the four relative-to choices and routes every editor's change into
        /// SendUpdatesAtEndOfFrame. Because both dropdowns receive the same array, basePoint and
        /// basePoint2 are indexes into the same list: index 0 is "Hook" and index 3 is "Jib
        /// Sheave".
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            string[] points = new string[] {"Hook", "Load", "Boom Sheave", "Jib Sheave" };
            upperRelativeTo.SetOptions(points);
            lowerRelativeTo.SetOptions(points);

            legDropdown.ValueChanged += SendUpdatesAtEndOfFrame;
            nameInput.ValueChanged += SendUpdatesAtEndOfFrame;

            upperX.ValueChanged += SendUpdatesAtEndOfFrame;
            upperY.ValueChanged += SendUpdatesAtEndOfFrame;
            upperZ.ValueChanged += SendUpdatesAtEndOfFrame;
            upperRelativeTo.ValueChanged += SendUpdatesAtEndOfFrame;
            lowerX.ValueChanged += SendUpdatesAtEndOfFrame;
            lowerY.ValueChanged += SendUpdatesAtEndOfFrame;
            lowerZ.ValueChanged += SendUpdatesAtEndOfFrame;
            lowerRelativeTo.ValueChanged += SendUpdatesAtEndOfFrame;
            rotation.ValueChanged += SendUpdatesAtEndOfFrame;
            angle.ValueChanged += SendUpdatesAtEndOfFrame;
            mirrorX.Toggled += SendToggleUpdatesAtEndOfFrame;
            mirrorZ.Toggled += SendToggleUpdatesAtEndOfFrame;
            dim1.ValueChanged += SendUpdatesAtEndOfFrame;
            dim2.ValueChanged += SendUpdatesAtEndOfFrame;
            dim3.ValueChanged += SendUpdatesAtEndOfFrame;
            dim4.ValueChanged += SendUpdatesAtEndOfFrame;
            dim5.ValueChanged += SendUpdatesAtEndOfFrame;
            dim6.ValueChanged += SendUpdatesAtEndOfFrame;
            dim7.ValueChanged += SendUpdatesAtEndOfFrame;
            dim8.ValueChanged += SendUpdatesAtEndOfFrame;
            dim9.ValueChanged += SendUpdatesAtEndOfFrame;

            // The delete button is wired here rather than in OnEnable, so
            // RemoveInputFieldListeners is what clears it.
            deleteButton.Clicked += OnDeleteLeg;
        }

        /// <summary>
        /// Mirrors SetupInputFieldListeners handler for handler. The dropdown options stay in place
        /// and are set again on the next enable.
        /// </summary>
        public void RemoveInputFieldListeners()
        {
            legDropdown.ValueChanged -= SendUpdatesAtEndOfFrame;
            nameInput.ValueChanged -= SendUpdatesAtEndOfFrame;
            upperX.ValueChanged -= SendUpdatesAtEndOfFrame;
            upperY.ValueChanged -= SendUpdatesAtEndOfFrame;
            upperZ.ValueChanged -= SendUpdatesAtEndOfFrame;
            upperRelativeTo.ValueChanged -= SendUpdatesAtEndOfFrame;
            lowerX.ValueChanged -= SendUpdatesAtEndOfFrame;
            lowerY.ValueChanged -= SendUpdatesAtEndOfFrame;
            lowerZ.ValueChanged -= SendUpdatesAtEndOfFrame;
            lowerRelativeTo.ValueChanged -= SendUpdatesAtEndOfFrame;
            rotation.ValueChanged -= SendUpdatesAtEndOfFrame;
            angle.ValueChanged -= SendUpdatesAtEndOfFrame;
            mirrorX.Toggled -= SendToggleUpdatesAtEndOfFrame;
            mirrorZ.Toggled -= SendToggleUpdatesAtEndOfFrame;
            dim1.ValueChanged -= SendUpdatesAtEndOfFrame;
            dim2.ValueChanged -= SendUpdatesAtEndOfFrame;
            dim3.ValueChanged -= SendUpdatesAtEndOfFrame;
            dim4.ValueChanged -= SendUpdatesAtEndOfFrame;
            dim5.ValueChanged -= SendUpdatesAtEndOfFrame;
            dim6.ValueChanged -= SendUpdatesAtEndOfFrame;
            dim7.ValueChanged -= SendUpdatesAtEndOfFrame;
            dim8.ValueChanged -= SendUpdatesAtEndOfFrame;
            dim9.ValueChanged -= SendUpdatesAtEndOfFrame;
            deleteButton.RemoveAllClickListeners();
        }
        #endregion

        #region UI Updates

        /// <summary>
        /// The steps run in this order: take the parameter, rebuild and select the leg list, then
        /// hide every field. After that, return early when there is nothing to edit, or show the
        /// common fields and the fields for the rigging type. Finally, copy the values in and hide
        /// text visuals.
        /// </summary>
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            PanelParameter = (CustomRiggingParameter)_abstractParameter;
            // The property setter stores whatever it is given, so a null parameter ends the
            // refresh here and leaves all controls as they were.
            if (panelParameter == null)
            {
                return;
            }

            legDropdown.SetOptions(PanelParameter.customLegs.listText);
            int currentPlan = 0; // Set current choice to default selection of 0
            // selectedValue is a 1-based leg number, but the dropdown is indexed from 0. For
            // example, "3" gives index 2. A value of "0" or "1" gives index 0. When parsing fails,
            // TryParse sets currentPlan to 0, so index 0 is chosen.
            if (!string.IsNullOrEmpty(PanelParameter.customLegs.selectedValue) && int.TryParse(PanelParameter.customLegs.selectedValue, out currentPlan))
            {
                // Reduce the choice by 1 (not below 0) as it shows up 1 number higher in the dropdown due to a "0 - Add New Leg"
                currentPlan = currentPlan - 1 < 0 ? 0 : currentPlan - 1;
            }
            legDropdown.SetValue(currentPlan);

            nameInput.SetValue(PanelParameter.name, false);
            // Every optional control is hidden first. This way each rigging-type branch below only
            // has to switch on what it needs, and nothing from the previously shown type stays
            // visible.
            nameInput.gameObject.SetActive(false);
            upperX.gameObject.SetActive(false);
            upperY.gameObject.SetActive(false);
            upperZ.gameObject.SetActive(false);
            upperRelativeTo.gameObject.SetActive(false);
            lowerX.gameObject.SetActive(false);
            lowerY.gameObject.SetActive(false);
            lowerZ.gameObject.SetActive(false);
            lowerRelativeTo.gameObject.SetActive(false);
            rotation.gameObject.SetActive(false);
            angle.gameObject.SetActive(false);
            mirrorX.gameObject.SetActive(false);
            mirrorZ.gameObject.SetActive(false);
            dim1.gameObject.SetActive(false);
            dim2.gameObject.SetActive(false);
            dim3.gameObject.SetActive(false);
            dim4.gameObject.SetActive(false);
            dim5.gameObject.SetActive(false);
            dim6.gameObject.SetActive(false);
            dim7.gameObject.SetActive(false);
            dim8.gameObject.SetActive(false);
            dim9.gameObject.SetActive(false);
            liftlingLugsHeader.SetActive(false);
            deleteButton.gameObject.SetActive(false);

            // When there are no custom legs or no leg is selected, only the leg dropdown is left
            // visible and no values are copied into the fields.
            if (PanelParameter.noCustomRigging || PanelParameter.legNotSelected)
            {                             
                return; 
            }

            nameInput.gameObject.SetActive(true);
            rotation.gameObject.SetActive(true);
            angle.gameObject.SetActive(true);
            mirrorX.gameObject.SetActive(true);
            mirrorZ.gameObject.SetActive(true);            
            deleteButton.gameObject.SetActive(true);

            // riggingType 2 gives the sling layout, 5 the snatch block layout and 3 the spreader
            // layout. Any other value gets upper and lower points with no dimension fields.
            switch (PanelParameter.riggingType)
            {
                case 2:
                    SetupSlingPanels();
                    break;
                case 5:
                    SetupSnatchBlockPanels();
                    break;
                case 3:
                    SetupSpreaderPanels();
                    break;
                default:
                    SetupDefaultPanels();
                    break;
            }
            // Values are written into every field, hidden ones included. When GetUpdatedParameter
            // reads all fields back, the hidden ones therefore return the server's values rather
            // than input left over from another leg.
            UpdatePanelValues();
            HideFieldVisuals();
        }

        /// <summary>
        /// Shows both attachment points plus two dimension fields. The labels are set on every call
        /// because the dim editors are shared by all rigging types.
        /// </summary>
        private void SetupSlingPanels()
        {
            upperX.gameObject.SetActive(true);
            upperY.gameObject.SetActive(true);
            upperZ.gameObject.SetActive(true);
            upperRelativeTo.gameObject.SetActive(true);
            lowerX.gameObject.SetActive(true);
            lowerY.gameObject.SetActive(true);
            lowerZ.gameObject.SetActive(true);
            lowerRelativeTo.gameObject.SetActive(true);
            dim1.gameObject.SetActive(true);
            dim2.gameObject.SetActive(true);
            dim1.SetLabel("Leg Length");
            dim2.SetLabel("Sling Angle");
        }

        /// <summary>
        /// Shows only the upper point, so the lower point fields keep whatever values
        /// UpdatePanelValues gave them.
        /// </summary>
        private void SetupSnatchBlockPanels()
        {
            upperX.gameObject.SetActive(true);
            upperY.gameObject.SetActive(true);
            upperZ.gameObject.SetActive(true);
            upperRelativeTo.gameObject.SetActive(true);            
            dim1.gameObject.SetActive(true);
            dim2.gameObject.SetActive(true);
            dim1.SetLabel("Size");
            dim2.SetLabel("Diameter");
        }

        /// <summary>
        /// The only layout that uses all nine dimension fields and the lifting lug header.
        /// </summary>
        private void SetupSpreaderPanels()
        {
            upperX.gameObject.SetActive(true);
            upperY.gameObject.SetActive(true);
            upperZ.gameObject.SetActive(true);
            upperRelativeTo.gameObject.SetActive(true);
            dim1.gameObject.SetActive(true);
            dim2.gameObject.SetActive(true);
            dim3.gameObject.SetActive(true);
            dim4.gameObject.SetActive(true);
            dim5.gameObject.SetActive(true);
            dim6.gameObject.SetActive(true);
            dim7.gameObject.SetActive(true);
            dim8.gameObject.SetActive(true);
            dim9.gameObject.SetActive(true);
            liftlingLugsHeader.SetActive(true);
            dim1.SetLabel("Length");
            dim2.SetLabel("Width");
            dim3.SetLabel("Height");
            dim4.SetLabel("Upper Count");
            dim5.SetLabel("Lower Count");
            dim6.SetLabel("Y-Distance to Upper");
            dim7.SetLabel("Y-Distance to Lower");
            dim8.SetLabel("Distance Between Upper");
            dim9.SetLabel("Distance Between Lower");
        }

        /// <summary>
        /// Used for any riggingType that has no layout of its own. It shows both points and no
        /// dimensions.
        /// </summary>
        private void SetupDefaultPanels()
        {
            upperX.gameObject.SetActive(true);
            upperY.gameObject.SetActive(true);
            upperZ.gameObject.SetActive(true);
            upperRelativeTo.gameObject.SetActive(true);
            lowerX.gameObject.SetActive(true);
            lowerY.gameObject.SetActive(true);
            lowerZ.gameObject.SetActive(true);
            lowerRelativeTo.gameObject.SetActive(true);
        }

        /// <summary>
        /// The numeric editors receive false with each value and the toggles use
        /// UpdateWithOutNotification. If these writes raised ValueChanged or Toggled, each one
        /// would schedule another send through SendUpdatesAtEndOfFrame.
        /// </summary>
        private void UpdatePanelValues()
        {
            upperX.SetValue(PanelParameter.upperX.value, false);
            upperY.SetValue(PanelParameter.upperY.value, false);
            upperZ.SetValue(PanelParameter.upperZ.value, false);
            upperRelativeTo.SetValue(PanelParameter.basePoint);
            lowerX.SetValue(PanelParameter.lowerX.value, false);
            lowerY.SetValue(PanelParameter.lowerY.value, false);
            lowerZ.SetValue(PanelParameter.lowerZ.value, false);
            lowerRelativeTo.SetValue(PanelParameter.basePoint2);
            rotation.SetValue(PanelParameter.rotation.value, false);
            angle.SetValue(PanelParameter.angle.value, false);
            mirrorX.UpdateWithOutNotification(PanelParameter.mirrorX);
            mirrorZ.UpdateWithOutNotification(PanelParameter.mirrorZ);
            dim1.SetValue(PanelParameter.dim1.value, false);
            dim2.SetValue(PanelParameter.dim2.value, false);
            dim3.SetValue(PanelParameter.dim3.value, false);
            dim4.SetValue(PanelParameter.dim4.value, false);
            dim5.SetValue(PanelParameter.dim5.value, false);
            dim6.SetValue(PanelParameter.dim6.value, false);
            dim7.SetValue(PanelParameter.dim7.value, false);
            dim8.SetValue(PanelParameter.dim8.value, false);
            dim9.SetValue(PanelParameter.dim9.value, false);
        }
        #endregion

        #region Parameter

        /// <summary>
        /// Gives the base class the endpoint and command name for this panel's data.
        /// </summary>
        public override string GetURI()
        {
            return URILibrary.CustomRigging();
        }

        public override string GetCommandName()
        {
            // nameof yields the string "CustomRiggingCommand" at compile time, so it follows the
            // class if it is renamed.
            return nameof(CustomRiggingCommand);
        }

        /// <summary>
        /// Copies every control into the shared PanelParameter and returns that same object. The
        /// copy happens whether or not a control is visible.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {
            if (PanelParameter == null)
            {
                return null;
            }
            // Converts the 0-based dropdown index back to a 1-based leg number, for example index
            // 2 becomes "3". The same number is stored both as currentCustomLeg and as the
            // selectedValue string that UpdateMenu parses.
            string selectedValue = (legDropdown.GetValue().Item1 + 1).ToString();
            PanelParameter.currentCustomLeg = int.Parse(selectedValue);
            PanelParameter.customLegs.selectedValue = selectedValue;
            string legName = nameInput.GetValue();            
            PanelParameter.name = legName;            
            PanelParameter.upperX.value = upperX.GetValue();
            PanelParameter.upperY.value = upperY.GetValue();
            PanelParameter.upperZ.value = upperZ.GetValue();
            // Item1 of each relative-to dropdown is stored as the base point, so these values
            // index the four-entry list set in SetupInputFieldListeners.
            PanelParameter.basePoint = upperRelativeTo.GetValue().Item1;
            PanelParameter.lowerX.value = lowerX.GetValue();
            PanelParameter.lowerY.value = lowerY.GetValue();
            PanelParameter.lowerZ.value = lowerZ.GetValue();
            PanelParameter.basePoint2 = lowerRelativeTo.GetValue().Item1;
            PanelParameter.rotation.value = rotation.GetValue();
            PanelParameter.angle.value = angle.GetValue();
            PanelParameter.mirrorX = mirrorX.ToggledOn;
            PanelParameter.mirrorZ = mirrorZ.ToggledOn;
            UpdateDimensionValues();
            return PanelParameter;
        }

        /// <summary>
        /// Shows each dimension field according to the matching showDim flag on the parameter.
        /// </summary>
        private void SetDimensionVisibility()
        {
            dim1.gameObject.SetActive(PanelParameter.showDim1);
            dim2.gameObject.SetActive(PanelParameter.showDim2);
            dim3.gameObject.SetActive(PanelParameter.showDim3);
            dim4.gameObject.SetActive(PanelParameter.showDim4);
            dim5.gameObject.SetActive(PanelParameter.showDim5);
            dim6.gameObject.SetActive(PanelParameter.showDim6);
            dim7.gameObject.SetActive(PanelParameter.showDim7);
            dim8.gameObject.SetActive(PanelParameter.showDim8);
            dim9.gameObject.SetActive(PanelParameter.showDim9);
        }

        /// <summary>
        /// Writes the nine dimension values into their editors with the same false argument that
        /// UpdatePanelValues uses.
        /// </summary>
        private void UpdateDimensionFields()
        {
            dim1.SetValue(PanelParameter.dim1.value, false);
            dim2.SetValue(PanelParameter.dim2.value, false);
            dim3.SetValue(PanelParameter.dim3.value, false);
            dim4.SetValue(PanelParameter.dim4.value, false);
            dim5.SetValue(PanelParameter.dim5.value, false);
            dim6.SetValue(PanelParameter.dim6.value, false);
            dim7.SetValue(PanelParameter.dim7.value, false);
            dim8.SetValue(PanelParameter.dim8.value, false);
            dim9.SetValue(PanelParameter.dim9.value, false);
        }

        /// <summary>
        /// Reads all nine dimension editors, visible or not, into the parameter.
        /// </summary>
        private void UpdateDimensionValues()
        {
            PanelParameter.dim1.value = dim1.GetValue();
            PanelParameter.dim2.value = dim2.GetValue();
            PanelParameter.dim3.value = dim3.GetValue();
            PanelParameter.dim4.value = dim4.GetValue();
            PanelParameter.dim5.value = dim5.GetValue();
            PanelParameter.dim6.value = dim6.GetValue();
            PanelParameter.dim7.value = dim7.GetValue();
            PanelParameter.dim8.value = dim8.GetValue();
            PanelParameter.dim9.value = dim9.GetValue();
        }

        /// <summary>
        /// Relabels the dimension fields for riggingType 0, 1 or 2. Any other value leaves the
        /// current labels as they are.
        /// </summary>
        private void UpdateDimensionLabels()
        {
            switch (PanelParameter.riggingType)
            {
                case 0:
                    dim1.SetLabel("Leg Length");
                    dim2.SetLabel("Sling Angle");
                    break;
                case 1:
                    dim1.SetLabel("Size");
                    dim2.SetLabel("Diameter");
                    break;
                case 2:
                    dim1.SetLabel("Length");
                    dim2.SetLabel("Width");
                    dim3.SetLabel("Height");
                    dim4.SetLabel("Upper Hole Count");
                    dim5.SetLabel("Lower Hole Count");
                    dim6.SetLabel("Y-Distance to Upper Holes");
                    dim7.SetLabel("Y-Distance to Lower Holes");
                    dim8.SetLabel("Distance Between Upper Holes");
                    dim9.SetLabel("Distance Between Lower Holes");
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region Misc Logic
        /// <summary>
        /// Walks the array gathered in OnEnable, so TextFields added to the panel after that point
        /// are not affected.
        /// </summary>
        private void HideFieldVisuals()
        {
            foreach (TextField t in textFields)
            {
                t.HideAllVisuals();
            }
        }

        /// <summary>
        /// Sets the add flag on the shared parameter and schedules a send. The flag stays on that
        /// object until UpdateMenu assigns another parameter in its place.
        /// </summary>
        private void OnNewSling()
        {
            if (PanelParameter == null)
            {
                return;
            }
            PanelParameter.addSling = true;
            SendUpdatesAtEndOfFrame();
        }

        /// <summary>
        /// Same pattern as OnNewSling, with the spreader flag.
        /// </summary>
        private void OnNewSpreader()
        {
            if (PanelParameter == null)
            {
                return;
            }
            PanelParameter.addSpreader = true;
            SendUpdatesAtEndOfFrame();
        }

        /// <summary>
        /// Same pattern as OnNewSling, with the snatch block flag.
        /// </summary>
        private void OnNewSnatchBlock()
        {
            if (PanelParameter == null)
            {
                return;
            }
            PanelParameter.addSnatchBlock = true;
            SendUpdatesAtEndOfFrame();
        }

        /// <summary>
        /// Marks the currently loaded leg for deletion. The leg number sent with it comes from the
        /// dropdown when GetUpdatedParameter runs.
        /// </summary>
        private void OnDeleteLeg()
        {
            if (PanelParameter == null)
            {
                return;
            }
            PanelParameter.deleteLeg = true;
            SendUpdatesAtEndOfFrame();
        }
        #endregion
    }
}
