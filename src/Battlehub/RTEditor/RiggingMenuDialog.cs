/*
 * Drives a rigging menu dialog. It shows one panel at a time, built from menuPrefabs according to
 * the RiggingMenus value, and keeps the active-hook, relative-to and target-object dropdowns in
 * step with the RiggingController singleton. It also hosts an inspector editor for the editor
 * selection. Dropdown refreshes cascade from the hook list to the layer list to the object list,
 * and end in RefreshSelectedTarget, which writes the controller's RelativeToTargetObj. Init must
 * run first, because it resolves the editors map, subscribes to selection changes and attaches the
 * dropdown listeners that the refreshes later detach and reattach.
 */
using Rigging;
using Battlehub.UIControls;
using Battlehub.RTCommon;
using Battlehub.RTSL.Interface;
using System.Linq;
using UnityEngine;
using TMPro;
using System.Collections.Generic;
using System;

namespace Battlehub.RTEditor
{
    public class RiggingMenuDialog : MenuDialogBase
    {
        /// <summary>
        /// SetActiveMenu and ReloadActiveMenu index this list by the integer value of RiggingMenus,
        /// so entry 0 is the ADVANCE_LOAD_SETUP panel and entry 7 the PRINT panel, and the list
        /// order must follow the enum order.
        /// </summary>
        [UnityEngine.Header("Menu Control")]
        public System.Collections.Generic.List<GameObject> menuPrefabs;

        /// <summary>
        /// Values 0 to 7 serve as positions in menuPrefabs and as the index passed to the button
        /// group's OnSelectMenu.
        /// </summary>
        public enum RiggingMenus
        {
            ADVANCE_LOAD_SETUP,
            DIMENSION_SETTINGS,
            RIGGING_DETAILS,
            EDIT_RIGGING,
            RIGGING_HARDWARE,
            EDIT_JOBSITE,
            SETTINGS,
            PRINT,
            NONE = -1
        }

        /// <summary>
        /// Defaults to 0, ADVANCE_LOAD_SETUP, which is the panel Init's SetActiveMenu builds unless
        /// the value was changed earlier.
        /// </summary>
        private RiggingMenus m_riggingMenus;
        public RiggingMenus RiggingMenu
        {
            get { return m_riggingMenus; }
            set {
                // Only a real change rebuilds the panel; assigning the current value keeps the
                // existing activeMenu instance and its state.
                if (m_riggingMenus != value)
                {
                    m_riggingMenus = value;
                    SetActiveMenu();
                }
            }
        }

        [UnityEngine.Header("Rigging Hardware")]
        [UnityEngine.Space(20)]
        public GameObject DarkListPrefab;
        public GameObject LightListPrefab;

        /// <summary>
        /// CreateEditor shows this only for an inspectable GameObject selection that is not a
        /// project asset, and DestroyEditor hides it again.
        /// </summary>
        [SerializeField]
        private GameObject m_addComponentRoot = null;
        /// <summary>
        /// CreateEditor subscribes to its ComponentSelected event and DestroyEditor unsubscribes.
        /// CreateEditor calls DestroyEditor before anything else, so this path never stacks a
        /// second OnAddComponent subscription.
        /// </summary>
        [SerializeField]
        private AddComponentControl m_addComponentControl = null;

        /// <summary>
        /// Editor instance that CreateEditor builds for the selection. DestroyEditor removes it,
        /// and UpdateOverride calls DestroyEditor on every frame while nothing is selected.
        /// </summary>
        private GameObject m_editor;
        /// <summary>
        /// Resolved in Init; CreateEditor asks it for a material or object editor prefab.
        /// </summary>
        private IEditorsMap m_editorsMap;
        /// <summary>
        /// When this is null, CreateEditor treats the Add Component button as allowed.
        /// </summary>
        private ISettingsComponent m_settingsComponent;

        [UnityEngine.Header("Menu Control")]
        [SerializeField]
        private GameObject MenuContainer;

        [UnityEngine.Header("Active Hook/Crane")]
        [UnityEngine.Space(20)]
        public RiggingLayerSectionPanel riggingLayerSection;
        public GameObject OffsetFieldContainer;

        /// <summary>
        /// When no panel is assigned, falls back to a RiggingLayerSectionPanel found in the scene
        /// and caches it, so later reads skip the search.
        /// </summary>
        public RiggingLayerSectionPanel RiggingLayerSection
        {
            get
            {
                if (riggingLayerSection == null)
                {
                    riggingLayerSection = FindObjectOfType<RiggingLayerSectionPanel>();
                }

                return riggingLayerSection;
            }
            set { riggingLayerSection = value; }
        }

        /// <summary>
        /// Last position chosen in the active-hook dropdown. RefreshHookOptions restores it as the
        /// dropdown value after a rebuild, and OnHooksDropdownValueChanged stores it.
        /// </summary>
        private int m_hookIndex = 0;
        public int ActiveHookIndex
        {
            get { return m_hookIndex; }
            set { m_hookIndex = value; }
        }
        /// <summary>
        /// Position in the relative-to dropdown. A value below the active hook's rigging list count
        /// picks a layer, and a value equal to the count picks the trailing Origin entry. The
        /// refresh methods reset any larger value to 0.
        /// </summary>
        private int m_relativeToIndex = 0;
        /// <summary>
        /// Position in the target-object dropdown; RefreshHardwareLayerOptions resets it to 0 when
        /// the rebuilt list is too short for it.
        /// </summary>
        private int m_hardwareIndex = 0;

        /// <summary>
        /// Order matters here: CreateEditor needs the editors map resolved first, and the handlers
        /// must be attached before any refresh, because each refresh removes and re-adds exactly
        /// these handlers.
        /// </summary>
        public override void Init()
        {
            base.Init();

            m_editorsMap = IOC.Resolve<IEditorsMap>();

            Editor.Selection.SelectionChanged += OnRuntimeSelectionChanged;

            CreateEditor();

            // Each dropdown's onValueChanged drives one handler. The refresh methods detach that
            // handler while they replace options and value, so that rebuilding a list does not act
            // like a user choice.
            UnityEventHelper.AddListener<TMP_Dropdown, int>(RiggingLayerSection.activeHookDropdown, d => d.onValueChanged, OnHooksDropdownValueChanged);
            UnityEventHelper.AddListener<TMP_Dropdown, int>(RiggingLayerSection.relativeToDropdown, d => d.onValueChanged, OnRelativeToDropdownValueChanged);
            UnityEventHelper.AddListener<TMP_Dropdown, int>(RiggingLayerSection.targetObjDropdown, d => d.onValueChanged, OnHardwareDropdownValueChanged);

            // Puts a placeholder entry in each dropdown before any hook data has been loaded.
            CreateProperties();
            SetActiveMenu();
        }

        /// <summary>
        /// Gives each existing dropdown a single placeholder option and selects it. A missing
        /// dropdown is skipped. The real options arrive later through RefreshHookOptions.
        /// </summary>
        public void CreateProperties()
        {
            if(null != RiggingLayerSection.activeHookDropdown)
            {
                List<TMP_Dropdown.OptionData> listOfOptions = new List<TMP_Dropdown.OptionData>();
                listOfOptions.Add(new TMP_Dropdown.OptionData("No Hooks"));
                RiggingLayerSection.activeHookDropdown.options = listOfOptions;
                RiggingLayerSection.activeHookDropdown.value = 0;
            }
            if (null != RiggingLayerSection.relativeToDropdown)
            {
                List<TMP_Dropdown.OptionData> listOfOptions = new List<TMP_Dropdown.OptionData>();
                listOfOptions.Add(new TMP_Dropdown.OptionData("No Hook Active"));
                RiggingLayerSection.relativeToDropdown.options = listOfOptions;
                RiggingLayerSection.relativeToDropdown.value = 0;
            }
            if (null != RiggingLayerSection.targetObjDropdown)
            {
                List<TMP_Dropdown.OptionData> listOfOptions = new List<TMP_Dropdown.OptionData>();
                listOfOptions.Add(new TMP_Dropdown.OptionData("No Layer Active"));
                RiggingLayerSection.targetObjDropdown.options = listOfOptions;
                RiggingLayerSection.targetObjDropdown.value = 0;
            }
        }

        /// <summary>
        /// Rebuilds the hook dropdown from the controller. With an active hook, it lists each hook
        /// in HooksInScene that has a HookLogic, and moves on to the layer dropdown only when the
        /// active hook has rigging layers. With no active hook, it empties the hook dropdown and
        /// also clears the layer and object dropdowns. Nothing happens when the hook dropdown is
        /// missing.
        /// </summary>
        public void RefreshHookOptions()
        {
            if (null != RiggingLayerSection.activeHookDropdown && null != IXTELIXSingleton<RiggingController>.Instance.ActiveHook)
            {
                // The handler is detached while options and value are replaced; otherwise setting
                // value could run OnHooksDropdownValueChanged and reassign the controller's active
                // hook partway through the rebuild.
                UnityEventHelper.RemoveListener<TMP_Dropdown, int>(RiggingLayerSection.activeHookDropdown, d => d.onValueChanged, OnHooksDropdownValueChanged);
                RiggingLayerSection.activeHookDropdown.ClearOptions();

                List<TMP_Dropdown.OptionData> listOfOptions = new List<TMP_Dropdown.OptionData>();
                List<GameObject> hooksInScene = IXTELIXSingleton<RiggingController>.Instance.HooksInScene;

                IXTELIXSingleton<RiggingController>.Instance.ActiveHook.GetComponent<HookLogic>();

                for (int i = 0; i < hooksInScene.Count; i++)
                {
                    var hookinfo = hooksInScene[i].GetComponent<HookLogic>();
                    if (null != hookinfo)
                    {
                        // The label falls back to the hook ID when no display name is set; for
                        // example, an unnamed hook with ID 12 is listed as "12".
                        string name = string.IsNullOrEmpty(hookinfo.MyDisplayName) ? hookinfo.ID.ToString() : hookinfo.MyDisplayName;
                        // Each hook records its position in HooksInScene, the list
                        // OnHooksDropdownValueChanged indexes with the chosen dropdown value.
                        hookinfo.MyHookIndex = i;
                        listOfOptions.Add(new TMP_Dropdown.OptionData(name));
                    }
                }
                
                RiggingLayerSection.activeHookDropdown.options = listOfOptions;
                // Restores the previously chosen hook position after the rebuild.
                RiggingLayerSection.activeHookDropdown.value = m_hookIndex;
                UnityEventHelper.AddListener<TMP_Dropdown, int>(RiggingLayerSection.activeHookDropdown, d => d.onValueChanged, OnHooksDropdownValueChanged);

                if (IXTELIXSingleton<RiggingController>.Instance.ActiveHookRiggingList.Count > 0)
                {
                    RefreshRelativeToOptions();
                }
            }
            else if (null != RiggingLayerSection.activeHookDropdown && null == IXTELIXSingleton<RiggingController>.Instance.ActiveHook)
            {
                UnityEventHelper.RemoveListener<TMP_Dropdown, int>(RiggingLayerSection.activeHookDropdown, d => d.onValueChanged, OnHooksDropdownValueChanged);
                RiggingLayerSection.activeHookDropdown.ClearOptions();

                List<TMP_Dropdown.OptionData> listOfOptions = new List<TMP_Dropdown.OptionData>();
                RiggingLayerSection.activeHookDropdown.options = listOfOptions;

                UnityEventHelper.AddListener<TMP_Dropdown, int>(RiggingLayerSection.activeHookDropdown, d => d.onValueChanged, OnHooksDropdownValueChanged);

                // With no active hook, the layer and object dropdowns are emptied as well, so they
                // no longer show entries from a hook that is not active.
                ClearRelativeToOptions();
            }
        }

        /// <summary>
        /// Empties the relative-to dropdown with its handler detached, then clears the object
        /// dropdown below it, so the clearing chain follows the same order as the refresh chain.
        /// </summary>
        private void ClearRelativeToOptions()
        {
            if (null != RiggingLayerSection.relativeToDropdown)
            {
                UnityEventHelper.RemoveListener<TMP_Dropdown, int>(RiggingLayerSection.relativeToDropdown, d => d.onValueChanged, OnRelativeToDropdownValueChanged);
                RiggingLayerSection.relativeToDropdown.ClearOptions();

                List<TMP_Dropdown.OptionData> listOfOptions = new List<TMP_Dropdown.OptionData>();
                RiggingLayerSection.relativeToDropdown.options = listOfOptions;

                UnityEventHelper.AddListener<TMP_Dropdown, int>(RiggingLayerSection.relativeToDropdown, d => d.onValueChanged, OnRelativeToDropdownValueChanged);

                ClearHardwareLayerOptions();
            }
        }

        /// <summary>
        /// Lists the active hook's rigging layers, numbering each layer type separately, and
        /// appends Origin last. For example, layers HOIST_LINE, SLINGS, SPREADER_BAR, SLINGS give
        /// name+"1", name+"1", name+"1", name+"2", and Origin at index 4. RefreshSelectedTarget
        /// maps that index to the jobsite transform. Layer types outside the five cases add no
        /// entry.
        /// </summary>
        private void RefreshRelativeToOptions()
        {


            if (null != RiggingLayerSection.relativeToDropdown)
            {

                UnityEventHelper.RemoveListener<TMP_Dropdown, int>(RiggingLayerSection.relativeToDropdown, d => d.onValueChanged, OnRelativeToDropdownValueChanged);
                RiggingLayerSection.relativeToDropdown.ClearOptions();

                List<TMP_Dropdown.OptionData> listOfOptions = new List<TMP_Dropdown.OptionData>();
                List<RiggingLayer> layerList = IXTELIXSingleton<RiggingController>.Instance.ActiveHookRiggingList;
                
                // One running counter per layer type, each starting at 1, so a suffix counts only
                // the layers of its own type.
                int hoistCount = 1;
                int sling = 1;
                int spreaderB = 1;
                int snatchB = 1;
                int load = 1;

                for (int iRigging = 0; iRigging < layerList.Count; iRigging++)
                {
                    switch (layerList[iRigging].LayerDescription)
                    {
                        case BaseLogic.LayerType.HOIST_LINE:
                            listOfOptions.Add(new TMP_Dropdown.OptionData(layerList[iRigging].GetLayerName() + hoistCount.ToString()));
                            hoistCount++;
                            break;
                        case BaseLogic.LayerType.SLINGS:
                            listOfOptions.Add(new TMP_Dropdown.OptionData(layerList[iRigging].GetLayerName() + sling.ToString()));
                            sling++;
                            break;
                        case BaseLogic.LayerType.SPREADER_BAR:
                            listOfOptions.Add(new TMP_Dropdown.OptionData(layerList[iRigging].GetLayerName() + spreaderB.ToString()));
                            spreaderB++;
                            break;
                        case BaseLogic.LayerType.SNATCH_BLOCK:
                            listOfOptions.Add(new TMP_Dropdown.OptionData(layerList[iRigging].GetLayerName() + snatchB.ToString()));
                            snatchB++;
                            break;
                        case BaseLogic.LayerType.LOAD:
                            listOfOptions.Add(new TMP_Dropdown.OptionData(layerList[iRigging].GetLayerName() + load.ToString()));
                            load++;
                            break;
                        default:
                            break;
                    }
                }
                listOfOptions.Add(new TMP_Dropdown.OptionData("Origin"));
                // An index equal to the count is kept because it selects Origin; only larger
                // values fall back to the first layer.
                if (m_relativeToIndex > layerList.Count)
                {
                    m_relativeToIndex = 0;
                }
                RiggingLayerSection.relativeToDropdown.options = listOfOptions;
                RiggingLayerSection.relativeToDropdown.value = m_relativeToIndex;
                UnityEventHelper.AddListener<TMP_Dropdown, int>(RiggingLayerSection.relativeToDropdown, d => d.onValueChanged, OnRelativeToDropdownValueChanged);

                // The object list depends on the chosen layer, so it is rebuilt only after the
                // layer selection is set.
                RefreshHardwareLayerOptions();
            }
        }

        /// <summary>
        /// Empties the target-object dropdown with its handler detached and reapplies the selected
        /// target, which returns at once when the rigging list is empty. It then clears the
        /// hardware panel if that menu is open and recomputes the grid height.
        /// </summary>
        private void ClearHardwareLayerOptions()
        {
            UnityEventHelper.RemoveListener<TMP_Dropdown, int>(RiggingLayerSection.targetObjDropdown, d => d.onValueChanged, OnHardwareDropdownValueChanged);
            RiggingLayerSection.targetObjDropdown.ClearOptions();

            List<TMP_Dropdown.OptionData> listOfOptions = new List<TMP_Dropdown.OptionData>();
            RiggingLayerSection.targetObjDropdown.options = listOfOptions;

            UnityEventHelper.AddListener<TMP_Dropdown, int>(RiggingLayerSection.targetObjDropdown, d => d.onValueChanged, OnHardwareDropdownValueChanged);

            RefreshSelectedTarget();

            if (null != GetRiggingHardwarePanelManager())
            {
                GetRiggingHardwarePanelManager().ClearMenu();
            }

            IXTELIXSingleton<IXTELIXGrid>.Instance.UpdateGridHeight();
        }

        /// <summary>
        /// Fills the target-object dropdown from the chosen relative-to entry. A layer contributes
        /// the display names of its LayerObjects, and Origin contributes a single Origin entry. The
        /// method does nothing when the dropdown is missing or the active hook has no rigging
        /// layers, so the previous options stay in place.
        /// </summary>
        private void RefreshHardwareLayerOptions()
        {
            if (null != RiggingLayerSection.targetObjDropdown && IXTELIXSingleton<RiggingController>.Instance.ActiveHookRiggingList.Count > 0)
            {
                UnityEventHelper.RemoveListener<TMP_Dropdown, int>(RiggingLayerSection.targetObjDropdown, d => d.onValueChanged, OnHardwareDropdownValueChanged);
                RiggingLayerSection.targetObjDropdown.ClearOptions();

                List<TMP_Dropdown.OptionData> listOfOptions = new List<TMP_Dropdown.OptionData>();

                // Same clamp as in RefreshRelativeToOptions. It is repeated because the
                // relative-to dropdown handler calls this method directly.
                if (m_relativeToIndex > IXTELIXSingleton<RiggingController>.Instance.ActiveHookRiggingList.Count)
                {
                    m_relativeToIndex = 0;
                }

                if (m_relativeToIndex < IXTELIXSingleton<RiggingController>.Instance.ActiveHookRiggingList.Count)
                {
                    List<BaseLogic> layersInTarget = IXTELIXSingleton<RiggingController>.Instance.ActiveHookRiggingList[m_relativeToIndex].LayerObjects;
                    for (int iLayer = 0; iLayer < layersInTarget.Count; iLayer++)
                    {
                        string name = layersInTarget[iLayer].MyDisplayName;
                        listOfOptions.Add(new TMP_Dropdown.OptionData(name));
                    }
                }
                else
                {
                    listOfOptions.Add(new TMP_Dropdown.OptionData("Origin"));
                }

                // Keeps the previous object choice when it still fits. For example, index 3 with a
                // new layer that holds two objects falls back to 0.
                if (m_hardwareIndex >= listOfOptions.Count)
                {
                    m_hardwareIndex = 0;
                }
                RiggingLayerSection.targetObjDropdown.options = listOfOptions;
                RiggingLayerSection.targetObjDropdown.value = m_hardwareIndex;
                UnityEventHelper.AddListener<TMP_Dropdown, int>(RiggingLayerSection.targetObjDropdown, d => d.onValueChanged, OnHardwareDropdownValueChanged);

                // Once the options are settled, the controller's target and the hardware panel, if
                // it is open, are updated to match them.
                RefreshSelectedTarget();

                if (null != GetRiggingHardwarePanelManager())
                {
                    GetRiggingHardwarePanelManager().UpdateActiveLayer();
                }

                IXTELIXSingleton<IXTELIXGrid>.Instance.UpdateGridHeight();
            }
        }

        /// <summary>
        /// Reads the layer from the relative-to dropdown's current value rather than from
        /// m_relativeToIndex. Returns null when the list is empty or when the value is at or past
        /// the count, as it is when Origin is selected.
        /// </summary>
        public RiggingLayer GetActiveLayer()
        {
            int layerIndex = RiggingLayerSection.relativeToDropdown.value;
            if (IXTELIXSingleton<RiggingController>.Instance.ActiveHookRiggingList.Count > 0 && layerIndex < IXTELIXSingleton<RiggingController>.Instance.ActiveHookRiggingList.Count)
            {
                return IXTELIXSingleton<RiggingController>.Instance.ActiveHookRiggingList[layerIndex];
            }
            return null;
        }

        /// <summary>
        /// The hook dropdown's listener stays attached, so a value that differs from the current
        /// one goes through OnHooksDropdownValueChanged and changes the controller's active hook.
        /// </summary>
        public void SetMenuToOption(int value)
        {
            RiggingLayerSection.activeHookDropdown.value = value;
        }

        /// <summary>
        /// Acts only when pre-engineered rigging is flagged active. It shows a warning whose
        /// confirm action clears that flag. Cancelling leaves the flag set, so the warning comes
        /// back the next time SetActiveMenu opens the details or edit-rigging menu.
        /// </summary>
        private void PreEngineeredActiveWarning()
        {
            if (IXTELIXSingleton<RiggingController>.Instance.PreEngineeredRiggingActive)
            {
                string m_typeName = "PreEngineeredRiggingActiveWarning";
                GlobalDialogs.CustomWarningDialog("Warning!", "Changes to pre-engineering rigging will invalidate calculations previously used"
                    , 
                    () => { // change value of PreEngineeredRiggingActive to false
                        IXTELIXSingleton<RiggingController>.Instance.PreEngineeredRiggingActive = false;
                    }
                    , 
                    GlobalDialogs.Cancel, m_typeName);
            }
        }

        public void RefreshDropDownOptions()
        {
        }

        /// <summary>
        /// Runs each frame. With no active selection, it tears down the editor and hides the Add
        /// Component root.
        /// </summary>
        protected override void UpdateOverride()
        {
            base.UpdateOverride();

            if (Editor.Selection.activeObject == null)
            {
                DestroyEditor();
            }
        }

        /// <summary>
        /// Detaches the handlers Init attached. The selection unsubscribe is guarded against a null
        /// Editor.
        /// </summary>
        protected override void OnDestroyOverride()
        {
            base.OnDestroyOverride();

            UnityEventHelper.RemoveListener<TMP_Dropdown, int>(RiggingLayerSection.activeHookDropdown, d => d.onValueChanged, OnHooksDropdownValueChanged);
            UnityEventHelper.RemoveListener<TMP_Dropdown, int>(RiggingLayerSection.relativeToDropdown, d => d.onValueChanged, OnRelativeToDropdownValueChanged);
            UnityEventHelper.RemoveListener<TMP_Dropdown, int>(RiggingLayerSection.targetObjDropdown, d => d.onValueChanged, OnHardwareDropdownValueChanged);

            if (Editor != null)
            {
                Editor.Selection.SelectionChanged -= OnRuntimeSelectionChanged;
            }
        }

        /// <summary>
        /// Handles the case where an editor is showing, some objects were deselected and the
        /// runtime editor has unsaved changes. The dirty flag is cleared, the deselected objects
        /// are saved, and the editor is rebuilt only in the save callback. In every other case the
        /// editor is rebuilt at once for the new selection.
        /// </summary>
        private void OnRuntimeSelectionChanged(UnityEngine.Object[] unselectedObjects)
        {
            if (m_editor != null && unselectedObjects != null && unselectedObjects.Length > 0)
            {
                IRuntimeEditor editor = IOC.Resolve<IRuntimeEditor>();
                if (editor.IsDirty)
                {
                    editor.IsDirty = false;
                    editor.SaveAssets(unselectedObjects, result =>
                    {
                        CreateEditor();
                    });
                    // Returning here prevents a second, immediate CreateEditor; the save callback
                    // does the rebuild instead.
                    return;
                }
            }

            CreateEditor();
        }

        /// <summary>
        /// The dropdown position indexes HooksInScene directly, the list RefreshHookOptions walked
        /// to build the options. ActiveHook and ActiveHookID are both set from that same hook.
        /// </summary>
        private void OnHooksDropdownValueChanged(int value)
        {
            m_hookIndex = value;
            IXTELIXSingleton<RiggingController>.Instance.ActiveHook = IXTELIXSingleton<RiggingController>.Instance.HooksInScene[value];
            IXTELIXSingleton<RiggingController>.Instance.ActiveHookID = IXTELIXSingleton<RiggingController>.Instance.HooksInScene[value].GetComponent<HookLogic>().ID;
        }

        /// <summary>
        /// A layer change rebuilds the object list, which may reset m_hardwareIndex, and then
        /// reapplies the target.
        /// </summary>
        private void OnRelativeToDropdownValueChanged(int value)
        {
            m_relativeToIndex = value;
            RefreshHardwareLayerOptions();
            RefreshSelectedTarget();
        }

        /// <summary>
        /// Only the object choice changes, so the option lists stay as they are and only the target
        /// is reapplied.
        /// </summary>
        private void OnHardwareDropdownValueChanged(int value)
        {
            m_hardwareIndex = value;
            RefreshSelectedTarget();
        }

        /// <summary>
        /// Turns the two indices into the controller's RelativeToTargetObj: Origin gives the
        /// jobsite transform, and any other entry gives the chosen object of the chosen layer. For
        /// example, with two layers, m_relativeToIndex 2 gives the jobsite, while 1 with
        /// m_hardwareIndex 0 gives the first object of the second layer. An object index out of
        /// range leaves the previous target in place.
        /// </summary>
        private void RefreshSelectedTarget()
        {
            RiggingController rigController = IXTELIXSingleton<RiggingController>.Instance;

            // With an empty rigging list, no target is written and the edit panel is not notified.
            if (rigController.ActiveHookRiggingList.Count == 0)
                return;

            if (m_relativeToIndex > rigController.ActiveHookRiggingList.Count)
            {
                m_relativeToIndex = 0;
            }

            if (m_relativeToIndex == rigController.ActiveHookRiggingList.Count)
            {
                rigController.RelativeToTargetObj = Jobsite.Instance.transform;
            }
            else
            {
                List<BaseLogic> layersInTarget = rigController.ActiveHookRiggingList[m_relativeToIndex].LayerObjects;
                if (m_hardwareIndex < layersInTarget.Count)
                {
                    // Assigns only on a real change, so repeated refreshes do not rewrite the same
                    // transform.
                    if (rigController.RelativeToTargetObj != layersInTarget[m_hardwareIndex].transform)
                    {
                        rigController.RelativeToTargetObj = layersInTarget[m_hardwareIndex].transform;
                    }
                }
            }

            // The edit-rigging panel is told about the new target only while it is the open menu;
            // GetRiggingEditRigging returns null otherwise.
            if (RiggingMenu == RiggingMenus.EDIT_RIGGING && null != GetRiggingEditRigging())
            {
                GetRiggingEditRigging().SetRelativeToTarget();
            }
        }


        /// <summary>
        /// When the dialog is deactivated with unsaved changes and an active selection, the dirty
        /// flag is cleared and the selected objects are saved; the save result is ignored.
        /// </summary>
        protected override void OnDeactivated()
        {
            base.OnDeactivated();
            IRuntimeEditor editor = IOC.Resolve<IRuntimeEditor>();

            if (editor.IsDirty && editor.Selection.activeObject != null)
            {
                editor.IsDirty = false;
                editor.SaveAssets(editor.Selection.objects, result => { });
                return;
            }
        }

        /// <summary>
        /// Reverses what CreateEditor sets up: it destroys the editor instance, hides the Add
        /// Component root and detaches OnAddComponent. Each step checks for null first, so it can
        /// run when nothing was built.
        /// </summary>
        private void DestroyEditor()
        {
            if (m_editor != null)
            {
                Destroy(m_editor);
            }

            if (m_addComponentRoot != null)
            {
                m_addComponentRoot.SetActive(false);
            }

            if (m_addComponentControl != null)
            {
                m_addComponentControl.ComponentSelected -= OnAddComponent;
            }
        }

        /// <summary>
        /// Compares each object's runtime type with the type of the first object. It requires a
        /// non-empty array, because it reads objects[0] unconditionally. On a false result, type
        /// still holds the first object's type.
        /// </summary>
        private bool OfSameType(UnityEngine.Object[] objects, out Type type)
        {
            type = objects[0].GetType();
            for (int i = 1; i < objects.Length; ++i)
            {
                Type other = objects[i].GetType();
                if (type != other)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the editor for the current selection. It stops without an editor when the
        /// selection is empty, starts with null, mixes types, or is a GameObject that cannot be
        /// inspected. It also stops for materials that lack a shader or do not share one, and for
        /// types with no enabled editor. The new instance is parented under m_panel and moved to
        /// the start of its child order.
        /// </summary>
        private void CreateEditor()
        {
            DestroyEditor();

            if (Editor.Selection.activeObject == null)
            {
                return;
            }

            if (Editor.Selection.objects[0] == null)
            {
                return;
            }

            // Nulls are dropped only after element 0 was checked, so the filtered array keeps at
            // least one entry for OfSameType.
            UnityEngine.Object[] objects = Editor.Selection.objects.Where(o => o != null).ToArray();

            Type type;
            if (!OfSameType(objects, out type))
            {
                return;
            }

            ExposeToEditor exposeToEditor = null;
            // ExposeToEditor is looked up only for GameObject selections. For other types it stays
            // null, which also keeps the Add Component button hidden below.
            if (type == typeof(GameObject))
            {
                exposeToEditor = Editor.Selection.activeGameObject.GetComponent<ExposeToEditor>();
                if(exposeToEditor != null && !exposeToEditor.CanInspect)
                {
                    return;
                }
            }

            GameObject prefab;
            if (type == typeof(Material))
            {
                Material material = objects[0] as Material;
                if (material.shader == null)
                {
                    return;
                }
                Shader shader = material.shader;
                // Every selected material must share the first material's shader, because one
                // material editor is chosen per shader.
                for (int i = 0; i < objects.Length; ++i)
                {
                    if (((Material)objects[i]).shader != shader)
                    {
                        return;
                    }
                }

                prefab = m_editorsMap.GetMaterialEditor(material.shader, false);
            }
            else
            {
                if (!m_editorsMap.IsObjectEditorEnabled(type))
                {
                    return;
                }

                prefab = m_editorsMap.GetObjectEditor(type, false);
            }

            // A null prefab still falls through to the Add Component check, so the button can
            // appear without an editor.
            if (prefab != null)
            {
                m_editor = Instantiate(prefab);
                m_editor.transform.SetParent(m_panel, false);
                m_editor.transform.SetAsFirstSibling();
            }

            if(m_addComponentRoot != null)
            {
                // The button is offered for an exposed GameObject when no settings component
                // exists or its inspector settings allow it. The object must also not resolve to a
                // project asset item, unless no project service is available.
                if(exposeToEditor && (m_settingsComponent == null || m_settingsComponent.BuiltInWindowsSettings.Inspector.ShowAddComponentButton))
                {
                    IProject project = IOC.Resolve<IProject>();
                    if(project == null || project.ToAssetItem(Editor.Selection.activeGameObject) == null)
                    {
                        m_addComponentRoot.SetActive(true);
                        if (m_addComponentControl != null)
                        {
                            m_addComponentControl.ComponentSelected += OnAddComponent;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Adds the chosen component to every selected GameObject inside one undo record, so one
        /// undo reverts the whole batch. For each object, any type named by the component's
        /// RequireComponent attributes that the object lacks is added before the component itself.
        /// </summary>
        private void OnAddComponent(Type type)
        {
            IRuntimeEditor editor = IOC.Resolve<IRuntimeEditor>();
            editor.Undo.BeginRecord();
            foreach (GameObject go in editor.Selection.gameObjects)
            {
                ExposeToEditor exp = go.GetComponent<ExposeToEditor>();
                // GetCustomAttributes(true) includes inherited attributes, so requirements
                // declared on base classes are added as well.
                IEnumerable<RequireComponent> requireComponents = type.GetCustomAttributes(true).OfType<RequireComponent>();
                foreach (RequireComponent requireComponent in requireComponents)
                {
                    if (requireComponent.m_Type0 != null && go.GetComponent(requireComponent.m_Type0) == null)
                    {
                        editor.Undo.AddComponent(exp, requireComponent.m_Type0);
                    }

                    if (requireComponent.m_Type1 != null && go.GetComponent(requireComponent.m_Type1) == null)
                    {
                        editor.Undo.AddComponent(exp, requireComponent.m_Type1);
                    }

                    if (requireComponent.m_Type2 != null && go.GetComponent(requireComponent.m_Type2) == null)
                    {
                        editor.Undo.AddComponent(exp, requireComponent.m_Type2);
                    }
                }
                editor.Undo.AddComponent(exp, type);
            }
            editor.Undo.EndRecord();
        }

        /// <summary>
        /// Each getter below returns its panel component only while its own menu is open, and null
        /// for any other menu, so callers must null-check the result.
        /// </summary>
        public RiggingDimensionsPanelManager GetRiggingDimensionsPanelManager()
        {
            if (RiggingMenu == RiggingMenus.DIMENSION_SETTINGS)
            {
                return activeMenu.GetComponent<RiggingDimensionsPanelManager>();
            }

            return null;
        }

        public RiggingDetailsPanelManager GetRiggingDetailsPanelManager()
        {
            if (RiggingMenu == RiggingMenus.RIGGING_DETAILS)
            {
                return activeMenu.GetComponent<RiggingDetailsPanelManager>();
            }

            return null;
        }

        public RiggingHardwarePanelManager GetRiggingHardwarePanelManager()
        {
            if (RiggingMenu == RiggingMenus.RIGGING_HARDWARE)
            {
                return activeMenu.GetComponent<RiggingHardwarePanelManager>();
            }

            return null;
        }

        public RiggingEditRiggingPanelManager GetRiggingEditRigging()
        {
            if (RiggingMenu == RiggingMenus.EDIT_RIGGING)
            {
                return activeMenu.GetComponent<RiggingEditRiggingPanelManager>();
            }

            return null;
        }

        /// <summary>
        /// Routes a clicked object to a panel. While menus are locked, the current menu is kept and
        /// only the edit-rigging, hardware or jobsite panel is updated; other menus ignore the
        /// object. When unlocked, a rigging object opens EDIT_RIGGING unless the hardware menu is
        /// already showing, and a plain object opens EDIT_JOBSITE.
        /// </summary>
        public void CheckAndOpenMenu(ObjectDataDisplay objectDataDisplay)
        {
            if (MenusLocked || MenusLockedOverride)
            {
                switch (RiggingMenu)
                {
                    case RiggingMenus.EDIT_RIGGING:
                        activeMenu.GetComponent<RiggingEditRiggingPanelManager>().CheckAndOpenMenu(objectDataDisplay);
                        break;
                    case RiggingMenus.RIGGING_HARDWARE:
                        activeMenu.GetComponent<RiggingHardwarePanelManager>().UpdatePanel(objectDataDisplay);
                        break;
                    case RiggingMenus.EDIT_JOBSITE:
                        activeMenu.GetComponent<RiggingEditObjectPanelManager>().UpdatePanel(objectDataDisplay);
                        break;
                    default:
                        break;
                }

                return;
            }

            if (objectDataDisplay != null)
            {
                if (objectDataDisplay.gameObject.GetComponent<BaseLogic>() != null)
                {
                    if (RiggingMenu == RiggingMenus.RIGGING_HARDWARE)
                    {
                        activeMenu.GetComponent<RiggingHardwarePanelManager>().UpdatePanel(objectDataDisplay);
                        return;
                    }
                    // On a change, the setter swaps activeMenu through SetActiveMenu, so the
                    // GetComponent call on the next line reads the new panel.
                    RiggingMenu = RiggingMenus.EDIT_RIGGING;
                    activeMenu.GetComponent<RiggingEditRiggingPanelManager>().CheckAndOpenMenu(objectDataDisplay);
                }
                else if (objectDataDisplay.gameObject.GetComponent<BasicObjectLogic>() != null)
                {
                    RiggingMenu = RiggingMenus.EDIT_JOBSITE;
                    activeMenu.GetComponent<RiggingEditObjectPanelManager>().UpdatePanel(objectDataDisplay);
                }
            }
        }

        /// <summary>
        /// Utilized when switching between real objects
        /// </summary>
        /// <param name="objectDataDisplay"></param>
        public void CheckAndUpdatePanels(ObjectDataDisplay objectDataDisplay)
        {
            // Routing runs first, so GlobalSettings.ActivePanelManager, which SetActiveMenu
            // replaces on a switch, already points at the right panel when it is updated.
            CheckAndOpenMenu(objectDataDisplay);

            if (GlobalSettings.ActivePanelManager != null)
            {
                GlobalSettings.ActivePanelManager.UpdatePanel(objectDataDisplay);
                Utilities.ApplyColors();
            }

            // Hardware toggles are refreshed only while the dimension settings menu is open.
            if (null != GetRiggingDimensionsPanelManager())
            {
                GetRiggingDimensionsPanelManager().UpdateHardwareToggles();
            }
        }

        /// <summary>
        /// Utilized when moving an object that would otherwise call UpdatePanel
        /// </summary>
        /// <param name="bTransformOnly"></param>
        public void CheckAndUpdateEditorValues(bool bTransformOnly = false)
        {
            // Forwards to the current panel manager, if there is one, without switching menus.
            if (GlobalSettings.ActivePanelManager != null)
            {
                GlobalSettings.ActivePanelManager.UpdateEditorValues(bTransformOnly);
            }
        }

        public void OnEndEditUpdateEditorValues(bool bTransformOnly = false)
        {
            if (GlobalSettings.ActivePanelManager != null)
            {
                GlobalSettings.ActivePanelManager.OnEndEditUpdateEditorValues(bTransformOnly);
            }
        }


        public void CheckAndClearPanels()
        {
            if (GlobalSettings.ActivePanelManager != null)
            {
                GlobalSettings.ActivePanelManager.ClearPanel();
            }
        }

        /// <summary>
        /// Switches menus by integer index, but only inside the rigging designer sub-app and only
        /// when the index differs from the current menu. For example, index 4 casts to
        /// RIGGING_HARDWARE.
        /// </summary>
        public virtual void SetMenuIndex(int index)
        {
            if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner && index != (int)RiggingMenu)
            {
                RiggingMenu = (RiggingMenus)index;
            }
        }

        /// <summary>
        /// Replaces the shown panel with a fresh instance of the prefab for RiggingMenu and selects
        /// the matching button. If the panel has a PanelManager, it is initialised and becomes the
        /// global active one. Colours are reapplied, and finally the layer section's visibility is
        /// set. A menu that IsPermanentMenu reports as permanent is hidden rather than destroyed;
        /// in both cases the field then drops its reference.
        /// </summary>
        public void SetActiveMenu()
        {
            if (IsPermanentMenu())
            {
                activeMenu.SetActive(false);
            }
            else if (activeMenu != null)
            {
                // The replaced menu is hidden at once too, so its editors stop reading the rig a
                // switch (such as opening a plan) is about to clear.
                activeMenu.SetActive(false);
                Utilities.DestroyObject(activeMenu);
            }

            activeMenu = null;
            activeMenu = Instantiate(menuPrefabs[(int)RiggingMenu], m_panel);
            aButtonGroup.OnSelectMenu((int)RiggingMenu);

            if (null != activeMenu)
            {
                activeMenu.transform.localScale = Vector3.one;
                activeMenu.SetActive(true);
                PanelManager panelManager = activeMenu.GetComponent<PanelManager>();
                if (panelManager != null)
                {
                    panelManager.Init();
                    GlobalSettings.ActivePanelManager = panelManager;
                }
                Utilities.ApplyColors();
            }

            // Only EDIT_RIGGING shows the rigging layer section, reached through the scene
            // manager's RDMenuDialog. The details and edit-rigging menus also raise the
            // pre-engineered warning.
            switch(RiggingMenu)
            {
                case RiggingMenus.RIGGING_DETAILS:
                    PreEngineeredActiveWarning();

                    IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.RiggingLayerSection.SetActive(false, false);
                    break;
                case RiggingMenus.EDIT_RIGGING:
                    PreEngineeredActiveWarning();

                    IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.RiggingLayerSection.SetActive(true, false);
                    break;
                case RiggingMenus.RIGGING_HARDWARE:
                    IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.RiggingLayerSection.SetActive(false, false);
                    break;
                default:
                    IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.RiggingLayerSection.SetActive(false, false);
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the current menu from its prefab without the extra steps SetActiveMenu takes:
        /// there is no hiding first, no button selection, no permanent-menu check, no warning and
        /// no layer-section change. The panel's state is reset while the menu stays the same.
        /// </summary>
        public void ReloadActiveMenu()
        {
            Utilities.DestroyObject(activeMenu);

            activeMenu = null;
            activeMenu = Instantiate(menuPrefabs[(int)RiggingMenu], m_panel);

            if (null != activeMenu)
            {
                activeMenu.transform.localScale = Vector3.one;
                activeMenu.SetActive(true);
                PanelManager panelManager = activeMenu.GetComponent<PanelManager>();
                if (panelManager != null)
                {
                    panelManager.Init();
                    GlobalSettings.ActivePanelManager = panelManager;
                }
                Utilities.ApplyColors();
            }
        }
    }
}
