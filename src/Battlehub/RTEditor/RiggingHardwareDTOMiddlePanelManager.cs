/*
 * Lets the user pick one hardware record for a given hardware type through three cascading
 * dropdowns (sub-type, model file, object name), writes that record into one hardware slot of the
 * rigging layer that belongs to the selected object, and mirrors its diameter, weight and capacity
 * onto every sling of that layer. Init must run before anything else: it binds the object display,
 * which sets the selected object, its base logic and the rigging layer. It then filters the
 * server's records, fills the sub-type list, restores any hardware already in the slot and wires
 * the edit listeners. Each dropdown change clears and rebuilds the lists below it and calls
 * UpdateDetails, which resolves the record, refreshes the panel values, pushes them to the slings
 * and posts the record through WebCallsUtil. Editing a numeric field pushes that one value
 * straight to the slings, and SetToNone or RemoveHardware empty the slot again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.UIControls.Dialogs;
using Battlehub.Utils;
using Rigging;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    public class RiggingHardwareDTOMiddlePanelManager : MonoBehaviour
    {
        private string dtoImageURLBase = "https://rigging-assets.example/Unity_WebGL/Rigging/";
        /// <summary>
        /// The enum name selects which records are loaded, with underscores replaced by spaces when
        /// matching a record's type. With underscores removed, it is also the fallback object name,
        /// so a member "A_B" matches type "A B" and is shown as "AB".
        /// </summary>
        public RiggingHardwareDTOPanelManager.DTOType hardwareType;

        /// <summary>
        /// Key of the slot inside the rigging layer that this panel edits; it is sent as an int in
        /// the web calls.
        /// </summary>
        public RiggingHardwareDTOPanelManager.HardwareLayer hardwareLayer;

        private ILocalization m_localization;

        private List<GameObject> activeSubcategoryContainers = new List<GameObject>();
        private List<GameObject> activeDTOObjects = new List<GameObject>();

        /// <summary>
        /// Looked up among the parents in Init and left null when the panel is not inside a dialog.
        /// </summary>
        private Dialog m_parentDialog;

        private ObjectDataDisplay objectDataDisplay;
        public GameObject subTypeContainer;
        public TMP_Dropdown subTypeDropdownList;
        public GameObject fileNameContainer;
        public TMP_Dropdown filenameDropdownList;
        public GameObject nameContainer;
        /// <summary>
        /// Full names of records whose label was shortened in the name dropdown.
        /// CreateNameDropdownList rebuilds it, and GetActiveModel reads it to turn a shortened
        /// label back into the full name.
        /// </summary>
        private List<string> duplicateOptions = new List<string>();
        public TMP_Dropdown nameDropdownList;

        /// <summary>
        /// Setting this derives SelectedObj, OriginalBaseLogic and ActiveRiggingLayer from the
        /// display's game object, so it needs a non-null display.
        /// </summary>
        private ObjectDataDisplay ObjectDataDisplay
        {
            get { return objectDataDisplay; }
            set
            {
                objectDataDisplay = value;
                SelectedObj = objectDataDisplay.gameObject;
                OriginalBaseLogic = SelectedObj.GetComponent<BaseLogic>();
                ActiveRiggingLayer = RiggingController.Instance.GetRiggingLayer(OriginalBaseLogic);
            }
        }

        /// <summary>
        /// Assigned only through the ObjectDataDisplay setter, yet dereferenced by almost every
        /// method, which is why Init has to come first.
        /// </summary>
        private Rigging.RiggingLayer ActiveRiggingLayer;

        // Hardware Detail Properties
        private GameObject SelectedObj { get; set; }
        private BaseLogic OriginalBaseLogic { get; set; }

        /// <summary>
        /// Records of the current hardware type, filtered once in Init; every dropdown list is
        /// built from this list.
        /// </summary>
        private List<RiggingHardwareDTOModel> RiggingHardwareDTOModels { get; set; }

        /// <summary>
        /// Replaced by UpdateDetails on each selection change; Init first reads it from the slot to
        /// decide whether to restore the dropdowns.
        /// </summary>
        private RiggingHardwareDTOModel activeRiggingHardwareDTOModel;

        [SerializeField]
        private StringEditor m_ObjectName;
        private string objectName;
        /// <summary>
        /// Like Diameter, Weight and Capacity below, this plain backing-field property is what
        /// CreateProperties binds its editor to by reflection.
        /// </summary>
        public string ObjectName
        {
            get { return objectName; }
            set { objectName = value; }
        }

        [SerializeField]
        private FloatEditor m_Diameter;
        private float diameter;
        public float Diameter
        {
            get { return diameter; }
            set { diameter = value; }
        }

        [SerializeField]
        private FloatEditor m_Weight;
        private float weight;
        public float Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        [SerializeField]
        private FloatEditor m_Capacity;
        private float capacity;
        public float Capacity
        {
            get { return capacity; }
            set { capacity = value; }
        }

        /// <summary>
        /// Binds each serialized editor to one property of this component, using the PropertyInfo
        /// taken from a lambda, a localization key and a fallback label. Init calls it after the
        /// initial fill, so the properties already hold their starting values when bound.
        /// </summary>
        private void CreateProperties()
        {
            BHPropertyUtil.CreateProperty(m_ObjectName, this, Strong.PropertyInfo((RiggingHardwareDTOMiddlePanelManager x) => x.ObjectName, null), m_localization, "ID_RTEditor_RiggingHardwareDTOPanel_ObjectName", "Name:");
            BHPropertyUtil.CreateProperty(m_Diameter, this, Strong.PropertyInfo((RiggingHardwareDTOMiddlePanelManager x) => x.Diameter, null), m_localization, "ID_RTEditor_RiggingHardwareDTOPanel_Diameter", "Diameter:");
            BHPropertyUtil.CreateProperty(m_Weight, this, Strong.PropertyInfo((RiggingHardwareDTOMiddlePanelManager x) => x.Weight, null), m_localization, "ID_RTEditor_RiggingHardwareDTOPanel_Weight", "Weight:");
            BHPropertyUtil.CreateProperty(m_Capacity, this, Strong.PropertyInfo((RiggingHardwareDTOMiddlePanelManager x) => x.Capacity, null), m_localization, "ID_RTEditor_RiggingHardwareDTOPanel_Capacity", "Capacity:");
          
        }


        /// <summary>
        /// Resolved here because Init uses it for the editor labels and the dialog's Close text.
        /// </summary>
        private void Awake()
        {
            m_localization = IOC.Resolve<ILocalization>();
        }

        public void Init(ObjectDataDisplay _objectDataDisplay)
        {
            Utilities.ApplyColors();
            ObjectDataDisplay = _objectDataDisplay;
            // A record is kept when its type equals the enum name with underscores turned into
            // spaces.
            RiggingHardwareDTOModels = IXTELIXSingleton<ServerObjectsManager>.Instance.RiggingHardwareDTOModels
                .FindAll(x => x.type == hardwareType.ToString().Replace("_", " "));
            // Populate subcategories
            subTypeDropdownList.options.Clear();
            // Index 0 is a placeholder in all three dropdowns, and the handlers treat value 0 as
            // no selection.
            subTypeDropdownList.options.Add(new TMP_Dropdown.OptionData("Choose type..."));
            foreach (RiggingHardwareDTOModel riggingHardwareDTOModel in RiggingHardwareDTOModels)
            {
                // Records with sub-type "_custom" are listed as "User-defined", and the other
                // methods map that label back to "_custom". Repeated sub-types are skipped, so
                // each appears once in record order.
                String addSubType = String.Equals(riggingHardwareDTOModel.subType, "_custom") ?
                    "User-defined" : riggingHardwareDTOModel.subType;
                if (subTypeDropdownList.options.Find(x => x.text == addSubType) == null)
                {
                    subTypeDropdownList.options.Add(new TMP_Dropdown.OptionData(addSubType));
                }
            }
            subTypeDropdownList.value = 0;

            // With an empty slot, UpdateDetails runs with empty filename and name lists, so no
            // record resolves and the reset branch runs. Otherwise AutoFillDropdowns selects the
            // stored record.
            activeRiggingHardwareDTOModel = ActiveRiggingLayer.GetHardwareAtLayer(hardwareLayer);
            if (activeRiggingHardwareDTOModel == null)
            {
                UpdateDetails(isInit: true);
            }
            else
            {
                AutoFillDropdowns();
            }

            CreateProperties();
            SetupInputFieldListeners();

            // Disable Apply button in parent Dialog Box
            // If using as a container separately, will have to remove this
            m_parentDialog = GetComponentInParent<Dialog>();
            // OK is hidden and Cancel is relabelled Close, because selections are applied as they
            // change rather than on confirmation.
            if (m_parentDialog != null)
            {
                m_parentDialog.IsOkVisible = false;
                m_parentDialog.IsCancelVisible = true;
                m_parentDialog.CancelText = m_localization.GetString("ID_RTEditor_SettingsDialog_Close", "Close");
            }
        }

        /// <summary>
        /// Selects each level by its text and rebuilds the next list in between, since the filename
        /// and name lists depend on the selection above them.
        /// </summary>
        private void AutoFillDropdowns()
        {
            if (activeRiggingHardwareDTOModel != null)
            {
                String _subType = String.Equals(activeRiggingHardwareDTOModel.subType, "_custom") ?
                    "User-defined" : activeRiggingHardwareDTOModel.subType;
                subTypeDropdownList.value = subTypeDropdownList.options.FindIndex(x => x.text == _subType);

                CreateFileNameDropdownList();
                String _filename = activeRiggingHardwareDTOModel.filename;
                filenameDropdownList.value = filenameDropdownList.options.FindIndex(x => x.text == _filename);

                CreateNameDropdownList();
                String _name = String.Equals(activeRiggingHardwareDTOModel.name, "_custom") ?
                    "User-defined" : activeRiggingHardwareDTOModel.name;
                if (_name == null)
                {
                    _name = "";
                }
                // The match tests whether the stored full name contains the option text, so a
                // shortened label still finds its entry. For example, the label "12 T" matches the
                // stored name "X 12 T", and the first matching option wins.
                nameDropdownList.value = nameDropdownList.options.FindIndex(x => _name.Contains(x.text));
            }

            // isInit true fills the panel and stores the record in the slot, but does not push
            // values to the slings or post a web call.
            UpdateDetails(isInit: true);
        }

        /// <summary>
        /// Empties the slot. The 0.8 cm default (or its inch equivalent) only remains when the
        /// layer has no objects, because RemoveHardware resets Diameter from the first sling
        /// otherwise.
        /// </summary>
        public void SetToNone()
        {
            if (ActiveRiggingLayer.LayerDescription != BaseLogic.LayerType.SLINGS)
            {
                // For layers other than the sling layer, hardware layers above are moved down by
                // the current diameter (shown in centimeters or inches, moved in meters) before it
                // is reset, so the old value has to be read first.
                RiggingController.Instance.MoveAllHardwareLayersAbove(ActiveRiggingLayer, new Vector3(0, (-1) * ExtensionMethods.CentimetersToMeters(ExtensionMethods.ConvertIfInches(Diameter)), 0), allAboveCurrentLayer: true);
            }
            Diameter = ExtensionMethods.IsMetric ? 0.8f : ExtensionMethods.CentimetersToInches(0.8f);
            Weight = 0;
            Capacity = 0;
            RemoveHardware();
            ActiveRiggingLayer.SetHardwareAtLayer(hardwareLayer, null);
        }

        public void ClearPanel()
        {

        }

        public void UpdatePanel()
        {
            
        }

        /// <summary>
        /// The dropdowns trigger the cascade handlers, and the diameter, weight and capacity inputs
        /// trigger their Update methods on end of edit. The name field gets no listener. The
        /// listeners are added after Init's own selections, so those selections do not go through
        /// the handlers.
        /// </summary>
        private void SetupInputFieldListeners()
        {
            BHPropertyUtil.OnEndEditListenerToEnumField(subTypeDropdownList, SubtypeChanged);
            BHPropertyUtil.OnEndEditListenerToEnumField(filenameDropdownList, FilenameChanged);
            BHPropertyUtil.OnEndEditListenerToEnumField(nameDropdownList, NameChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_Diameter.transform, UpdateDiameter);
            BHPropertyUtil.OnEndEditListenerToIF(m_Weight.transform, UpdateWeight);
            BHPropertyUtil.OnEndEditListenerToIF(m_Capacity.transform, UpdateCapacity);
        }

        /// <summary>
        /// The name list is cleared before the filename list is rebuilt, so GetActiveModel finds no
        /// record and UpdateDetails removes the current hardware until a name is picked again.
        /// </summary>
        private void SubtypeChanged()
        {
            // Sub-Type dropdown selection has changed
            // Clear out the Name dropdown list
            nameDropdownList.options.Clear();
            nameContainer.SetActive(false);
            if (subTypeDropdownList.value == 0)
            {
                // "Choose type..." option has been selected
                // Clear out the Filename dropdown list
                filenameDropdownList.options.Clear();
                fileNameContainer.SetActive(false);
            }
            else
            {
                CreateFileNameDropdownList();
            }
            // Resets both lower dropdowns to their placeholder even when their lists were just
            // cleared.
            filenameDropdownList.value = 0;
            nameDropdownList.value = 0;
            UpdateDetails();
        }

        /// <summary>
        /// Lists the distinct filenames of records in the selected sub-type, in record order, after
        /// the "Choose model..." placeholder.
        /// </summary>
        private void CreateFileNameDropdownList()
        {
            fileNameContainer.SetActive(true);
            filenameDropdownList.options.Clear();
            filenameDropdownList.options.Add(new TMP_Dropdown.OptionData("Choose model..."));
            String activeSubType = String.Equals(subTypeDropdownList.options[subTypeDropdownList.value].text,
                    "User-defined") ? "_custom" : subTypeDropdownList.options[subTypeDropdownList.value].text;
            foreach (RiggingHardwareDTOModel riggingHardwareDTOModel in RiggingHardwareDTOModels
                         .FindAll(x => x.subType == activeSubType))
            {
                if (filenameDropdownList.options.Find(x => x.text == riggingHardwareDTOModel.filename) == null)
                {
                    filenameDropdownList.options.Add(new TMP_Dropdown.OptionData(riggingHardwareDTOModel.filename));
                }
            }
        }

        /// <summary>
        /// Choosing the placeholder hides the name list. Rebuilding it leaves the placeholder
        /// selected, so UpdateDetails looks up a record named by the placeholder text.
        /// </summary>
        private void FilenameChanged()
        {
            // Filename dropdown selection has changed
            // Clear out the Name dropdown list
            if (filenameDropdownList.value == 0)
            {
                nameDropdownList.options.Clear();
                nameContainer.SetActive(false);
            }
            else
            {
                CreateNameDropdownList();
            }
            nameDropdownList.value = 0;
            UpdateDetails();
        }

        /// <summary>
        /// Lists the names of records matching both the selected sub-type and filename. Three-word
        /// names show their last two words and two-word names show their second word; the full name
        /// of each shortened entry is recorded in duplicateOptions. A shortened name is dropped
        /// when its last shown word occurs inside a full name already recorded. For example, once
        /// "S 1 T" is recorded, "S 2 T" is not added.
        /// </summary>
        private void CreateNameDropdownList()
        {
            nameContainer.SetActive(true);
            nameDropdownList.options.Clear();
            nameDropdownList.options.Add(new TMP_Dropdown.OptionData("Choose Object..."));
            String activeSubType = String.Equals(subTypeDropdownList.options[subTypeDropdownList.value].text,
                "User-defined") ? "_custom" : subTypeDropdownList.options[subTypeDropdownList.value].text;
            List<RiggingHardwareDTOModel> filteredModels = RiggingHardwareDTOModels
                .FindAll(x => x.subType == activeSubType &&
                             x.filename == filenameDropdownList.options[filenameDropdownList.value].text);
            duplicateOptions.Clear();

            foreach (RiggingHardwareDTOModel riggingHardwareDTOModel in filteredModels)
            {
                // Only add unique names
                if (nameDropdownList.options.Find(x => x.text == riggingHardwareDTOModel.name) == null)
                {
                    // For shortened names in the dropdown
                    var splitName = riggingHardwareDTOModel.name.Split(' ', StringSplitOptions.None);
                    if (splitName.Length == 3)
                    {
                        // Skip names whose shortened form was already added
                        if (splitName[2] != null && duplicateOptions.Find(x => x.Contains(splitName[2])) == null)
                        {
                            // Only add an option that wasn't added as a duplicate option
                            duplicateOptions.Add(riggingHardwareDTOModel.name);
                            nameDropdownList.options.Add(new TMP_Dropdown.OptionData(splitName[1] + " " + splitName[2]));
                        }
                    }
                    else if (splitName.Length == 2)
                    {
                        if (splitName[1] != null && duplicateOptions.Find(x => x.Contains(splitName[1])) == null)
                        {
                            // Only add an option that wasn't added as a duplicate option
                            duplicateOptions.Add(riggingHardwareDTOModel.name);
                            nameDropdownList.options.Add(new TMP_Dropdown.OptionData(splitName[1]));
                        }
                    }
                    else
                    {
                        // Names of any other length are added as they are
                        nameDropdownList.options.Add(new TMP_Dropdown.OptionData(riggingHardwareDTOModel.name));
                    }
                }
            }
        }

        /// <summary>
        /// Re-resolves the record for the newly chosen label.
        /// </summary>
        private void NameChanged()
        {
            UpdateDetails();
        }

        /// <summary>
        /// Central refresh behind every selection change. It resolves the record, fills name,
        /// diameter, weight and capacity, stores the record in the slot, and, unless isInit is set,
        /// pushes the values to the slings and posts the record. It ends by refreshing the side
        /// rigging list.
        /// </summary>
        private void UpdateDetails(bool isInit = false)
        {
            //Fix for name is not showing the placeholder and is empty until changing subtype- refreshes all labels 
            BHPropertyUtil.UpdateLabels();
            // Resolved from the current dropdown texts, and null when no record matches.
            activeRiggingHardwareDTOModel = GetActiveModel();

            // The name field is editable only for a chosen User-defined record. Diameter is
            // editable when nothing is chosen or the record is User-defined, so it stays locked
            // for catalogue entries, whose width sets it.
            bool nameInputInteractable = activeRiggingHardwareDTOModel != null &&
                                         subTypeDropdownList.options[subTypeDropdownList.value].text ==
                                         "User-defined";
            m_ObjectName.GetComponentInChildren<TMP_InputField>().interactable = nameInputInteractable;
            bool diameterInputInteractable = activeRiggingHardwareDTOModel == null ||
                                             subTypeDropdownList.options[subTypeDropdownList.value].text ==
                                             "User-defined";
            m_Diameter.GetComponentInChildren<TMP_InputField>().interactable = diameterInputInteractable;

            // Fallbacks run first. With either list empty, or the name placeholder selected, the
            // object name is the type name with underscores removed. The record-based branch below
            // overrides them when a record was found.
            if (filenameDropdownList.options.Count == 0 || nameDropdownList.options.Count == 0)
            {
                ObjectName = hardwareType.ToString().Replace("_", "");
            }
            else if (nameDropdownList.value == 0 &&
                     String.Equals(subTypeDropdownList.options[subTypeDropdownList.value].text, "_custom"))
            {
                // For USER-DEFINED options that have no name in the Name dropdown list
                ObjectName = nameDropdownList.options[nameDropdownList.value].text.ToString().Replace("_", "");
            }
            else if (nameDropdownList.value == 0)
            {
                ObjectName = hardwareType.ToString().Replace("_", "");
            }
            if (activeRiggingHardwareDTOModel != null)
            {
                // Stored even during init, so the slot always holds the instance that
                // GetActiveModel returned.
                ActiveRiggingLayer.SetHardwareAtLayer(hardwareLayer, activeRiggingHardwareDTOModel);
                if (String.Equals(subTypeDropdownList.options[subTypeDropdownList.value].text,
                    "User-defined"))
                {
                    ObjectName = nameDropdownList.options[nameDropdownList.value].text;
                }
                else
                {
                    // Hook records use the label alone. Sling, turnbuckle and shackle records join
                    // sub-type, filename and label, so "X", "Y" and "Z" become "X Y Z". Other
                    // types keep the name set earlier.
                    switch (hardwareType)
                    {
                        case RiggingHardwareDTOPanelManager.DTOType.Hook:
                            ObjectName = nameDropdownList.options[nameDropdownList.value].text;
                            break;
                        case RiggingHardwareDTOPanelManager.DTOType.Sling:
                        case RiggingHardwareDTOPanelManager.DTOType.Turnbuckle:
                        case RiggingHardwareDTOPanelManager.DTOType.Shackle:
                            // subtype + filename + label
                            ObjectName = subTypeDropdownList.options[subTypeDropdownList.value].text + " " +
                                         filenameDropdownList.options[filenameDropdownList.value].text + " " +
                                         nameDropdownList.options[nameDropdownList.value].text;
                            break;
                        default:
                            // Nothing
                            break;
                    }
                }
                // Catalogue records derive the diameter from the record width. User-defined
                // records instead read the first layer object's sling diameter in meters, convert
                // it to centimeters, and convert to inches for imperial, so the layer needs at
                // least one object.
                float scaleFactor = ExtensionMethods.FeetToInches(activeRiggingHardwareDTOModel.width);
                if (String.Equals(subTypeDropdownList.options[subTypeDropdownList.value].text, "User-defined"))
                {
                    scaleFactor = ExtensionMethods.MetersToCentimeters(ActiveRiggingLayer.LayerObjects[0]
                        .GetComponent<SlingLogic>().SlingDiameter);
                    scaleFactor = ExtensionMethods.IsMetric ? scaleFactor : ExtensionMethods.CentimetersToInches(scaleFactor);
                }
                else
                {
                    scaleFactor = (!ExtensionMethods.IsMetric ?
                        scaleFactor : ExtensionMethods.InchesToCentimeters(scaleFactor));
                }
                // Formatting with "0.##" and parsing back rounds to at most two decimals, so
                // 1.23456 becomes 1.23. Both calls use the current culture, so the round trip
                // stays consistent.
                Diameter = float.Parse((scaleFactor).ToString("0.##"));
                if (String.Equals(subTypeDropdownList.options[subTypeDropdownList.value].text, "User-defined"))
                {
                    // The weight conversion gets its flag set only for User-defined records.
                    Weight = ExtensionMethods.Trim(ExtensionMethods.ConvertWeight
                        (activeRiggingHardwareDTOModel.weight, true));
                }
                else
                {
                    Weight = ExtensionMethods.Trim(ExtensionMethods.ConvertWeight
                        (activeRiggingHardwareDTOModel.weight, false));
                }
                
                Capacity = float.Parse((activeRiggingHardwareDTOModel.capacity).ToString("0.##"));
                // During init the panel only reflects the stored state; the slings and the server
                // are written only after a user change.
                if (!isInit)
                {
                    // Update slings if not slings options
                    if (String.Equals(subTypeDropdownList.options[subTypeDropdownList.value].text, "User-defined") == false)
                    {
                        // Catalogue records overwrite weight, raw width, capacity and display name
                        // on every layer object. User-defined selections leave the slings
                        // unchanged, because the slings are where their values come from.
                        for (int i = 0; i < ActiveRiggingLayer.LayerObjects.Count; i++)
                        {
                            SlingLogic currentSlingLogic =  ActiveRiggingLayer.LayerObjects[i].GetComponent<SlingLogic>();
                            currentSlingLogic.Weight = ExtensionMethods.ToTons(activeRiggingHardwareDTOModel.weight);
                            currentSlingLogic.SlingDiameter = activeRiggingHardwareDTOModel.width;
                            currentSlingLogic.Capacity = activeRiggingHardwareDTOModel.capacity;
                            currentSlingLogic.MyDisplayName = activeRiggingHardwareDTOModel.name;
                        }
                    }
                    // Reapplies the displayed Diameter to every sling, then posts the record with
                    // a new id.
                    UpdateDiameter();
                    AddCustomRiggingHardware();
                }
            }
            else
            {
                // There's no selected model, reset everything
                RemoveHardware();
                Weight = ExtensionMethods.ConvertWeight(ActiveRiggingLayer.GetSling().Weight, true);
                Capacity = ActiveRiggingLayer.GetSling().Capacity;
                
            }
            // Need to update side panel information for the Rigging module.
            if (IXTELIXSceneManager.Instance.RDMenuDialog.GetRiggingHardwarePanelManager() != null)
            {
                IXTELIXSceneManager.Instance.RDMenuDialog.GetRiggingHardwarePanelManager().UpdateRiggingList();
            }
        }

        /// <summary>
        /// Detaches the object hanging from the sling's lower point, shifts its world Y by diffY,
        /// then restores its original parent.
        /// </summary>
        private void MoveObjectsBelowSlingsByHeight(SlingLogic slingLogic, float diffY)
        {
            GameObject subLayerObjects = slingLogic.LowerPointAttachedObj();
            Transform originalParent = subLayerObjects.transform.parent;
            subLayerObjects.transform.SetParent(null);
            subLayerObjects.transform.position = new Vector3(subLayerObjects.transform.position.x, subLayerObjects.transform.position.y + diffY, subLayerObjects.transform.position.z);
            subLayerObjects.transform.SetParent(originalParent);
        }

        /// <summary>
        /// Posts the chosen record for this hook, layer and slot, using a new id, the active hook's
        /// HookLogic id and the record's fields. This needs an active hook that carries HookLogic.
        /// </summary>
        private void AddCustomRiggingHardware()
        {
            WebCallsUtil.AddCustomRiggingHardware(Utilities.AssignNewId(),
                IXTELIXSingleton<RiggingController>.Instance.ActiveHook.GetComponent<HookLogic>().ID,
                ActiveRiggingLayer.LayerID,
                (int)hardwareLayer,
                activeRiggingHardwareDTOModel.type,
                activeRiggingHardwareDTOModel.name,
                activeRiggingHardwareDTOModel.filename,
                activeRiggingHardwareDTOModel.subType,
                activeRiggingHardwareDTOModel.size,
                0, 0);

            if (IXTELIXSceneManager.Instance.RDMenuDialog.GetRiggingHardwarePanelManager() != null)
            {
                IXTELIXSceneManager.Instance.RDMenuDialog.GetRiggingHardwarePanelManager().UpdateRiggingList();
            }
        }

        /// <summary>
        /// When the layer has objects, resets Diameter from the first sling (meters to centimeters,
        /// inches for imperial), reapplies it to all slings and zeroes weight and capacity. A
        /// clearing record with id -1 and empty fields is posted only when the slot currently holds
        /// hardware; the slot is then emptied and the side list refreshed.
        /// </summary>
        private void RemoveHardware()
        {
            if (ActiveRiggingLayer.LayerObjects.Count > 0)
            {
                float scaleFactor = ExtensionMethods.MetersToCentimeters(ActiveRiggingLayer.LayerObjects[0]
                    .GetComponent<SlingLogic>().SlingDiameter);
                Diameter = (ExtensionMethods.IsMetric ?
                    scaleFactor : ExtensionMethods.CentimetersToInches(scaleFactor));
                UpdateDiameter();
                Weight = 0;
                Capacity = 0;
            }
            if (ActiveRiggingLayer.GetHardwareAtLayer(hardwareLayer) != null)
            {
                WebCallsUtil.AddCustomRiggingHardware(-1,
                    IXTELIXSingleton<RiggingController>.Instance.ActiveHook.GetComponent<HookLogic>().ID,
                    ActiveRiggingLayer.LayerID,
                    (int)hardwareLayer,
                    "",
                    "",
                    "",
                    "",
                    0, 0, 0);
            }
            ActiveRiggingLayer.SetHardwareAtLayer(hardwareLayer, null);
            if (IXTELIXSceneManager.Instance.RDMenuDialog.GetRiggingHardwarePanelManager() != null)
            {
                IXTELIXSceneManager.Instance.RDMenuDialog.GetRiggingHardwarePanelManager().UpdateRiggingList();
            }
        }
        

        /// <summary>
        /// Returns null while the name list is empty. A shortened label is first mapped to the
        /// first recorded full name that contains it, and the record must then match sub-type,
        /// filename and name exactly.
        /// </summary>
        private RiggingHardwareDTOModel GetActiveModel()
        {
            if (nameDropdownList.options.Count > 0)
            {
                String activeSubType = String.Equals(subTypeDropdownList.options[subTypeDropdownList.value].text,
                    "User-defined") ? "_custom" : subTypeDropdownList.options[subTypeDropdownList.value].text;
                String activeName = nameDropdownList.options[nameDropdownList.value].text;
                if (duplicateOptions.Exists(x => x.Contains(activeName)))
                {
                    // Label shortening fix
                    activeName = duplicateOptions.Find(x => x.Contains(activeName));
                }
                RiggingHardwareDTOModel foundModel = RiggingHardwareDTOModels.Find(x =>
                    x.subType == activeSubType &&
                    x.filename == filenameDropdownList.options[filenameDropdownList.value].text &&
                    x.name == activeName);
                RiggingHardwareDTOModel currentModel = ActiveRiggingLayer.GetHardwareAtLayer(hardwareLayer);
                if (foundModel != null)
                {
                    if (currentModel != null && currentModel.subType == foundModel.subType &&
                        currentModel.filename == foundModel.filename && currentModel.name == foundModel.name)
                    {
                        // Returning the instance already in the slot keeps the weight and capacity
                        // edits that UpdateWeight and UpdateCapacity made on it. A different
                        // record yields a new instance constructed from the list entry instead of
                        // the entry itself.
                        return currentModel;
                    }
                    return new RiggingHardwareDTOModel(foundModel);
                }
                return foundModel;
            }
            return null;
        }

        /// <summary>
        /// Converts the displayed Diameter back to meters (inches to centimeters first when
        /// imperial) and hands it to each layer object, treated as a SlingLogic.
        /// </summary>
        private void UpdateDiameter()
        {
            foreach (BaseLogic riggingLayerObject in ActiveRiggingLayer.LayerObjects)
            {
                var newDiameter = ExtensionMethods.CentimetersToMeters(ExtensionMethods.ConvertIfInches(Diameter));
                var slingLogic = riggingLayerObject as SlingLogic;
                slingLogic.UpdateDiameter(newDiameter);
            }
        }

        /// <summary>
        /// Converts the entered weight with ConvertIfLbs and writes the same value to the slot's
        /// record, when one exists, and to every sling, then refreshes the side list.
        /// </summary>
        private void UpdateWeight()
        {
            RiggingHardwareDTOModel currentHardware = ActiveRiggingLayer.GetHardwareAtLayer(hardwareLayer);
            if (currentHardware != null)
            {
                currentHardware.weight = ExtensionMethods.ConvertIfLbs(Weight);
            }
            for (int i = 0; i < ActiveRiggingLayer.LayerObjects.Count; i++)
            {
                ActiveRiggingLayer.LayerObjects[i].GetComponent<SlingLogic>().Weight =
                    ExtensionMethods.ConvertIfLbs(Weight);
            }

            if (IXTELIXSceneManager.Instance.RDMenuDialog.GetRiggingHardwarePanelManager() != null)
            {
                IXTELIXSceneManager.Instance.RDMenuDialog.GetRiggingHardwarePanelManager().UpdateRiggingList();
            }
        }

        /// <summary>
        /// Writes the entered capacity unchanged to the slot's record, when one exists, and to
        /// every sling; unlike UpdateWeight it does not refresh the side list.
        /// </summary>
        private void UpdateCapacity()
        {
            RiggingHardwareDTOModel currentHardware = ActiveRiggingLayer.GetHardwareAtLayer(hardwareLayer);
            if (currentHardware != null)
            {
                currentHardware.capacity = Capacity;
            }
            for (int i = 0; i < ActiveRiggingLayer.LayerObjects.Count; i++)
            {
                ActiveRiggingLayer.LayerObjects[i].GetComponent<SlingLogic>().Capacity = Capacity;
            }
        }
    }
}
