using System.Collections.Generic;
using System.Linq;
using Rigging;
using UnityEngine;
using Battlehub.RTEditor;

/// <summary>
/// Shared base for rigging hardware. It keeps the hook and load links, the sling and attachment
/// lists, the rigging layer, the weight and the capacity.
/// </summary>
[System.Serializable]
public class BaseLogic : MonoBehaviour
{
    #region Enums

    public enum LayerType
    {
        BASE,
        HOIST_LINE,
        SLINGS,
        SPREADER_BAR,
        LOAD,
        SNATCH_BLOCK
    }

    #endregion Enums

    #region Public Fields

    public bool Dirty;
    
    public GameObject load;

    [HideInInspector]
    [SerializeField]
    private GameObject m_hook;

    [HideInInspector]
    [SerializeField]
    public List<GameObject> LowerSlings;

    [HideInInspector]
    [SerializeField]
    public List<GameObject> UpperSlings;

    [HideInInspector]
    [SerializeField]
    public List<GameObject> LowerAttachedObjects;

    [HideInInspector]
    [SerializeField]
    public List<GameObject> UpperAttachedObjects;

    public RiggingLayer MyRiggingLayer;

    [SerializeField]
    private PossibleShapes myShape = PossibleShapes.NONE;

    public string MyDisplayName;

    [SerializeField]
    private float m_weight;

    [HideInInspector]
    [SerializeField]
    private float m_capacity;

    [HideInInspector]
    [SerializeField]
    private int m_LayerID = -1;

    /// <summary>
    /// The layer type e.g. HOIST_LINE or SPREADER_BAR
    /// </summary>
    public LayerType LayerDescription;

    /// <summary>
    /// Desctiption of Object.
    /// </summary>
    public string ObjectDescription;

    public bool isBeingDestroyed;

    #endregion Public Fields

    #region Properties

    public GameObject Load
    {
        get
        {
            // Falls back to the first LoadLogic found in the scene, so reading Load can return an
            // object that was never set explicitly.
            if (load == null)
            {
                load = FindObjectOfType<LoadLogic>()?.gameObject;
            }

            return load;
        }
        set
        {
            load = value;
        }
    }

    public int PreviousLayerID { 
        get; private set;
    }

    [HideInInspector]
    public GameObject RelativeToObj { get; set; }

    public PossibleShapes MyShape
    {
        get
        {
            return myShape;
        }
        set
        {
            myShape = value;
        }
    }

    /// <summary>
    /// The Unique ID of the Layer
    /// </summary>
    public int LayerID
    {
        get
        {
            return m_LayerID;
        }
        set
        {
            // Each assignment moves the old value into PreviousLayerID, including assignments from
            // Init.
            PreviousLayerID = m_LayerID;
            m_LayerID = value;
        }
    }

    public GameObject Hook
    {
        get
        {
            return m_hook;
        }
        set
        {
            m_hook = value;

            // Only the active hook gets its layer list replaced, with a copy of the controller's
            // active rigging list.
            if (value != null)
            {
                if (IXTELIXSingleton<RiggingController>.Instance.ActiveHook == value)
                {
                    HookLogic hl = m_hook.GetComponent<HookLogic>();
                    if (null != hl)
                    {
                        hl.MyRiggingLayers = IXTELIXSingleton<RiggingController>.Instance.ActiveHookRiggingList.ToList<RiggingLayer>();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Total weight of the Load going down from this point.
    /// </summary>
    public float Weight
    {
        get
        {
            return m_weight;
        }

        set
        {
            m_weight = value;
        }
    }

    public float Capacity
    {
        get
        {
            return m_capacity;
        }
        set
        {
            m_capacity = value;
        }
    }

    #endregion Properties

    /// <summary>
    /// This puts all the defaults in place for new objects
    /// </summary>
    public void Init()
    {
        // LayerID is set after PreviousLayerID, so PreviousLayerID ends up holding whatever
        // m_LayerID held before Init.
        PreviousLayerID = -1;
        Dirty = false;
        LayerID = -1;
        Load = null;
        Hook = null;
        Weight = 0;
        Capacity = 0;
        LowerSlings = new List<GameObject>();
        UpperSlings = new List<GameObject>();
        LowerAttachedObjects = new List<GameObject>();
        UpperAttachedObjects = new List<GameObject>();
        MyRiggingLayer = new RiggingLayer(LayerType.BASE);
        LayerDescription = LayerType.BASE;
        ObjectDescription = "Base";
        MyDisplayName = "BaseName";
    }

    public void OnDestroy()
    {
        // Skips all cleanup on quit or scene change, when the singletons and linked objects may
        // already be gone.
        if(Utilities.appIsQuitting || Utilities.changingScenes)
            return;

        RiggingLayer myContainer = IXTELIXSingleton<RiggingController>.Instance.GetRiggingLayer(this);
        // Remove the object from one of the rigging layers.
        if(null != myContainer){
          // The last object in a layer removes the whole track instead of leaving an empty layer
          // behind.
          if(myContainer.LayerObjects.Count > 1){
             myContainer.RemoveObjectFromLayer(this);
          } else {
            IXTELIXSingleton<RiggingController>.Instance.RemoveFromTrack(this.gameObject);
          }
        }

        // Unlinks this object from every neighbour's sling and attachment lists before the sling
        // hardware is destroyed.
        CheckForRemoveFromLowerSlings();
        CheckForRemoveFromUpperSlings();
        CheckForRemoveFromLowerObjs();
        CheckForRemoveFromUpperObjs();
        CheckForRiggingLayerRemoval();
        DestroyStaticHardwareOnAttachedSlings();
    }

    private void DestroyStaticHardwareOnAttachedSlings()
    {
        // Every entry must carry a SlingLogic, because GetComponent is dereferenced here with no
        // null check.
        for (int i = 0; i < UpperSlings.Count; i++)
        {
            UpperSlings[i].GetComponent<SlingLogic>().DestroyStaticHardware(false);
        }
        
        for (int i = 0; i < LowerSlings.Count; i++)
        {
            LowerSlings[i].GetComponent<SlingLogic>().DestroyStaticHardware(true);
        }
    }

    /// <summary>
    /// When this object empties its layer, that layer is also removed from the hook's layer list.
    /// </summary>
    private void CheckForRiggingLayerRemoval()
    {
        if (MyRiggingLayer.LayerObjects != null) { 
            MyRiggingLayer.LayerObjects.Remove(this);
            if(MyRiggingLayer.LayerObjects.Count == 0){
             if((null != Hook)){
              HookLogic hl = Hook.GetComponent<HookLogic>();
              if((null != hl) && hl.MyRiggingLayers.Contains(MyRiggingLayer)){
                  hl.MyRiggingLayers.Remove(MyRiggingLayer);
              }
             }
            }
      }
    }

    ///Removes the callers gameobject from UpperAttachedObjects for every object in it's LowerSlings list. Used to "undo" the LayerAndAttach function.
    private void CheckForRemoveFromUpperObjs()
    {
        if (LowerSlings != null && LowerSlings.Count > 0)
        {
            foreach (GameObject slinger in LowerSlings)
            {
                if (null != slinger)
                {
                    BaseLogic sL = slinger.GetComponent<BaseLogic>();
                    if (null != sL)
                    {
                        sL.UpperAttachedObjects.Remove(this.gameObject);
                    }
                }
            }
        }
    }

    ///Removes the callers gameobject from LowerAttachedObjects for every object in it's UpperSlings list. Used to "undo" the LayerAndAttach function.
    private void CheckForRemoveFromLowerObjs()
    {
        if (UpperSlings != null && UpperSlings.Count > 0)
        {
            foreach (GameObject slinger in UpperSlings)
            {
                if (null != slinger)
                {
                    BaseLogic sL = slinger.GetComponent<BaseLogic>();
                    if (null != sL)
                    {
                        sL.LowerAttachedObjects.Remove(this.gameObject);
                    }
                }
            }
        }
    }

    ///Removes the callers gameobject from UpperSlings for every object in it's LowerAttachedObjects list. Used to "undo" the LayerAndAttach function.
    private void CheckForRemoveFromUpperSlings()
    {
        if (LowerAttachedObjects != null && LowerAttachedObjects.Count > 0)
        {
            foreach (GameObject eyes in LowerAttachedObjects)
            {
                if (null != eyes)
                {
                    BaseLogic sL = eyes.GetComponent<BaseLogic>();
                    if (null != sL)
                    {
                        sL.UpperSlings.Remove(this.gameObject);
                    }
                }
            }
        }
    }

    ///Removes the callers gameobject from LowerSlings for every object in it's UpperAttachedObjects list. Used to "undo" the LayerAndAttach function.
    private void CheckForRemoveFromLowerSlings()
    {
        if (UpperAttachedObjects != null && UpperAttachedObjects.Count > 0)
        {
            foreach (GameObject eyes in UpperAttachedObjects)
            {
                if (null != eyes)
                {
                    BaseLogic sL = eyes.GetComponent<BaseLogic>();
                    if (null != sL)
                    {
                        sL.LowerSlings.Remove(this.gameObject);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Determines whether there is a valid relationship between the caller and candiate.
    /// </summary>
    /// <param name="candidate">The candidate.</param>
    /// <returns></returns>
    public bool Handshake(BaseLogic candidate)
    {
        if (candidate != null)
        {
            //Connect me
            if (Load != null && candidate.Load == null)
            { //I have the load attached
                candidate.Load = Load;
            }
            //Connect you
            if (candidate.Load != null && Load == null)
            { //You have a load with a hook on it
                Load = candidate.Load;
            }
            //Connect me
            if (Hook != null && candidate.Hook == null)
            { //I have a hook with a load on it
                candidate.Hook = Hook;
            }
            //Connect you
            if (candidate.Hook != null && Hook == null)
            { //You have a hook
                Hook = candidate.Hook;
            }
            //If the hook and the load on both objects exist, then the hook will not be null
            if ((null != candidate.Hook) && (null != Hook) && (null != candidate.Load) && (null != Load))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Passes this object's hook and load on to its upper slings.
    /// </summary>
    public void BroadcastChangeToUpper()
    {
        if (UpperSlings != null && UpperSlings.Count > 0)
        {
            // Iterates over a copy because destroyed entries are removed from the list inside the
            // loop.
            foreach (GameObject sling in UpperSlings.ToArray())
            {
                if (null != sling)
                {
                    BaseLogic sL = sling.GetComponent<BaseLogic>();
                    if (null != sL)
                    {
                        sL.Hook = Hook;
                        sL.Load = Load;
                    }
                }
                else
                {
                    UpperSlings.Remove(sling);
                }
            }
        }
    }

    /// <summary>
    /// Passes this object's hook and load down to its lower slings and prunes destroyed entries.
    /// </summary>
    public void BroadcastChangeToLower()
    {
        if (LowerSlings != null && LowerSlings.Count > 0)
        {
            foreach (GameObject sling in LowerSlings.ToArray())
            {
                if (null != sling)
                {
                    BaseLogic sL = sling.GetComponent<BaseLogic>();
                    if (null != sL)
                    {
                        sL.Hook = Hook;
                        sL.Load = Load;
                    }
                }
                else
                {
                    LowerSlings.Remove(sling);
                }
            }
        }
    }

    /// <summary>
    /// Moves snap targets that still have a sling attached up to the jobsite, so they outlive this
    /// object's hierarchy.
    /// </summary>
    public void CheckForRemoveRiggingSnapTargets()
    {
        RiggingSnapTarget[] list = this.transform.GetComponentsInChildren<RiggingSnapTarget>();
        for (int i = 0; i < list.Length; i++)
        {
            if (list[i].attachedSlingLogic != null) {
                list[i].transform.SetParent(Jobsite.Instance.transform);
            }
        }
    }

    /// <summary>
    /// Removes this object from the attachment lists of the slings above and below it.
    /// </summary>
    public void RemoveAttachedObjsOnSlings()
    {
        RemoveObjsOnLowerSlings();
        RemoveObjsOnUpperSlings();
    }

    private void RemoveObjsOnLowerSlings()
    {
        if (LowerSlings != null && LowerSlings.Count > 0)
        {
            foreach (GameObject attachedObject in LowerSlings)
            {
                if (null != attachedObject)
                {
                    BaseLogic sL = attachedObject.GetComponent<BaseLogic>();
                    if (null != sL)
                    {
                        sL.UpperAttachedObjects.Remove(this.gameObject);
                    }
                }
            }
        }
    }

    private void RemoveObjsOnUpperSlings()
    {
        if (UpperSlings != null && UpperSlings.Count > 0)
        {
            foreach (GameObject attachedObject in UpperSlings)
            {
                if (null != attachedObject)
                {
                    BaseLogic sL = attachedObject.GetComponent<BaseLogic>();
                    if (null != sL)
                    {
                        sL.LowerAttachedObjects.Remove(this.gameObject);
                    }
                }
            }
        }
    }

    public virtual void OnTransformChanged() { }

    public virtual void Duplicate() { }

    #region Mirrors

    // The copies that mirror this piece on the load's x, on its z, and on both.
    public GameObject MMirrorXObject { get; set; }
    public GameObject MMirrorZObject { get; set; }
    public GameObject MMirrorXZObject { get; set; }

    protected IEnumerable<T> Mirrors<T>() where T : BaseLogic
    {
        foreach (GameObject go in new[] { MMirrorXObject, MMirrorZObject, MMirrorXZObject })
        {
            if (go != null && go.GetComponent<T>() != null)
            {
                yield return go.GetComponent<T>();
            }
        }
    }

    public virtual void SetNormalColors() { }

    public void UnselectAllMyMirrors()
    {
        foreach (BaseLogic mirror in Mirrors<BaseLogic>())
        {
            mirror.SetNormalColors();
        }
    }

    /// <summary>
    /// Which of the load's axes a mirror flips; an original flips none.
    /// </summary>
    protected virtual void MirrorFlips(out bool flipX, out bool flipZ)
    {
        flipX = flipZ = false;
    }

    /// <summary>
    /// A mirror takes the original's name and look; each kind of piece adds its own.
    /// </summary>
    protected virtual void CopyLook(BaseLogic orig)
    {
        MyDisplayName = orig.MyDisplayName;
    }

    protected virtual void CopySize(BaseLogic orig) { }

    /// <summary>
    /// Puts a mirror at the original's place mirrored across the original's centre (the object
    /// it is placed relative to, else the load), turned the mirrored way.
    /// </summary>
    protected void CopyPlace(BaseLogic orig)
    {
        MirrorFlips(out bool flipX, out bool flipZ);
        Transform center = orig.RelativeToObj != null ? orig.RelativeToObj.transform : (orig.Load != null ? orig.Load.transform : null);
        Vector3 local = center != null ? center.InverseTransformPoint(orig.transform.position) : orig.transform.position;
        local = new Vector3(flipX ? -local.x : local.x, local.y, flipZ ? -local.z : local.z);
        transform.position = center != null ? center.TransformPoint(local) : local;

        Vector3 e = orig.transform.eulerAngles;
        transform.eulerAngles = flipX && flipZ ? new Vector3(e.x, e.y + 180f, e.z)
            : (flipX ? new Vector3(e.x, -e.y, -e.z) : new Vector3(-e.x, -e.y, e.z));
    }

    public void SetMirroredPosition()
    {
        foreach (BaseLogic mirror in Mirrors<BaseLogic>())
        {
            mirror.CopyPlace(this);
        }
    }

    public void SetMirroredRotation()
    {
        SetMirroredPosition();
    }

    public void SetMirroredSize()
    {
        foreach (BaseLogic mirror in Mirrors<BaseLogic>())
        {
            mirror.CopySize(this);
        }
    }

    /// <summary>
    /// Brings every mirror in line with this piece: name, look, size and place.
    /// </summary>
    public virtual void UpdateMirrors()
    {
        foreach (BaseLogic mirror in Mirrors<BaseLogic>())
        {
            mirror.CopyLook(this);
            mirror.CopySize(this);
            mirror.CopyPlace(this);
        }
    }

    #endregion Mirrors

    /// <summary>
    /// Puts each object of this piece's layer into a layer of its own.
    /// </summary>
    public void BreakIntoLayers()
    {
        RiggingController rc = IXTELIXSingleton<RiggingController>.Instance;
        RiggingLayer layer = rc.GetRiggingLayer(this);
        if (layer == null || layer.LayerObjects.Count <= 1)
        {
            return;
        }

        List<BaseLogic> objects = new List<BaseLogic>(layer.LayerObjects);
        for (int i = 1; i < objects.Count; i++)
        {
            layer.RemoveObjectFromLayer(objects[i]);
            rc.AddToTrack(objects[i].gameObject, true);
        }
    }
}
