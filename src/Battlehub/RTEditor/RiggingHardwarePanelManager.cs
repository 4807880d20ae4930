/*
 * Edits the rigging hardware attached to the selected object's rigging layer and lists the weight
 * breakdown for the active hook. UpdatePanel hands in an ObjectDataDisplay, and the property
 * setter derives the selected object, its BaseLogic and its RiggingLayer from RiggingController.
 * UpdateEditorValues then refreshes which above and below slots are visible, rebuilds the hardware
 * sub-menus from what the layer stores, and schedules a rebuild of the weight list. Editing a
 * slot's enum rebuilds that slot's sub-menu or clears the layer's hardware there. While a layer is
 * shown, some dimension lines are forced visible, and their previous flags are kept in
 * prevDimensionstates until ClearPanel or OnDestroy writes them back.
 */
using System.Collections.Generic;
using Battlehub.RTCommon;
using Rigging;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    public class RiggingHardwarePanelManager : PanelManager
    {
        /// <summary>
        /// One saved visibility flag of an object's dimension container, keyed by name.
        /// SetDimensionsActive(false) writes the value back only when dimensionName is
        /// "isHeightDepthVisible", "isLengthVisible" or "isWidthVisible"; any other name only
        /// triggers the redraw.
        /// </summary>
        public class SaveDimensions
        {
            public string dimensionName;
            public bool state;
            public GameObject obj;

            public SaveDimensions(string dimensionName, bool state, GameObject obj)
            {
                this.dimensionName = dimensionName;
                this.state = state;
                this.obj = obj;
            }
        }

        /// <summary>
        /// Filled only while empty, so it holds the flags as they were before the first forced
        /// change and keeps them until it is cleared during a restore.
        /// </summary>
        private List<SaveDimensions> prevDimensionstates = new List<SaveDimensions>();
        private GameObject overlayPanel;
        private ObjectDataDisplay objectDataDisplay;

        /// <summary>
        /// Setting this property also sets SelectedObj, OriginalBaseLogic and RiggingLayer, so
        /// those three always describe the last assigned display. A null value throws on reading
        /// .gameObject, so callers must pass a live display.
        /// </summary>
        private ObjectDataDisplay ObjectDataDisplay
        {
            get
            {
                return objectDataDisplay;
            }

            set
            {
                objectDataDisplay = value;
                SelectedObj = objectDataDisplay.gameObject;
                OriginalBaseLogic = SelectedObj.GetComponent<BaseLogic>();
                // The cached layer is compared again with the controller's answer in
                // UpdateActiveLayer, which picks up a layer change for the same BaseLogic.
                RiggingLayer = IXTELIXSingleton<RiggingController>.Instance.GetRiggingLayer(OriginalBaseLogic);
            }
        }

        private GameObject SelectedObj { get; set; }
        private BaseLogic OriginalBaseLogic { get; set; }

        private RiggingLayer RiggingLayer { get; set; }
        public RiggingObjectsDropdownMenu riggingObjectsDropdownMenu = null;

        [SerializeField]
        private GameObject TitleHeader = null;

        [Header("Layers")]
        public GameObject aboveObject3Menu = null;
        [SerializeField]
        private EnumEditor m_AboveObject3Shape = null;
        /// <summary>
        /// Each slot's shape is bound to its EnumEditor in CreateProperties; NONE means the slot
        /// has no hardware menu.
        /// </summary>
        private RiggingHardwareDTOPanelManager.DTOType aboveObject3Shape = RiggingHardwareDTOPanelManager.DTOType.NONE;
        public RiggingHardwareDTOPanelManager.DTOType AboveObject3Shape { get => aboveObject3Shape; set => aboveObject3Shape = value; }
        public Transform aboveObject3MenuContainer = null;

        [Space(5f)]
        public GameObject aboveObject2Menu = null;
        [SerializeField]
        private EnumEditor m_AboveObject2Shape = null;
        private RiggingHardwareDTOPanelManager.DTOType aboveObject2Shape = RiggingHardwareDTOPanelManager.DTOType.NONE;
        public RiggingHardwareDTOPanelManager.DTOType AboveObject2Shape { get => aboveObject2Shape; set => aboveObject2Shape = value; }
        public Transform aboveObject2MenuContainer = null;

        [Space(5f)]
        public GameObject aboveObject1Menu = null;
        [SerializeField]
        private EnumEditor m_AboveObject1Shape = null;
        private RiggingHardwareDTOPanelManager.DTOType aboveObject1Shape = RiggingHardwareDTOPanelManager.DTOType.NONE;
        public RiggingHardwareDTOPanelManager.DTOType AboveObject1Shape { get => aboveObject1Shape; set => aboveObject1Shape = value; }
        public Transform aboveObject1MenuContainer = null;

        [Space(20f)]
        [SerializeField]
        private TextMeshProUGUI layerName = null;
        /// <summary>
        /// Reads and writes the TextMeshPro label directly, so layerName must be assigned in the
        /// inspector.
        /// </summary>
        public string LayerName { get => layerName.text; set => layerName.text = value; }
        public Transform middleObjectMenuContainer = null;

        [Space(20f)]
        public GameObject belowObject1Menu = null;
        [SerializeField]
        private EnumEditor m_BelowObject1Shape = null;
        private RiggingHardwareDTOPanelManager.DTOType belowObject1Shape = RiggingHardwareDTOPanelManager.DTOType.NONE;
        public RiggingHardwareDTOPanelManager.DTOType BelowObject1Shape { get => belowObject1Shape; set => belowObject1Shape = value; }
        public Transform belowObject1MenuContainer = null;

        [Space(5f)]
        public GameObject belowObject2Menu = null;
        [SerializeField]
        private EnumEditor m_BelowObject2Shape = null;
        private RiggingHardwareDTOPanelManager.DTOType belowObject2Shape = RiggingHardwareDTOPanelManager.DTOType.NONE;
        public RiggingHardwareDTOPanelManager.DTOType BelowObject2Shape { get => belowObject2Shape; set => belowObject2Shape = value; }
        public Transform belowObject2MenuContainer = null;

        [Space(5f)]
        public GameObject belowObject3Menu = null;
        [SerializeField]
        private EnumEditor m_BelowObject3Shape = null;
        private RiggingHardwareDTOPanelManager.DTOType belowObject3Shape = RiggingHardwareDTOPanelManager.DTOType.NONE;
        public RiggingHardwareDTOPanelManager.DTOType BelowObject3Shape { get => belowObject3Shape; set => belowObject3Shape = value; }

        public Transform belowObject3MenuContainer = null;

        public GameObject RiggingListTitlePrefab = null;
        [FormerlySerializedAs("RiggingListLightPrefab")]
        public GameObject RiggingListPrefab = null;
        public Color RiggingListLightColor;
        public Color RiggingListDarkColor;
        public GameObject RiggingListContainer = null;
        /// <summary>
        /// The three weight fields are rebuilt on each list refresh: totalRiggingWeight sums every
        /// non-load entry and loadWeight holds the load entry.
        /// </summary>
        float totalRiggingWeight = 0;
        private float totalLoadWeight;
        float loadWeight;
        /// <summary>
        /// List entries in creation order, including the bold total rows; SetEntryColors alternates
        /// colors by this order.
        /// </summary>
        private List<GameObject> addedRiggingListItems = new List<GameObject>();

        /// <summary>
        /// Objects on the selected object's layer, minus the selected one, that receive outlines.
        /// </summary>
        private List<GameObject> objsInRenderer = new List<GameObject>();

        /// <summary>
        /// Binds each slot's EnumEditor to its shape property. The three above editors share one
        /// localization key and the three below editors share another.
        /// </summary>
        public override void CreateProperties()
        {
            base.CreateProperties();
            m_AboveObject3Shape.CreateProperty(this, x => AboveObject3Shape, "ID_RTEditor_RiggingHardwarePanel_AboveObject3Name", "");
            m_AboveObject2Shape.CreateProperty(this, x => AboveObject2Shape, "ID_RTEditor_RiggingHardwarePanel_AboveObject3Name", "");
            m_AboveObject1Shape.CreateProperty(this, x => AboveObject1Shape, "ID_RTEditor_RiggingHardwarePanel_AboveObject3Name", "");

            m_BelowObject1Shape.CreateProperty(this, x => BelowObject1Shape, "ID_RTEditor_RiggingHardwarePanel_BelowObject3Name", "");
            m_BelowObject2Shape.CreateProperty(this, x => BelowObject2Shape, "ID_RTEditor_RiggingHardwarePanel_BelowObject3Name", "");
            m_BelowObject3Shape.CreateProperty(this, x => BelowObject3Shape, "ID_RTEditor_RiggingHardwarePanel_BelowObject3Name", "");
        }

        private void Awake()
        {
            // Resolving localization here puts it in place before Init builds the properties.
            m_localization = IOC.Resolve<ILocalization>();
        }

        /// <summary>
        /// Order matters: properties must exist before their editors get end-edit listeners, and
        /// ClearPanel resets the layer, menus and dimension flags before a selection is loaded. The
        /// weight list is scheduled even when nothing is selected.
        /// </summary>
        public override void Init()
        {
            base.Init();
            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();

            // Find returns null when no selected object has a BaseLogic, and the panel then stays
            // cleared.
            GameObject firstObjectWithBaselogic = IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects.Find(x => x.GetComponent<BaseLogic>() != null);

            if (firstObjectWithBaselogic != null)
            {
                UpdatePanel(firstObjectWithBaselogic.GetComponent<ObjectDataDisplay>());
            }
            UpdateRiggingList();
        }

        public void OnDestroy()
        {
            // When the app is quitting or changing scenes the outlines and dimension flags are
            // left alone; otherwise both are undone.
            if (Utilities.appIsQuitting || Utilities.changingScenes)
            {
                return;
            }
            ClearMyLayer();
            SetDimensionsActive(false);
        }

        /// <summary>
        /// With false, restores every saved flag, redraws and empties the list; with true, forces
        /// the current layer's dimension lines visible and saves the old flags first.
        /// </summary>
        private void SetDimensionsActive(bool bActive)
        {
            if (!bActive)
            {
                // Each saved entry is written back to its own object, then that object redraws
                // with scale handles and refreshes its container state.
                for (int i = 0; i < prevDimensionstates.Count; i++)
                {
                    if (prevDimensionstates[i].dimensionName == "isHeightDepthVisible")
                    {
                        prevDimensionstates[i].obj.GetComponent<ObjectDataDisplay>().DimensionsContainer.isHeightDepthVisible = prevDimensionstates[i].state;
                    }
                    else if (prevDimensionstates[i].dimensionName == "isLengthVisible")
                    {
                        prevDimensionstates[i].obj.GetComponent<ObjectDataDisplay>().DimensionsContainer.isLengthVisible = prevDimensionstates[i].state;
                    }
                    else if (prevDimensionstates[i].dimensionName == "isWidthVisible")
                    {
                        prevDimensionstates[i].obj.GetComponent<ObjectDataDisplay>().DimensionsContainer.isWidthVisible = prevDimensionstates[i].state;
                    }

                    prevDimensionstates[i].obj.GetComponent<ObjectDataDisplay>().DrawDimensions(ObjectDataDisplay.HandleType.SCALE);
                    prevDimensionstates[i].obj.GetComponent<ObjectDataDisplay>().DimensionsContainer.UpdateContainerState(prevDimensionstates[i].obj);
                }

                // Emptying the list lets the next true call capture fresh flags for whichever
                // layer is then shown.
                prevDimensionstates.Clear();

                return;
            }

            // Hoist line layers get no dimension changes; every other layer type has its height
            // and depth forced on.
            if (RiggingLayer != null && RiggingLayer.LayerDescription != BaseLogic.LayerType.HOIST_LINE)
            {
                // Defaults to the layer's first object and switches to the one matching
                // OriginalBaseLogic if present; the layer must have at least one object or
                // indexing throws.
                ObjectDataDisplay layerToModify = RiggingLayer.LayerObjects[0].GetComponent<ObjectDataDisplay>();

                for (int i = 0; i < RiggingLayer.LayerObjects.Count; i++)
                {
                    if (RiggingLayer.LayerObjects[i] == OriginalBaseLogic)
                    {
                        layerToModify = RiggingLayer.LayerObjects[i].GetComponent<ObjectDataDisplay>();
                    }
                }

                ObjectDataDimensionsContainer dimensionsContainer = layerToModify.DimensionsContainer;


                // UpdateEditorValues calls this repeatedly, and saving only when the list is empty
                // keeps the forced true values from replacing the real originals.
                if (prevDimensionstates.Count == 0)
                {
                    // Spreader bar and snatch block layers also force width, and load layers force
                    // length. A spreader bar layer therefore stores two entries: height/depth and
                    // width.
                    prevDimensionstates.Add(new SaveDimensions("isHeightDepthVisible", dimensionsContainer.isHeightDepthVisible, layerToModify.gameObject));
                    layerToModify.DimensionsContainer.isHeightDepthVisible = true;
                    if (RiggingLayer.LayerDescription == BaseLogic.LayerType.SPREADER_BAR || RiggingLayer.LayerDescription == BaseLogic.LayerType.SNATCH_BLOCK)
                    {
                        prevDimensionstates.Add(new SaveDimensions("isWidthVisible", dimensionsContainer.isWidthVisible, layerToModify.gameObject));
                        layerToModify.DimensionsContainer.isWidthVisible = true;
                    }
                    else if (RiggingLayer.LayerDescription == BaseLogic.LayerType.HOIST_LINE || RiggingLayer.LayerDescription == BaseLogic.LayerType.LOAD)
                    {
                        prevDimensionstates.Add(new SaveDimensions("isLengthVisible", dimensionsContainer.isLengthVisible, layerToModify.gameObject));
                        layerToModify.DimensionsContainer.isLengthVisible = true;
                    }
                }
                layerToModify.DrawDimensions(ObjectDataDisplay.HandleType.SCALE);
                layerToModify.DimensionsContainer.UpdateContainerState(layerToModify.gameObject);
            }
        }

        public void UpdateActiveLayer()
        {
            // If panel change
            if (RiggingLayer != null && RiggingLayer != IXTELIXSingleton<RiggingController>.Instance.GetRiggingLayer(OriginalBaseLogic))
            {
                SetDimensionsActive(false);
                ClearMenu();
                RiggingLayer = IXTELIXSingleton<RiggingController>.Instance.GetRiggingLayer(OriginalBaseLogic);
            }

            // With no layer the label is emptied, and all six slot rows are hidden below because
            // every condition requires a layer.
            if (RiggingLayer == null)
            {
                LayerName = "";
            }
            else
            {
                SetDimensionsActive(true);
                LayerName = OriginalBaseLogic.MyDisplayName;
                // Called on each refresh; AddHardwareMenu destroys a container's children before
                // building, so menus do not stack.
                LoadActiveHardwareMenus();
            }

            // Above rows need an active hook and a layer other than hoist line; below rows need an
            // active hook and a layer that is neither load nor snatch block. A snatch block layer
            // with an active hook shows only the three above rows.
            aboveObject1Menu.SetActive(IXTELIXSingleton<RiggingController>.Instance.ActiveHook != null && RiggingLayer != null && RiggingLayer.LayerDescription != BaseLogic.LayerType.HOIST_LINE);
            aboveObject2Menu.SetActive(IXTELIXSingleton<RiggingController>.Instance.ActiveHook != null && RiggingLayer != null && RiggingLayer.LayerDescription != BaseLogic.LayerType.HOIST_LINE);
            aboveObject3Menu.SetActive(IXTELIXSingleton<RiggingController>.Instance.ActiveHook != null && RiggingLayer != null && RiggingLayer.LayerDescription != BaseLogic.LayerType.HOIST_LINE);

            belowObject1Menu.SetActive(IXTELIXSingleton<RiggingController>.Instance.ActiveHook != null && RiggingLayer != null && RiggingLayer.LayerDescription != BaseLogic.LayerType.LOAD && RiggingLayer.LayerDescription != BaseLogic.LayerType.SNATCH_BLOCK);
            belowObject2Menu.SetActive(IXTELIXSingleton<RiggingController>.Instance.ActiveHook != null && RiggingLayer != null && RiggingLayer.LayerDescription != BaseLogic.LayerType.LOAD && RiggingLayer.LayerDescription != BaseLogic.LayerType.SNATCH_BLOCK);
            belowObject3Menu.SetActive(IXTELIXSingleton<RiggingController>.Instance.ActiveHook != null && RiggingLayer != null && RiggingLayer.LayerDescription != BaseLogic.LayerType.LOAD && RiggingLayer.LayerDescription != BaseLogic.LayerType.SNATCH_BLOCK);
        }

        /// <summary>
        /// Destroys the sub-menus in all seven containers and resets the six shapes to NONE; the
        /// hardware stored on the rigging layer is not touched.
        /// </summary>
        public void ClearMenu()
        {
            Utilities.DestroyChildren(aboveObject3MenuContainer.gameObject);
            Utilities.DestroyChildren(aboveObject2MenuContainer.gameObject);
            Utilities.DestroyChildren(aboveObject1MenuContainer.gameObject);
            Utilities.DestroyChildren(middleObjectMenuContainer.gameObject);
            Utilities.DestroyChildren(belowObject1MenuContainer.gameObject);
            Utilities.DestroyChildren(belowObject2MenuContainer.gameObject);
            Utilities.DestroyChildren(belowObject3MenuContainer.gameObject);
            AboveObject1Shape = RiggingHardwareDTOPanelManager.DTOType.NONE;
            AboveObject2Shape = RiggingHardwareDTOPanelManager.DTOType.NONE;
            AboveObject3Shape = RiggingHardwareDTOPanelManager.DTOType.NONE;
            BelowObject1Shape = RiggingHardwareDTOPanelManager.DTOType.NONE;
            BelowObject2Shape = RiggingHardwareDTOPanelManager.DTOType.NONE;
            BelowObject3Shape = RiggingHardwareDTOPanelManager.DTOType.NONE;

        }

        /// <summary>
        /// Turns the type string stored on a hardware model into a DTOType member.
        /// </summary>
        RiggingHardwareDTOPanelManager.DTOType GetActiveType(string activeTypeName)
        {
            // Lifting Lug is stored as "Lifting Lug", but the DTOType member is Lifting_Lug
            activeTypeName = activeTypeName == "Lifting Lug" ? "Lifting_Lug" : activeTypeName;
            // A null or empty type maps to NONE, so an unset slot shows no menu.
            activeTypeName = string.IsNullOrEmpty(activeTypeName) ? RiggingHardwareDTOPanelManager.DTOType.NONE.ToString() : activeTypeName;

            // Enum.Parse matches member names case-sensitively, so any other string that is not an
            // exact member name throws ArgumentException.
            return (RiggingHardwareDTOPanelManager.DTOType)System.Enum.Parse(typeof(RiggingHardwareDTOPanelManager.DTOType), activeTypeName);
        }

        /// <summary>
        /// Requires RiggingLayer to be set, which UpdateActiveLayer ensures. Slots are built top to
        /// bottom, and only slots holding a hardware model get a menu.
        /// </summary>
        void LoadActiveHardwareMenus()
        {
            if (RiggingLayer.aboveObject3 != null)
            {
                AboveObject3Shape = GetActiveType(RiggingLayer.aboveObject3.type);
                AddHardwareMenu(aboveObject3MenuContainer, AboveObject3Shape, RiggingHardwareDTOPanelManager.HardwareLayer.ABOVE_LAYER_3);
            }
            if (RiggingLayer.aboveObject2 != null)
            {
                AboveObject2Shape = GetActiveType(RiggingLayer.aboveObject2.type);
                AddHardwareMenu(aboveObject2MenuContainer, AboveObject2Shape, RiggingHardwareDTOPanelManager.HardwareLayer.ABOVE_LAYER_2);
            }
            if (RiggingLayer.aboveObject1 != null)
            {
                AboveObject1Shape = GetActiveType(RiggingLayer.aboveObject1.type);
                AddHardwareMenu(aboveObject1MenuContainer, AboveObject1Shape, RiggingHardwareDTOPanelManager.HardwareLayer.ABOVE_LAYER_1);
            }
            // The middle container is rebuilt every time, but only sling layers put a menu in it.
            AddHardwareMiddleMenu(middleObjectMenuContainer, RiggingHardwareDTOPanelManager.HardwareLayer.MIDDLE_LAYER);
            if (RiggingLayer.belowObject1 != null)
            {
                BelowObject1Shape = GetActiveType(RiggingLayer.belowObject1.type);
                AddHardwareMenu(belowObject1MenuContainer, BelowObject1Shape, RiggingHardwareDTOPanelManager.HardwareLayer.BELOW_LAYER_1);
            }
            if (RiggingLayer.belowObject2 != null)
            {
                BelowObject2Shape = GetActiveType(RiggingLayer.belowObject2.type);
                AddHardwareMenu(belowObject2MenuContainer, BelowObject2Shape, RiggingHardwareDTOPanelManager.HardwareLayer.BELOW_LAYER_2);
            }
            if (RiggingLayer.belowObject3 != null)
            {
                BelowObject3Shape = GetActiveType(RiggingLayer.belowObject3.type);
                AddHardwareMenu(belowObject3MenuContainer, BelowObject3Shape, RiggingHardwareDTOPanelManager.HardwareLayer.BELOW_LAYER_3);
            }
        }

        /// <summary>
        /// Clears the layer and BaseLogic first so the UpdateActiveLayer call below hides every
        /// slot row and empties the label. Restoring dimensions works from the saved list, so it
        /// does not need the layer.
        /// </summary>
        public override void ClearPanel()
        {
            base.ClearPanel();
            // SelectedObj and the cached display are left unchanged here; only the layer and
            // BaseLogic are cleared.
            RiggingLayer = null;
            OriginalBaseLogic = null;
            SetDimensionsActive(false);
            riggingObjectsDropdownMenu.UpdateSelection(null, true);
            ClearMenu();
            UpdateActiveLayer();
            ClearMyLayer();
        }

        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            base.UpdatePanel(_objectDataDisplay);
            // A different display clears the panel first so the previous layer's dimension flags
            // are restored before the setter caches the new layer.
            if (ObjectDataDisplay != _objectDataDisplay)
            {
                ClearPanel();
            }
            ObjectDataDisplay = _objectDataDisplay;
            riggingObjectsDropdownMenu.UpdateSelection(_objectDataDisplay.GetComponent<BaseLogic>(), false);
            // Outlining is passed to FunctionDelayer with zero delay instead of running inline.
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(SelectAllOnMyLayer, 0);
            UpdateActiveEditors();
            UpdateEditorValues();
        }

        /// <summary>
        /// Outlines every object on the current layer except the selected one; an empty or missing
        /// layer adds nothing.
        /// </summary>
        void SelectAllOnMyLayer()
        {
            if (RiggingLayer != null && RiggingLayer.GetLayerGameObjects().Count > 0)
            {
                objsInRenderer = RiggingLayer.GetLayerGameObjects();
                // Removing the selected object keeps it out of the outlined set.
                objsInRenderer.Remove(ObjectDataDisplay.gameObject);

                IXTELIXSingleton<A1ABHEventController>.Instance.AddOutlines(objsInRenderer);
            }
        }

        void ClearMyLayer()
        {
            // Called from ClearPanel and OnDestroy so outlines from a previous selection do not
            // remain.
            IXTELIXSingleton<A1ABHEventController>.Instance.RemoveOutlines();
        }

        public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
        }

        /// <summary>
        /// Returns before any refresh until a display has been assigned, so a panel with no
        /// selection never rebuilds its layer view or list from here.
        /// </summary>
        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            if (ObjectDataDisplay == null)
            {
                return;
            }
            base.UpdateEditorValues(bTransformOnly);
            UpdateActiveLayer();
            UpdateRiggingList();
        }

        /// <summary>
        /// Each listener rebuilds only its own slot from the shape property bound to that editor in
        /// CreateProperties.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
            m_AboveObject3Shape.transform.OnEndEditListenerToEnumField(() =>
            {
                AddHardwareMenu(aboveObject3MenuContainer, AboveObject3Shape, RiggingHardwareDTOPanelManager.HardwareLayer.ABOVE_LAYER_3);
            });

            m_AboveObject2Shape.transform.OnEndEditListenerToEnumField(() =>
            {
                AddHardwareMenu(aboveObject2MenuContainer, AboveObject2Shape, RiggingHardwareDTOPanelManager.HardwareLayer.ABOVE_LAYER_2);
            });

            m_AboveObject1Shape.transform.OnEndEditListenerToEnumField(() =>
            {
                AddHardwareMenu(aboveObject1MenuContainer, AboveObject1Shape, RiggingHardwareDTOPanelManager.HardwareLayer.ABOVE_LAYER_1);
            });

            m_BelowObject1Shape.transform.OnEndEditListenerToEnumField(() =>
            {
                AddHardwareMenu(belowObject1MenuContainer, BelowObject1Shape, RiggingHardwareDTOPanelManager.HardwareLayer.BELOW_LAYER_1);
            });

            m_BelowObject2Shape.transform.OnEndEditListenerToEnumField(() =>
            {
                AddHardwareMenu(belowObject2MenuContainer, BelowObject2Shape, RiggingHardwareDTOPanelManager.HardwareLayer.BELOW_LAYER_2);
            });

            m_BelowObject3Shape.transform.OnEndEditListenerToEnumField(() =>
            {
                AddHardwareMenu(belowObject3MenuContainer, BelowObject3Shape, RiggingHardwareDTOPanelManager.HardwareLayer.BELOW_LAYER_3);
            });
        }

        /// <summary>
        /// Replaces the sub-menu in one slot container. Sling types build nothing here because
        /// slings appear in the middle menu, and their stored hardware is left as it is.
        /// </summary>
        void AddHardwareMenu(Transform parent, RiggingHardwareDTOPanelManager.DTOType hardwareType, RiggingHardwareDTOPanelManager.HardwareLayer layer)
        {
            // When a slot with an open menu is set to NONE, that menu's SetToNone runs before the
            // menu is destroyed.
            if (hardwareType == RiggingHardwareDTOPanelManager.DTOType.NONE && parent.transform.childCount > 0)
            {
                parent.transform.GetComponentInChildren<RiggingHardwareDTOPanelManager>().SetToNone();
            }
            Utilities.DestroyChildren(parent.gameObject);

            if (hardwareType != RiggingHardwareDTOPanelManager.DTOType.Sling)
            {
                // Don't want to create a menu if set to NONE
                if (hardwareType != RiggingHardwareDTOPanelManager.DTOType.NONE)
                {
                    // The menu prefab is loaded from Resources; type and layer are assigned before
                    // Init so Init sees the slot it edits.
                    GameObject newAccess = Instantiate(UnityEngine.Resources.Load("RiggingHardware/RiggingHardwareMenu") as GameObject, parent);
                    newAccess.GetComponent<RiggingHardwareDTOPanelManager>().hardwareType = hardwareType;
                    newAccess.GetComponent<RiggingHardwareDTOPanelManager>().hardwareLayer = layer;
                    newAccess.GetComponent<RiggingHardwareDTOPanelManager>().Init(ObjectDataDisplay);
                }
                // Otherwise clear the hardware at this layer
                else
                {
                    // Choosing NONE removes the hardware from the layer itself, so it drops out of
                    // the weight list on the next rebuild.
                    RiggingLayer.SetHardwareAtLayer(layer, null);
                }
            }
        }

        /// <summary>
        /// Always empties the container; only a SLINGS layer gets a middle menu, and it is always
        /// of type Sling.
        /// </summary>
        void AddHardwareMiddleMenu(Transform parent, RiggingHardwareDTOPanelManager.HardwareLayer layer)
        {
            Utilities.DestroyChildren(parent.gameObject);

            if (RiggingLayer.LayerDescription == BaseLogic.LayerType.SLINGS)
            {
                GameObject newAccess = Instantiate(UnityEngine.Resources.Load("RiggingHardware/RiggingHardwareMiddleMenu") as GameObject, parent);
                newAccess.GetComponent<RiggingHardwareDTOMiddlePanelManager>().hardwareType = RiggingHardwareDTOPanelManager.DTOType.Sling;
                newAccess.GetComponent<RiggingHardwareDTOMiddlePanelManager>().hardwareLayer = layer;
                newAccess.GetComponent<RiggingHardwareDTOMiddlePanelManager>().Init(ObjectDataDisplay);
            }
        }

        public void UpdateRiggingList()
        {
            // The rebuild runs through FunctionDelayer with zero delay; each run starts from
            // scratch, so several requests do not duplicate rows.
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(DelayedUpdateRiggingList, 0);
        }

        public void DelayedUpdateRiggingList()
        {
            // Old rows are destroyed and both totals reset before rows are added again.
            Utilities.DestroyObjectsInList(addedRiggingListItems);
            totalRiggingWeight = 0;
            loadWeight = 0;

            CreateHookWeights();
            CreateHardwareWeights();
            CreateSlingWeights();
            CreateSpreaderbarWeights();
            CreateSnatchblockWeights();
            CreateRiggingWeights();
            CreateTotalRiggingWeight();
            CreateLoad();
            CreateTotalLoadWeight();

            SetEntryColors();
        }

        void CreateHookWeights()
        {
            // Uses the first HookLogic found in the scene; with none, no hoist line or block row
            // is added.
            HookLogic hookLogic = FindObjectOfType<HookLogic>();

            if (hookLogic == null)
            {
                return;
            }

            CreateItem("Hoist Line", hookLogic.HoistLineWeight);

            RollBlockLogic rollBlockLogic = hookLogic.transform.GetComponentInChildren<RollBlockLogic>();
            if (rollBlockLogic != null)
            {
                // More than one roll block is labelled "Block Weight", otherwise "Ball Weight";
                // both use the hook's own Weight.
                string countLabel = rollBlockLogic.RollBlockCount > 1 ? "Block Weight" : "Ball Weight";
                CreateItem(countLabel, hookLogic.Weight);
            }
        }

        void CreateHardwareWeights()
        {
            // Walks every layer of the active hook and adds one row for each filled hardware slot.
            List<RiggingLayer> riggingList = IXTELIXSingleton<RiggingController>.Instance.ActiveHookRiggingList;

            for (int i = 0; i < riggingList.Count; i++)
            {
                riggingList[i].GetHardwareList();

                // Spreader bar layers count each above item once per upper lifting lug and each
                // below item once per lower lug; other layers count every item once.
                float upperLiftingLugCount = 1;
                float lowerLiftingLugCount = 1;

                if (riggingList[i].LayerDescription == BaseLogic.LayerType.SPREADER_BAR)
                {
                    upperLiftingLugCount = riggingList[i].LayerObjects[0].GetComponent<SpreaderbarLogic>().UpperLiftingLugCount;
                    lowerLiftingLugCount = riggingList[i].LayerObjects[0].GetComponent<SpreaderbarLogic>().LowerLiftingLugCount;
                }

                CreateHardwareItem(riggingList[i].aboveObject1, upperLiftingLugCount);
                CreateHardwareItem(riggingList[i].aboveObject2, upperLiftingLugCount);
                CreateHardwareItem(riggingList[i].aboveObject3, upperLiftingLugCount);
                CreateHardwareItem(riggingList[i].belowObject1, lowerLiftingLugCount);
                CreateHardwareItem(riggingList[i].belowObject2, lowerLiftingLugCount);
                CreateHardwareItem(riggingList[i].belowObject3, lowerLiftingLugCount);
            }
        }

        void CreateHardwareItem(RiggingHardwareDTOModel item, float weightMultiplier)
        {
            if (item != null)
            {
                // Label joins type, subType and name with spaces; custom items show only their
                // name.
                string weightName = item.type + " " + item.subType + " " + item.name;

                // Get rid of the type, subType, and "_custom" tags for custom rigging
                if (item.subType == "_custom")
                {
                    weightName = item.name;
                }
                // The weight goes through ToTons before the lug multiplier, so a 0.5 item under a
                // bar with 4 upper lugs adds 2.0.
                CreateItem(weightName, item.weight.ToTons() * weightMultiplier);
            }
        }

        void CreateSlingWeights()
        {
            // Counts every SlingLogic in the scene, not only the active hook's, and adds one
            // combined row.
            SlingLogic[] slings = FindObjectsOfType<SlingLogic>();
            float totalSpreaderBarWeight = 0;

            for (int i = 0; i < slings.Length; i++)
            {
                totalSpreaderBarWeight += slings[i].Weight;
            }

            // One sling gets a plain label, several get the count in the label, such as "Slings
            // (3)", and zero adds no row.
            if (slings.Length == 1)
            {
                CreateItem("Sling", totalSpreaderBarWeight);
            }
            else if (slings.Length > 1)
            {
                CreateItem("Slings (" + slings.Length.ToString() + ")", totalSpreaderBarWeight);
            }
        }

        void CreateSnatchblockWeights()
        {
            // Same pattern as slings: one combined row for every snatch block in the scene, with
            // the count shown when there are two or more.
            SnatchBlockLogic[] snatchblocks = FindObjectsOfType<SnatchBlockLogic>();
            float totalWeight = 0;

            for (int i = 0; i < snatchblocks.Length; i++)
            {
                totalWeight += snatchblocks[i].Weight;
            }

            if (snatchblocks.Length == 1)
            {
                CreateItem("Snatch Block", totalWeight);
            }
            else if (snatchblocks.Length > 1)
            {
                CreateItem("Snatch Blocks (" + snatchblocks.Length.ToString() + ")", totalWeight);
            }
        }

        void CreateSpreaderbarWeights()
        {
            // Same pattern for spreader bars: zero adds nothing, one gives "Spreader Bar", more
            // give "Spreader Bars (n)".
            SpreaderbarLogic[] spreaderbars = FindObjectsOfType<SpreaderbarLogic>();
            float totalWeight = 0;

            for (int i = 0; i < spreaderbars.Length; i++)
            {
                totalWeight += spreaderbars[i].Weight;
            }

            if (spreaderbars.Length == 1)
            {
                CreateItem("Spreader Bar", totalWeight);
            }
            else if (spreaderbars.Length > 1)
            {
                CreateItem("Spreader Bars (" + spreaderbars.Length.ToString() + ")", totalWeight);
            }
        }

        void CreateRiggingWeights()
        {
            // Up to five custom name and weight pairs from RiggingController; a pair whose weight
            // is nearly zero adds no row.
            if (!IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat1.NearlyEqual(0))
            {
                CreateItem(IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightString1, IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat1);
            }
            if (!IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat2.NearlyEqual(0))
            {
                CreateItem(IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightString2, IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat2);
            }
            if (!IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat3.NearlyEqual(0))
            {
                CreateItem(IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightString3, IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat3);
            }
            if (!IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat4.NearlyEqual(0))
            {
                CreateItem(IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightString4, IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat4);
            }
            if (!IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat5.NearlyEqual(0))
            {
                CreateItem(IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightString5, IXTELIXSingleton<RiggingController>.Instance.RiggingCustomWeightFloat5);
            }
        }

        void CreateTotalRiggingWeight()
        {
            CreateTotalItem("Total Rigging Weight", totalRiggingWeight);
        }

        void CreateLoad()
        {
            // Uses the first LoadLogic found; with none, loadWeight stays at the zero set by the
            // rebuild.
            LoadLogic load = FindObjectOfType<LoadLogic>();
            if (load == null)
            {
                return;
            }
            // Passing true stores this weight as loadWeight and keeps it out of the rigging total.
            CreateItem(load.MyDisplayName, load.Weight, true);
        }

        void CreateTotalLoadWeight()
        {
            // Must run after CreateLoad so loadWeight is set for this rebuild.
            totalLoadWeight = totalRiggingWeight + loadWeight;
            CreateTotalItem("Total Load", totalLoadWeight);
        }

        /// <summary>
        /// Adds one row and counts it toward a total. The row prefab must have the name label as
        /// child 0 and the weight label as child 1, each with a TextMeshProUGUI.
        /// </summary>
        void CreateItem(string myDisplayName, float metricWeight, bool isLoad = false)
        {
            GameObject newItem = Instantiate(RiggingListPrefab, RiggingListContainer.transform);

            TextMeshProUGUI nameLabel = newItem.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI weightLabel = newItem.transform.GetChild(1).GetComponent<TextMeshProUGUI>();

            nameLabel.text = myDisplayName;
            // The weight text is ConvertWeightStr output followed by the unit label from
            // BHPropertyUtil.
            weightLabel.text = metricWeight.ConvertWeightStr(true) + BHPropertyUtil.WeightLabel();

            addedRiggingListItems.Add(newItem);
            // A load row replaces loadWeight rather than adding to it; every other row adds to
            // totalRiggingWeight.
            if (isLoad)
            {
                loadWeight = metricWeight;
            }
            else
            {
                totalRiggingWeight += metricWeight;
            }
        }

        /// <summary>
        /// Builds a row the same way as CreateItem but bold and without changing any total, so
        /// totals are never counted twice.
        /// </summary>
        void CreateTotalItem(string myDisplayName, float metricWeight)
        {
            GameObject newItem = Instantiate(RiggingListPrefab, RiggingListContainer.transform);

            TextMeshProUGUI nameLabel = newItem.transform.GetChild(0).GetComponent<TextMeshProUGUI>();
            TextMeshProUGUI weightLabel = newItem.transform.GetChild(1).GetComponent<TextMeshProUGUI>();

            nameLabel.text = myDisplayName;
            weightLabel.text = metricWeight.ConvertWeightStr(true) + BHPropertyUtil.WeightLabel();

            addedRiggingListItems.Add(newItem);

            // Change item to be bold
            nameLabel.fontStyle = FontStyles.Bold;
            weightLabel.fontStyle = FontStyles.Bold;
        }

        void SetEntryColors()
        {
            // Rows alternate light and dark by list index, starting light at index 0. A row
            // without an Image keeps its index, so the rows after it stay in step.
            for (int i = 0; i < addedRiggingListItems.Count; i++)
            {
                Image currentImage = addedRiggingListItems[i].GetComponent<Image>();
                if (null == currentImage)
                {
                    continue;
                }
                if (i % 2 == 0)
                {
                    currentImage.color = RiggingListLightColor;
                }
                else
                {
                    currentImage.color = RiggingListDarkColor;
                }
            }
            // Runs after every row has its color.
            Utilities.ApplyColors();
        }
    }
}
