/*
 * Builds the rig for a jobsite load: a load object sized and placed from entered dimensions, a
 * hook whose roll block sits above the load, and one to four slings running from the roll block's
 * snap sphere to snap points laid out on the load. CreateLoad spawns and sizes the load.
 * CreateHook then runs InitializeRollBlock, CreateSlingsAndSnaps and CreateHierarchy in that
 * order, and the roll-block steps read Load, so the load has to exist first. Load, Hook, the made
 * flags, the two sling lists and LoadTopPosition are shared state that these methods fill in, and
 * Init resets that state when the scene starts. When the project is not metric, distances entered
 * by the user are passed through ExtensionMethods.ToMeters before they are applied to transforms.
 * SwapLoadScriptType replaces the shape component on a load when its shape mode changes.
 */
using System;
using System.Collections.Generic;

using Rigging;
using Battlehub.RTEditor;
using Battlehub.RTCommon;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Factory class for rigs in the jobsite.
/// </summary>
public partial class RiggingComponentFactory : IXTELIXSingleton<RiggingComponentFactory>
{
    #region Variables
    /// <summary>
    /// Loading panel
    /// </summary>
    public LoadingPanel loadingPanel;
    /// <summary>
    /// The load object being rigged
    /// </summary>
    public GameObject Load { get; set; }
    /// <summary>
    /// Logic of the load
    /// </summary>
    public LoadLogic LoadLogic { get; set; }
    /// <summary>
    /// The rigging leg prefab
    /// </summary>
    public GameObject RiggingLegPrefab;
    /// <summary>
    /// The super hook prefab
    /// </summary>
    public GameObject m_superHookPrefab;
    /// <summary>
    /// The snap sphere prefab
    /// </summary>
    public GameObject m_snapSpherePrefab;

    /// <summary>
    /// model for sling
    /// </summary>
    public GameObject m_slingPrefab;

    /// <summary>
    /// List of slings created
    /// </summary>
    List<GameObject> m_slingList;
    /// <summary>
    /// List of slingsLogics that exist
    /// </summary>
    List<SlingLogic> m_slingLogics;

    /// <summary>
    /// The spreader bar prefab
    /// </summary>
    public GameObject SpreaderBarPrefab;

    #region variables to be deleted -- there will no longer be a traveltackle
    /// <summary>
    /// The snatch block prefab
    /// </summary>
    [SerializeField, HideInInspector]
    GameObject SnatchBlockPrefab;
    /// <summary>
    /// A temp variable to hold information on the snatch block
    /// </summary>
    private GameObject newSnatchGO;

    /// <summary>
    /// Is the lift a 2 blocked up lift
    /// </summary>
    private bool TiltUpLoad;
    /// <summary>
    /// Is the lift a multiple crane lift
    /// </summary>
    private bool IsMultiCraneLift;
    #endregion

    /// <summary>
    /// The Hook of the super rig
    /// </summary>
    public GameObject Hook { get; set; }
    /// <summary>
    /// If the Load has been made?
    /// </summary>
    public bool LoadMade { get; set; }
    /// <summary>
    /// If the Hook has been made?
    /// </summary>
    public bool HookMade { get; set; }

    /// <summary>
    /// Type of rigging being applied to the load
    /// </summary>
    public RiggingComponentFactory.QuickRigSetups RigSetup { get; set; }

    /// <summary>
    /// Set by ProcessOneSling to the first snap point's world position; ProcessFourSlings lays its
    /// four points out around it.
    /// </summary>
    public Vector3 LoadTopPosition { get; set; }
    /// <summary>
    /// Spacing used by the two-point layout and the radius used by the three-point layout, in
    /// display units; it is passed through ToMeters when not metric.
    /// </summary>
    public float PickPointDistance { get; set; }
    /// <summary>
    /// X spacing of the four-point rectangle, in display units; half of it goes to each side of
    /// LoadTopPosition.
    /// </summary>
    public float PickPointXDistance { get; set; }
    /// <summary>
    /// Z spacing of the four-point rectangle, in display units; half of it goes to each side of
    /// LoadTopPosition.
    /// </summary>
    public float PickPointZDistance { get; set; }
    #endregion

    #region Main Unity Methods

    /// <summary>
    /// Initialize factory to use
    /// </summary>
    private void Init()
    {
        // Clears the hook and load references and creates empty sling lists, so the sling builders
        // can add to them without null checks. The values below are the defaults the builders use
        // until they are changed, for example a leg length of 15 and a single part of line.
        Hook = null;
        Load = null;
        m_slingList = new List<GameObject>();
        m_slingLogics = new List<SlingLogic>();
        HookMade = false;
        LoadMade = false;
        PartsOfLine = 1;
        LegLength = 15;
        LoadType = PossibleShapes.Box;
    }
    /// <summary>
    /// Handles starting components when the scene is loaded
    /// </summary>
    private void Start()
    {
        // Init runs before the subscription, so by the time OnRiggingTypeSet can be called the
        // sling lists exist and the defaults are in place.
        Init();
        SetRiggingTypeCommand.SettingsChanged += OnRiggingTypeSet;
    }

    private void OnDestroy()
    {
        // Unsubscribes the handler added in Start, so the event no longer calls into this factory
        // once it is destroyed.
        SetRiggingTypeCommand.SettingsChanged -= OnRiggingTypeSet;
    }

    /// <summary>
    /// A pre-engineered rig type chosen for the lift (SetRiggingTypeCommand) is built on the load.
    /// </summary>
    private void OnRiggingTypeSet(SetRiggingTypeParameter parameter)
    {
        // Only the rigging type is read from the parameter.
        SetRiggingType(parameter.riggingType);
    }

    #endregion

    #region Calculation Methods
    /// <summary>
    /// Method to calculate the dimensions of the legs based on current settings
    /// </summary>
    /// <returns>Length of the rigging leg</returns>
    private float CalculateLegLength()
    {
        // LegLength is held in the user's display units. It is returned as is when metric, and
        // otherwise passed through ExtensionMethods.ToMeters.
        if (ExtensionMethods.IsMetric)
        {
            return LegLength;
        }
        return ExtensionMethods.ToMeters(LegLength);
    }
    /// <summary>
    /// Helper method to reduce repeatitive code
    /// </summary>
    /// <returns>The height of the hook above the ground</returns>
    private float CalculateHookheight()
    {
        // The height is the load's center Y, plus half its Y scale, plus the converted leg length.
        // Example: load center at y 2, Y scale 4 and a metric leg length of 15 give 2 + 2 + 15 =
        // 19.
        return Load.transform.position.y + ((Load.transform.localScale.y * 0.5f) + CalculateLegLength());
    }

    /// <summary>
    /// Method to set the center of gravity of the hook.
    /// </summary>
    private void SetCenterOfGravity()
    {
        float t_hookY = CalculateHookheight();

        // Requires Load to carry a LoadLogic whose MyCenterOfGravity is set; CreateLoad adds that
        // component to each load it builds.
        GameObject t_centerOfGravity = Load.GetComponent<LoadLogic>().MyCenterOfGravity;
        // Only X and Z come from the center-of-gravity object, so the hook hangs straight above it
        // at the height computed above.
        Vector3 t_COGPosition = new Vector3(t_centerOfGravity.transform.position.x, t_hookY, t_centerOfGravity.transform.position.z);

        Hook.transform.position = t_COGPosition;
    }

    #endregion

    #region Instantiation Methods

    /// <summary>
    /// Method to initialized the rollblock
    /// </summary>
    /// <param name="_hookLogic"></param>
    /// <param name="_rollBlockLogic"></param>
    private void InitializeRollBlock(ref HookLogic _hookLogic, ref RollBlockLogic _rollBlockLogic)
    {
        // Parts of line are capped at 24 before they reach the roll block; values of 24 or less
        // pass through unchanged.
        if (PartsOfLine > 24)
        {
            PartsOfLine = 24;
        }

        // The hook logic receives LegLength in display units, not the converted value that
        // CalculateLegLength returns.
        _hookLogic.LegLength = LegLength;

        // Reads Load's transform and LoadLogic, so Load must be set before a hook with a roll
        // block is created.
        SetCenterOfGravity();
        _rollBlockLogic.RollBlockCount = PartsOfLine;
        _rollBlockLogic.Init();
    }
    /// <summary>
    /// Method to create the superhook.
    /// </summary>
    /// <param name="_isALSHook"></param>
    /// <param name="_partsOfLine"></param>
    public void CreateHook(bool _isALSHook = false, int _partsOfLine = 1)
    {
        //spawn the hook object
        Hook = Instantiate(m_superHookPrefab, Jobsite.Instance.gameObject.transform);
        // The hook prefab is spawned as a child of the jobsite object. Its HookLogic is looked up
        // and initialized only if it is present.
        HookLogic t_tempHookLogic = Hook.GetComponent<HookLogic>();
        Hook.name = "Hoist Line";

        if (null != t_tempHookLogic)
        {
            t_tempHookLogic.Init();
            
        }                

        // The roll-block setup and the slings happen only when the prefab has a RollBlockLogic in
        // its children. Without one, the hook is still tracked and activated by CreateHierarchy
        // below.
        RollBlockLogic t_tempRollBlockLogic = Hook.GetComponentInChildren<RollBlockLogic>();
        if (null != t_tempRollBlockLogic)
        {
            // The requested parts of line are stored on the factory before InitializeRollBlock
            // caps them at 24.
            PartsOfLine = _partsOfLine;
            InitializeRollBlock(ref t_tempHookLogic, ref t_tempRollBlockLogic);
            // An ALS hook gets a roll block but no slings. For any other hook the sling count is
            // the RigSetup enum value plus one, so the first enum value gives one sling, and
            // CreateSlingsAndSnaps acts only on counts 1 to 4.
            if (!_isALSHook)
            {
                CreateSlingsAndSnaps((Int32)RigSetup + 1, ref t_tempRollBlockLogic);
            }           
        }

        // HookMade is set and the selection is cleared whether or not a roll block was found.
        HookMade = true;
        IXTELIXSingleton<A1ABHEventController>.Instance.UnSelectAll();
        // CreateHierarchy runs last: it moves the hook again and rebuilds the roll block with
        // PartsOfLine. The sling start targets are parented to the hook, so they move with it.
        CreateHierarchy();
    }

    /// <summary>
    /// Method to create Slings and Snaps
    /// </summary>
    /// <param name="_count">Number of objects to create</param>
    /// <param name="_rollBlockLogic">Rolling block logic to parent sling to.</param>
    void CreateSlingsAndSnaps(int _count, ref RollBlockLogic _rollBlockLogic)
    {
        // Any count outside 1 to 4 falls through every branch and creates neither slings nor snap
        // points. Only the single-sling case asks ProcessOneSling to build the sling itself; the
        // others take its snap point and build their own slings.
        if (1 == _count)
        {
            ProcessOneSling(ref _rollBlockLogic, true);           
            return;
        }
        if (2 == _count)
        {
            ProcessTwoSlings(ref _rollBlockLogic);
            return;
        }
        if (3 == _count)
        {
            ProcessThreeSlings(ref _rollBlockLogic);
            return;
        }
        if (4 == _count)
        {
            ProcessFourSlings(ref _rollBlockLogic);
            return;
        }
    }

    /// <summary>
    /// Organizes the hierarchy to make it more clean
    /// </summary>
    void CreateHierarchy()
    {
        // HookLogic is used without a null check at the end of this method, so the hook prefab has
        // to carry one.
        HookLogic t_HookLogic = Hook.GetComponent<HookLogic>();
        // The hook is registered with the RiggingController whether or not it has a roll block.
        IXTELIXSingleton<RiggingController>.Instance.AddToTrack(Hook);
        RollBlockLogic t_rollBlockLogic = Hook.GetComponentInChildren<RollBlockLogic>();

        if (null != t_rollBlockLogic)
        {
            // The hook is centered over the first LoadLogic found in the scene, which is not
            // necessarily Load, at HookHeight above that load's pivot. This replaces the position
            // set by SetCenterOfGravity.
            LoadLogic t_Load = FindObjectOfType<LoadLogic>();
            if (t_Load != null)
            {
                Hook.transform.position =
                    new Vector3(t_Load.transform.position.x,
                                t_Load.gameObject.transform.position.y + HookHeight,
                                t_Load.transform.position.z);
            }
            else
            {
                // With no load in the scene, the hook sits above the world origin at HookHeight.
                Hook.transform.position = new Vector3(0, HookHeight, 0);
            }

            // The roll block is reset to a single block and re-initialized, then changed to
            // PartsOfLine. On the CreateHook path, InitializeRollBlock has already capped that
            // value at 24.
            t_rollBlockLogic.RollBlockCount = 1;
            t_rollBlockLogic.Init();
            t_rollBlockLogic.ChangePartsOfLineCount(PartsOfLine);
        }


        t_HookLogic.Hook = t_HookLogic.gameObject;
        t_HookLogic.ActiveHook = true;
    }

    /// <summary>
    /// Method to create one sling and the associated load snap.
    /// </summary>
    /// <param name="_rollBlockLogic">The roll block logic.</param>
    /// <param name="_onlySling">If only a sling must be created.</param>
    /// <returns></returns>
    GameObject ProcessOneSling(ref RollBlockLogic _rollBlockLogic, bool _onlySling = false)
    {
        // The snap sphere is spawned under the jobsite and then reparented to the load. SetParent
        // keeps the world position by default, so only the parent changes.
        GameObject t_loadSnapPoint = Instantiate(m_snapSpherePrefab, Jobsite.Instance.gameObject.transform);
        t_loadSnapPoint.name = "LoadSnap1";
        t_loadSnapPoint.transform.SetParent(Load.transform);
        t_loadSnapPoint.GetComponent<MeshRenderer>().enabled = false;

        // For a ZCylinder, the snap point starts at the point FindObjectFacesHelper reports for
        // the right face and is lowered by half the load's Y scale. Every other shape uses the
        // point reported for the top face.
        if(LoadType == PossibleShapes.ZCylinder)
        {
            t_loadSnapPoint.transform.position = FindObjectFacesHelper.FindTargetFaceStatic(Load, Face.RIGHT);
            Vector3 t_oldPosition = t_loadSnapPoint.transform.position;
            Vector3 t_LoadScale = Load.transform.localScale;

            // Example: a right-face point at y 5 with a load Y scale of 2 ends at y 4, with X and
            // Z unchanged.
            t_loadSnapPoint.transform.position = new Vector3(t_oldPosition.x, t_oldPosition.y - (t_LoadScale.y / 2),t_oldPosition.z);
        }
        else
        {
            t_loadSnapPoint.transform.position = FindObjectFacesHelper.FindTargetFaceStatic(Load, Face.TOP);
        }
        
        // Stored in world space. ProcessFourSlings repositions all four of its points relative to
        // this value.
        LoadTopPosition = t_loadSnapPoint.transform.position;

        // Multi-sling callers pass false, so they get only the snap point back and build their
        // slings themselves.
        if (_onlySling)
        {
            //if only one sling, pass back the loadSnap as it is the one to be attached
            GameObject t_sling = Instantiate(m_slingPrefab, Jobsite.Instance.gameObject.transform);
            t_sling.name = "newsling";
            // Each new sling's own transform is placed at y -9999, here and in every other sling
            // block in this class. Its two snap targets are then positioned separately.
            t_sling.transform.position = new Vector3(0, -9999, 0);
            SlingLogic t_slingLogic = t_sling.GetComponent<SlingLogic>();
            t_slingLogic.Init();
            

            if (null != t_slingLogic)
            {
                // The start target goes to the roll block's snap sphere and is parented to the
                // hook. The end target goes to the load snap point and is parented to the load.
                // Each end therefore follows its object when the hook or the load moves.
                t_slingLogic.StartSnapTarget.transform.position = _rollBlockLogic.SnapSphere.transform.position;
                t_slingLogic.EndSnapTarget.transform.position = t_loadSnapPoint.transform.position;          
                t_slingLogic.StartSnapTarget.transform.SetParent(Hook.transform);
                t_slingLogic.EndSnapTarget.transform.SetParent(Load.transform);

                t_slingLogic.StartSnapTarget.AttachedTarget = Hook;
                t_slingLogic.EndSnapTarget.AttachedTarget = Load;

            }
            // The sling object is kept in m_slingList; in this single-sling path its SlingLogic is
            // not added to m_slingLogics.
            m_slingList.Add(t_sling);

        }
        // Returned whether or not a sling was built, so the multi-sling layouts can reuse it as
        // their first snap point.
        return t_loadSnapPoint;
        
    }

    /// <summary>
    /// Create two slings and load snaps points
    /// </summary>
    /// <param name="_rollBlockLogic"></param>
    void ProcessTwoSlings(ref RollBlockLogic _rollBlockLogic)
    {
        // Supplies the first snap point and sets LoadTopPosition; with false, no sling is built
        // there.
        GameObject t_loadSnapPoint = ProcessOneSling(ref _rollBlockLogic, false);

        // The second snap point starts at the first point's world position and is parented to the
        // load.
        GameObject t_loadSnapPoint2 = Instantiate(m_snapSpherePrefab);
        t_loadSnapPoint2.name = "LoadSnap2";
        t_loadSnapPoint2.transform.SetParent(Load.transform);
        t_loadSnapPoint2.transform.position = t_loadSnapPoint.transform.position;

        // The spacing is converted when not metric and then split, with half going to each side.
        float t_pickPointDistance = PickPointDistance;
        if (!ExtensionMethods.IsMetric) { t_pickPointDistance = ExtensionMethods.ToMeters(PickPointDistance); }
        
        float t_posMovement = t_pickPointDistance / 2;
        float t_negMovement = t_pickPointDistance / -2;

        // Only Z changes, and it is set as an absolute world Z of plus and minus half the spacing,
        // not as an offset from the load. CreateLoad places every load at Z 0, so those points
        // fall on either side of the load's center. Example: a spacing of 4 gives Z 2 and -2, with
        // X and Y kept from the top-face point.
        t_loadSnapPoint.transform.position = new Vector3(t_loadSnapPoint.transform.position.x, t_loadSnapPoint.transform.position.y, t_posMovement); 
        t_loadSnapPoint2.transform.position = new Vector3(t_loadSnapPoint2.transform.position.x, t_loadSnapPoint2.transform.position.y, t_negMovement);

        {
            // Each of the two blocks builds one sling from the roll block's snap sphere to one
            // snap point. The sling goes into m_slingList and its SlingLogic into m_slingLogics.
            GameObject t_sling = Instantiate(m_slingPrefab, Jobsite.Instance.gameObject.transform);
            t_sling.name = "newsling";
            t_sling.transform.position = new Vector3(0, -9999, 0);
            SlingLogic t_slingLogic = t_sling.GetComponent<SlingLogic>();
            if (null != t_slingLogic)
            {
                t_slingLogic.StartSnapTarget.transform.position = _rollBlockLogic.SnapSphere.transform.position;
                t_slingLogic.EndSnapTarget.transform.position = t_loadSnapPoint.transform.position;
                t_slingLogic.StartSnapTarget.transform.SetParent(Hook.transform);
                t_slingLogic.EndSnapTarget.transform.SetParent(Load.transform);

                t_slingLogic.StartSnapTarget.AttachedTarget = Hook;
                t_slingLogic.EndSnapTarget.AttachedTarget = Load;

                m_slingLogics.Add(t_slingLogic);
            }
            m_slingList.Add(t_sling);
        }
        {
            GameObject t_sling = Instantiate(m_slingPrefab, Jobsite.Instance.gameObject.transform);
            t_sling.name = "newsling";
            t_sling.transform.position = new Vector3(0, -9999, 0);
            SlingLogic t_slingLogic = t_sling.GetComponent<SlingLogic>();
            if (null != t_slingLogic)
            {
                t_slingLogic.StartSnapTarget.transform.position = _rollBlockLogic.SnapSphere.transform.position;
                t_slingLogic.EndSnapTarget.transform.position = t_loadSnapPoint2.transform.position;
                t_slingLogic.StartSnapTarget.transform.SetParent(Hook.transform);
                t_slingLogic.EndSnapTarget.transform.SetParent(Load.transform);

                t_slingLogic.StartSnapTarget.AttachedTarget = Hook;
                t_slingLogic.EndSnapTarget.AttachedTarget = Load;

                m_slingLogics.Add(t_slingLogic);
            }
            m_slingList.Add(t_sling);
        }
    }

    /// <summary>
    /// Method to create three slings and load snaps points
    /// </summary>
    /// <param name="_rollBlockLogic"></param>
    void ProcessThreeSlings(ref RollBlockLogic _rollBlockLogic)
    {
        GameObject t_loadSnapPoint = ProcessOneSling(ref _rollBlockLogic, false);

        // The second and third points start on top of the first one and are hidden. Each is then
        // moved outward from that shared start.
        GameObject t_loadSnapPoint2 = Instantiate(m_snapSpherePrefab);
        t_loadSnapPoint2.name = "LoadSnap1";
        t_loadSnapPoint2.transform.SetParent(Load.transform);
        t_loadSnapPoint2.transform.position = t_loadSnapPoint.transform.position;
        t_loadSnapPoint2.GetComponent<MeshRenderer>().enabled = false;


        GameObject t_loadSnapPoint3 = Instantiate(m_snapSpherePrefab);
        t_loadSnapPoint3.name = "LoadSnap1";
        t_loadSnapPoint3.transform.SetParent(Load.transform);
        t_loadSnapPoint3.transform.position = t_loadSnapPoint.transform.position;
        t_loadSnapPoint3.GetComponent<MeshRenderer>().enabled = false;

        float t_pickPointDistance = PickPointDistance;
        if (!ExtensionMethods.IsMetric) { t_pickPointDistance = ExtensionMethods.ToMeters(PickPointDistance); }

        // A helper object performs each move. It is parented to the load, set to the snap point's
        // position and local rotation, turned about its own up axis, and translated along its own
        // Z. Because the local rotation is reset before each turn, every turn starts from the snap
        // point's orientation, not from the previous turn.
        GameObject t_tempGameObject = new GameObject("temp");


        t_tempGameObject.transform.SetParent(t_loadSnapPoint.transform.parent);
        t_tempGameObject.transform.position = t_loadSnapPoint.transform.position;
        t_tempGameObject.transform.localEulerAngles = t_loadSnapPoint.transform.localEulerAngles;
        // A turn of 0 leaves the helper facing along the snap point's own axes, so the first point
        // moves straight back along local Z.
        t_tempGameObject.transform.Rotate(Vector3.up, 0);
        // The first point moves a full pick distance along negative local Z. The other two move
        // the same distance forward at plus and minus 60 degrees, so all three lie 120 degrees
        // apart on a circle of that radius.
        t_tempGameObject.transform.Translate(0, 0, (t_pickPointDistance * -1));
        t_loadSnapPoint.transform.position = t_tempGameObject.transform.position;

        t_tempGameObject.transform.SetParent(t_loadSnapPoint2.transform.parent);
        t_tempGameObject.transform.position = t_loadSnapPoint2.transform.position;
        t_tempGameObject.transform.localEulerAngles = t_loadSnapPoint2.transform.localEulerAngles;
        t_tempGameObject.transform.Rotate(Vector3.up, 60);
        // Translate uses the helper's own axes, and those directions ignore scale, so the distance
        // stays as given. Example with a spacing of 3 and an unrotated helper: the first point
        // moves by (0, 0, -3), the second by (2.6, 0, 1.5) and the third by (-2.6, 0, 1.5).
        t_tempGameObject.transform.Translate(Vector3.forward * t_pickPointDistance);
        t_loadSnapPoint2.transform.position = t_tempGameObject.transform.position;

        t_tempGameObject.transform.SetParent(t_loadSnapPoint3.transform.parent);
        t_tempGameObject.transform.position = t_loadSnapPoint3.transform.position;
        t_tempGameObject.transform.localEulerAngles = t_loadSnapPoint3.transform.localEulerAngles;
        t_tempGameObject.transform.Rotate(Vector3.up, -60);
        t_tempGameObject.transform.Translate(Vector3.forward * t_pickPointDistance);
        t_loadSnapPoint3.transform.position = t_tempGameObject.transform.position;

        {
            // One sling per snap point, built as in the two-sling layout and recorded in both
            // lists.
            GameObject t_sling = Instantiate(m_slingPrefab, Jobsite.Instance.transform);
            t_sling.name = "newsling";
            t_sling.transform.position = new Vector3(0, -9999, 0);
            SlingLogic t_slingLogic = t_sling.GetComponent<SlingLogic>();
            if (null != t_slingLogic)
            {
                t_slingLogic.StartSnapTarget.transform.position = _rollBlockLogic.SnapSphere.transform.position;
                t_slingLogic.EndSnapTarget.transform.position = t_loadSnapPoint.transform.position;
                t_slingLogic.StartSnapTarget.transform.SetParent(Hook.transform);
                t_slingLogic.EndSnapTarget.transform.SetParent(Load.transform);

                t_slingLogic.StartSnapTarget.AttachedTarget = Hook;
                t_slingLogic.EndSnapTarget.AttachedTarget = Load;

                m_slingLogics.Add(t_slingLogic);
            }
            m_slingList.Add(t_sling);
        }
        {
            GameObject t_sling = Instantiate(m_slingPrefab, Jobsite.Instance.gameObject.transform);
            t_sling.name = "newsling";
            t_sling.transform.position = new Vector3(0, -9999, 0);
            SlingLogic t_slingLogic = t_sling.GetComponent<SlingLogic>();
            if (null != t_slingLogic)
            {
                t_slingLogic.StartSnapTarget.transform.position = _rollBlockLogic.SnapSphere.transform.position;
                t_slingLogic.EndSnapTarget.transform.position = t_loadSnapPoint2.transform.position;
                t_slingLogic.StartSnapTarget.transform.SetParent(Hook.transform);
                t_slingLogic.EndSnapTarget.transform.SetParent(Load.transform);

                t_slingLogic.StartSnapTarget.AttachedTarget = Hook;
                t_slingLogic.EndSnapTarget.AttachedTarget = Load;

                m_slingLogics.Add(t_slingLogic);
            }
            m_slingList.Add(t_sling);
        }
        {
            GameObject t_sling = Instantiate(m_slingPrefab, Jobsite.Instance.transform);
            t_sling.name = "newsling";
            t_sling.transform.position = new Vector3(0, -9999, 0);
            SlingLogic t_slingLogic = t_sling.GetComponent<SlingLogic>();
            if (null != t_slingLogic)
            {
                t_slingLogic.StartSnapTarget.transform.position = _rollBlockLogic.SnapSphere.transform.position;
                t_slingLogic.EndSnapTarget.transform.position = t_loadSnapPoint3.transform.position;
                t_slingLogic.StartSnapTarget.transform.SetParent(Hook.transform);
                t_slingLogic.EndSnapTarget.transform.SetParent(Load.transform);

                t_slingLogic.StartSnapTarget.AttachedTarget = Hook;
                t_slingLogic.EndSnapTarget.AttachedTarget = Load;

                m_slingLogics.Add(t_slingLogic);
            }
            m_slingList.Add(t_sling);
        }
    }

    /// <summary>
    /// Method to create four slings and load snaps points
    /// </summary>
    /// <param name="_rollBlockLogic"></param>
    void ProcessFourSlings(ref RollBlockLogic _rollBlockLogic)
    {
        GameObject t_loadSnapPoint1 = ProcessOneSling(ref _rollBlockLogic, false);
        // All four points are first set through Utilities.SetObjectTransform with LoadTopPosition
        // and the load as parent. They get their final positions further down.
        Utilities.SetObjectTransform(t_loadSnapPoint1, LoadTopPosition, Vector3.zero, Vector3.zero, Load.transform);
        t_loadSnapPoint1.name = "LoadSnap1";

        GameObject t_loadSnapPoint2 = Instantiate(m_snapSpherePrefab);
        t_loadSnapPoint2.GetComponent<MeshRenderer>().enabled = false;
        Utilities.SetObjectTransform(t_loadSnapPoint2, LoadTopPosition, Vector3.zero, Vector3.zero, Load.transform);
        t_loadSnapPoint2.name = "LoadSnap2";

        GameObject t_loadSnapPoint3 = Instantiate(m_snapSpherePrefab);
        t_loadSnapPoint3.GetComponent<MeshRenderer>().enabled = false;
        Utilities.SetObjectTransform(t_loadSnapPoint3, LoadTopPosition, Vector3.zero, Vector3.zero, Load.transform);
        t_loadSnapPoint3.name = "LoadSnap3";

        GameObject t_loadSnapPoint4 = Instantiate(m_snapSpherePrefab);
        t_loadSnapPoint4.GetComponent<MeshRenderer>().enabled = false;
        Utilities.SetObjectTransform(t_loadSnapPoint4, LoadTopPosition, Vector3.zero, Vector3.zero, Load.transform);
        t_loadSnapPoint4.name = "LoadSnap4";

        
        // The X and Z spacings are taken separately and each is passed through ToMeters when not
        // metric.
        float t_pickPointXDistance = PickPointXDistance;
        float t_pickPointZDistance = PickPointZDistance;
        if(!ExtensionMethods.IsMetric)
        {
            t_pickPointXDistance = ExtensionMethods.ToMeters(PickPointXDistance);
            t_pickPointZDistance = ExtensionMethods.ToMeters(PickPointZDistance);
        }

        float t_posXMovement = t_pickPointXDistance / 2;
        float t_negXMovement = t_pickPointXDistance / -2;

        float t_posZMovement = t_pickPointZDistance / 2;
        float t_negZMovement = t_pickPointZDistance / -2;

        // The points are offset by half the spacings from LoadTopPosition and go round the
        // rectangle in order: (+X,+Z), (-X,+Z), (-X,-Z), (+X,-Z), all at the top's height.
        // Example: a top at (3, 5, 0) with an X spacing of 6 and a Z spacing of 4 gives (6,5,2),
        // (0,5,2), (0,5,-2) and (6,5,-2).
        t_loadSnapPoint1.transform.position = new Vector3((LoadTopPosition.x + t_posXMovement), LoadTopPosition.y, (LoadTopPosition.z + t_posZMovement));
        t_loadSnapPoint2.transform.position = new Vector3((LoadTopPosition.x + t_negXMovement), LoadTopPosition.y, (LoadTopPosition.z + t_posZMovement));
        t_loadSnapPoint3.transform.position = new Vector3((LoadTopPosition.x + t_negXMovement), LoadTopPosition.y, (LoadTopPosition.z + t_negZMovement));
        t_loadSnapPoint4.transform.position = new Vector3((LoadTopPosition.x + t_posXMovement), LoadTopPosition.y, (LoadTopPosition.z + t_negZMovement));

        {
            // One sling per corner, in the same order, from the roll block's snap sphere to that
            // corner; each is recorded in both lists.
            GameObject t_sling = Instantiate(m_slingPrefab, Jobsite.Instance.gameObject.transform);
            t_sling.name = "newsling";
            t_sling.transform.position = new Vector3(0, -9999, 0);
            SlingLogic t_slingLogic = t_sling.GetComponent<SlingLogic>();
            if (null != t_slingLogic)
            {
                t_slingLogic.StartSnapTarget.transform.position = _rollBlockLogic.SnapSphere.transform.position;
                t_slingLogic.EndSnapTarget.transform.position = t_loadSnapPoint1.transform.position;
                t_slingLogic.StartSnapTarget.transform.SetParent(Hook.transform);
                t_slingLogic.EndSnapTarget.transform.SetParent(Load.transform);

                t_slingLogic.StartSnapTarget.AttachedTarget = Hook;
                t_slingLogic.EndSnapTarget.AttachedTarget = Load;

                m_slingLogics.Add(t_slingLogic);
            }
            m_slingList.Add(t_sling);
        }

        {
            GameObject t_sling = Instantiate(m_slingPrefab, Jobsite.Instance.gameObject.transform);
            t_sling.name = "newsling";
            t_sling.transform.position = new Vector3(0, -9999, 0);
            SlingLogic t_slingLogic = t_sling.GetComponent<SlingLogic>();
            if (null != t_slingLogic)
            {
                t_slingLogic.StartSnapTarget.transform.position = _rollBlockLogic.SnapSphere.transform.position;
                t_slingLogic.EndSnapTarget.transform.position = t_loadSnapPoint2.transform.position;
                t_slingLogic.StartSnapTarget.transform.SetParent(Hook.transform);
                t_slingLogic.EndSnapTarget.transform.SetParent(Load.transform);

                t_slingLogic.StartSnapTarget.AttachedTarget = Hook;
                t_slingLogic.EndSnapTarget.AttachedTarget = Load;

                m_slingLogics.Add(t_slingLogic);
            }
            m_slingList.Add(t_sling);
        }
        
        {
            GameObject t_sling = Instantiate(m_slingPrefab, Jobsite.Instance.gameObject.transform);
            t_sling.name = "newsling";
            t_sling.transform.position = new Vector3(0, -9999, 0);
            SlingLogic t_slingLogic = t_sling.GetComponent<SlingLogic>();
            if (null != t_slingLogic)
            {
                t_slingLogic.StartSnapTarget.transform.position = _rollBlockLogic.SnapSphere.transform.position;
                t_slingLogic.EndSnapTarget.transform.position = t_loadSnapPoint3.transform.position;
                t_slingLogic.StartSnapTarget.transform.SetParent(Hook.transform);
                t_slingLogic.EndSnapTarget.transform.SetParent(Load.transform);

                t_slingLogic.StartSnapTarget.AttachedTarget = Hook;
                t_slingLogic.EndSnapTarget.AttachedTarget = Load;

                m_slingLogics.Add(t_slingLogic);
            }
            m_slingList.Add(t_sling);
        }
        
        {
            GameObject t_sling = Instantiate(m_slingPrefab, Jobsite.Instance.gameObject.transform);
            t_sling.name = "newsling";
            t_sling.transform.position = new Vector3(0, -9999, 0);
            SlingLogic t_slingLogic = t_sling.GetComponent<SlingLogic>();
            if (null != t_slingLogic)
            {
                t_slingLogic.StartSnapTarget.transform.position = _rollBlockLogic.SnapSphere.transform.position;
                t_slingLogic.EndSnapTarget.transform.position = t_loadSnapPoint4.transform.position;
                t_slingLogic.StartSnapTarget.transform.SetParent(Hook.transform);
                t_slingLogic.EndSnapTarget.transform.SetParent(Load.transform);

                t_slingLogic.StartSnapTarget.AttachedTarget = Hook;
                t_slingLogic.EndSnapTarget.AttachedTarget = Load;

                m_slingLogics.Add(t_slingLogic);
            }
            m_slingList.Add(t_sling);
        }
    }

    #region Modify Load

    /// <summary>
    /// Method to swap out the scripts on the load.. this method may get changed
    /// </summary>
    /// <param name="oldMode"></param>
    /// <param name="newMode"></param>
    public void SwapLoadScriptType(PossibleShapes oldMode, PossibleShapes newMode, GameObject objectOverride = null)
    {
        // Works on objectOverride when one is given, and otherwise on Load.
        GameObject t_ObjectToChange;

        if (objectOverride != null)
        {
            t_ObjectToChange = objectOverride;
        }
        else
        {
            t_ObjectToChange = Load;
        }

        // A target of NONE leaves the object unchanged. Otherwise the component for the old shape
        // is removed before the one for the new shape is added.
        if (newMode != PossibleShapes.NONE)
        {
            RemoveOldComponentLogic(oldMode, t_ObjectToChange);
            
            AddNewComponentLogic(newMode, t_ObjectToChange);
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Any CRPP_BaseObject on the object is destroyed first, and then the component for the new
    /// shape is added. Unity's Destroy takes effect at the end of the frame, so the old component
    /// still exists while the new one is being added. Custom, ConstrBuilding, Rope, Text and Ground
    /// add nothing, and shapes without a case are ignored.
    /// </summary>
    private void AddNewComponentLogic(PossibleShapes newMode, GameObject objToChange)
    {
        CRPP_BaseObject t_LoadLogic = objToChange.GetComponent<CRPP_BaseObject>();
        if (t_LoadLogic != null)
        {
            Destroy(t_LoadLogic);
        }

        switch (newMode)
        {
            case PossibleShapes.Box:

                objToChange.AddComponent<CrppPrim_Box>();

                break;

            case PossibleShapes.Cylinder:

                objToChange.AddComponent<CrppPrim_Cylinder>();
                break;

            case PossibleShapes.ZCylinder:

                objToChange.AddComponent<CrppPrim_ZCylinder>();
                break;

            case PossibleShapes.Sphere:

                objToChange.AddComponent<CrppPrim_Sphere>();
                break;
            case PossibleShapes.Beam:
                objToChange.AddComponent<CrppObj_Beam>();
                break;
            case PossibleShapes.LatticeSection:
                objToChange.AddComponent<CrppObj_LatticeSection>();
                break;


            case PossibleShapes.TiltUpPanel:

                // Unlike the other shapes, the tilt-up panel component is added only when
                // GetComponent finds none on the object.
                if (objToChange.GetComponent<CrppObj_TiltUpPanel>() == null)
                {
                    objToChange.AddComponent<CrppObj_TiltUpPanel>();
                }
                break;

            case PossibleShapes.Custom:

                break;

            case PossibleShapes.ConstrBuilding:

                break;

            case PossibleShapes.Rope:

                break;

            case PossibleShapes.Text:
                //do nothing right now, it's working fine
                break;
            case PossibleShapes.Ground:
                //do nothing right now, it's working fine
                break;   
        }
    }
    /// <summary>
    /// Destroys the component that matches the old shape, if it is present. Custom is the one shape
    /// whose component is removed here but for which AddNewComponentLogic adds nothing.
    /// ConstrBuilding, Rope, Text and Ground remove nothing.
    /// </summary>
    private void RemoveOldComponentLogic(PossibleShapes oldMode, GameObject objToChange)
    {
        switch (oldMode)
        {
            case PossibleShapes.Box:


                CrppPrim_Box t_BoxLogic = objToChange.GetComponent<CrppPrim_Box>();
                if (null != t_BoxLogic)
                {
                    Destroy(t_BoxLogic);
                }
                break;

            case PossibleShapes.Cylinder:

                CrppPrim_Cylinder t_CylinderLogic = objToChange.GetComponent<CrppPrim_Cylinder>();
                if (null != t_CylinderLogic)
                {
                    Destroy(t_CylinderLogic);
                }
                break;

            case PossibleShapes.ZCylinder:

                CrppPrim_ZCylinder t_ZCylinderLogic = objToChange.GetComponent<CrppPrim_ZCylinder>();
                if (null != t_ZCylinderLogic)
                {
                    Destroy(t_ZCylinderLogic);
                }
                break;

            case PossibleShapes.Sphere:

                CrppPrim_Sphere t_SphereLogic = objToChange.GetComponent<CrppPrim_Sphere>();
                if (null != t_SphereLogic)
                {
                    Destroy(t_SphereLogic);
                }
                break;
            case PossibleShapes.Beam:

                CrppObj_Beam t_BeamLogic = objToChange.GetComponent<CrppObj_Beam>();
                if (null != t_BeamLogic)
                {
                    Destroy(t_BeamLogic);
                }
                break;
            case PossibleShapes.LatticeSection:

                CrppObj_LatticeSection t_LatticeLogic = objToChange.GetComponent<CrppObj_LatticeSection>();
                if (null != t_LatticeLogic)
                {
                    Destroy(t_LatticeLogic);
                }
                break;

            case PossibleShapes.TiltUpPanel:

                CrppObj_TiltUpPanel t_TiltUpPanelLogic = objToChange.GetComponent<CrppObj_TiltUpPanel>();
                if (null != t_TiltUpPanelLogic)
                {
                    Destroy(t_TiltUpPanelLogic);
                }
                break;

            case PossibleShapes.Custom:

                CrppPrim_Custom t_CustomLogic = objToChange.GetComponent<CrppPrim_Custom>();
                if (null != t_CustomLogic)
                {
                    Destroy(t_CustomLogic);
                }
                break;

            case PossibleShapes.ConstrBuilding:

                break;

            case PossibleShapes.Rope:

                break;

            case PossibleShapes.Text:
                //do nothing right now, it's working fine
                break;
            case PossibleShapes.Ground:
                //do nothing right now, it's working fine
                break;   
        }
    }

    /// <summary>
    /// Method to instantiate the load
    /// </summary>
    public GameObject CreateLoad(float LoadDimWidth, float LoadDimHeight, float LoadDimLength, float LoadDimDiameter, float LoadHeightOffGround, float LoadWeight, PossibleShapes transitionMode = PossibleShapes.NONE)
    {
        // An existing load is destroyed at once, rather than at the end of the frame, so the old
        // load is gone before its replacement is spawned.
        if (Load != null)
        {
            DestroyImmediate(Load);
        }
        
        // The replacement comes from the LoadPrefab resource and is parented to the jobsite
        // object.
        Load = Instantiate(Resources.Load("LoadPrefab") as GameObject, Jobsite.Instance.gameObject.transform);

        // LoadType is reset to Box before CreateLoadType runs. The size and position switches
        // below branch on LoadType as it stands after that call.
        LoadType = PossibleShapes.Box;

        CreateLoadType();//this method just checks values and applies them to the Load Script

        // LoadLogic is added and initialized before the transition is applied, and the shape
        // recorded on BaseLogic is the current LoadType.
        LoadLogic t_Logic = Load.AddComponent<LoadLogic>();
        t_Logic.Init();

        Load.GetComponent<BaseLogic>().MyShape = LoadType;

        // A transition mode other than NONE is stored on the ObjectDataDisplay, and the shape
        // component is swapped from LoadType to that mode.
        if(transitionMode != PossibleShapes.NONE)
        {
            Load.GetComponent<ObjectDataDisplay>().TransitionMode = transitionMode;
            SwapLoadScriptType(LoadType, transitionMode);        
        }

        t_Logic.Load = Load;
        t_Logic.Weight = LoadWeight;

        // The arguments arrive in display units. They are copied so the copies can be passed
        // through ToMeters when not metric.
        float width = LoadDimWidth;
        float height = LoadDimHeight;
        float length = LoadDimLength;
        float diameter = LoadDimDiameter;
        float startHeight = LoadHeightOffGround;

        if(!ExtensionMethods.IsMetric)
        {
            width = ExtensionMethods.ToMeters(LoadDimWidth);
            height = ExtensionMethods.ToMeters(LoadDimHeight);
            length = ExtensionMethods.ToMeters(LoadDimLength);
            diameter = ExtensionMethods.ToMeters(LoadDimDiameter);
            startHeight = ExtensionMethods.ToMeters(LoadHeightOffGround);
        }

        switch (LoadType)
        {
            //H0 - H2
            case PossibleShapes.Cylinder:
            case PossibleShapes.ZCylinder:

                // Cylinders take width and length from the diameter and halve the height before it
                // becomes the Y scale. Example: diameter 2 and height 4 give a scale of (2, 2, 2).
                width = length = diameter;  //W=L=D 
                height *= 0.5f;             //H/2

                break;

                //D0 - D2
            case PossibleShapes.Sphere:
                // A sphere uses its diameter for all three axes.
                float dim = diameter;

                height = dim;               //H=D
                length = dim;               //L=D
                width = dim;                //W=D

                break;

        }

        // Length becomes the X scale and width becomes the Z scale.
        Vector3 t_loadScale = new Vector3(length, height, width);
        Load.transform.localScale = t_loadScale;
        float loadYCenter = 0;
        float loadXCenter = 0;

        switch (LoadType)
        {
            //H0 - H2
            case PossibleShapes.Box:

                // A box's X is half of the Z value that Utilities.GetObjectLHW reports, and its Y
                // is startHeight plus half its height. Example: startHeight 1 and height 4 give Y
                // 3.
                loadXCenter = (Utilities.GetObjectLHW(Load).z) * 0.5f;
                loadYCenter = (startHeight + height * 0.5f);
                

                break;

            case PossibleShapes.Beam:
                //nothing yet
                break;
            case PossibleShapes.LatticeSection:
                //nothing yet
                break;
            case PossibleShapes.Cylinder:

                loadXCenter = (Utilities.GetObjectLHW(Load).z) * 0.5f;
                // The height was already halved above, so adding it puts the center at startHeight
                // plus half the entered height. Example: startHeight 1 and an entered height of 4
                // give Y 3.
                loadYCenter = (startHeight + height);
                
                break;

                //D0 - D2
            case PossibleShapes.Sphere:

                loadXCenter = (Utilities.GetObjectLHW(Load).z) * 0.5f;
                loadYCenter = startHeight + height * 0.5f;
                

                break;

            case PossibleShapes.ZCylinder:

                // A ZCylinder takes X from half of GetObjectLHW's X value, and Y from half its
                // width, which here equals the diameter. Example: startHeight 1 and diameter 2
                // give Y 2.
                loadXCenter = (Utilities.GetObjectLHW(Load).x) * 0.5f;
                loadYCenter = startHeight + width * 0.5f;

                break;
        }

        // Z is set to 0 for every shape. Beams, lattice sections and shapes without a case also
        // keep X and Y at 0.
        Load.transform.position = new Vector3(loadXCenter , loadYCenter , 0);


        LoadMade = true;

        // The load is registered with the RiggingController and brought into view with
        // FocusOnObject before it is returned.
        IXTELIXSingleton<RiggingController>.Instance.AddToTrack(Load);
        IXTELIXSingleton<A1ABHEventController>.Instance.FocusOnObject(Load, 5);
        return Load;
    }

    #endregion

    #endregion
}
