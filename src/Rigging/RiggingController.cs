/*
 * Tracks the rigging of a Unity scene. Hooks, slings, spreader bars, snatch blocks and loads sit
 * in per-type lists, and the active hook's objects are grouped into an ordered list of
 * RiggingLayer entries that every lookup and move method shares. AddToTrack and RemoveFromTrack
 * register objects and their layers. The ActiveHook setter parks the current layer list on the old
 * hook and takes up the new hook's saved one. The sling methods solve heights, lengths and angles
 * from snap-target positions with right-triangle trigonometry, then shift whole layers. Start
 * creates the layer list and resolves the runtime editor, so it must run before these calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.RTHandles;
using Battlehub.UIControls.DockPanels;
using Rigging;
using UnityEngine;
using UnityEngine.EventSystems;
using IOC = Battlehub.RTCommon.IOC;

namespace Rigging
{
    /// <summary>
    /// The large DefaultExecutionOrder value makes Unity call this component's Start after the
    /// Start of components with a lower order value.
    /// </summary>
    [Serializable]
    [DefaultExecutionOrder(99999)]
    public class RiggingController : IXTELIXSingleton<RiggingController>
    {
        /// <summary>
        /// Material to apply to the base load
        /// </summary>
        public Material loadMaterial;

        /// <summary>
        /// Reference to object that tracks mouse coordinates in the scene
        /// </summary>
        public MouseCoordinateTracker MouseCoordinateTracker;

        /// <summary>
        /// Reference to canvas that controls the text to display mouse coordinates in the scene based on user preference
        /// </summary>
        public Canvas MouseCoordinateCanvas;
        
        //Active Rigging
        /// <summary>
        /// Rigging objects that are downstream from RiggingController.ActiveHook.
        /// </summary>
        public List<RiggingLayer> ActiveHookRiggingList;
        /// <summary>
        /// Source of RiggingLayer IDs. AddRiggingLayer pre-increments it, so the first layer gets
        /// ID 1, the next 2, and so on. Nothing in this class lowers or resets it, so IDs are not
        /// reused, even after ClearEntireRiggingScene.
        /// </summary>
        private int riggingListIDCounter;

        public bool isResettingScene;

        public bool ShowSlingCylinders { get; set; }

        public bool PreEngineeredRiggingActive { get; set; }

        /// <summary>
        /// Event fires when a value changes
        /// Example: PropertyChanged(this, new PropertyChangedEventArgs(name));
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name. With no subscribers, the null-conditional
        /// call does nothing.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Assigns and notifies only when the value differs under the default equality comparer,
        /// and returns whether it changed. For the array properties that means reference equality:
        /// assigning a new array with the same elements still raises PropertyChanged, while
        /// reassigning the same array does not. CallerMemberName supplies the name, so each
        /// property setter reports its own name.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// Filled by the CreateListenersCo polling that Start launches. AddToTrack and
        /// RemoveFromTrack also check it for null, so their menu refreshes are skipped until a
        /// dialog has been found.
        /// </summary>
        private RiggingMenuDialog RiggingMenuDialog;
        private GameObject[] activeGameObjects;

        public GameObject[] ActiveGameObjects
        {
            get => activeGameObjects;
            set => SetField(ref activeGameObjects, value);
        }

        private GameObject sceneCamera;

        public GameObject SceneCamera
        {
            get => sceneCamera;
            set => SetField(ref sceneCamera, value);
        }

        public bool HasSceneCamera { get; set; }

        private GameObject[] allSceneObjects;

        public GameObject[] AllSceneObjects
        {
            get => allSceneObjects;
            set => SetField(ref allSceneObjects, value);
        }

        private bool updateDimensions;

        public bool UpdateDimensions
        {
            get => updateDimensions;
            set => SetField(ref updateDimensions, value);
        }

        private bool isCamOrtho;

        public bool IsCamOrtho
        {
            get => isCamOrtho;
            set => SetField(ref isCamOrtho, value);
        }

        /// <summary>
        /// Set only through SetSceneGizmo, which ignores null, so once assigned it keeps its last
        /// non-null value.
        /// </summary>
        public SceneGizmo TheSceneGizmo { get; private set; }

        #region --- RTHandles Stuff
        private IRuntimeSceneComponent rtSceneComponent;

        public IRuntimeSceneComponent RTSceneComponent
        {
            get => rtSceneComponent;
            set => SetField(ref rtSceneComponent, value);
        }


        private RuntimeTool rtActiveToolType;
        public RuntimeTool RTActiveToolType
        {
            get => rtActiveToolType;
            set => SetField(ref rtActiveToolType, value);
        }


        private RuntimeSelectionInput rtSelectionInput;

        public RuntimeSelectionInput RTSelectionInput
        {
            get => rtSelectionInput;
            set => SetField(ref rtSelectionInput, value);
        }
        #endregion

        #region -- RTInput Stuff

        public IRTE RTEditor { get; set; }

        private IInput rtInput;

        public IInput RTInput
        {
            get => rtInput;
            set => SetField(ref rtInput, value);
        }

        private IRuntimeObjects rtObjects;

        public IRuntimeObjects RTObjects
        {
            get => rtObjects;
            set => SetField(ref rtObjects, value);
        }

        /// <summary>
        /// Read live from the runtime editor on each access. Before Start has resolved RTEditor, it
        /// reports RuntimeTool.None.
        /// </summary>
        public RuntimeTool CurrentTool => RTEditor?.Tools.Current ?? RuntimeTool.None;


        private UnityEngine.Object rtActiveTool;

        public UnityEngine.Object RTActiveTool
        {
            get => rtActiveTool;
            set => SetField(ref rtActiveTool, value);
        }

        #endregion

        #region --- Camera Switcher

        #endregion

        #region --- Mouse Tracking Stuff


        #endregion

        #region -- Data Management Stuff

        //List of sling objects
        protected List<GameObject> m_slingGameObjects;

        protected List<SlingLogic> m_slingList;
        //Reference prefab for sling
        [SerializeField]
        public GameObject SlingPrefabReference;

        #endregion

        #region --- Object List Setup

        /// <summary>
        /// AddThing appends to this list, and nothing in this class reads or removes entries. The
        /// readonly modifier fixes the list instance, not its contents.
        /// </summary>
        [SerializeField] private readonly List<Things> m_thingsInScene = new List<Things>();

        /// <summary>
        /// AddToTrack appends slings, spreaders, snatch blocks and loads to their lists without
        /// checking for an existing entry. AddHookToTrack adds a hook to HooksInScene only if it is
        /// absent. RemoveFromTrack removes one occurrence.
        /// </summary>
        public List<GameObject> SlingsInScene { get; set; } = new List<GameObject>();

        public List<GameObject> SpreadersInScene { get; set; } = new List<GameObject>();
        public List<GameObject> LoadsInScene { get; set; } = new List<GameObject>();

        public List<GameObject> HooksInScene { get; set; } = new List<GameObject>();

        public List<GameObject> SnatchBlocksInScene { get; set; } = new List<GameObject>();

        #endregion

        #region -- Active Hook/Load Setup

        /// <summary>
        /// -1 means no active hook. The ActiveHook setter resets it to -1 when the hook is cleared.
        /// </summary>
        private int m_activeHookID = -1;
        /// <summary>
        /// IDs currently handed out by GenerateHookID. FreeHookID releases them when a hook leaves
        /// tracking.
        /// </summary>
        private readonly List<int> m_hookIDs = new List<int>();

        public int ActiveHookID
        {
            get => m_activeHookID;
            set { }
        }

        /// <summary>
        /// Draws random integers from 0 up to but not including int.MaxValue until one is not
        /// already in m_hookIDs, then records it. The result is never -1, the value AddHookToTrack
        /// treats as unassigned. Each retry scans the list, but with few hooks a collision is rare
        /// and the loop normally runs once.
        /// </summary>
        private int GenerateHookID()
        {
            var id = UnityEngine.Random.Range(0, int.MaxValue);

            while (m_hookIDs.Contains(id))
                id = UnityEngine.Random.Range(0, int.MaxValue);

            m_hookIDs.Add(id);

            return id;
        }

        /// <summary>
        /// Releases the ID and returns true only if it was registered. An unknown ID such as -1
        /// returns false and changes nothing.
        /// </summary>
        private bool FreeHookID(int _idToFree)
        {
            if (m_hookIDs.Contains(_idToFree))
            {
                m_hookIDs.Remove(_idToFree);

                return true;
            }

            return false;
        }

        private GameObject m_activeHook;

        public GameObject ActiveHook
        {
            get => m_activeHook;
            set
            {
                // Records whether a hook was active before this assignment. The new hook's saved
                // layers are restored only in that case, so setting the first hook from null keeps
                // the current list and skips the menu refresh and the selection.
                var setExistingHook = false;

                if (null != m_activeHook)
                {
                    var hl = m_activeHook.GetComponent<HookLogic>();
                    // ToList hands the old hook a copy, which matters because the shared list is
                    // cleared on the next line; storing the list itself would leave that hook with
                    // an empty list. Assigning the same hook again saves the copy and then
                    // restores it, so its layers survive.
                    hl.MyRiggingLayers = ActiveHookRiggingList.ToList();
                    ActiveHookRiggingList.Clear();
                    hl.ActiveHook = false;
                    setExistingHook = true;
                }
                
                m_activeHook = value;
                if (null == value)
                {
                    // Clearing the hook leaves the shared layer list empty, because its contents
                    // were moved onto the old hook above.
                    m_activeHookID = -1;
                }
                else
                {
                    if (setExistingHook)
                    {
                        var hl = m_activeHook.GetComponent<HookLogic>();

                        // A hook with no saved layers leaves the shared list empty, as cleared
                        // above. For example, swapping from hook A with three layers to hook B
                        // with two saved layers gives A a three-layer copy and makes B's two
                        // layers the active list.
                        if (null != hl && hl.MyRiggingLayers != null && hl.MyRiggingLayers.Count > 0)
                            ActiveHookRiggingList = hl.MyRiggingLayers;
                        
                        // The refresh dereferences IXTELIXSceneManager's RDMenuDialog, so that
                        // dialog must be set whenever one hook replaces another.
                        IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.RefreshHookOptions();
                        IXTELIXSingleton<A1ABHEventController>.Instance.SelectObject(m_activeHook);                                                
                    }
                }
            }
        }

        public GameObject ActiveLoad { get; set; }

        #endregion

        #region -- Sling Settings        

        #endregion

        #region -- Mass Properties Stuff

        public float LoadLineWeight { get; set; } = 0.0f;
        /// <summary>
        /// Both weights read the active hook's HookLogic and report 0 with no active hook. An
        /// active hook without a HookLogic component would fail here.
        /// </summary>
        public float BlockWeight { get => ActiveHook == null ? 0 : ActiveHook.GetComponent<HookLogic>().Weight; }
        public float HookWeight { get => ActiveHook == null ? 0 : ActiveHook.GetComponent<HookLogic>().HoistLineWeight; }
        
        public float RiggingWeight { get; set; } = 0.0f;

        /// <summary>
        /// Start sets every custom weight to 0 and every label to "Rigging".
        /// </summary>
        public float RiggingCustomWeightFloat1 { get; set; } = 0.0f;
        public string RiggingCustomWeightString1 { get; set; }

        public float RiggingCustomWeightFloat2 { get; set; } = 0.0f;
        public string RiggingCustomWeightString2 { get; set; }

        public float RiggingCustomWeightFloat3 { get; set; } = 0.0f;
        public string RiggingCustomWeightString3 { get; set; }

        public float RiggingCustomWeightFloat4 { get; set; } = 0.0f;
        public string RiggingCustomWeightString4 { get; set; }

        public float RiggingCustomWeightFloat5 { get; set; } = 0.0f;
        public string RiggingCustomWeightString5 { get; set; }

        #endregion

        #region -- Relative To Setup

        public Transform RelativeToTargetObj { get; set; }

        private float relativeToXOffset;

        /// <summary>
        /// The setter stores the result of ExtensionMethods.ConvertIfFeet(value, false), and the
        /// getter returns that stored result, so reading back may not give the number that was
        /// written. The Y and Z offsets work the same way.
        /// </summary>
        public float RelativeToXOffset
        {
            get => relativeToXOffset;
            set => relativeToXOffset = ExtensionMethods.ConvertIfFeet(value, false);
        }

        private float relativeToYOffset;

        public float RelativeToYOffset
        {
            get => relativeToYOffset;
            set => relativeToYOffset = ExtensionMethods.ConvertIfFeet(value, false);
        }

        private float relativeToZOffset;

        public float RelativeToZOffset
        {
            get => relativeToZOffset;
            set => relativeToZOffset = ExtensionMethods.ConvertIfFeet(value, false);
        }

        public float RelativeToRotation { get; set; }

        public float RelativeToAngle { get; set; }

        #endregion
        #region -- Helper Variables

        #endregion

        /// <summary>
        /// Creates a new root object named SaverParent at the origin, with identity rotation and
        /// unit scale, and reparents every object of every active layer under it. The objects keep
        /// their world poses because SetParent keeps world position by default. With no active hook
        /// nothing is created; otherwise each call makes another SaverParent.
        /// </summary>
        private void MoveActiveHookRiggingToSaveScene()
        {
            if (ActiveHook != null)
            {
                var saverParent = new GameObject("SaverParent")
                {
                    transform = { position = Vector3.zero, localEulerAngles = Vector3.zero, localScale = Vector3.one }
                }.transform;

                foreach (var riggingLayer in ActiveHookRiggingList)
                {
                    for (int i = 0; i < riggingLayer.LayerObjects.Count; i++)
                    {
                        riggingLayer.LayerObjects[i].transform.SetParent(saverParent);
                    }
                }
            }
        }

        private GameObject CreateComplexobject(PossibleShapes objectMode)
        {
            return null;
        }

        public void AddThing(Things thingIn)
        {
            m_thingsInScene.Add(thingIn);
        }

        /// <summary>
        /// Expects obj to carry a BaseLogic. Attached objects on slings are released first. The
        /// object then leaves the per-type list for its layer type, and finally the whole rigging
        /// layer containing it is removed.
        /// </summary>
        public void RemoveFromTrack(GameObject obj)
        {
            var baseLogic = obj.GetComponent<BaseLogic>();
            baseLogic.RemoveAttachedObjsOnSlings();
            switch (baseLogic.LayerDescription)
            {
                case BaseLogic.LayerType.HOIST_LINE:
                    // Hoist-line objects must also carry a HookLogic, whose ID goes back to the
                    // pool.
                    FreeHookID(obj.GetComponent<HookLogic>().ID);
                    if (HooksInScene.Contains(obj))
                    {
                        HooksInScene.Remove(obj);
                    }

                    // Clearing ActiveHook moves the shared layer list onto this hook and empties
                    // it. So removing the active hook drops every layer from
                    // ActiveHookRiggingList, not only its own, and the RemoveRiggingLayer call
                    // below then finds nothing to remove.
                    if (ActiveHook == obj)
                    {
                        ActiveHookID = -1;
                        ActiveHook = null;
                    }

                    break;
                case BaseLogic.LayerType.SLINGS:
                    if (SlingsInScene.Contains(obj))
                    {
                        SlingsInScene.Remove(obj);
                    }

                    break;
                case BaseLogic.LayerType.SPREADER_BAR:
                    if (SpreadersInScene.Contains(obj))
                    {
                        SpreadersInScene.Remove(obj);
                    }

                    break;
                case BaseLogic.LayerType.SNATCH_BLOCK:
                    if (SnatchBlocksInScene.Contains(obj))
                    {
                        SnatchBlocksInScene.Remove(obj);
                    }

                    break;
                case BaseLogic.LayerType.LOAD:
                    if (LoadsInScene.Contains(obj))
                    {
                        LoadsInScene.Remove(obj);
                    }
                    break;

            }

            RemoveRiggingLayer(obj);

            // RemoveRiggingLayer has already refreshed the same dialog, so once a dialog is found,
            // the refresh runs twice per removal.
            if (null != RiggingMenuDialog)
            {
                RiggingMenuDialog.RefreshHookOptions();
            }
        }

        /// <summary>
        /// Returns the existing layer unchanged when the object is already in one and
        /// forceCreateNewLayer is false; the per-type lists and the dialog are then left alone.
        /// Otherwise AddRiggingLayer appends a new layer and the object is listed by its layer
        /// type.
        /// </summary>
        public RiggingLayer AddToTrack(GameObject obj, bool forceCreateNewLayer = false)
        {
            var baseLogic = obj.GetComponent<BaseLogic>();
            var rigLayer = FindRiggingLayer(obj);

            if (rigLayer != null && !forceCreateNewLayer)
            {
                return rigLayer;
            }
                        
            rigLayer = AddRiggingLayer(obj, baseLogic.LayerDescription, forceCreateNewLayer);

            switch (baseLogic.LayerDescription)
            {
                case BaseLogic.LayerType.HOIST_LINE:
                    // Hooks are not simply appended. AddHookToTrack also assigns an ID, may make
                    // the hook active, and attaches a single tracked load.
                    AddHookToTrack(obj);
                    break;
                case BaseLogic.LayerType.SLINGS:
                    SlingsInScene.Add(obj);
                    break;
                case BaseLogic.LayerType.SPREADER_BAR:
                    SpreadersInScene.Add(obj);
                    break;
                case BaseLogic.LayerType.SNATCH_BLOCK:
                    SnatchBlocksInScene.Add(obj);
                    break;
                case BaseLogic.LayerType.LOAD:
                    LoadsInScene.Add(obj);
                    break;

            }

            if (null != RiggingMenuDialog)
            {
                RiggingMenuDialog.RefreshHookOptions();
            }

            return rigLayer;
        }

        /// <summary>
        /// Expects a HookLogic. An ID of -1 means none has been assigned yet, so a fresh unique one
        /// is generated.
        /// </summary>
        public void AddHookToTrack(GameObject _hookIn)
        {
            var hl = _hookIn.GetComponent<HookLogic>();
            if (hl.ID == -1)
            {
                hl.ID = GenerateHookID();
            }            

            // The count is checked before the hook is added, so the first hook tracked becomes the
            // active one. Later hooks leave the active hook unchanged.
            if (HooksInScene.Count == 0)
            {
                ActiveHook = _hookIn;
            }

            if (!HooksInScene.Contains(_hookIn))
                HooksInScene.Add(_hookIn);

            // With exactly one load tracked, it becomes this hook's load. It is dropped from
            // tracking now, which removes its layer, and re-added through FunctionDelayer with a
            // zero delay, so a later AddToTrack call creates its new layer rather than this one.
            // With zero loads or several, no load is attached.
            if (LoadsInScene.Count == 1)
            {
                hl.Load = LoadsInScene[0];
                RemoveFromTrack(hl.Load);

                IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() =>
                {
                    AddToTrack(hl.Load);
                }, 0f);
            }
                

            // Orders layers by the numeric value of their LayerType. MoveAllLayersAbove and
            // MoveAllHardwareLayersAbove walk from a layer toward index 0, so this order decides
            // which layers they move. List.Sort is not stable, so layers of equal type may swap
            // places.
            ActiveHookRiggingList.Sort((RiggingLayer x, RiggingLayer y) =>
            {
                return ((int)x.LayerDescription).CompareTo((int)y.LayerDescription);
            });
        }

        #region -- Project Things

        private string m_planTitle;
        private string m_projectTitle;
        private string m_customer;
        private string m_planDescription;
        private string m_drawnByName;
        private string m_printingNotes;
        /// <summary>
        /// Created fresh in Start and null until then.
        /// </summary>
        public CRPP_RiggingPlan RiggingPlan { get; private set; }

        #endregion

        // Start is called before the first frame update
        void Start()
        {
            RiggingPlan = new CRPP_RiggingPlan();

            // When no canvas is assigned, it is taken from the Canvas above the first
            // MouseCoordinateTracker found, so one must exist in the scene. The canvas starts
            // hidden either way.
            if (MouseCoordinateCanvas == null)
            {
                MouseCoordinateCanvas = FindObjectOfType<MouseCoordinateTracker>().GetComponentInParent<Canvas>();
            }
            MouseCoordinateCanvas.gameObject.SetActive(false);
            LoadLineWeight = 0.0f;
            RiggingWeight = 0.0f;
            RiggingCustomWeightFloat1 = 0.0f;
            RiggingCustomWeightString1 = "Rigging";
            RiggingCustomWeightFloat2 = 0.0f;
            RiggingCustomWeightString2 = "Rigging";
            RiggingCustomWeightFloat3 = 0.0f;
            RiggingCustomWeightString3 = "Rigging";
            RiggingCustomWeightFloat4 = 0.0f;
            RiggingCustomWeightString4 = "Rigging";
            RiggingCustomWeightFloat5 = 0.0f;
            RiggingCustomWeightString5 = "Rigging";

            // GameObject.Find matches by name and returns only active objects. A match must have a
            // Renderer to take loadMaterial.
            var loadObj = GameObject.Find("Load");
            if (null != loadObj)
            {
                loadObj.GetComponent<Renderer>().material = loadMaterial;
                Debug.Log("Setting Load material");
            }

            // An IRTE must already be registered with the IOC container. The input and object
            // services and the event subscriptions below all depend on it.
            RTEditor = IOC.Resolve<IRTE>();
            RTInput = RTEditor.Input;
            RTObjects = RTEditor.Object;


            // The drop handler creates a textured plane when a texture is selected. The drag
            // handlers only log, and the tool-changing handler keeps the active tool fields
            // current.
            RTEditor.DragDrop.Drop += OnMenuUIDrop;
            RTEditor.DragDrop.Drag +=  OnMenuUIDrag;
            RTEditor.DragDrop.BeginDrag += OnMenuUIBeginDrag;
            RTEditor.Tools.ToolChanging += OnEditorToolChanging;


            // Replaces any list assigned before Start, including one set in the inspector, so
            // layers exist only from this point on.
            ActiveHookRiggingList = new List<RiggingLayer>();
            // Polls for the RiggingMenuDialog in the background. Start returns without waiting for
            // it.
            StartCoroutine(CreateListenersCo());
        }

        private IEnumerator CreateListenersCo()
        {            
            // Polls once per frame until a RiggingMenuDialog exists. RemoveRiggingLayer skips
            // the refresh until one has been found.
            while(RiggingMenuDialog == null)
            {
                RiggingMenuDialog = FindObjectOfType<RiggingMenuDialog>();
                yield return null;
            }
            yield return null;
        }

        #region -- BHRuntime Stuff
        private void OnMenuUIBeginDrag(PointerEventData pointerEventData)
        {
            Debug.Log("Drip Drop Drop Top Flip Flop Drag Begins");
        }

        private void OnMenuUIDrag(PointerEventData pointerEventData)
        {
            Debug.Log("Drip Drop Drop Top Flip Flop Dragingggggggggggggggggggg");
        }


        /// <summary>
        /// Attempts to create a plane with a material with the dropped texture.
        /// </summary>
        /// <param name="pointerEventData"></param>
        private void OnMenuUIDrop(PointerEventData pointerEventData)
        {
            Debug.Log("Drip Drop Drop Top Flip Flop Drag ENDDDD");

            // The type check is exact: only an active object whose runtime type is Texture2D
            // qualifies, not a subclass. An empty selection gives null.
            var activeObjectType = null != RTEditor.Selection.activeObject ? RTEditor.Selection.activeObject.GetType() : null;
            if(null != RTEditor.Selection.activeObject && activeObjectType == typeof(Texture2D))
            {

                // Unity's built-in plane is turned 90 degrees about its X axis, enlarged, and
                // raised slightly above the origin.
                GameObject newPlaneGO = GameObject.CreatePrimitive(PrimitiveType.Plane);
                newPlaneGO.transform.Rotate(Vector3.right, 90f);

                newPlaneGO.transform.localScale = new Vector3(50, 50, 1);
                newPlaneGO.transform.localPosition = new Vector3(0,.05f, 0 );

                newPlaneGO.AddComponent<ExposeToEditor>().CanInspect = false;


                // Shader.Find returns null if the Standard shader is not available at runtime, so
                // this relies on that shader being in the build. The material is named after the
                // texture with a _Mat suffix.
                Material newMat = new Material(Shader.Find("Standard"));
                newMat.name =( RTEditor.Selection.activeObject.name + "_Mat");
                newMat.mainTexture = RTEditor.Selection.activeObject as Texture2D;

                var mr = newPlaneGO.GetComponent<MeshRenderer>();
                mr.material = newMat;
            }
        }

        /// <summary>
        /// Logs the tool and stores the active tool
        /// </summary>
        /// <param name="toolType"></param>
        /// <param name="customTool"></param>
        private void OnEditorToolChanging(RuntimeTool toolType, object customTool)
        {
            Debug.Log("Tool Changing to: " + toolType.ToString());
            // Both backing fields are written directly, bypassing SetField, so tool changes raise
            // no PropertyChanged for RTActiveTool or RTActiveToolType.
            rtActiveTool = RTEditor.Tools.ActiveTool;
            rtActiveToolType = toolType;
        }

        private void OnRuntimeEditorOpened()
        {
            Debug.Log("Editor Opened");
        }

        private void OnRuntimeEditorClosed()
        {
            Debug.Log("Editor Closed");
        }

        private void RuntimeAwake()
        {
            Debug.Log("Awake in play mode");
        }

        private void RuntimeStart()
        {
            Debug.Log("Start in play mode");
        }

        private void OnRuntimeDestroy()
        {
            Debug.Log("Destroy in play mode");
        }

        private void OnRuntimeActivate()
        {
            Debug.Log("Game View activated");
        }

        private void OnRuntimeDeactivate()
        {
            Debug.Log("Game View deactivated");
        }

        #endregion
        private void OnMouseDrag()
        {
            Debug.Log("Mouse Drag from RiggingController");
        }

        private void OnMouseDown()
        {
            Debug.Log("Mouse Drag from RiggingController");
        }

        private void OnMouseUp()
        {
            Debug.Log("Mouse Drag from RiggingController");
        }
        private void UpdateActiveObject(GameObject activeGo)
        {
        }

        #region -- Setup

        /// <summary>
        /// A null argument keeps the current SceneCamera, but SceneCamera must then already be set
        /// and carry a Camera. That Camera is passed to the coordinate canvas and the tracker.
        /// </summary>
        public void SetSceneCamera(GameObject camIn)
        {
            var newCam = camIn;
            if (null != newCam)
            {
                SceneCamera = newCam;
            }

            var camera = SceneCamera.GetComponent<Camera>();
            MouseCoordinateCanvas.worldCamera = camera;
            MouseCoordinateTracker.cam = camera;
        }

        /// <summary>
        /// A null argument leaves the current gizmo in place.
        /// </summary>
        public void SetSceneGizmo(SceneGizmo sceneGizmoIn)
        {
            var sceneGizmo = sceneGizmoIn;
            if (null != sceneGizmo)
            {
                TheSceneGizmo = sceneGizmo;
            }
        }

        #endregion

        #region -- Update Things

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void CameraModeChangeResponse()
        {
            if (isCamOrtho)
            {

            }
            else
            {

            }
        }

        #endregion

        /// <summary>
        /// Copies ActiveGameObjects to a list and tests membership, so the array must be set before
        /// this is called.
        /// </summary>
        public bool HasActiveGameObject(GameObject _gameObject)
        {
            return ActiveGameObjects.ToList().Contains(_gameObject);
        }

        /// <summary>
        /// Asks the window manager to create the window registered as addslingsettings, then wraps
        /// it, with its header and icon, in a layout holding that one window.
        /// </summary>
        private LayoutInfo DefaultLayout(IWindowManager wm)
        {
            wm.CreateWindow("addslingsettings", out var descriptor, out var window, out var isCreated);
            return new LayoutInfo(
                new[]
                {
                    wm.CreateLayoutInfo(window.transform, descriptor.Header, descriptor.Icon, ""),
                }
            );
        }

        /// <summary>
        /// Does nothing without an active hook or when the hook has no HookLogic. Otherwise it
        /// builds a local list of layer descriptions from the hook downward: the hook first, then
        /// the levels GetNextLayer finds below it.
        /// </summary>
        public void GetHookDownhierarchy(GameObject lastAddedSling = null)
        {
            if (null == m_activeHook)
            {
                return;
            }
            var hl = m_activeHook.GetComponent<HookLogic>();

            if (null != hl)
            {
                var load = hl.Load;
                var riggingLayers = new List<RiggingLayer>();
                var hookLayer = new RiggingLayer(BaseLogic.LayerType.HOIST_LINE);
                var hookObjsList = new List<GameObject>();

                hookObjsList.Add(hl.gameObject);

                riggingLayers.Add(CreateRiggingLayerInfo(hookObjsList));

                BaseLogic activeLogic = hl;
                if (null != activeLogic)
                {
                    GetNextLayer(riggingLayers, activeLogic);
                }
            }
        }
    
        #region --New Rigging Layer Stuff
        /// <summary>
        /// Builds a RiggingLayer description without registering it: no ID is assigned and
        /// ActiveHookRiggingList is untouched. The layer type comes from the first object's
        /// BaseLogic, and objects without a BaseLogic are skipped. A null or empty list, or a first
        /// object without BaseLogic, returns a BASE layer with no objects assigned.
        /// </summary>
        public RiggingLayer CreateRiggingLayerInfo(List<GameObject> _obsIn, int layerID = -1)
        {
            var layer = new RiggingLayer(BaseLogic.LayerType.BASE);

            if (null != _obsIn && _obsIn.Count > 0)
            {
                var base1 = _obsIn[0].gameObject.GetComponent<BaseLogic>();

                if (null != base1)
                {
                    layer.LayerDescription = base1.LayerDescription;
                    var logicList = new List<BaseLogic>();

                    foreach (var obj in _obsIn)
                    {
                        var bl = obj.GetComponent<BaseLogic>();
                        if (null != bl)
                        {
                            logicList.Add(bl);
                        }
                    }

                    layer.LayerObjects = logicList;
                }
            }
            return layer;
        }

        /// <summary>
        /// Single-object form of the list overload. The same BASE fallback applies for null or a
        /// missing BaseLogic.
        /// </summary>
        public RiggingLayer CreateRiggingLayerInfo(GameObject _obsIn, int layerID = -1)
        {
            var layer = new RiggingLayer(BaseLogic.LayerType.BASE);

            if (_obsIn != null)
            {
                var base1 = _obsIn.GetComponent<BaseLogic>();

                if (null != base1)
                {
                    layer.LayerDescription = base1.LayerDescription;
                    var logicList = new List<BaseLogic>();
                    logicList.Add(base1);
                    layer.LayerObjects = logicList;
                }
            }
            return layer;
        }

        /// <summary>
        /// Adds a layer to the rigging agg list for the obj passed in.
        /// </summary>
        /// <param name="_objIn"></param>
        /// <param name="layerType"></param>
        /// <param name="forceCreateNewLayer">Use when you need a new layer with no objects in it. Typically set to false.</param>
        /// <returns></returns>
        public RiggingLayer AddRiggingLayer(GameObject _objIn, BaseLogic.LayerType layerType = BaseLogic.LayerType.BASE, bool forceCreateNewLayer = false)
        {
            // Expects a BaseLogic. An object already in a layer gets that layer back unless
            // forceCreateNewLayer is set.
            var baseLogic = _objIn.GetComponent<BaseLogic>();
            var existing = GetRiggingLayer(baseLogic);
            if (null != existing && !forceCreateNewLayer)
            {
                return GetRiggingLayer(baseLogic);
            }

            // CheckForReparent must run before LayerID is overwritten below. It compares the
            // object's PreviousLayerID with its current LayerID to find the layer the object is
            // leaving.
            CheckForReparent(baseLogic);

            // With the counter at 4, the new layer and the BaseLogic both get ID 5. The layerType
            // argument only seeds the constructor; LayerDescription is then taken from the
            // BaseLogic. The layer is appended at the end, so list order follows insertion until
            // AddHookToTrack sorts it.
            var layer = new RiggingLayer(layerType);
            layer.LayerID = ++riggingListIDCounter;
            baseLogic.LayerID = layer.LayerID;
            layer.LayerDescription = baseLogic.LayerDescription;

            var logicList = new List<BaseLogic>();            
            logicList.Add(baseLogic);
            layer.LayerObjects = logicList;
            baseLogic.MyRiggingLayer = layer;
            
            ActiveHookRiggingList.Add(layer);
            
            if(IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog != null)
            {
                IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.RefreshHookOptions();
            }

            return layer;
        }
        /// <summary>
        /// Removes the whole layer containing the object, along with every other object in it.
        /// Removing one of two slings that share a layer drops the layer for both. An object in no
        /// layer changes nothing except the dialog refresh.
        /// </summary>
        public void RemoveRiggingLayer(GameObject _objIn)
        {
            var baseLogic = _objIn.GetComponent<BaseLogic>();
            var ndx = GetRiggingLayerIndex(baseLogic);
            if (ndx >= 0)
            {
                ActiveHookRiggingList.RemoveAt(ndx);
            }
            if (null != RiggingMenuDialog)
            {
                RiggingMenuDialog.RefreshHookOptions();
            }
        }
        /// <summary>
        /// Returns the first layer whose objects include the object's BaseLogic. Returns null when
        /// the object has no BaseLogic or sits in no layer.
        /// </summary>
        public RiggingLayer FindRiggingLayer(GameObject _objIn)
        {
            var logic = _objIn.GetComponent<BaseLogic>();
            if (null != logic)
            {
                foreach (var riggingLayer in ActiveHookRiggingList)
                {
                    if (riggingLayer.LayerObjects.Contains(logic))
                    {
                        return riggingLayer;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Sometimes the new parents layer id isn't updated or isn't up-to-date. This way ensures we have the updated LayerID.
        /// </summary>
        /// <param name="baseLogic"></param>
        private void CheckForReparent(BaseLogic baseLogic)
        {
            // Acts only when a previous layer ID was recorded (not -1) and differs from the
            // current one. It then removes the object from the first layer with that ID that holds
            // it. The emptied layer stays in the list, and the move loops skip layers with no
            // objects.
            if (baseLogic.PreviousLayerID != -1 && baseLogic.PreviousLayerID != baseLogic.LayerID)
            {
                foreach (var layerInfo in ActiveHookRiggingList)
                {
                    if (layerInfo.LayerID == baseLogic.PreviousLayerID)
                    {
                        if (layerInfo.LayerObjects.Contains(baseLogic))
                        {
                            layerInfo.LayerObjects.Remove(baseLogic);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks down the hierarchy recursively. At each level with lower attached objects, it
        /// appends layers for the lower slings and the lower attached objects, then descends into
        /// the first attached object, which must carry a BaseLogic. The walk stops at a level with
        /// nothing attached below, or when the single object below is a load; in that case true is
        /// returned for that level.
        /// </summary>
        private bool GetNextLayer(List<RiggingLayer> _addLayerToMe, BaseLogic _activeLogic)
        {
            if (_activeLogic.LowerAttachedObjects.Count > 0)
            {
                _addLayerToMe.Add(CreateRiggingLayerInfo(_activeLogic.LowerSlings));
                _addLayerToMe.Add(CreateRiggingLayerInfo(_activeLogic.LowerAttachedObjects));

                if (_activeLogic.LowerAttachedObjects.Count == 1)
                {
                    var load = _activeLogic.LowerAttachedObjects[0].GetComponent<LoadLogic>();
                    if (null != load)
                    {
                        _addLayerToMe.Add(CreateRiggingLayerInfo(_activeLogic.LowerSlings));
                        _addLayerToMe.Add(CreateRiggingLayerInfo(_activeLogic.LowerAttachedObjects));
                        return true;
                    }
                }
                GetNextLayer(_addLayerToMe, _activeLogic.LowerAttachedObjects[0].GetComponent<BaseLogic>());
            }

            return false;
        }

        #region -- New Getters
        /// <summary>
        /// Returns the first layer with that ID, or null.
        /// </summary>
        public RiggingLayer GetRiggingLayer(int _layerID)
        {
            return ActiveHookRiggingList.Find(x => x.LayerID == _layerID);
        }
        public RiggingLayer GetRiggingLayer(GameObject _layerObj)
        {
            return GetRiggingLayer(_layerObj.GetComponent<BaseLogic>());
        }
        public RiggingLayer GetRiggingLayer(BaseLogic _layerObj)
        {
            return ActiveHookRiggingList.Find(x => x.LayerObjects.Contains(_layerObj));
        }
        public int GetRiggingLayerIndex(int _layerID)
        {
            // Searches the whole list and returns -1 when no layer matches.
            return ActiveHookRiggingList.FindIndex(0, ActiveHookRiggingList.Count, x => x.LayerID == _layerID);
        }
        /// <summary>
        /// Returns -1 when the object is in no layer. Several callers below index
        /// ActiveHookRiggingList with the result directly, so they expect the object to be tracked.
        /// </summary>
        public int GetRiggingLayerIndex(BaseLogic _layerObj)
        {
            return ActiveHookRiggingList.FindIndex(0, ActiveHookRiggingList.Count, x => x.LayerObjects.Contains(_layerObj));
        }
        /// <summary>
        /// Returns 0 both when the object is first in its layer and when it is in no layer.
        /// </summary>
        public int GetLayerObjectIndex(BaseLogic _layerObj)
        {
            var layer = GetRiggingLayer(_layerObj);
            return layer?.GetLayerObjectIndex(_layerObj) ?? 0;
        }
        #endregion
        #endregion
        /// <summary>
        /// Given an array of slings on a single side of the load, translate the hook to set the angle.
        /// </summary>
        /// <param name="slingLogics"></param>
        /// <param name="idealAngle"></param>
        public void AngleWizard(SlingLogic[] slingLogics, float idealAngle = 60)
        {
            // A null or empty array does nothing.
            if (slingLogics == null || slingLogics.Length == 0)
            {
                return;
            }

            // The hook is taken as the first upper attached object of the first sling, so that
            // sling needs at least one upper and one lower attachment.
            var hookObj = slingLogics[0].UpperAttachedObjects[0];
            var loadObj = slingLogics[0].LowerAttachedObjects[0];
            var hookPos = Vector3.zero;
            Vector3 translateVec = Vector3.zero;

            foreach (var slingLogic in slingLogics)
            {
                var endSnapIsLower = slingLogic.EndSnapTarget.transform.position.y < slingLogic.StartSnapTarget.transform.position.y;
                var lower = endSnapIsLower ? slingLogic.EndSnapTarget.gameObject : slingLogic.StartSnapTarget.gameObject;
                var upper = endSnapIsLower ? slingLogic.StartSnapTarget.gameObject : slingLogic.EndSnapTarget.gameObject;

                // Each sling's ends are sorted by height, and the upper end is projected down to
                // the lower end's height, so a is the horizontal span. The rise for the requested
                // angle above horizontal is a times tan(angle). A span of 2 at 60 degrees gives 2
                // × 1.732 = 3.464, so with the lower end at y 0 the target keeps the upper end's x
                // and z at y 3.464.
                var topProj = upper.transform.position;
                topProj.y = lower.transform.position.y;

                Vector3 highestPossibleHookPos = Vector3.zero;
                double newAngle = idealAngle;
                float a = Vector3.Distance(topProj, lower.transform.position);

                double b = Math.Tan(newAngle * (Math.PI / 180)) * a;

                highestPossibleHookPos = upper.transform.position;
                highestPossibleHookPos.y = (float)(topProj.y + b);

                translateVec.y = highestPossibleHookPos.y - lower.transform.position.y;

                // Each pass overwrites hookPos, so the last sling in the array decides where the
                // hook goes.
                hookPos = highestPossibleHookPos;
            }

            if (null != hookObj)
            {
                var baseLogic = hookObj.GetComponent<BaseLogic>();
                if (null != baseLogic)
                {
                    // MoveRiggingLayerToPosition places every object in the hook's layer at that
                    // exact point.
                    MoveRiggingLayerToPosition(baseLogic.MyRiggingLayer, hookPos);
                }
            }
        }

        #region Move Rigging Stuff

        /// <summary>
        /// Walks from the start layer's index down to 0 inclusive, so the start layer moves too; a
        /// layer not in the list moves nothing. In sling layers only the end snap targets move,
        /// through AdjustSlingEnds. Other objects are detached, translated and reparented.
        /// </summary>
        public void MoveAllLayersAbove(RiggingLayer startLayer, Vector3 translateVec)
        {
            if (startLayer == null)
            {
                return;
            }
            var maxLayers = ActiveHookRiggingList.Count;
            var startingIndex = GetRiggingLayerIndex(startLayer.LayerID);

            if (startingIndex >= 0)
            {
                for (int i = startingIndex; i >= 0; i--)
                {
                    var rigLayer = ActiveHookRiggingList[i];
                    if (rigLayer == null || rigLayer.LayerObjects.Count <= 0)
                    {
                        continue;
                    }
                    if (rigLayer.LayerDescription == BaseLogic.LayerType.SLINGS)
                    {
                        foreach (var item in rigLayer.LayerObjects)
                        {
                            AdjustSlingEnds(item as SlingLogic, Vector3.zero, translateVec);
                        }
                    }
                    else
                    {
                        foreach (var item in rigLayer.LayerObjects)
                        {
                            var component = item.gameObject;
                            var parent = component.transform.parent;
                            // SetParent(null) keeps the world pose by default, and the same parent
                            // is restored afterwards, so the lasting change is the translation.
                            // Translate works in the object's own axes: for an object turned 90
                            // degrees about Y, a vector of (1,0,0) moves it along world -Z.
                            // Children follow, since only the object itself is detached.
                            component.transform.SetParent(null);
                            component.transform.Translate(translateVec);
                            component.transform.SetParent(parent);
                        }
                    }
                }
            }
        }

        // for moving only the hardware layer and above. not load, slings, Pick Points etc
        public void MoveAllHardwareLayersAbove(RiggingLayer startLayer, Vector3 translateVec, bool allAboveCurrentLayer = false)
        {
            if (startLayer == null)
            {
                return;
            }

            var startingIndex = GetRiggingLayerIndex(startLayer.LayerID);

            // With allAboveCurrentLayer, the walk starts one index closer to 0 and excludes the
            // start layer: a start at index 3 moves layers 2, 1 and 0. At index 0 the start layer
            // stays included, and a missing layer (-1) moves nothing.
            if(allAboveCurrentLayer)
                startingIndex = startingIndex > 0 ? startingIndex - 1 : startingIndex;

            if (startingIndex >= 0)
            {
                for (int i = startingIndex; i >= 0; i--)
                {
                    var rigLayer = ActiveHookRiggingList[i];
                    if (rigLayer == null || rigLayer.LayerObjects.Count <= 0)
                    {
                        continue;
                    }
                    // Sling layers are skipped entirely here, so their snap ends stay where they
                    // are.
                    if(rigLayer.LayerDescription != BaseLogic.LayerType.SLINGS)
                    {
                        foreach (var item in rigLayer.LayerObjects)
                        {
                            var component = item.gameObject;
                            var parent = component.transform.parent;
                            component.transform.SetParent(null);
                            component.transform.Translate(translateVec);
                            component.transform.SetParent(parent);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Moves every layer except load layers by the same vector, in list order. Non-sling
        /// objects move as in MoveAllLayersAbove; slings move only their end snap target.
        /// </summary>
        public void MoveAllLayersButLoad(Vector3 translateVec)
        {
            var maxLayers = ActiveHookRiggingList.Count;
            for (int i = 0; i < maxLayers; i++)
            {
                var rigLayer = ActiveHookRiggingList[i];
                if (rigLayer.LayerDescription == BaseLogic.LayerType.LOAD)
                {
                    continue;
                }
                if (rigLayer == null || rigLayer.LayerObjects.Count <= 0)
                {
                    continue;
                }

                //layerToMove is NOT a sling layer
                if (rigLayer.LayerDescription != BaseLogic.LayerType.SLINGS)
                {
                    foreach (var item in rigLayer.LayerObjects)
                    {
                        var component = item.gameObject;
                        var parent = component.transform.parent;
                        component.transform.SetParent(null);
                        component.transform.Translate(translateVec);
                        component.transform.SetParent(parent);
                    }
                }
                //layerToMove is a sling layer
                else
                {
                    foreach (var item in rigLayer.LayerObjects)
                    {
                        AdjustSlingEnds(item as SlingLogic, Vector3.zero, translateVec);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the sling's start snap by upperTranslate and its end snap by lowerTranslate,
        /// regardless of which end is higher. An end whose attached target's name contains "hook"
        /// in any letter case stays put: a target named MainHook zeroes that translation. Both
        /// snaps need an attached target.
        /// </summary>
        public void AdjustSlingEnds(SlingLogic slingLogic, Vector3 upperTranslate, Vector3 lowerTranslate)
        {
            if (null == slingLogic)
            {
                return;
            }
            // Disabling and re-enabling the component runs any OnDisable and OnEnable it defines
            // around the move.
            slingLogic.enabled = false;
            var start = slingLogic.StartSnapTarget;
            var end = slingLogic.EndSnapTarget;
            var startParent = start.AttachedTarget.transform;
            var endParent = end.AttachedTarget.transform;
            if (null != startParent && startParent.name.ToLower().Contains("hook"))
            {
                upperTranslate = Vector3.zero;
            }
            if (null != endParent && endParent.name.ToLower().Contains("hook"))
            {
                lowerTranslate = Vector3.zero;
            }
            start.transform.SetParent(null);
            end.transform.SetParent(null);
            start.transform.Translate(upperTranslate);
            end.transform.Translate(lowerTranslate);
            // Each snap ends up a child of its attached target, which is not necessarily the
            // parent it had before the call.
            start.transform.SetParent(startParent);
            end.transform.SetParent(endParent);
            slingLogic.enabled = true;
        }

        /// <summary>
        /// With start A at (0,3,0) and end B at (4,0,0), the projected point is (0,0,0), the two
        /// angles are 53.13 and 36.87 degrees, and the check passes. With upperTranslateY 1, the
        /// short side is 2 and the long side is 2 / cos(53.13°) = 3.333. Stepping that far from A
        /// toward B puts B at (2.667,1,0).
        /// </summary>
        public void AdjustSlingLegHeight(SlingLogic slingLogic, double upperTranslateY, bool adjustLowerEnd = true)
        {
            if (null == slingLogic)
            {
                return;
            }
            Vector3 legAttachA = slingLogic.StartSnapTarget.transform.position;
            Vector3 legAttachB = slingLogic.EndSnapTarget.transform.position;
            var isEndLower = legAttachB.y < legAttachA.y;
            var lower = isEndLower ? slingLogic.EndSnapTarget.gameObject : slingLogic.StartSnapTarget.gameObject;
            var upper = isEndLower ? slingLogic.StartSnapTarget.gameObject : slingLogic.EndSnapTarget.gameObject;
            Vector3 projectedPoint = upper.transform.position;
            projectedPoint.y = lower.transform.position.y;

            double actualDist = Vector3.Distance(legAttachA, projectedPoint);
            double relDist = Vector3.Distance(legAttachB, projectedPoint);
            double slingLength = Vector3.Distance(legAttachA, legAttachB);
            
            var slingAttitude1 = Utils.ToDegrees(Math.Asin((relDist / (slingLength))));         
            var slingAttitude2 = Utils.ToDegrees(Math.Asin((actualDist / slingLength)));
            // The projected point completes a right triangle, so for any sling of non-zero length
            // the two arcsines add to 90 degrees and this check passes. A zero-length sling gives
            // NaN and the method does nothing.
            var angleCheck = 90d - slingAttitude1 - slingAttitude2;
            
            if (angleCheck < .01)
            {
                Vector3 transformedPoint = projectedPoint;  //for read-ability
                transformedPoint.y += (float)upperTranslateY;  //transform the upper snap point.
                double shortSide = Vector3.Distance(legAttachA, transformedPoint);
                var newAngle = slingAttitude1;

                var newAngleRadians = (float)(newAngle * (Math.PI / 180));
                var tan = Math.Tan(newAngleRadians);
                var longSide = shortSide / Math.Cos(newAngleRadians);

                var upperObj = adjustLowerEnd ? upper : lower;
                var lowerObj = adjustLowerEnd ? lower : upper;

                GameObject forwardPositionTrackingObj = new GameObject()
                {
                    transform = { position = upperObj.transform.position }
                };

                forwardPositionTrackingObj.transform.LookAt(lowerObj.transform.position);
                // Forward will translate by (0,0,1)
                forwardPositionTrackingObj.transform.Translate(Vector3.forward * (float)longSide);

                var newLowerPos = forwardPositionTrackingObj.transform.position;

                var forwardPositionTransform = adjustLowerEnd ? slingLogic.EndSnapTarget : slingLogic.StartSnapTarget;
                var forwardPositionTransformParent = forwardPositionTransform.transform.parent;

                forwardPositionTransform.transform.SetParent(null);
                forwardPositionTransform.transform.position = newLowerPos;
                forwardPositionTransform.transform.SetParent(forwardPositionTransformParent);
                GameObject.DestroyImmediate(forwardPositionTrackingObj);
            }
        }

        /// <summary>
        /// lowerPos holds the end with the larger y, and upperPos the other. A tracker starts at
        /// one end, looks at the other and steps newSlingLength along that line. The snap moved
        /// there is EndSnapTarget when adjustLowerEnd is true, otherwise StartSnapTarget. For start
        /// (0,3,0), end (4,0,0), length 10 and adjustLowerEnd true, the tracker lands at (8,-3,0),
        /// the end snap moves there, and the method returns -3 - 0 = -3.
        /// </summary>
        public float AdjustSlingLength(SlingLogic slingLogic,double newSlingLength, bool adjustLowerEnd = true)
        {
            if(null == slingLogic)
            {
                return 0;
            }

            var newLengthOnPresentVector = newSlingLength;
            
            var legAttachA = slingLogic.StartSnapTarget.transform.position;
            var legAttachB = slingLogic.EndSnapTarget.transform.position;
            var isTopSnapLower = legAttachB.y < legAttachA.y;
            var lowerPos = isTopSnapLower ? legAttachA : legAttachB;
            var upperPos = isTopSnapLower ? legAttachB : legAttachA;

            var adjToBeLowerPos = adjustLowerEnd ? lowerPos : upperPos;
            var newAdjustBeLowerPos = adjustLowerEnd ? upperPos : lowerPos;

            GameObject forwardPositionTrackingObj = new GameObject()
            {
                transform = { position = adjToBeLowerPos}
            };

            forwardPositionTrackingObj.transform.LookAt(newAdjustBeLowerPos);
            forwardPositionTrackingObj.transform.Translate(Vector3.forward * (float)newLengthOnPresentVector);

            var newPosVertDist =  forwardPositionTrackingObj.transform.position.y - upperPos.y;
            
            var newLowerPos = forwardPositionTrackingObj.transform.position;
            
            var forwardPositionTransform = adjustLowerEnd ? slingLogic.EndSnapTarget : slingLogic.StartSnapTarget;
            var forwardPositionTransformParent = forwardPositionTransform.transform.parent;

            forwardPositionTransform.transform.SetParent(null);
            forwardPositionTransform.transform.position = newLowerPos;
            forwardPositionTransform.transform.SetParent(forwardPositionTransformParent);
            GameObject.DestroyImmediate(forwardPositionTrackingObj);

            return newPosVertDist;
        }
               
        /// <summary>
        /// Non-sling objects in the layer become null through the as cast and are skipped by
        /// AdjustSlingEnds.
        /// </summary>
        public void AdjustAllSlingEndsOnLayer(RiggingLayer slingLayer, Vector3 upperTranslate, Vector3 lowerTranslate)
        {
            foreach (var item in slingLayer.LayerObjects)
            {
                AdjustSlingEnds(item as SlingLogic, upperTranslate, lowerTranslate);
            }
        }

        /// <summary>
        /// Sets every object's world position to the same point, so a layer with several objects
        /// ends up with all of them at newPosition. Parents are restored afterwards.
        /// </summary>
        public void MoveRiggingLayerToPosition(RiggingLayer layerToMove, Vector3 newPosition)
        {
            if (layerToMove == null || layerToMove.LayerObjects.Count == 0)
            {
                return;
            }
            foreach (var item in layerToMove.LayerObjects)
            {
                var component = item.gameObject;
                var parent = component.transform.parent;
                component.transform.SetParent(null);
                component.transform.position = newPosition;
                component.transform.SetParent(parent);
            }
        }

        /// <summary>
        /// Returns the straight-line distance between the sling's lower and upper point objects.
        /// Expects a non-null sling.
        /// </summary>
        public float GetSlingLayerLegLength(SlingLogic slingLogic)
        {
            var lowerPos = slingLogic.LowerPointObj().transform.position;
            var upperPos = slingLogic.UpperPointObj().transform.position;
            return Vector3.Distance(lowerPos, upperPos);
        }

        /// <summary>
        /// Keeps the upper end fixed and places the lower snap at the given distance, on the line
        /// from the upper end through the lower one. With upper (0,3,0), lower (4,0,0) and length
        /// 10, the lower snap goes to (8,-3,0). A length within 0.000001 of zero is ignored. A
        /// negative length lands on the far side of the upper end.
        /// </summary>
        public void SetSlingLegLength(SlingLogic slingLogic, double slingLegLength)
        {
            if (null == slingLogic)
            {
                return;
            }
            if (Utilities.NearlyEqual(slingLegLength, 0, .000001))
            {
                return;
            }
            var start = slingLogic.StartSnapTarget.transform.position;
            var endSnapIsLower = slingLogic.EndSnapTarget.transform.position.y < start.y;
            var lower = endSnapIsLower ? slingLogic.EndSnapTarget.gameObject : slingLogic.StartSnapTarget.gameObject;
            var upper = endSnapIsLower ? slingLogic.StartSnapTarget.gameObject : slingLogic.EndSnapTarget.gameObject;
            Vector3 lowerPos = lower.transform.position;
            Vector3 upperPos = upper.transform.position;
            GameObject tempObj = new GameObject();
            tempObj.transform.position = upperPos;
            // This allows the temp obj's attitude to be toward the other object.
            tempObj.transform.LookAt(lowerPos);
            // Forward will translate by (0,0,1)
            tempObj.transform.Translate(Vector3.forward * (float)slingLegLength);

            var parent = lower.transform.parent;
            lower.transform.SetParent(null);
            lower.transform.position = tempObj.transform.position;
            lower.transform.SetParent(parent);
            // Destroy defers removal until later in the frame, unlike the DestroyImmediate calls
            // in the other adjusters.
            Destroy(tempObj);
        }

        /// <summary>
        /// Heights of zero or below return 0 without moving anything. The target upper height is
        /// the lower point's y plus slingLegHeight. The whole layer holding the upper attachment,
        /// or else its placeholder sphere, is moved by the difference: lower at y 0, upper at y 3
        /// and height 5 give a move of +2. The return value is measured afterwards, so it is 0 when
        /// the upper end has neither attachment.
        /// </summary>
        public float SetSlingLayerLegHeight(SlingLogic slingLogic, double slingLegHeight)
        {
            if (null == slingLogic || slingLegHeight <= 0)
            {
                return 0;
            }
            if (Utilities.NearlyEqual(slingLegHeight, 0, .000001))
            {
                return 0;
            }

            Vector3 lowerPos = slingLogic.LowerPointObj().transform.position;
            Vector3 upperPos = slingLogic.UpperPointObj().transform.position;
            var originalUpperY = upperPos.y;
            Vector3 heightProj = upperPos;
            heightProj.y = lowerPos.y;

            Vector3 newUpperLocation = heightProj;

            newUpperLocation.y += (float)slingLegHeight;

            double moveByVector = newUpperLocation.y - upperPos.y;

            var upperSnapTarget = slingLogic.UpperPointSnapTarget();
            var upperBaseLogic = upperSnapTarget.GetAttachedBaseLogic();


            if (null != upperBaseLogic)
            {
                var upperRigLayer = ActiveHookRiggingList[GetRiggingLayerIndex(upperBaseLogic)];
                // MoveRiggingLayer translates along each object's own up axis, which matches world
                // up only for objects rotated about Y alone.
                MoveRiggingLayer(upperRigLayer, Vector3.up, moveByVector);
            }
            else if (null != upperSnapTarget.GetAttachedPlaceholderSphere())
            {
                var placeHolderRef = upperSnapTarget.GetAttachedPlaceholderSphere();
                MovePlaceHolderLayer(placeHolderRef, Vector3.up, moveByVector);
            }

            return slingLogic.UpperPointObj().transform.position.y - originalUpperY;
        }

        //Returns true if the leg height and length form a viable triangle.
        private bool IsValidAngle(float _legHeight, float _legLength)
        {
            var height = _legHeight;
            var sqrtVal = _legLength;

            var base1 = sqrtVal;
            // The angle is asin(height / length) in degrees, which is NaN when height exceeds
            // length. 3 over 5 gives 36.87 degrees and passes. 6 over 5 gives NaN and 0 over 5
            // gives 0 degrees, and these fail the NaN test and the 0.1 degree minimum
            // respectively.
            var angleVal = Math.Asin(height / base1);
            var degreeCheck = Utils.ToDegrees(angleVal);
            var isNotNan = !double.IsNaN(degreeCheck);
            var isValidAngle = degreeCheck > .1f;

            return isNotNan && isValidAngle;
        }

        /// <summary>
        /// Keeps the sling's horizontal span and solves the rise for the requested length. A span
        /// of 4 and a length of 5 give a rise of 3, so the upper end's layer is moved to 3 above
        /// the lower end. A length equal to the span gives a rise of 0, which IsValidAngle rejects;
        /// the method then returns 0 with nothing moved.
        /// </summary>
        public float SetSlingLayerLegLength(SlingLogic slingLogic, double slingLegLength)
        {
            if (null == slingLogic)
            {
                return 0;
            }
            if (Utilities.NearlyEqual(slingLegLength, 0, .000001))
            {
                return 0;
            }

            Vector3 lowerPos = slingLogic.LowerPointObj().transform.position;
            Vector3 upperPos = slingLogic.UpperPointObj().transform.position;
            var originalUpperY = upperPos.y;
            Vector3 projectedPoint = upperPos;
            projectedPoint.y = lowerPos.y;
            var currentSlingLength = Vector3.Distance(projectedPoint, lowerPos);
            var rise = Math.Sqrt(Math.Abs(slingLegLength * slingLegLength - currentSlingLength * currentSlingLength));
            Vector3 newUpperLocation = projectedPoint;

            newUpperLocation.y += (float)rise;

            if (!IsValidAngle((float)rise, (float)slingLegLength))
            {
                return 0;
            }

            // The move is a height difference only. The upper layer or placeholder sphere is
            // shifted as in SetSlingLayerLegHeight, and the actual change in upper height is
            // returned.
            double moveByVector = newUpperLocation.y - upperPos.y;
            var upperSnapTarget = slingLogic.UpperPointSnapTarget();
            var upperBaseLogic = upperSnapTarget.GetAttachedBaseLogic();

            if (null != upperBaseLogic)
            {
                var layer = ActiveHookRiggingList[GetRiggingLayerIndex(upperBaseLogic)];
                MoveRiggingLayer(layer, Vector3.up, moveByVector);
            }
            else if (null != upperSnapTarget.GetAttachedPlaceholderSphere())
            {
                var placeHolderRef = upperSnapTarget.GetAttachedPlaceholderSphere();
                MovePlaceHolderLayer(placeHolderRef, Vector3.up, moveByVector);
            }

            return slingLogic.UpperPointObj().transform.position.y - originalUpperY;

        }

        /// <summary>
        /// Solves the same target height as SetSlingLayerAngle, then moves the sling's own layer by
        /// the negated offset. The sling layer therefore goes down by as much as its upper end
        /// would need to rise. The sling must be in a tracked layer.
        /// </summary>
        public void SetSlingLayerAngleFromThisLayer(SlingLogic slingLogic, double angle)
        {
            if (null == slingLogic)
            {
                return;
            }

            Vector3 lowerPos = slingLogic.LowerPointObj().transform.position;
            Vector3 upperPos = slingLogic.UpperPointObj().transform.position;
            Vector3 projectedPoint = upperPos;
            projectedPoint.y = lowerPos.y;
            var ogAngle = angle;
            var baseSideLength = Vector3.Distance(projectedPoint, lowerPos);
            var sqrtVal = (baseSideLength) / Math.Cos(Utils.ToRadians(ogAngle));
            var rise = Math.Sqrt(sqrtVal * sqrtVal - baseSideLength * baseSideLength);

            Vector3 newUpperLocation = projectedPoint;
            newUpperLocation.y += (float)rise;
            Vector3 upperTranslate = newUpperLocation - upperPos;

            var lower = slingLogic.LowerPointSnapTarget().GetAttachedBaseLogic().LayerID;
            var lowerIdx = GetRiggingLayerIndex(slingLogic);
            MoveRiggingLayer(ActiveHookRiggingList[lowerIdx], upperTranslate, -1);
        }

        public float SetSlingLayerAngle(SlingLogic slingLogic, double angle)
        {
            if (null == slingLogic)
            {
                return 0;
            }
            // Accepts angles from 0 up to but not including 90 degrees; at 90 the cosine below
            // would be zero.
            if (angle < 0 || angle >= 90)
            {
                return 0;
            }

            Vector3 lowerPos = slingLogic.LowerPointObj().transform.position;
            Vector3 upperPos = slingLogic.UpperPointObj().transform.position;
            var originalY = upperPos.y;
            Vector3 projectedPoint = upperPos;
            projectedPoint.y = lowerPos.y;
            var ogAngle = angle;
            // With span d, the hypotenuse is d / cos(angle) and the rise is the square root of the
            // hypotenuse squared minus d squared, which equals d × tan(angle). A span of 4 at 45
            // degrees gives a hypotenuse of 5.657 and a rise of 4. The new location keeps the
            // upper end's x and z, so upperTranslate is purely vertical; at 0 degrees the upper
            // end comes down to the lower end's height.
            var baseSideLength = Vector3.Distance(projectedPoint, lowerPos);
            var sqrtVal = (baseSideLength) / Math.Cos(Utils.ToRadians(ogAngle));
            var rise = Math.Sqrt(sqrtVal * sqrtVal - baseSideLength * baseSideLength);

            Vector3 newUpperLocation = projectedPoint;
            newUpperLocation.y += (float)rise;
            Vector3 upperTranslate = newUpperLocation - upperPos;

            var upperSnapTarget = slingLogic.UpperPointSnapTarget();
            var upperBaseLogic = upperSnapTarget.GetAttachedBaseLogic();


            if (null != upperBaseLogic)
            {
                var layerIdx = GetRiggingLayerIndex(upperBaseLogic);
                MoveRiggingLayer(ActiveHookRiggingList[layerIdx], upperTranslate, 1);
            }
            else if (null != upperSnapTarget.GetAttachedPlaceholderSphere())
            {
                var placeHolderRef = upperSnapTarget.GetAttachedPlaceholderSphere();
                MovePlaceHolderLayer(placeHolderRef, upperTranslate, 1);
            }
            // Measured after the move: the actual change in upper height. It is 0 if the upper end
            // had neither a tracked attachment nor a placeholder sphere.
            return slingLogic.UpperPointObj().transform.position.y - originalY;
        }

        public void MirrorSlingX()
        {

        }

        public void MirrorSlingZ()
        {

        }

        /// <summary>
        /// Translates each object by translateVec times magnitude in its own axes, with the same
        /// detach and reparent steps as MoveAllLayersAbove. A magnitude of -1 reverses the
        /// direction.
        /// </summary>
        public void MoveRiggingLayer(RiggingLayer layerToMove, Vector3 translateVec, double magnitude)
        {
            if (layerToMove == null || layerToMove.LayerObjects.Count == 0)
            {
                return;
            }
            foreach (var item in layerToMove.LayerObjects)
            {
                var component = item.gameObject;
                var parent = component.transform.parent;
                component.transform.SetParent(null);
                component.transform.Translate(translateVec * (float)magnitude);
                component.transform.SetParent(parent);
            }
        }

        /// <summary>
        /// Single-sphere form of MoveRiggingLayer. A null sphere does nothing.
        /// </summary>
        public void MovePlaceHolderLayer(RiggingPlaceHolderSnapSphere riggingPlaceHolderSnapSphere, Vector3 translateVec, double magnitude)
        {
            if (riggingPlaceHolderSnapSphere == null)
            {
                return;
            }

            var parent = riggingPlaceHolderSnapSphere.transform.parent;
            riggingPlaceHolderSnapSphere.transform.SetParent(null);
            riggingPlaceHolderSnapSphere.transform.Translate(translateVec * (float)magnitude);
            riggingPlaceHolderSnapSphere.transform.SetParent(parent);

        }

        /// <summary>
        /// Runs only with more than two layers, and then expects an active hook. rotationAngle is
        /// absolute: the load's stored LoadRotation is subtracted from it and then replaced by it.
        /// With 30 stored and 90 requested, the rigging turns 60 degrees and 90 is stored. Without
        /// any LoadLogic, the full angle is applied.
        /// </summary>
        public void RotateRigging(float rotationAngle)
        {
            if (null != ActiveHookRiggingList && ActiveHookRiggingList.Count > 2)
            {
                var loadObj = ActiveHook.GetComponent<HookLogic>().Load;
                float numOfDegrees = rotationAngle;
                LoadLogic loadLogic = null;
                if (loadObj != null)
                {
                    loadLogic = loadObj.GetComponent<LoadLogic>();
                }
                else
                {
                    // Falls back to the first LoadLogic in the scene when the hook has no load.
                    loadLogic = FindObjectOfType<LoadLogic>();
                }
                if (loadLogic != null)
                {
                    numOfDegrees = numOfDegrees - loadLogic.LoadRotation;
                    loadLogic.LoadRotation = rotationAngle;
                }
                var savedObjectsAndParents = new List<HookLogic.SavedRiggingParents>();
                // Rotates the rigging by parenting it under a temporary pivot at the hook's
                // position, turning the pivot, and then restoring each saved parent in the order
                // recorded.
                GameObject tempPivotObj = new GameObject();
                tempPivotObj.transform.position = ActiveHook.transform.position;

                foreach (var riggingLayer in ActiveHookRiggingList)
                {
                    if (riggingLayer.LayerDescription == BaseLogic.LayerType.HOIST_LINE || riggingLayer.LayerDescription == BaseLogic.LayerType.LOAD)
                    {
                        continue; // do not rotate hoist line or load
                    }
                    foreach (var logic in riggingLayer.LayerObjects)
                    {
                        if (riggingLayer.LayerDescription == BaseLogic.LayerType.LOAD || logic.LayerDescription == BaseLogic.LayerType.LOAD)
                        {
                            continue;
                        }
                        // exception: sling layers
                        if (logic.LayerDescription == BaseLogic.LayerType.SLINGS)
                        {
                            var slingLogic = logic.GetComponent<SlingLogic>();
                            if (null != slingLogic)
                            {
                                // A sling's start snap always turns with the pivot. Its end snap
                                // joins only when it is attached directly to a load whose
                                // MoveRiggingWithLoad is false. The end snap must have a parent
                                // here.
                                var startTransformParent = slingLogic.StartSnapTarget.transform.parent;
                                var endTransformParent = slingLogic.EndSnapTarget.transform.parent;
                                savedObjectsAndParents.Add(new HookLogic.SavedRiggingParents(
                                    slingLogic.StartSnapTarget.transform,
                                    slingLogic.StartSnapTarget.transform.parent));
                                slingLogic.StartSnapTarget.transform.SetParent(tempPivotObj.transform);
                                if (endTransformParent.gameObject.GetComponent<LoadLogic>() != null && !endTransformParent.gameObject.GetComponent<LoadLogic>().MoveRiggingWithLoad)
                                {
                                    savedObjectsAndParents.Add(new HookLogic.SavedRiggingParents(
                                        slingLogic.EndSnapTarget.transform,
                                        slingLogic.EndSnapTarget.transform.parent));
                                    slingLogic.EndSnapTarget.transform.SetParent(tempPivotObj.transform);
                                }
                            }
                        }
                        else
                        {
                            var parent = logic.transform.parent;
                            savedObjectsAndParents.Add(new HookLogic.SavedRiggingParents(logic.transform, parent));
                            logic.transform.SetParent(tempPivotObj.transform);
                        }
                    }
                }
                // With nothing collected no rotation happens, though LoadRotation has already been
                // updated above. The pivot starts unrotated, so Rotate about its up axis turns the
                // rigging about world Y.
                if (tempPivotObj.transform.childCount > 0)
                {
                    tempPivotObj.transform.Rotate(Vector3.up, numOfDegrees);
                    for (int i = 0; i < savedObjectsAndParents.Count; i++)
                    {
                        savedObjectsAndParents[i].riggingObj.SetParent(savedObjectsAndParents[i].riggingObjParent);
                    }
                    savedObjectsAndParents.Clear();
                }
            }
        }

        /// <summary>
        /// Expects a LoadLogic in the scene and an active hook with a HookLogic. The rigging moves
        /// vertically by the new Y minus the stored rigging offset and the load's COGY: with a
        /// stored offset of 1, COGY of 0.5 and offset.y of 3, it rises 1.5, and 3 becomes the new
        /// stored offset. isOffset chooses whether the load's offset fields or its COG fields take
        /// the new values.
        /// </summary>
        public void OffsetRigging(Vector3 offset, bool isOffset)
        {
            var loadObject = FindObjectOfType<LoadLogic>();
            var hook = ActiveHook.GetComponent<HookLogic>();

            var tempOffset = new Vector3(0, offset.y - hook.RiggingOffsetY - loadObject.COGY, 0);
            MoveRiggingWithoutLoad(tempOffset);
            hook.RiggingOffsetY = offset.y;

            var loadOffset = new Vector3(offset.x - loadObject.XOffset - loadObject.COGX, 0, offset.z - loadObject.ZOffset - loadObject.COGZ);
            // The load moves horizontally by the change from its stored offset and centre of gravity.
            MoveLoadWithoutRigging(loadOffset);

            if (isOffset)
            {
                loadObject.XOffset = offset.x;
                loadObject.YOffset = offset.y;
                loadObject.ZOffset = offset.z;
            }
            else
            {
                loadObject.COGX = offset.x;
                loadObject.COGY = offset.y;
                loadObject.COGZ = offset.z;
            }
        }

        /// <summary>
        /// Uses the first LoadLogic in the scene. Every active RiggingSnapTarget under the load is
        /// detached first and afterwards reattached to the parent recorded in the first loop. The
        /// snaps therefore keep their world positions while the load alone is translated in its own
        /// axes.
        /// </summary>
        public void MoveLoadWithoutRigging(Vector3 offset)
        {
            var load = FindObjectOfType<LoadLogic>();
            var hook = ActiveHook.GetComponent<HookLogic>().gameObject;
            var snapPos = hook.transform.position;
            var tempPos = new Vector3(snapPos.x - offset.x, load.transform.position.y, snapPos.z - offset.z);
            var gettingComps = load.transform.GetComponentsInChildren<RiggingSnapTarget>();
            List<Transform> parents = new List<Transform>();
            var snapsFound = null != gettingComps && gettingComps.Length > 0;
            if (snapsFound)
            {
                for (int i = 0; i < gettingComps.Length; i++)
                {
                    parents.Add(gettingComps[i].transform.parent);
                    gettingComps[i].transform.SetParent(null);
                }
            }
            load.transform.Translate(offset);
            if (snapsFound)
            {
                for (int i = 0; i < gettingComps.Length; i++)
                {
                    parents.Add(gettingComps[i].transform.parent);
                    gettingComps[i].transform.SetParent(parents[i]);
                }
            }
        }

        /// <summary>
        /// Unlike the layer movers, this shifts the hook and every snap target under the load by
        /// adding the offset to their world positions, not by Translate, so object rotation does
        /// not affect the direction. The shifts happen between the hook's
        /// SetupRiggingOffsetYWithHook and ReturnRiggingToParents calls.
        /// </summary>
        public void MoveRiggingWithoutLoad(Vector3 offset)
        {
            var load = FindObjectOfType<LoadLogic>();
            var hook = ActiveHook.GetComponent<HookLogic>();
            var gettingComps = load.transform.GetComponentsInChildren<RiggingSnapTarget>();
            hook.SetupRiggingOffsetYWithHook();
            hook.gameObject.transform.position = new Vector3(hook.transform.position.x + offset.x, hook.transform.position.y + offset.y, hook.transform.position.z + offset.z);
            for (int i = 0; i < gettingComps.Length; i++)
            {
                gettingComps[i].transform.position = new Vector3(gettingComps[i].transform.position.x + offset.x, gettingComps[i].transform.position.y + offset.y, gettingComps[i].transform.position.z + offset.z);
            }
            hook.ReturnRiggingToParents();
        }

        /// <summary>
        /// Vertical form of MoveRiggingWithoutLoad: the hook and the load's snap targets rise by
        /// offsetY. Targets whose names contain LoadCornerSnapTarget or LoadTopSnapTarget are
        /// skipped and stay with the load. Every placeholder sphere in the scene is raised as well.
        /// </summary>
        public void MoveRiggingYWithoutLoad(float offsetY)
        {
            var load = FindObjectOfType<LoadLogic>();
            var hook = ActiveHook.GetComponent<HookLogic>();

            hook.SetupRiggingOffsetYWithHook();
            hook.gameObject.transform.position = new Vector3(hook.transform.position.x, hook.transform.position.y + offsetY, hook.transform.position.z);
            
            var childSnaps = load.transform.GetComponentsInChildren<RiggingSnapTarget>();
                       
            foreach (var child in childSnaps)
            {
                if (child.name.Contains("LoadCornerSnapTarget") || child.name.Contains("LoadTopSnapTarget"))
                    continue;

                child.transform.position = new Vector3(child.transform.position.x, child.transform.position.y + offsetY, child.transform.position.z);

            }

            var phSnaps = FindObjectsOfType<RiggingPlaceHolderSnapSphere>();

            for (int i = 0; i < phSnaps.Length; i++)
            {
                phSnaps[i].transform.position = new Vector3(phSnaps[i].transform.position.x, phSnaps[i].transform.position.y + offsetY, phSnaps[i].transform.position.z);
            }
            hook.ReturnRiggingToParents();
        }

        /// <summary>
        /// Affects every active RiggingSnapTarget in the scene, and each one needs a MeshRenderer.
        /// </summary>
        public void HideSnapSpheres()
        {
            var snapObjsWithMeshRenderer = FindObjectsOfType<RiggingSnapTarget>();
            foreach (var snap in snapObjsWithMeshRenderer)
            {
                snap.GetComponent<MeshRenderer>().enabled = false;
            }
        }

        public void ShowSnapSpheres()
        {
            //also update this
            var loadLogic = FindObjectOfType<LoadLogic>();
            // The first LoadLogic's snap points are updated before the renderers are switched on,
            // so targets present after that update are included. A LoadLogic must exist.
            loadLogic.UpdateSnapPoints();
            var snapObjsWithMeshRenderer = FindObjectsOfType<RiggingSnapTarget>();
            foreach (var snap in snapObjsWithMeshRenderer)
            {
                snap.GetComponent<MeshRenderer>().enabled = true;
            }
        }

        /// <summary>
        /// Clears the selection, then destroys every active object carrying a BaseLogic, including
        /// hooks and the rigging of all hooks. When excludeLoad is set, objects with a LoadLogic
        /// are kept. The tracking lists are not touched here. The stored offsets reset are the keys
        /// m_xOffset0, m_yOffset0 and m_zOffset0.
        /// </summary>
        public void DeleteActiveHookAndRigging(bool excludeLoad = false)
        {
            IXTELIXSingleton<A1ABHEventController>.Instance.UnSelectAll();
            
            var allBaseLogics = FindObjectsOfType<BaseLogic>().ToList();
            for (int i = 0; i < allBaseLogics.Count; i++)
            {
                var ll = allBaseLogics[i].GetComponent<LoadLogic>();
                if (!excludeLoad || (excludeLoad && null == ll))
                {
                    DestroyImmediate(allBaseLogics[i].gameObject);
                }
            }            
            PlayerPrefsUtil.SetFloat("m_xOffset" + 0.ToString(), 0);
            PlayerPrefsUtil.SetFloat("m_yOffset" + 0.ToString(), 0);
            PlayerPrefsUtil.SetFloat("m_zOffset" + 0.ToString(), 0);
        }

        /// <summary>
        /// Resets the plan info (one must exist) and switches the rigging menu back to load setup.
        /// It then deletes all rigging objects, gives the controller a fresh empty layer list,
        /// clears pick points and factory state, and destroys the jobsite's children.
        /// </summary>
        public void ClearEntireRiggingScene()
        {
            var planInfo = FindObjectOfType<LiftPlanInfo>();
            planInfo.Reset();
            RiggingMenuDialog.RiggingMenu = RiggingMenuDialog.RiggingMenus.ADVANCE_LOAD_SETUP;

            DeleteActiveHookAndRigging();
            ActiveHookRiggingList = new List<RiggingLayer>();
            IXTELIXSingleton<LoadPickPointManager>.Instance.ClearAll();
            IXTELIXSingleton<RiggingComponentFactory>.Instance.ClearFactoryVariables();
            Utilities.DestroyChildren(Jobsite.Instance.gameObject);
        }

        /// <summary>
        /// Expects a non-null list. An empty list returns null, and a single object returns its
        /// current layer untouched. Otherwise every object leaves tracking, which removes their
        /// whole layers. The first object is re-added through AddToTrack to get a fresh layer, and
        /// the rest join that layer through AddObjectToLayer only. Three slings in three layers
        /// become one new layer holding all three.
        /// </summary>
        public RiggingLayer MergeIntoRiggingLayer(List<BaseLogic> baseLogics)
        {
            if (baseLogics.Count <= 0)
            {
                return null;
            }
            if (baseLogics.Count == 1)
            {
                return GetRiggingLayer(baseLogics[0]);
            }
            RiggingLayer srcLayer = null;

            //remove them all from their current layers
            for (int i = 0; i < baseLogics.Count; i++)
            {
                RemoveFromTrack(baseLogics[i].gameObject);
            }

            for (int i = 0; i < baseLogics.Count; i++)
            {
                if (i == 0)
                {
                    srcLayer = AddToTrack(baseLogics[i].gameObject);
                    continue;
                }
                srcLayer.AddObjectToLayer(baseLogics[i]);
            }
            return srcLayer;
        }

        #endregion

        #region --Data Structures and Setup

        /// <summary>
        /// Pairs a connection's start and end snap targets with the objects they attach to.
        /// Instances are collected through AddThing.
        /// </summary>
        public struct Things
        {
            public RiggingSnapTarget startSnap;
            public RiggingSnapTarget endSnap;
            public GameObject startAttachedObject;
            public GameObject endAttachedObject;
        };
        #endregion
    }    
}
