/*
 * Adds hook behaviour to the shared rigging piece: per-hook settings such as rotation, flip, size,
 * hoist line weight, crane ID and a rigging offset, plus the list of rigging layers hanging from
 * this hook. Its main job is moving rigging along with the hook. It temporarily parents layer
 * objects under the hook's transform and records each object's old parent in savedRiggingParents.
 * It then moves the hook, and ReturnRiggingToParents puts every object back and empties the list.
 * The setup methods only record when that list is empty, so each setup must be followed by a
 * ReturnRiggingToParents before the next one can take effect.
 */
using Rigging;
using System.Collections.Generic;
using UnityEngine;
using Battlehub.RTEditor;

[System.Serializable]
public class HookLogic : BaseLogic
{
    #region Variables

    [SerializeField]
    private RollBlockLogic _rollBlockLogic;

    /// <summary>
    /// Init puts the hook's own layer at index 0, and later layers take the next index (see
    /// GetNextLayerID). Init assigns Hook before creating this list, so any copy the base Hook
    /// setter writes here, when this hook is the active one, is replaced by the fresh list.
    /// </summary>
    public List<RiggingLayer> MyRiggingLayers;

    [HideInInspector]
    [SerializeField]
    private bool m_bActiveHook;

    [HideInInspector]
    [SerializeField]
    private float m_rotation;

    [HideInInspector]
    [SerializeField]
    private bool m_bFlipped;

    [HideInInspector]
    [SerializeField]
    private float m_size;

    [HideInInspector]
    [SerializeField]
    private int m_hookIndex;

    [HideInInspector]
    [SerializeField]
    private float m_hoistLineWeight;

    [HideInInspector]
    [SerializeField]
    private int m_craneID = -1;

    [HideInInspector]
    [SerializeField]
    private int m_id = -1;

    /// <summary>
    /// Without SerializeField, this private field and m_riggingOffset are not saved with the
    /// component, unlike the fields above.
    /// </summary>
    private float m_legLength;

    private Vector3 m_riggingOffset;

    public GameObject hookSnapObj;

    #endregion

    public RollBlockLogic RollBlockLogic
    {
        get { return _rollBlockLogic; }
    }

    [HideInInspector]
    public bool MoveRiggingWithHook
    {
        get;
        set;
    }

    public float LegLength
    {
        get
        {
            return m_legLength;
        }
        set
        {
            m_legLength = value;
        }
    }

    public Vector3 RiggingOffset
    {
        get { return m_riggingOffset; }
        set { m_riggingOffset = value; }
    }

    /// <summary>
    /// Vector3 is a struct, so each axis setter rebuilds the whole vector; with an offset of
    /// (1,2,3), setting X to 5 gives (5,2,3).
    /// </summary>
    public float RiggingOffsetX
    {
        get { return m_riggingOffset.x; }
        set { m_riggingOffset = new Vector3(value, m_riggingOffset.y, m_riggingOffset.z); }
    }

    public float RiggingOffsetY
    {
        get { return m_riggingOffset.y; }
        set { m_riggingOffset = new Vector3(m_riggingOffset.x, value, m_riggingOffset.z); }
    }

    public float RiggingOffsetZ
    {
        get { return m_riggingOffset.z; }
        set { m_riggingOffset = new Vector3(m_riggingOffset.x, m_riggingOffset.y, value); }
    }

    /// <summary>
    /// Gets and sets hookIndex corresponding to radiobutton index.
    /// </summary>
    public int MyHookIndex
    {
        get { return m_hookIndex; }
        set { m_hookIndex = value; }
    }

    public float Rotation
    {
        get
        {
            return m_rotation;
        }
        set
        {
            m_rotation = value;
        }
    }

    public bool Flipped
    {
        get
        {
            return m_bFlipped;
        }

        set
        {
            m_bFlipped = value;
        }
    }

    public float Size
    {
        get
        {
            return m_size;
        }

        set
        {
            m_size = value;
        }
    }

    public float HoistLineWeight
    {
        get
        {
            return m_hoistLineWeight;
        }

        set
        {
            m_hoistLineWeight = value;
        }
    }

    public bool ActiveHook
    {
        get
        {
            return m_bActiveHook;
        }

        set
        {
            m_bActiveHook = value;
        }
    }

    public int CraneID
    {
        get
        {
            return m_craneID;
        }

        set
        {
            m_craneID = value;
        }
    }

    public int ID
    {
        get
        {
            return m_id;
        }

        set
        {
            m_id = value;
        }
    }

    /// <summary>
    /// This puts all the defaults in place for new objects
    /// </summary>
    public new void Init()
    {
        // Init is hidden with new rather than overridden, so a call through a BaseLogic reference
        // runs only the base defaults. The base reset must come first because the lines below
        // overwrite some of its values.
        base.Init();
        Hook = this.gameObject;
        LayerDescription = LayerType.HOIST_LINE;
        ObjectDescription = "Hook";
        // The name counts the hooks already in the scene plus one; with two hooks present this
        // gives "Hook 3", and the game object is renamed to match.
        MyDisplayName = "Hook " + (IXTELIXSingleton<RiggingController>.Instance.HooksInScene.Count + 1);
        this.name = MyDisplayName;
        MyHookIndex = -1;
        CraneID = 0;
        MyRiggingLayers = new List<RiggingLayer>();
        // The LayerID setter stores the value it replaces, -1 after base.Init, in PreviousLayerID.
        LayerID = 0;
        Dirty = false;
        List<GameObject> newHook = new List<GameObject>();
        newHook.Add(this.gameObject);
        // The hook's own layer is built from a one-object list containing just this hook.
        this.MyRiggingLayers.Add(IXTELIXSingleton<RiggingController>.Instance.CreateRiggingLayerInfo(newHook, -1));
        m_rotation = 0;
        m_bFlipped = false;
        m_size = 2f;
        Weight = 0;
        Capacity = 1;
        // Reads the saved preference and falls back to false when none is stored.
        MoveRiggingWithHook = PlayerPrefsUtil.GetBool("MoveRiggingWithHook", false);
        m_riggingOffset = Vector3.zero;
    }

    void OnDestroy()
    {
        // During app quit or a scene change, all cleanup is skipped, including the base unlinking.
        if(Utilities.appIsQuitting || Utilities.changingScenes)
            return;

        // While the rigging details menu is showing, the hook wizard button is made clickable
        // again once this hook goes away.
        if(IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.RiggingMenu == RiggingMenuDialog.RiggingMenus.RIGGING_DETAILS) {
            FindObjectOfType<RiggingDetailsPanelManager>().hookWizard.gameObject.GetComponent<UnityEngine.UI.Button>().interactable = true;
        }

        // The base cleanup must still run to take this hook out of its rigging layer and the sling
        // and attachment lists of its neighbours.
        base.OnDestroy();
    }

    void OnTransformChanged()
    {
        base.OnTransformChanged();
        // The roll block is looked up among the children only once and then cached; with none
        // found, nothing is updated.
        if(null == _rollBlockLogic) {
            _rollBlockLogic = transform.GetComponentInChildren<RollBlockLogic>();
        }

        if(null != _rollBlockLogic) {
            _rollBlockLogic.UpdatePartsOfLine();
        }
    }

    /// <summary>
    /// Called by the "click" on a particular Hook's prefab
    /// </summary>
    void OnSelected()
    {
        // The menu is switched to this hook's index only when the active hook actually changes, so
        // clicking the active hook again does nothing.
        if (IXTELIXSingleton<RiggingController>.Instance.ActiveHook != this.gameObject)
        {
            IXTELIXSingleton<RiggingController>.Instance.ActiveHook = this.gameObject;
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.SetMenuToOption(this.MyHookIndex);
        }
    }

    /// <summary>
    /// Called by the "click" on a particular Hook's prefab
    /// </summary>
    void OnUnselected()
    {
    }

    public void SetLoad(Battlehub.RTEditor.LoadLogic _load)
    {
        this.Load = _load.gameObject;
    }

    /// <summary>
    /// Sets the dirty flage to true or false for if this hook has been moved to
    /// indicate should or not to make an undo stack entry.
    /// </summary>
    /// <param name="value"><c>true</c> [value].</param>
    public void SetDirty(bool value)
    {
        Dirty = value;
    }

    public void AddHardwareToLayerByID(int _id, BaseLogic _newLayerObject)
    {
        // _id indexes MyRiggingLayers directly, so it must be between 0 and the layer count minus
        // one, or the list access throws.
        MyRiggingLayers[_id].AddObjectToLayer(_newLayerObject);
    }

    /// <summary>
    /// Creates a new layer for this hook
    /// </summary>
    public void CreateNewLayer(List<GameObject> _layerObjs)
    {
        this.MyRiggingLayers.Add(IXTELIXSingleton<RiggingController>.Instance.CreateRiggingLayerInfo(_layerObjs, -1));
    }

    /// <summary>
    /// Creates a new layer for this hook and initializes it with one object
    /// </summary>
    public void CreateNewLayer(GameObject _layerObj)
    {
        List<GameObject> newLayer = new List<GameObject>();
        newLayer.Add(_layerObj);
        this.MyRiggingLayers.Add(IXTELIXSingleton<RiggingController>.Instance.CreateRiggingLayerInfo(newLayer, -1));
    }

    public int GetNextLayerID()
    {
        // The count is the index the next added layer will occupy; with the hook's own layer plus
        // two more, this returns 3.
        return MyRiggingLayers.Count;
    }

    public void GetLayerByID(int _id)
    {
    }

    /// <summary>
    /// Parents the objects of every layer before excludeAtAndBelowlayer, in list order, under the
    /// hook, then shifts the hook so they travel with it, then restores their parents. If the
    /// excluded layer is not in the list, every layer moves.
    /// </summary>
    public void MoveRiggingWithHookToPosition(RiggingLayer excludeAtAndBelowlayer, Vector3 moveDistance)
    {
        for (int i = 0; i < MyRiggingLayers.Count; i++)
        {
            if (MyRiggingLayers[i] == excludeAtAndBelowlayer)
            {
                break;
            }
            for (int j = 0; j < MyRiggingLayers[i].LayerObjects.Count; j++)
            {
                savedRiggingParents.Add(new SavedRiggingParents(MyRiggingLayers[i].LayerObjects[j].transform, MyRiggingLayers[i].LayerObjects[j].transform.parent));
                MyRiggingLayers[i].LayerObjects[j].transform.SetParent(this.transform);
            }
        }
        // moveDistance is relative: (0,1,0) raises the hook and the attached rigging by one unit.
        transform.position += moveDistance;
        ReturnRiggingToParents();
    }

    /// <summary>
    /// One record per attached object: the object and the parent it had before being put under the
    /// hook.
    /// </summary>
    [System.Serializable]
    public class SavedRiggingParents
    {
        public Transform riggingObj;
        public Transform riggingObjParent;
        
        public SavedRiggingParents(Transform riggingObj, Transform riggingObjParent)
        {
            this.riggingObj = riggingObj;
            this.riggingObjParent = riggingObjParent;
        }
    }

    /// <summary>
    /// Unlike the method above, this one takes an absolute target position and walks the
    /// controller's active hook layers rather than this hook's own list. It leaves out load, hoist
    /// line and sling layers.
    /// </summary>
    public void MoveRiggingWithHookToPos(BaseLogic.LayerType excludeLayer ,Vector3 newPosition)
    {
        RiggingController rc = IXTELIXSingleton<RiggingController>.Instance;
        for (int i = 0; i < rc.ActiveHookRiggingList.Count; i++)
        {
            if (rc.ActiveHookRiggingList[i].LayerDescription != LayerType.LOAD && rc.ActiveHookRiggingList[i].LayerDescription != LayerType.HOIST_LINE && rc.ActiveHookRiggingList[i].LayerDescription != LayerType.SLINGS)
            {
                for (int j = 0; j < rc.ActiveHookRiggingList[i].LayerObjects.Count; j++)
                {
                    savedRiggingParents.Add(new SavedRiggingParents(rc.ActiveHookRiggingList[i].LayerObjects[j].transform, rc.ActiveHookRiggingList[i].LayerObjects[j].transform.parent));
                    rc.ActiveHookRiggingList[i].LayerObjects[j].transform.SetParent(this.transform);
                }
            }
        }
        this.transform.position = newPosition;
        ReturnRiggingToParents();
    }

    /// <summary>
    /// Attaches the same layers as MoveRiggingWithHookToPos but neither moves nor restores them, so
    /// a caller must later call ReturnRiggingToParents. The empty-list check stops a second call
    /// from recording the hook itself as the saved parent.
    /// </summary>
    public void SetupRiggingOffsetYWithHook()
    {
        if (savedRiggingParents.Count == 0)
        {
            RiggingController rc = IXTELIXSingleton<RiggingController>.Instance;
            for (int i = 0; i < rc.ActiveHookRiggingList.Count; i++)
            {
                if (rc.ActiveHookRiggingList[i].LayerDescription != LayerType.HOIST_LINE && rc.ActiveHookRiggingList[i].LayerDescription != LayerType.SLINGS && rc.ActiveHookRiggingList[i].LayerDescription != LayerType.LOAD)
                {
                    for (int j = 0; j < rc.ActiveHookRiggingList[i].LayerObjects.Count; j++)
                    {
                        savedRiggingParents.Add(new SavedRiggingParents(rc.ActiveHookRiggingList[i].LayerObjects[j].transform, rc.ActiveHookRiggingList[i].LayerObjects[j].transform.parent));
                        rc.ActiveHookRiggingList[i].LayerObjects[j].transform.SetParent(this.transform);
                    }
                }
            }
        }
    }

    /// <summary>
    /// A non-empty list means rigging is currently parented under the hook; ReturnRiggingToParents
    /// is the only shown method that empties it.
    /// </summary>
    public List<SavedRiggingParents> savedRiggingParents = new List<SavedRiggingParents>();

    /// <summary>
    /// Attaches only when the move-with-hook option is on, exactly one object is selected and
    /// nothing is attached yet. Load layers are included unless ignoreLoad is true, while hoist
    /// line and sling layers never are.
    /// </summary>
    public void SetupMoveRiggingWithHook(bool ignoreLoad = false)
    {
        if (MoveRiggingWithHook)
        {
            if (IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects.Count == 1)
            {
                if (savedRiggingParents.Count == 0)
                {
                    RiggingController rc = IXTELIXSingleton<RiggingController>.Instance;
                    for (int i = 0; i < rc.ActiveHookRiggingList.Count; i++)
                    {
                        if (rc.ActiveHookRiggingList[i].LayerDescription != LayerType.HOIST_LINE && rc.ActiveHookRiggingList[i].LayerDescription != LayerType.SLINGS)
                        {
                            if (ignoreLoad && rc.ActiveHookRiggingList[i].LayerDescription == LayerType.LOAD)
                            {
                                //we're ignoring loads, at this time
                            }
                            else
                            {
                                for (int j = 0; j < rc.ActiveHookRiggingList[i].LayerObjects.Count; j++)
                                {
                                    savedRiggingParents.Add(new SavedRiggingParents(rc.ActiveHookRiggingList[i].LayerObjects[j].transform, rc.ActiveHookRiggingList[i].LayerObjects[j].transform.parent));
                                    rc.ActiveHookRiggingList[i].LayerObjects[j].transform.SetParent(this.transform);
                                }
                            }
                        }
                    }
                    // Every placeholder snap sphere found in the scene also travels with the hook,
                    // whichever layer it relates to.
                    RiggingPlaceHolderSnapSphere[] fakeSnapSpheresOrphans = FindObjectsOfType<RiggingPlaceHolderSnapSphere>();
                    for (int j = 0; j < fakeSnapSpheresOrphans.Length; j++)
                    {
                        savedRiggingParents.Add(new SavedRiggingParents(fakeSnapSpheresOrphans[j].transform, fakeSnapSpheresOrphans[j].transform.parent));
                        fakeSnapSpheresOrphans[j].transform.SetParent(this.transform);
                    }
                }
            }
        }
    }

    public void ReturnRiggingToParents()
    {
        for (int i = 0; i < savedRiggingParents.Count; i++)
        {
            // Restores parents in the order they were recorded; clearing afterwards lets the next
            // setup record again.
            savedRiggingParents[i].riggingObj.SetParent(savedRiggingParents[i].riggingObjParent);
        }
        savedRiggingParents.Clear();
    }
}
