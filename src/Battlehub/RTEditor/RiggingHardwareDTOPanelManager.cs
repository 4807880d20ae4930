/*
 * Lets the user pick one rigging hardware item for a single slot (hardwareLayer) of the rigging
 * layer that belongs to a displayed object, and edit that item's size, weight, capacity, rotation
 * and angle. Init first sets ObjectDataDisplay, which finds the rigging layer every other method
 * uses. It then filters the server's hardware models by this panel's type and fills three linked
 * dropdowns: subtype, then filename, then name. Each dropdown has a placeholder at index 0. Every
 * change of selection runs through UpdateDetails, which finds the matching model, refreshes the
 * fields, sends an add or remove web call, and stores the model in the layer's slot. Field edits
 * write back into the stored model or into the hardware objects in the scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using Battlehub.UIControls.Dialogs;
using Battlehub.RTCommon;
using Rigging;
using Nova;
using UnityEngine.Profiling;
using Battlehub.Utils;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// One component serves one hardware type in one layer slot. Init must run before any handler,
    /// because the handlers read ActiveRiggingLayer and RiggingHardwareDTOModels and Init is what
    /// sets them.
    /// </summary>
    public class RiggingHardwareDTOPanelManager : MonoBehaviour
    {
        /// <summary>
        /// Its sprite comes from hardwareImages, indexed by the numeric value of hardwareType.
        /// </summary>
        public Image hardwareImage;
        /// <summary>
        /// The order must follow DTOType, with NONE at index 0, because Init casts hardwareType to
        /// an int to pick the sprite.
        /// </summary>
        public List<Sprite> hardwareImages;
        /// <summary>
        /// Init matches models on this name with underscores turned into spaces, so Lifting_Lug
        /// matches models whose type is "Lifting Lug".
        /// </summary>
        public DTOType hardwareType;
        /// <summary>
        /// Its int value is sent as the slot index in web calls and sling lookups. Any name
        /// containing "ABOVE" selects upper slings and hardware; every other name selects lower.
        /// </summary>
        public HardwareLayer hardwareLayer;

        private ILocalization m_localization;
        private Dialog m_parentDialog;

        private string dtoImageURLBase = "https://app.example/Unity_WebGL/Rigging/";

        private ObjectDataDisplay objectDataDisplay;
        /// <summary>
        /// Setting this also finds the selected object, its BaseLogic and the RiggingLayer assigned
        /// to that BaseLogic. Those three values stay fixed until the property is set again.
        /// </summary>
        private ObjectDataDisplay ObjectDataDisplay
        {
            get { return objectDataDisplay; }
            set
            {
                objectDataDisplay = value;
                SelectedObj = objectDataDisplay.gameObject;
                OriginalBaseLogic = SelectedObj.GetComponent<BaseLogic>();
                ActiveRiggingLayer = IXTELIXSingleton<RiggingController>.Instance.GetRiggingLayer(OriginalBaseLogic);
            }
        }

        private List<GameObject> activeSubcategoryContainers = new List<GameObject>();
        private List<GameObject> activeDTOObjects = new List<GameObject>();

        public GameObject subTypeContainer;
        public TMP_Dropdown subTypeDropdownList;
        public GameObject fileNameContainer;
        public TMP_Dropdown filenameDropdownList;
        public GameObject nameContainer;
        public TMP_Dropdown nameDropdownList;

        /// <summary>
        /// Holds the model for the current selection, or null if the three dropdowns match no
        /// model. GetActiveModel gives it either the instance already stored in the layer slot or a
        /// new instance built from a server model.
        /// </summary>
        private RiggingHardwareDTOModel activeRiggingHardwareDTOModel;
        private GameObject SelectedObj { get; set; }
        private BaseLogic OriginalBaseLogic { get; set; }
        /// <summary>
        /// Holds only the server models whose type matches hardwareType. Every dropdown list and
        /// every lookup filters this list further.
        /// </summary>
        private List<RiggingHardwareDTOModel> RiggingHardwareDTOModels { get; set; }
        private RiggingLayer ActiveRiggingLayer { get; set; }

        /// <summary>
        /// The order of these values is also the index into hardwareImages.
        /// </summary>
        public enum DTOType
        {
            NONE,
            Hook,
            Lifting_Lug,
            Link,
            Shackle,
            Sling,
            Turnbuckle
        };

        /// <summary>
        /// The int values run from ABOVE_LAYER_3 = 0 through MIDDLE_LAYER = 3 to BELOW_LAYER_3 = 6.
        /// </summary>
        public enum HardwareLayer
        {
            ABOVE_LAYER_3,
            ABOVE_LAYER_2,
            ABOVE_LAYER_1,
            MIDDLE_LAYER,
            BELOW_LAYER_1,
            BELOW_LAYER_2,
            BELOW_LAYER_3,
        };

        #region BH SWAY PROPERTY BIDING

        [SerializeField]
        private StringEditor m_ObjectName;
        /// <summary>
        /// Each editor field below pairs with a plain property. CreateProperties binds the editor
        /// to the property, and SetupInputFieldListeners sends end-of-edit events to the matching
        /// Update method.
        /// </summary>
        public string ObjectName
        {
            get { return objectName; }
            set { objectName = value; }
        }
        private string objectName;

        [SerializeField]
        private FloatEditor m_Size;
        public float Size
        {
            get { return size; }
            set { size = value; }
        }
        private float size;

        [SerializeField]
        private FloatEditor m_Weight;
        public float Weight
        {
            get { return weight; }
            set { weight = value; }
        }
        private float weight;

        [SerializeField]
        private FloatEditor m_Capacity;
        public float Capacity
        {
            get { return capacity; }
            set { capacity = value; }
        }
        private float capacity;

        [SerializeField]
        private FloatEditor m_Rotation;
        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }
        private float rotation;

        [SerializeField]
        private FloatEditor m_Angle;
        public float Angle
        {
            get { return angle; }
            set { angle = value; }
        }
        private float angle;

        /// <summary>
        /// Binds each editor to its property through a typed PropertyInfo and passes a localization
        /// key and a fallback label. Init calls it after UpdateDetails or AutoFillDropdowns has
        /// already set the property values.
        /// </summary>
        private void CreateProperties()
        {
            BHPropertyUtil.CreateProperty(
                m_ObjectName,
                this,
                Utils.Strong.PropertyInfo((RiggingHardwareDTOPanelManager x) => x.ObjectName),
                m_localization,
                "ID_RTEditor_RiggingHardwareDTOPanel_ObjectName",
                "Name:"
            );

            BHPropertyUtil.CreateProperty(
                 m_Size,
                 this,
                 Utils.Strong.PropertyInfo((RiggingHardwareDTOPanelManager x) => x.Size),
                 m_localization,
                 "ID_RTEditor_RiggingHardwareDTOPanel_Size",
                 "Size:"
             );

            BHPropertyUtil.CreateProperty(
                 m_Weight,
                 this,
                 Utils.Strong.PropertyInfo((RiggingHardwareDTOPanelManager x) => x.Weight),
                 m_localization,
                 "ID_RTEditor_RiggingHardwareDTOPanel_Weight",
                 "Weight:"
             );

            BHPropertyUtil.CreateProperty(
                 m_Capacity,
                 this,
                 Utils.Strong.PropertyInfo((RiggingHardwareDTOPanelManager x) => x.Capacity),
                 m_localization,
                 "ID_RTEditor_RiggingHardwareDTOPanel_Capacity",
                 "Capacity:"
             );

            BHPropertyUtil.CreateProperty(
                m_Rotation,
                this,
                Utils.Strong.PropertyInfo((RiggingHardwareDTOPanelManager x) => x.Rotation),
                m_localization,
                "ID_RTEditor_RiggingHardwareDTOPanel_Rotation",
                "Rotation:"
            );

            BHPropertyUtil.CreateProperty(
                 m_Angle,
                 this,
                 Utils.Strong.PropertyInfo((RiggingHardwareDTOPanelManager x) => x.Angle),
                 m_localization,
                 "ID_RTEditor_RiggingHardwareDTOPanel_Angle",
                 "Angle:"
             );
        }

        #endregion

        #region UNITY LIFE CYCLE
        /// <summary>
        /// Resolves localization here, before Init needs it for property labels and for the
        /// dialog's Close text.
        /// </summary>
        private void Awake()
        {
            m_localization = IOC.Resolve<ILocalization>();
            Utilities.ApplyColors();
        }
        #endregion

        /// <summary>
        /// The order matters here. The layer must be known before the slot is read, the dropdowns
        /// must be filled before selections are restored, and listeners are attached only after the
        /// values are set.
        /// </summary>
        public void Init(ObjectDataDisplay _objectDataDisplay)
        {
            ObjectDataDisplay = _objectDataDisplay;
            // For example, a Shackle uses index 4 of hardwareImages.
            hardwareImage.sprite = hardwareImages[(int)hardwareType];
            // For example, a Lifting_Lug panel keeps only models whose type is "Lifting Lug".
            RiggingHardwareDTOModels = IXTELIXSingleton<ServerObjectsManager>.Instance.RiggingHardwareDTOModels.FindAll(x => x.type == hardwareType.ToString().Replace("_", " "));
            subTypeDropdownList.options.Clear();
            // Index 0 is the placeholder, so a value of 0 always means no subtype is chosen.
            subTypeDropdownList.options.Add(new TMP_Dropdown.OptionData { text = "Choose type..." });
            foreach (RiggingHardwareDTOModel dto in RiggingHardwareDTOModels)
            {
                // The stored subtype "_custom" is shown as "User-defined". The other dropdown
                // methods turn that text back into "_custom" before matching.
                string addSubType = dto.subType == "_custom" ? "User-defined" : dto.subType;
                // Several models share a subtype, so each subtype text is added only once.
                if (subTypeDropdownList.options.Find(x => x.text == addSubType) == null){
                    subTypeDropdownList.options.Add(new TMP_Dropdown.OptionData { text = addSubType });
                }
            }
            subTypeDropdownList.value = 0;
            // If the slot already holds hardware, its subtype, filename and name are restored into
            // the dropdowns.
            activeRiggingHardwareDTOModel = ActiveRiggingLayer.GetHardwareAtLayer(hardwareLayer);
            if (activeRiggingHardwareDTOModel == null)
            {
                // Passing isInit as true refreshes the fields and the slot but skips AddHardware,
                // so opening the panel sends no add call.
                UpdateDetails(true);
            }
            else
            {
                AutoFillDropdowns();
            }
            CreateProperties();
            SetupInputFieldListeners();

            // The panel is shown with only a Close button, because every edit is applied at once
            // and there is nothing to confirm.
            m_parentDialog = GetComponentInParent<Dialog>();
            if (m_parentDialog != null)
            {
                m_parentDialog.IsOkVisible = false;
                m_parentDialog.IsCancelVisible = true;
                m_parentDialog.CancelText = m_localization.GetString("ID_RTEditor_SettingsDialog_Close", "Close");
            }
        }

        /// <summary>
        /// Restores the stored model's selection one level at a time. Each later list is built from
        /// the value set just before it, so the steps must run in this order.
        /// </summary>
        private void AutoFillDropdowns()
        {
            string _subType = activeRiggingHardwareDTOModel.subType == "_custom" ? "User-defined" : activeRiggingHardwareDTOModel.subType;
            // Both this line and the name lookup below turn "_custom" into "User-defined" so they
            // can find the text that is shown.
            subTypeDropdownList.value = subTypeDropdownList.options.FindIndex(x => x.text == _subType);
            CreateFileNameDropdownList();

            string _filename = activeRiggingHardwareDTOModel.filename;
            filenameDropdownList.value = filenameDropdownList.options.FindIndex(x => x.text == _filename);
            CreateNameDropdownList();

            string _name = activeRiggingHardwareDTOModel.name == "_custom" ? "User-defined" : activeRiggingHardwareDTOModel.name;
            nameDropdownList.value = nameDropdownList.options.FindIndex(x => x.text == _name);
            // Passes isInit as true because this hardware already exists, so no new add call is
            // sent.
            UpdateDetails(true);
        }

        /// <summary>
        /// RemoveHardware checks the slot before it is cleared. Clearing the slot first would mean
        /// no removal call is sent.
        /// </summary>
        public void SetToNone()
        {
            Size = 0;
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
        /// The three dropdowns rebuild the later lists and run UpdateDetails. The five numeric
        /// fields write their values back when editing ends.
        /// </summary>
        private void SetupInputFieldListeners()
        {
            BHPropertyUtil.OnEndEditListenerToEnumField(subTypeDropdownList, SubtypeChanged);
            BHPropertyUtil.OnEndEditListenerToEnumField(filenameDropdownList, FilenameChanged);
            BHPropertyUtil.OnEndEditListenerToEnumField(nameDropdownList, NameChanged);

            BHPropertyUtil.OnEndEditListenerToIF(m_Size.transform, UpdateSize);
            BHPropertyUtil.OnEndEditListenerToIF(m_Weight.transform, UpdateWeight);
            BHPropertyUtil.OnEndEditListenerToIF(m_Capacity.transform, UpdateCapacity);
            BHPropertyUtil.OnEndEditListenerToIF(m_Rotation.transform, UpdateRotation);
            BHPropertyUtil.OnEndEditListenerToIF(m_Angle.transform, UpdateAngle);
        }

        /// <summary>
        /// Changing the subtype makes any chosen filename and name invalid. The name list is always
        /// cleared, and the filename list is rebuilt or, on the placeholder, cleared and hidden.
        /// </summary>
        private void SubtypeChanged()
        {
            nameDropdownList.options.Clear();
            nameContainer.SetActive(false);
            if (subTypeDropdownList.value == 0)
            {
                filenameDropdownList.options.Clear();
                fileNameContainer.SetActive(false);
            }
            else
            {
                CreateFileNameDropdownList();
            }
            // Both later dropdowns go back to their placeholder, so a new subtype never keeps an
            // old filename or name.
            filenameDropdownList.value = 0;
            nameDropdownList.value = 0;

            UpdateDetails();
        }

        /// <summary>
        /// Lists the distinct filenames of models with the chosen subtype, after a placeholder. For
        /// example, choosing "User-defined" lists the filenames of every model whose subtype is
        /// "_custom".
        /// </summary>
        private void CreateFileNameDropdownList()
        {
            fileNameContainer.SetActive(true);
            filenameDropdownList.options.Clear();
            filenameDropdownList.options.Add(new TMP_Dropdown.OptionData { text = "Choose model..." });
            string activeSubType = subTypeDropdownList.options[subTypeDropdownList.value].text == "User-defined" ? "_custom" : subTypeDropdownList.options[subTypeDropdownList.value].text;
            List<RiggingHardwareDTOModel> dtos = RiggingHardwareDTOModels.FindAll(x => x.subType == activeSubType);
            foreach (RiggingHardwareDTOModel dto in dtos)
            {
                //  Don't add duplicates
                if (filenameDropdownList.options.Find(x => x.text == dto.filename) == null)
                {
                    filenameDropdownList.options.Add(new TMP_Dropdown.OptionData { text = dto.filename });
                }
            }
        }

        /// <summary>
        /// Choosing the filename placeholder hides and empties the name list. Any other filename
        /// rebuilds the list, and the name always goes back to its placeholder.
        /// </summary>
        private void FilenameChanged()
        {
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
        /// Lists the distinct names of models that match both the chosen subtype and the chosen
        /// filename, after a placeholder.
        /// </summary>
        private void CreateNameDropdownList()
        {
            nameContainer.SetActive(true);
            nameDropdownList.options.Clear();
            nameDropdownList.options.Add(new TMP_Dropdown.OptionData { text = "Choose Object..." });
            string activeSubType = subTypeDropdownList.options[subTypeDropdownList.value].text == "User-defined" ? "_custom" : subTypeDropdownList.options[subTypeDropdownList.value].text;
            List<RiggingHardwareDTOModel> dtos = RiggingHardwareDTOModels.FindAll(x => x.subType == activeSubType && x.filename == filenameDropdownList.options[filenameDropdownList.value].text);
            foreach (RiggingHardwareDTOModel dto in dtos)
            {
                //  Don't add duplicates
                if (nameDropdownList.options.Find(x => x.text == dto.name) == null)
                {
                    nameDropdownList.options.Add(new TMP_Dropdown.OptionData { text = dto.name });
                }
            }
        }

        /// <summary>
        /// The name is the last level, so there is no later list to rebuild. Only the details are
        /// refreshed.
        /// </summary>
        private void NameChanged()
        {
            UpdateDetails();
        }

        /// <summary>
        /// Name, size, weight and capacity can be typed into only when a model has been found and
        /// the subtype is "User-defined". Rotation and angle are not affected here.
        /// </summary>
        private void CanEditFieldsCheck()
        {
            bool canEdit = activeRiggingHardwareDTOModel != null && subTypeDropdownList.options[subTypeDropdownList.value].text == "User-defined";
            m_ObjectName.GetComponentInChildren<TMP_InputField>().interactable = canEdit;
            m_Size.GetComponentInChildren<TMP_InputField>().interactable = canEdit;
            m_Weight.GetComponentInChildren<TMP_InputField>().interactable = canEdit;
            m_Capacity.GetComponentInChildren<TMP_InputField>().interactable = canEdit;
        }

        /// <summary>
        /// Builds the shown name from the selection. A user-defined subtype or a Hook uses the name
        /// alone. Lifting_Lug, Link and Shackle join subtype, filename and name with spaces. Sling
        /// and Turnbuckle keep their previous name while a model is selected.
        /// </summary>
        private void UpdateObjectName()
        {
            if (activeRiggingHardwareDTOModel != null)
            {
                if (subTypeDropdownList.options[subTypeDropdownList.value].text == "User-defined")
                {
                    ObjectName = nameDropdownList.options[nameDropdownList.value].text;
                }
                else if (hardwareType == DTOType.Hook)
                {
                    ObjectName = nameDropdownList.options[nameDropdownList.value].text;
                }
                else if (hardwareType == DTOType.Lifting_Lug ||
                         hardwareType == DTOType.Link ||
                         hardwareType == DTOType.Shackle)
                {
                    ObjectName = subTypeDropdownList.options[subTypeDropdownList.value].text + " " +
                                 filenameDropdownList.options[filenameDropdownList.value].text + " " +
                                 nameDropdownList.options[nameDropdownList.value].text;
                }
            }
            else
            {
                // With no model selected and empty lists, the type name is used with underscores
                // removed, so Lifting_Lug becomes "LiftingLug". This differs from Init, which
                // turns underscores into spaces.
                if (filenameDropdownList.options.Count == 0 || nameDropdownList.options.Count == 0)
                {
                    ObjectName = hardwareType.ToString().Replace("_", "");
                }
                else if (nameDropdownList.value == 0 && subTypeDropdownList.options[subTypeDropdownList.value].text == "_custom")
                {
                    ObjectName = nameDropdownList.options[nameDropdownList.value].text.ToString().Replace("_", "");
                }
                else if (nameDropdownList.value == 0)
                {
                    ObjectName = hardwareType.ToString().Replace("_", "");
                }
            }
        }

        /// <summary>
        /// Fills weight and capacity from the selected model, or zero when nothing is selected. It
        /// then refreshes the hardware list panel, if one exists, so that panel shows the new
        /// values.
        /// </summary>
        private void UpdateWeightCapacity()
        {

            if (activeRiggingHardwareDTOModel != null)
            {
                if (subTypeDropdownList.options[subTypeDropdownList.value].text == "User-defined")
                {
                    // User-defined models pass true to ConvertWeight. Catalog models use the
                    // default conversion.
                    Weight = activeRiggingHardwareDTOModel.weight.ConvertWeight(true).Trim();
                }
                else
                {
                    Weight = activeRiggingHardwareDTOModel.weight.ConvertWeight().Trim();
                }
                // Rounds capacity to at most two decimals by formatting and then parsing. For
                // example, 12.3456 becomes "12.35" and then 12.35.
                Capacity = float.Parse(activeRiggingHardwareDTOModel.capacity.ToString("0.##"));
            }
            else
            {
                Weight = 0;
                Capacity = 0;
            }

            if (IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.GetRiggingHardwarePanelManager() != null)
            {
                IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.GetRiggingHardwarePanelManager().UpdateRiggingList();
            }
        }

        /// <summary>
        /// The sequence is: find the model, set whether fields can be edited, set the name, then
        /// set the numeric fields. A new selection sends an add call, and no match sends a remove
        /// call.
        /// </summary>
        private void UpdateDetails(bool isInit = false)
        {
            BHPropertyUtil.UpdateLabels();
            activeRiggingHardwareDTOModel = GetActiveModel();
            CanEditFieldsCheck();
            UpdateObjectName();

            if (activeRiggingHardwareDTOModel != null)
            {
                Size = activeRiggingHardwareDTOModel.size.ConvertMetrics().Trim();
                Rotation = activeRiggingHardwareDTOModel.rotation;
                Angle = activeRiggingHardwareDTOModel.angle;

                if (!isInit)
                {
                    // Skipped during Init, so restoring or opening the panel does not create a
                    // duplicate of hardware that already exists.
                    AddHardware();
                }
            }
            else
            {
                RemoveHardware();
                Size = 0;
            }
            UpdateWeightCapacity();
            // The slot is written last, because RemoveHardware, run above, reads the slot's
            // previous content to decide whether to send a removal.
            ActiveRiggingLayer.SetHardwareAtLayer(hardwareLayer, activeRiggingHardwareDTOModel);
        }

        /// <summary>
        /// Registers the selected hardware under a new id, together with the active hook's id, the
        /// layer id and the slot index. The later step waits until an object with that id has
        /// loaded.
        /// </summary>
        private void AddHardware()
        {
            int newID = Utilities.AssignNewId();
            WebCallsUtil.AddCustomRiggingHardware(newID,
                                                  IXTELIXSingleton<RiggingController>.Instance.ActiveHook.GetComponent<HookLogic>().ID,
                                                  ActiveRiggingLayer.LayerID,
                                                  (int)hardwareLayer,
                                                  activeRiggingHardwareDTOModel.type,
                                                  activeRiggingHardwareDTOModel.name,
                                                  activeRiggingHardwareDTOModel.filename,
                                                  activeRiggingHardwareDTOModel.subType,
                                                  activeRiggingHardwareDTOModel.size,
                                                  Rotation,
                                                  Angle
                                                 );

            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntilObjectLoaded(() =>
            {
                // The id is passed as a string, and AdjustLayerHeight uses it as the name of the
                // scene object.
                AdjustLayerHeight(newID.ToString());
            }, newID.ToString());
        }

        /// <summary>
        /// Sends the add call with id -1 and no model data for this hook, layer and slot. It is
        /// only sent when the slot currently holds hardware.
        /// </summary>
        private void RemoveHardware()
        {
            if (ActiveRiggingLayer.GetHardwareAtLayer(hardwareLayer) != null)
            {
                WebCallsUtil.AddCustomRiggingHardware(-1,
                                                      IXTELIXSingleton<RiggingController>.Instance.ActiveHook.GetComponent<HookLogic>().ID,
                                                      ActiveRiggingLayer.LayerID,
                                                      (int)hardwareLayer
                                                     );
            }

        }

        /// <summary>
        /// For sling layers, the loaded hardware receives the current rotation and angle through
        /// UpdateDegrees.
        /// </summary>
        private void AdjustLayerHeight(string objectID)
        {
            if (ActiveRiggingLayer.LayerDescription != BaseLogic.LayerType.SLINGS)
            {
                GameObject CreatedObj = GameObject.Find(objectID);
            }
            else
            {
                UpdateDegrees();
            }
        }

        /// <summary>
        /// Finds the server model whose subtype, filename and name all match the shown texts. If
        /// that model is the one already in the slot, the stored instance is returned so that its
        /// edited values are kept.
        /// </summary>
        private RiggingHardwareDTOModel GetActiveModel()
        {
            string activeSubType = subTypeDropdownList.options[subTypeDropdownList.value].text == "User-defined" ? "_custom" : subTypeDropdownList.options[subTypeDropdownList.value].text;
            RiggingHardwareDTOModel activeModel = RiggingHardwareDTOModels.Find(x => x.subType == activeSubType &&
                                                                                     x.filename == filenameDropdownList.options[filenameDropdownList.value].text &&
                                                                                     x.name == nameDropdownList.options[nameDropdownList.value].text);
            RiggingHardwareDTOModel currentModel = ActiveRiggingLayer.GetHardwareAtLayer(hardwareLayer);
            if (activeModel != null)
            {
                if (currentModel != null && currentModel.subType == activeModel.subType
                                         && currentModel.filename == activeModel.filename
                                         && currentModel.name == activeModel.name)
                {
                    return currentModel;
                }
                else
                {
                    // Any other match returns a new instance built from the server model, so later
                    // edits to weight, capacity, rotation or angle change that instance and not
                    // the entry in RiggingHardwareDTOModels.
                    return new RiggingHardwareDTOModel(activeModel);
                }
            }
            // This is reached only when nothing matched, so it returns null.
            return activeModel;
        }

        /// <summary>
        /// Resizes hardware in the scene without changing the stored model. Slings on the layer
        /// resize their own hardware. Any other object on the layer resizes the static hardware on
        /// its upper or lower slings, and then each sling is redrawn.
        /// </summary>
        private void UpdateSize()
        {
            for (int i = 0; i < ActiveRiggingLayer.LayerObjects.Count; i++)
            {
                SlingLogic SubLogic = ActiveRiggingLayer.LayerObjects[i].GetComponent<SlingLogic>();
                if (SubLogic != null)
                {
                    GameObject CustomHardwareObj = SubLogic.GetCustomHardware((int)hardwareLayer, hardwareLayer.ToString().Contains("ABOVE"));
                    if (CustomHardwareObj != null)
                    {
                        // Size is passed through ConvertIfFeet before it is applied.
                        CustomHardwareObj.GetComponent<CustomHardwareInfo>().UpdateSize(Size.ConvertIfFeet());
                        SubLogic.UpdateCylinderBetweenPoints(null, SlingLogic.SPHERE_END.START);
                    }
                }
                else
                {
                    BaseLogic OtherBaseLogic = ActiveRiggingLayer.LayerObjects[i].GetComponent<BaseLogic>();
                    if (OtherBaseLogic != null)
                    {
                        List<GameObject> slings = hardwareLayer.ToString().Contains("ABOVE") ? OtherBaseLogic.UpperSlings : OtherBaseLogic.LowerSlings;
                        for (int j = 0; j < slings.Count; j++)
                        {
                            SlingLogic TempSubLogic = slings[j].GetComponent<SlingLogic>();
                            // The flag is the opposite of the one used for the layer's own slings,
                            // because this hardware sits at the other end of slings that belong to
                            // the neighboring object.
                            GameObject StaticCustomHardwareObj = TempSubLogic.GetStaticCustomHardware((int)hardwareLayer, !hardwareLayer.ToString().Contains("ABOVE"));
                            if (StaticCustomHardwareObj != null)
                            {
                                StaticCustomHardwareObj.GetComponent<CustomHardwareInfo>().UpdateSize(Size.ConvertIfFeet());
                                TempSubLogic.UpdateCylinderBetweenPoints(null, SlingLogic.SPHERE_END.START);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the weight into the stored model after ConvertIfTons, then refreshes the hardware
        /// list panel if it exists. If the slot is empty, only the refresh happens.
        /// </summary>
        private void UpdateWeight()
        {
            RiggingHardwareDTOModel currentModel = ActiveRiggingLayer.GetHardwareAtLayer(hardwareLayer);
            if (currentModel != null)
            {
                currentModel.weight = Weight.ConvertIfTons();
            }
            if (IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.GetRiggingHardwarePanelManager() != null)
            {
                IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.GetRiggingHardwarePanelManager().UpdateRiggingList();
            }
        }

        /// <summary>
        /// Copies capacity into the stored model without conversion, then refreshes the hardware
        /// list panel if it exists.
        /// </summary>
        private void UpdateCapacity()
        {
            RiggingHardwareDTOModel currentModel = ActiveRiggingLayer.GetHardwareAtLayer(hardwareLayer);
            if (currentModel != null)
            {
                currentModel.capacity = Capacity;
            }
            if (IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.GetRiggingHardwarePanelManager() != null)
            {
                IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.GetRiggingHardwarePanelManager().UpdateRiggingList();
            }
        }

        /// <summary>
        /// Writes rotation into the stored model and sends it to the hardware in the scene. Nothing
        /// happens if the slot is empty.
        /// </summary>
        private void UpdateRotation()
        {
            RiggingHardwareDTOModel currentModel = ActiveRiggingLayer.GetHardwareAtLayer(hardwareLayer);
            if (currentModel != null)
            {
                currentModel.rotation = Rotation;
                UpdateDegrees();
            }
        }

        /// <summary>
        /// Works the same way as UpdateRotation, but for angle.
        /// </summary>
        private void UpdateAngle()
        {
            RiggingHardwareDTOModel currentModel = ActiveRiggingLayer.GetHardwareAtLayer(hardwareLayer);
            if (currentModel != null)
            {
                currentModel.angle = Angle;
                UpdateDegrees();
            }
        }

        /// <summary>
        /// Walks the layer the same way UpdateSize does. It copies the current Rotation and Angle
        /// into each hardware object's own model and redraws the sling.
        /// </summary>
        private void UpdateDegrees()
        {
            for (int i = 0; i < ActiveRiggingLayer.LayerObjects.Count; i++)
            {
                SlingLogic SubLogic = ActiveRiggingLayer.LayerObjects[i].GetComponent<SlingLogic>();
                if (SubLogic != null)
                {
                    GameObject CustomHardwareObj = SubLogic.GetCustomHardware((int)hardwareLayer, hardwareLayer.ToString().Contains("ABOVE"));
                    if (CustomHardwareObj != null)
                    {
                        CustomHardwareInfo info = CustomHardwareObj.GetComponent<CustomHardwareInfo>();
                        info.riggingHardwareDTOModel.rotation = Rotation;
                        info.riggingHardwareDTOModel.angle = Angle;
                        SubLogic.UpdateCylinderBetweenPoints(null, SlingLogic.SPHERE_END.START);
                    }
                }
                else
                {
                    BaseLogic OtherBaseLogic = ActiveRiggingLayer.LayerObjects[i].GetComponent<BaseLogic>();
                    if (OtherBaseLogic != null)
                    {
                        List<GameObject> slings = hardwareLayer.ToString().Contains("ABOVE") ? OtherBaseLogic.UpperSlings : OtherBaseLogic.LowerSlings;
                        for (int j = 0; j < slings.Count; j++)
                        {
                            SlingLogic TempSubLogic = slings[j].GetComponent<SlingLogic>();
                            GameObject StaticCustomHardwareObj = TempSubLogic.GetStaticCustomHardware((int)hardwareLayer, !hardwareLayer.ToString().Contains("ABOVE"));
                            if (StaticCustomHardwareObj != null)
                            {
                                CustomHardwareInfo info = StaticCustomHardwareObj.GetComponent<CustomHardwareInfo>();
                                info.riggingHardwareDTOModel.rotation = Rotation;
                                info.riggingHardwareDTOModel.angle = Angle;
                                TempSubLogic.UpdateCylinderBetweenPoints(null, SlingLogic.SPHERE_END.START);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Switches rotation between 90 and 0. Any value other than 90, such as 45, becomes 90. The
        /// result is then applied through UpdateRotation.
        /// </summary>
        private void Rotate()
        {
            if (Rotation == 90)
            {
                Rotation = 0;
            }
            else
            {
                Rotation = 90;
            }
            UpdateRotation();
        }

        /// <summary>
        /// Switches the angle between 180 and 0. Any value other than 180 becomes 180, and the
        /// result is applied through UpdateAngle.
        /// </summary>
        private void Flip()
        {
            if (Angle == 180)
            {
                Angle = 0;
            }
            else
            {
                Angle = 180;
            }
            UpdateAngle();
        }
    }
}
