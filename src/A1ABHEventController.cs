using NovaEditors;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.RTHandles;

// Event controller which can basically be used to do extra stuff with the BattleHubs-Runtime Transform Gizmo.
// This gizmo is used for all our manipulation in 3D scene as well as plan view in the 2D scene.
public class A1ABHEventController : IXTELIXSingleton<A1ABHEventController>
{
    #region event handlers

    // Create listener for this before drag event of object. 
    public UnityAction<BaseHandle> BeforePositionHandleDragEvent;
    public UnityAction<BaseHandle> BeforeRotationHandleDragEvent;
    public UnityAction<BaseHandle> BeforeScaleHandleDragEvent;
    public UnityAction<BaseHandle> BeforeRectToolDragEvent;

    // Create listener for this drag event of object. 
    public UnityAction<BaseHandle> PositionHandleDragEvent;
    public UnityAction<BaseHandle> RotationHandleDragEvent;
    public UnityAction<BaseHandle> ScaleHandleDragEvent;
    public UnityAction<BaseHandle> RectToolDragEvent;

    // Create listener for this end drag event of object. 
    public UnityAction<BaseHandle> EndPositionHandleDragEvent;
    public UnityAction<BaseHandle> EndRotationHandleDragEvent;
    public UnityAction<BaseHandle> EndScaleHandleDragEvent;
    public UnityAction<BaseHandle> EndRectToolDragEvent;

    #endregion

    #region Refrences
    public List<GameObject> selectedObjects = new List<GameObject>();
    public List<GameObject> objectsWithVisibleDimensions = new List<GameObject>();

    // The battle-Hub editor
    public IRTE RTEditor { get; set; }

    /// <summary>
    /// The battle-Hub Selection
    /// </summary>
    public IRuntimeSelection RTSelection { get; set; }

    /// <summary>
    /// The battle-Hub undo interface
    /// </summary>
    public IRuntimeUndo IRuntimeUndo { get; set; }

    /// <summary>
    /// Refrence to the Runtime scene component
    /// </summary>
    public RuntimeSceneComponent RuntimeSceneComponent { get; set; }

    /// <summary>
    /// Active globally selected object
    /// </summary>
    public GameObject ActiveSelectedObj { get; set; }

    /// <summary>
    /// The outline manager
    /// </summary>
    public OutlineManager OutlineManager { get; set; }
    #endregion

    #region Events
    public static event System.Action SelectedObjectsChanged;
    #endregion

    #region Unity Callbacks

    // Use this for initialization
    void Start()
    {
        // reference to the runtime editor
        RTEditor = IOC.Resolve<IRTE>();

        // reference to the runtime undo intrface
        IRuntimeUndo = IOC.Resolve<IRuntimeUndo>();

        // refrence to the runtime selction interface
        RTSelection = RTEditor.Selection;
        RTSelection.SelectionChanged += OnSelectionChange;
        RTSelection.SelectionMade += OnSelectionMade;

        // subscribe to custom callbacks of the exposeToEditor component
        ExposeToEditor._TransformChanged += OnTransformChanged;
        ExposeToEditor._MarkAsDestroyedChanged += OnDestroyedChanged;

        // Listen to the handle drag events
        BeforePositionHandleDragEvent += OnBeforePositionHandleDrag;
        BeforeRotationHandleDragEvent += OnBeforeRotationHandleDrag;
        BeforeScaleHandleDragEvent += OnBeforeScaleHandleDrag;
        BeforeRectToolDragEvent += OnBeforeRectToolDrag;

        // Listen to the handle drag events
        PositionHandleDragEvent += OnPositionHandleDrag;
        RotationHandleDragEvent += OnRotationHandleDrag;
        ScaleHandleDragEvent += OnScaleHandleDrag;
        RectToolDragEvent += OnRectToolDrag;

        // Listen to the end handle drag events
        EndPositionHandleDragEvent += OnEndPositionHandleDrag;
        EndRotationHandleDragEvent += OnEndRotationHandleDrag;
        EndScaleHandleDragEvent += OnEndScaleHandleDrag;
        EndRectToolDragEvent += OnEndRectToolDrag;

        StartCoroutine(CreateListenersCo());
    }

    #endregion

    #region Innitialization Methods

    /// <summary>
    /// Creates the listeners for the Battlehub RTE Editor
    /// </summary>
    /// <returns></returns>
    IEnumerator CreateListenersCo()
    {
        // The handles are read from the RuntimeSceneComponent, which may appear after Start runs,
        // so this polls once per frame until one is found. If none is ever found, this loop never
        // ends and CreateListeners is never called.
        while (RuntimeSceneComponent == null)
        {
            RuntimeSceneComponent = FindObjectOfType<RuntimeSceneComponent>();
            yield return null;
        }

        // One more frame passes before wiring, so the found component has had a frame to run its
        // own setup before its handles are used.
        yield return null;

        CreateListeners();
    }

    UnityAction frameDelayAction;

    /// <summary>
    /// Creates the listeners.
    /// </summary>
    public void CreateListeners()
    {
        // Position handle listeners
        RuntimeSceneComponent.PositionHandle.Drag.RemoveAllListeners();
        // The public delegate field is passed as it stands at this moment. Handlers added to
        // BeforePositionHandleDragEvent after this line are not seen by the handle, so the Start
        // subscriptions must run before this coroutine reaches here.
        RuntimeSceneComponent.PositionHandle.BeforeDrag.AddListener(BeforePositionHandleDragEvent);
        RuntimeSceneComponent.PositionHandle.Drag.AddListener(PositionHandleDragEvent);
        RuntimeSceneComponent.PositionHandle.Drop.AddListener(EndPositionHandleDragEvent);

        // Rotation handle listeners
        RuntimeSceneComponent.RotationHandle.Drag.RemoveAllListeners();
        RuntimeSceneComponent.RotationHandle.BeforeDrag.AddListener(BeforeRotationHandleDragEvent);
        RuntimeSceneComponent.RotationHandle.Drag.AddListener(RotationHandleDragEvent);
        RuntimeSceneComponent.RotationHandle.Drop.AddListener(EndRotationHandleDragEvent);

        // Scale handle listeners
        RuntimeSceneComponent.ScaleHandle.Drag.RemoveAllListeners();
        RuntimeSceneComponent.ScaleHandle.BeforeDrag.AddListener(BeforeScaleHandleDragEvent);
        RuntimeSceneComponent.ScaleHandle.Drag.AddListener(ScaleHandleDragEvent);
        RuntimeSceneComponent.ScaleHandle.Drop.AddListener(EndScaleHandleDragEvent);

        // Rect tool listeners
        RuntimeSceneComponent.RectTool.Drag.RemoveAllListeners();
        RuntimeSceneComponent.RectTool.BeforeDrag.AddListener(BeforeRectToolDragEvent);
        RuntimeSceneComponent.RectTool.Drag.AddListener(RectToolDragEvent);
        RuntimeSceneComponent.RectTool.Drop.AddListener(EndRectToolDragEvent);

        // Create the undo/redo listeners
        RTEditor.Undo.UndoCompleted += OnUndoCompleted;
        RTEditor.Undo.RedoCompleted += OnRedoCompleted;

        // A ViewManager, searched for active objects only, takes priority. The fallback expects a
        // IXTELIXViewModeDropDownController to exist. If neither is found, this throws and
        // OutlineManager below is never set.
        if (FindObjectOfType<ViewManager>() != null)
        {
            // SetDefaultCameraView1 runs before SetDefaultCameraView on both paths. Keep this
            // order when changing either branch.
            FindObjectOfType<ViewManager>(true).SetDefaultCameraView1();
            FindObjectOfType<ViewManager>(true).SetDefaultCameraView();
        }
        else
        {
            FindObjectOfType<IXTELIXViewModeDropDownController>().SetDefaultCameraView1();
            FindObjectOfType<IXTELIXViewModeDropDownController>().SetDefaultCameraView();
        }
        // OutlineManager stays null until this point, so AddOutlines and RemoveOutlines must not
        // be called before the listeners are created.
        OutlineManager = FindObjectOfType<OutlineManager>();
    }

    #endregion

    #region Broadcast Messages from Event Manager

    /// <summary>
    /// Broadcast message when the object is dragged in editor
    /// </summary>
    /// <param name="obj"></param>
    public void OnTransformChanged(ExposeToEditor obj)
    {
        // The handler is static, so it can still fire after this instance is destroyed. The Unity
        // null check on this and on the singleton stops it from forwarding through a dead
        // controller.
        if (this != null && IXTELIXSingleton<A1ABHEventController>.Instance != null)
        {
            obj.gameObject.SendMessage("OnTransformChanged", this.gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

    bool bSelectingFromWeb = false;

    /// <summary>
    /// Select object from the web
    /// </summary>
    /// <param name="obj"></param>
    public void SelectObjectFromWeb(GameObject obj)
    {
        // The flag stays set only for the synchronous Select call, so OnSelected can pass it on to
        // the object. It is reset right after, and OnSelected also clears it.
        bSelectingFromWeb = (obj != null);
        RTSelection.Select(RTSelection.activeObject, new GameObject[] { obj });
        bSelectingFromWeb = false;
    }

    // Select the given object
    // This can be used to select an object via any UI clicking event etc (Broadcast message)
    public void SelectObject(GameObject obj)
    {
        RTSelection.Select(RTSelection.activeObject, new GameObject[] { obj });
    }

    // Select the given objects
    // This can be used to select an object via any UI clicking event etc (Broadcast message)
    public void SelectObjects(List<GameObject> objs, bool addToExistingSelection = false)
    {
        if (!addToExistingSelection)
        {
            // Replaces the whole selection with objs. An empty list deselects everything.
            RTSelection.Select(RTSelection.activeObject, objs.ToArray());
        }
        else
        {
            List<GameObject> newObjs = new List<GameObject>();
            // Starts from the current selectedObjects and adds only the objects not already in it,
            // so the merged selection has no duplicates and keeps the existing order first.
            newObjs.AddRange(selectedObjects);
            for (int i = 0; i < objs.Count; i++)
            {
                if (!newObjs.Contains(objs[i]))
                {
                    newObjs.Add(objs[i]);
                }
            }
            RTSelection.Select(RTSelection.activeObject, newObjs.ToArray());
        }
    }

    /// <summary>
    /// Unselect all selected objects
    /// </summary>
    public void UnSelectAll()
    {
        if (RTSelection.objects != null)
        {
            // Setting objects to null raises SelectionChanged, which routes each removed object
            // through OnUnselected and clears the panels.
            RTSelection.objects = null;
        }
    }

    // Clears the selection and selects the given object again
    public void ReselectObject(GameObject obj)
    {
        UnSelectAll();
        // The new selection is made 0.1 s later, so the empty selection is handled first and the
        // object receives a fresh OnSelected rather than a no-op reselect.
        IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(delegate ()
        {
            SelectObject(obj);
        }, 0.1f);
    }
    // Raised when selection is changed
    private void OnSelectionChange(Object[] unselectedObjects)
    {
        // Unselect unselected objects
        if (unselectedObjects != null)
        {
            for (int i = 0; i < unselectedObjects.Length; i++)
            {
                var obj = unselectedObjects[i];
                // Entries that are not GameObjects become null and are ignored by OnUnselected.
                OnUnselected(obj as GameObject);
            }
        }

        // Select objects which are newly selected
        if (RTSelection.objects != null && RTSelection.objects.Length > 0)
        {
            for (int i = 0; i < RTSelection.objects.Length; i++)
            {
                // OnSelected runs for every selected object, and each call rebuilds
                // selectedObjects from the full array. After the loop, ActiveSelectedObj is the
                // last element that passed the checks.
                OnSelected(RTSelection.objects[i] as GameObject, RTSelection.objects);
            }
        }
        else
        {
            ClearDisplayPanel();
        }
    }

    // Raised when a new selection is made
    void OnSelectionMade(Object[] unselectedObjects)
    {
        // A second selection within the 0.3 s window started by DoubleClickPhase counts as a
        // double click and focuses with minZoom 6, even when the camera is locked.
        if (ActiveSelectedObj == null)
            return;

        if (bDoubleClickPhase)
        {
            FocusOnObject(ActiveSelectedObj, 6, true);
        }
        else
        {
            // Several overlapping coroutines can run at once, and the earliest one to finish
            // clears the flag. So the window is 0.3 s from the first click, not the latest.
            StartCoroutine(DoubleClickPhase());
        }
    }
    bool bDoubleClickPhase = false;
    IEnumerator DoubleClickPhase()
    {
        bDoubleClickPhase = true;
        yield return new WaitForSeconds(.3f);
        bDoubleClickPhase = false;
    }
    /// <summary>
    /// Called when a new object is selected
    /// </summary>
    /// <param name="obj"></param>
    public void OnSelected(GameObject obj, Object[] allSelectedObjects)
    {
        if (SceneManager.GetActiveScene().name.Contains("_3D"))
        {
            // In scenes whose name contains "_3D", selection is ignored while CanSelect is false.
            // Objects tagged CraneLevel are the only exception.
            if (obj == null || (!CanSelect && !obj.CompareTag("CraneLevel"))) // Added this special case for interactions with the crane- drop down switch
            {
                return;
            }
        }
        else
        {
            if (obj == null)
            {
                return;
            }
        }

        if (!selectedObjects.Contains(obj))
        {
            // A newly added single selection opens the double-click window, so a second click on
            // the same object soon after is handled as a double click by OnSelectionMade.
            if(allSelectedObjects.Length == 1)
                StartCoroutine(DoubleClickPhase());
        }

        selectedObjects.Clear();
        for (int i = 0; i < allSelectedObjects.Length; i++)
        {
            selectedObjects.Add(allSelectedObjects[i] as GameObject);
        }

        // Multi-select mode turns on when the key is held. It turns off only when neither the key
        // nor the on-screen multi-select button is active.
        if (!IsMultiSelectActive)
        {
            if (A1ABHInput.GetMultiSelectKey())
            {
                IsMultiSelectActive = true;
            }
        }
        else
        {
            if (!A1ABHInput.GetMultiSelectKey() && !IsMultiSelectButtonPressActive)
            {
                IsMultiSelectActive = false;
            }
        }

        if (!IsMultiSelectActive)
        {
            obj.SendMessage("OnSelected",bSelectingFromWeb, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            obj.SendMessage("OnMultiSelection", bSelectingFromWeb, SendMessageOptions.DontRequireReceiver);
        }
        bSelectingFromWeb = false;

        // Focus here uses minZoom 5 and respects the camera lock.
        FocusOnObject(obj,5, false);
        ActiveSelectedObj = obj;
        // Raised once per object in a multi-selection, because OnSelectionChange calls this per
        // element.
        SelectedObjectsChanged?.Invoke();
    }

    /// <summary>
    /// Called when the object is deselected
    /// </summary>
    /// <param name="obj"></param>
    public void OnUnselected(GameObject obj)
    {
        //If the application is quitting or we are changing scenes do not notify the object
        if (Utilities.appIsQuitting || Utilities.changingScenes)
        {
            return;
        }

        if (null == obj)
        {
            return;
        }

        obj.SendMessage("OnUnselected", this.gameObject, SendMessageOptions.DontRequireReceiver);

        if (selectedObjects.Contains(obj))
        {
            selectedObjects.Remove(obj);
        }
    }
    #region RT editor controller
    // Enable/ disable selection system
    public bool CanSelect {
        get {
            return canSelect;
        }
      set {
            canSelect = value;
            if (RTEditor != null) {
                if (canSelect) {
                    // Enabling is deferred by 0.5 s, so a click that turns selection back on is
                    // not itself picked up as a selection. Disabling takes effect at once. Before
                    // RTEditor is resolved, only the field changes and the scene pivot is left
                    // alone.
                    IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(EnableSelection, .5f);
                }
                else {
                    RTEditor.GetScenePivot().CanSelect = false;
                }
            }
        }
    } 
    void EnableSelection() {
        if (RTEditor != null) {
            RTEditor.GetScenePivot().CanSelect = true;
        }
    }
    #endregion

    /// <summary>
    /// Get the logic of my selected objects
    /// </summary>
    /// <returns></returns>
    public List<BaseLogic> GetSelectedLogics()
    {
        List<BaseLogic> logics = new List<BaseLogic>();
        for (int i = 0; i < selectedObjects.Count; i++)
        {
            if (selectedObjects[i].GetComponent<BaseLogic>() != null)
            {
                logics.Add(selectedObjects[i].GetComponent<BaseLogic>());
            }
        }
        return logics;
    }

    /// <summary>
    /// Get the logic of my selected objects
    /// </summary>
    /// <returns></returns>
    public List<BasicObjectLogic> GetSelectedBasicLogics()
    {
        List<BasicObjectLogic> logics = new List<BasicObjectLogic>();
        for (int i = 0; i < selectedObjects.Count; i++)
        {
            if (selectedObjects[i].GetComponent<BasicObjectLogic>() != null)
            {
                logics.Add(selectedObjects[i].GetComponent<BasicObjectLogic>());
            }
        }
        return logics;
    }

    /// <summary>
    /// Broadcast when the user clicks on delete button
    /// </summary>
    /// <param name="obj"></param>
    public void OnDestroyedChanged(ExposeToEditor obj)
    {
        // When a server is required, deletion goes through the web call only, and the local object
        // is not destroyed here. An object with no ObjectDataDisplay or logic is neither deleted
        // remotely nor destroyed.
        if(URILibrary.RequiresServer)
        {
            if (obj.GetComponent<ObjectDataDisplay>() != null && obj.GetComponent<ObjectDataDisplay>().CurrentObjectLogic != null)
                WebCallsUtil.DeleteObject(obj.GetComponent<ObjectDataDisplay>().CurrentObjectLogic.Settings.ID);
            return;
        }
        Utilities.DestroyObject(obj.gameObject);
    }

    /// <summary>
    /// Broadcast message when an axis on position handle is selected for dragging
    /// </summary>
    /// <param name="obj"></param>
    public void OnBeforePositionHandleDrag(BaseHandle t)
    {
        // Setting this flag makes BeginRecord, EndRecord and the RecordTransform methods no-ops
        // until the drop handler clears it. This keeps handlers reacting to the drag from opening
        // their own undo records.
        handleDragActive = true;
        foreach (GameObject obj in selectedObjects)
        {
            obj.SendMessage("OnBeforePositionHandleDrag", this.gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Broadcast message when an axis on rotation handle is selected for dragging
    /// </summary>
    /// <param name="obj"></param>
    public void OnBeforeRotationHandleDrag(BaseHandle t)
    {
        handleDragActive = true;
        foreach (GameObject obj in selectedObjects)
        {
            obj.SendMessage("OnBeforeRotationHandleDrag", this.gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Broadcast message when an axis on scale handle is selected for dragging
    /// </summary>
    /// <param name="obj"></param>
    public void OnBeforeScaleHandleDrag(BaseHandle t)
    {
        handleDragActive = true;
        foreach (GameObject obj in selectedObjects)
        {
            obj.SendMessage("OnBeforeScaleHandleDrag", this.gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Broadcast message when an axis on rect tool handle is selected for dragging
    /// </summary>
    /// <param name="obj"></param>
    public void OnBeforeRectToolDrag(BaseHandle t)
    {
        handleDragActive = true;
        foreach (GameObject obj in selectedObjects)
        {
            obj.SendMessage("OnBeforeRectToolDrag", this.gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

    #region Handling drags

    /// <summary>
    /// Broadcast message when object is dragged in position handle
    /// </summary>
    /// <param name="obj"></param>
    public void OnPositionHandleDrag(BaseHandle t)
    {
        foreach (GameObject obj in selectedObjects)
        {
            obj.SendMessage("OnPositionHandleDrag", this.gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Broadcast message when object is dragged in rotation handle
    /// </summary>
    /// <param name="obj"></param>
    public void OnRotationHandleDrag(BaseHandle t)
    {
        foreach (GameObject obj in selectedObjects)
        {
            obj.SendMessage("OnRotationHandleDrag", this.gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Broadcast message when object is dragged in scale handle
    /// </summary>
    /// <param name="obj"></param>
    public void OnScaleHandleDrag(BaseHandle t)
    {
        foreach (GameObject obj in selectedObjects)
        {
            obj.SendMessage("OnScaleHandleDrag", this.gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Broadcast message when object is dragged in rect handle
    /// </summary>
    /// <param name="obj"></param>
    public void OnRectToolDrag(BaseHandle t)
    {
        foreach (GameObject obj in selectedObjects)
        {
            obj.SendMessage("OnRectToolDrag", this.gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

    #endregion

    #region Handling end drags

    /// <summary>
    /// Broadcast message when object drag ends in position handle
    /// </summary>
    /// <param name="obj"></param>
    public void OnEndPositionHandleDrag(BaseHandle t)
    {
        foreach (GameObject obj in selectedObjects)
        {
            // Objects without an ObjectDataDisplay are reported to the EditCraneManager instead.
            // It is searched for and messaged once per such object, so several cranes selected
            // together send it several messages.
            if (obj.GetComponent<ObjectDataDisplay>())
            {
                obj.SendMessage("OnEndPositionHandleDrag", this.gameObject, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                EditCraneManager craneManager = FindObjectOfType<EditCraneManager>();
                if (craneManager != null)
                {
                    craneManager.gameObject.SendMessage("OnEndPositionHandleDrag", this.gameObject, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        // Cleared only after every object has been told, so records opened while handling the drop
        // are still suppressed.
        handleDragActive = false;
    }

    /// <summary>
    /// Broadcast message when object is droped on rotation handle
    /// </summary>
    /// <param name="obj"></param>
    public void OnEndRotationHandleDrag(BaseHandle t)
    {
        foreach (GameObject obj in selectedObjects)
        {
            if (obj.GetComponent<ObjectDataDisplay>())
            {
                obj.SendMessage("OnEndRotationHandleDrag", this.gameObject, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                EditCraneManager craneManager = FindObjectOfType<EditCraneManager>();
                if (craneManager != null)
                {
                    craneManager.gameObject.SendMessage("OnEndRotationHandleDrag", this.gameObject, SendMessageOptions.DontRequireReceiver);
                }
            }

        }
        handleDragActive = false;
    }

    /// <summary>
    /// Broadcast message when object drag ends in scale handle
    /// </summary>
    /// <param name="obj"></param>
    public void OnEndScaleHandleDrag(BaseHandle t)
    {
        foreach (GameObject obj in selectedObjects)
        {
            obj.SendMessage("OnEndScaleHandleDrag", this.gameObject, SendMessageOptions.DontRequireReceiver);
        }
        handleDragActive = false;
    }

    /// <summary>
    /// Broadcast message when object drag ends in rect handle
    /// </summary>
    /// <param name="obj"></param>
    public void OnEndRectToolDrag(BaseHandle t)
    {
        foreach (GameObject obj in selectedObjects)
        {
            obj.SendMessage("OnEndRectToolDrag", this.gameObject, SendMessageOptions.DontRequireReceiver);
        }
        handleDragActive = false;
    }

    #endregion


    /// <summary>
    /// Returns true if the given object is selected
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public bool IsSelected(GameObject obj)
    {
        return selectedObjects.Contains(obj);
    }


    bool canSelect = false;

    #endregion

    #region Obstructions and Dimensions

    public List<ObjectDataDisplay> GetSelectedObstructions()
    {
        List<ObjectDataDisplay> objs = new List<ObjectDataDisplay>();

        for (int i = 0; i < selectedObjects.Count; i++)
        {
            if (selectedObjects[i].tag == "GroundObject")
            {
                objs.Add(selectedObjects[i].GetComponent<ObjectDataDisplay>());
            }
        }

        return objs;
    }

    public void AddObjectToVisibleDimensions(GameObject obj)
    {
        if (!objectsWithVisibleDimensions.Contains(obj))
        {
            objectsWithVisibleDimensions.Add(obj);
        }
    }

    public void RemoveObjectFromVisibleDimensions(GameObject obj)
    {
        objectsWithVisibleDimensions.Remove(obj);
    }
    #endregion

    #region Updating Display
    
    /// <summary>
    /// Call this to update the dimensions values in the object data display panel (broadcast message)
    /// </summary>
    public void UpdateObjectTransformDataDisplayPanel()
    {
        // Checks against the active subapp
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.CheckAndUpdateEditorValues(true);
        }
        else
        {
            GlobalSettings.ActivePanelManager.UpdateEditorValues(true);
        }
    }



    /// <summary>
    /// Call this to update the dimensions values in the object data display panel (broadcast message)
    /// </summary>
    public void EndEditObjectTransformDataDisplayPanel()
    {
        // Checks against the active subapp
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.OnEndEditUpdateEditorValues(true);
        }
        else
        {
            GlobalSettings.ActivePanelManager.OnEndEditUpdateEditorValues(true);
        }
    }

    /// <summary>
    /// Call this to update the data values in the object data display panel (broadcast message)
    /// </summary>
    public void UpdateObjectDataDisplayPanel(ObjectDataDisplay objectDataDisplay)
    {
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.CheckAndUpdatePanels(objectDataDisplay);
            // when the user selectes 1 object after multiple objects have been selected the hardware toggle needs updated here as the object panel is not updated
            if (FindObjectOfType<RiggingDimensionsPanelManager>() != null)
            {
                FindObjectOfType<RiggingDimensionsPanelManager>().UpdateHardwareToggles();
            }
        }
        else
        {
            if (!SelectionManager.multipleObjectsSelected)
            {
                GlobalSettings.ActivePanelManager?.UpdatePanel(objectDataDisplay);
            }
        }
    }

    /// <summary>
    /// Call this to clear all data from the object data display panel (broadcast message)
    /// </summary>
    public void ClearDisplayPanel()
    {
        //If the scene is being unloaded then do not attempt this functionality
        if (Utilities.changingScenes)
        {
            return;
        }

        // Checks against the active subapp
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.CheckAndClearPanels();
        }
        else
        {
            if (!SelectionManager.multipleObjectsSelected)
            {
                GlobalSettings.ActivePanelManager?.ClearPanel();
            }
        }
    }
    #endregion

    #region Editor Extension Calls
    /// <summary>
    /// Focuses camera on the given object and zooms in depending on size
    /// </summary>
    /// <param name="obj"></param>
    public void FocusOnObject(GameObject obj, float minZoom = 5f, bool bOverrideLock = false)
    {
        if (IXTELIXSingleton<IXTELIXSceneManager>.Instance.CameraLock && !bOverrideLock)
            return;
        if (!IgnoreFocusList(obj))
        {
            float diag = Utilities.GetDiagnalSize(obj);
            // A zero or negative size falls back to minZoom as the focus distance.
            if (diag <= 0) { diag = minZoom; }
            RuntimeSceneComponent.Focus(obj.transform.position, diag);
        }
    }

    /// <summary>
    /// Do not focus
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    private bool IgnoreFocusList(GameObject obj)
    {
        if (obj.CompareTag("SlingSnap"))
        {
            return true;
        }
        else if (obj.name == "BaseTerrain" || obj.name == "SlingCylinder(Clone)")
        {
            return true;
        }
        return false;
    }
    #endregion

    /// <summary>
    /// Changes the current handle to the given tool
    /// </summary>
    /// <param name="tool"></param>
    public void SetHandleActive(RuntimeTool tool, bool bAllOthersInactve = false)
    {
        switch (tool)
        {
            case RuntimeTool.None:
                // The toggles are found by object name. The objects named "Move", "Rotate" and
                // "Scale" must be active in the scene and carry a Toggle, or this throws. The None
                // case only makes them interactable again and does not change the current tool.
                GameObject.Find("Move").GetComponent<Toggle>().interactable = true;
                GameObject.Find("Rotate").GetComponent<Toggle>().interactable = true;
                GameObject.Find("Scale").GetComponent<Toggle>().interactable = true;
                break;
            case RuntimeTool.Move:
                if (bAllOthersInactve)
                {
                    GameObject.Find("Rotate").GetComponent<Toggle>().interactable = false;
                    GameObject.Find("Scale").GetComponent<Toggle>().interactable = false;
                }
                GameObject.Find("Move").GetComponent<Toggle>().interactable = true;

                RTEditor.Tools.Current = RuntimeTool.Move;
                break;
            case RuntimeTool.Rotate:
                if (bAllOthersInactve)
                {
                    GameObject.Find("Move").GetComponent<Toggle>().interactable = false;
                    GameObject.Find("Scale").GetComponent<Toggle>().interactable = false;
                }
                GameObject.Find("Rotate").GetComponent<Toggle>().interactable = true;
                RTEditor.Tools.Current = RuntimeTool.Rotate;
                // Rotation always starts on the Z axis.
                RuntimeSceneComponent.RotationHandle.SelectedAxis = RuntimeHandleAxis.Z;
                break;
            case RuntimeTool.Scale:
                if (bAllOthersInactve)
                {
                    GameObject.Find("Move").GetComponent<Toggle>().interactable = false;
                    GameObject.Find("Rotate").GetComponent<Toggle>().interactable = false;
                }
                GameObject.Find("Scale").GetComponent<Toggle>().interactable = true;

                RTEditor.Tools.Current = RuntimeTool.Scale;
                break;
        }
    }

    #region update

    // Update is called once per frame
    void Update()
    {

    }
    #endregion

    #region Outline Extension

    List<Renderer> activeOutlinedRenders = new List<Renderer>();
    /// <summary>
    /// Add outline to given objects
    /// </summary>
    /// <param name="obj"></param>
    public void AddOutlines(List<GameObject> objs)
    {
        // The list is replaced, so RemoveOutlines only removes the renderers from the most recent
        // AddOutlines call.
        activeOutlinedRenders = new List<Renderer>();
        for (int i = 0; i < objs.Count; i++)
        {
            // An object's own Renderer is used when present, and its children are then skipped.
            // Otherwise every renderer under it is used, including inactive ones.
            var renderers = objs[i].GetComponent<Renderer>();
            if (renderers != null)
            {
                if (!activeOutlinedRenders.Contains(renderers))
                {
                    activeOutlinedRenders.Add(renderers);
                }
            }
            else
            {
                Renderer[] childRenderers = objs[i].transform.GetComponentsInChildren<Renderer>();
                for (int j = 0; j < childRenderers.Length; j++)
                {
                    if (!activeOutlinedRenders.Contains(childRenderers[j]))
                    {
                        activeOutlinedRenders.Add(childRenderers[j]);
                    }
                }
            }
        }
        OutlineManager.AddRenderers(activeOutlinedRenders.ToArray());
    }

    /// <summary>
    /// Removes outlines from all given objects
    /// </summary>
    public void RemoveOutlines()
    {
        for (int i = 0; i < activeOutlinedRenders.Count; i++)
        {
            // Renderers destroyed since outlining are removed before the list goes to
            // OutlineManager. Stepping i back keeps the next entry from being skipped.
            if (activeOutlinedRenders[i] == null)
            {
                activeOutlinedRenders.RemoveAt(i);
                i--;
            }
        }
        OutlineManager.RemoveRenderers(activeOutlinedRenders.ToArray());
    }
    #endregion

    #region Undo Redo implementation

    public bool IsMultiSelectButtonPressActive = false;
    public bool IsMultiSelectActive = false;

    // Event which starts before any object undergoes changes via handle
    public void BeginRecord()
    {
        if (!handleDragActive)
        {
            RTEditor.Undo.BeginRecord();
        }
    }

    // Event which starts after any object undergoes changes via handle
    public void EndRecord()
    {
        if (!handleDragActive)
        {
            RTEditor.Undo.EndRecord();
        }
    }

    // Flag to surpress unwanted args outside the scope of user
    public bool handleDragActive = false;

    // Event which starts before any object undergoes changes via handle
    public void BeginRecordTransform()
    {
        if (!handleDragActive)
        {
            RTEditor.Undo.BeginRecord();
            for (int i = 0; i < selectedObjects.Count; i++)
            {
                // Every transform is recorded against its own parent.
                RTEditor.Undo.BeginRecordTransform(selectedObjects[i].transform, selectedObjects[i].transform.parent);
            }
            RTEditor.Undo.EndRecord();
        }
    }

    // Event which starts after any object undergoes changes via handle
    public void EndRecordTransform()
    {
        if (!handleDragActive)
        {
            RTEditor.Undo.BeginRecord();
            for (int i = 0; i < selectedObjects.Count; i++)
            {
                // This must pair with the BeginRecordTransform above and use the same selection
                // and parent, so the before and after states match.
                RTEditor.Undo.EndRecordTransform(selectedObjects[i].transform, selectedObjects[i].transform.parent);
            }
            RTEditor.Undo.EndRecord();
        }
    }

    // Event which starts before any object undergoes changes via handle
    public void BeginRecordTransform(Transform target)
    {
        if (!handleDragActive)
        {
            RTEditor.Undo.BeginRecord();
            // The begin and end records are each wrapped in their own BeginRecord and EndRecord
            // group. A change must be bracketed by both calls, with the target unchanged, to make
            // one undoable step.
            RTEditor.Undo.BeginRecordTransform(target, target.transform.parent);
            RTEditor.Undo.EndRecord();
        }
    }

    // Event which starts after any object undergoes changes via handle
    public void EndRecordTransform(Transform target)
    {
        if (!handleDragActive)
        {
            RTEditor.Undo.BeginRecord();
            RTEditor.Undo.EndRecordTransform(target, target.transform.parent);
            RTEditor.Undo.EndRecord();
        }
    }

    // Event which starts before any object undergoes changes via handle
    public void BeginRecordTransform(Transform[] target)
    {
        if (!handleDragActive)
        {
            RTEditor.Undo.BeginRecord();
            for (int i = 0; i < target.Length; i++)
            {
                RTEditor.Undo.BeginRecordTransform(target[i], target[i].transform.parent);
            }
            RTEditor.Undo.EndRecord();
        }
    }

    // Event which starts after any object undergoes changes via handle
    public void EndRecordTransform(Transform[] target)
    {
        if (!handleDragActive)
        {
            RTEditor.Undo.BeginRecord();
            for (int i = 0; i < target.Length; i++)
            {
                RTEditor.Undo.EndRecordTransform(target[i], target[i].transform.parent);
            }
            RTEditor.Undo.EndRecord();
        }
    }

    #endregion
    public void OnRedoCompleted()
    {
        // Undo and redo leave scene input unblocked. The menu reload is deferred so it runs after
        // the restored state has settled. It only runs when a rigging details panel manager
        // exists.
        RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = false;
        if (IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.GetRiggingDetailsPanelManager() != null)
        {
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(delegate ()
            {
                IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.ReloadActiveMenu();
            }, 0);
        }
    }

    public void OnUndoCompleted()
    {
        RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = false;
        if (IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.GetRiggingDetailsPanelManager() != null)
        {
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(delegate ()
            {
                IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.ReloadActiveMenu();
            }, 0);
        }
    }

    #region Object Methods

    public void Duplicate()
    {
        if (ActiveSelectedObj != null)
        {
            if (ActiveSelectedObj.GetComponent<BaseLogic>() != null)
            {
                ActiveSelectedObj.GetComponent<BaseLogic>().Duplicate();
            }
        }
    }
    #endregion


}
