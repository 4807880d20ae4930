/*
 * Lets the user pick up one end of a sling, drag a ghost preview of it under the mouse, and drop
 * it onto a new attachment, keeping the owning sling, its mirrors and the attached object's sling
 * lists in step. OnSelected marks the end selected and locks scene input. Update then does a
 * one-time setup on the first selected frame: it unregisters the sling, builds the ghost sphere,
 * lines, label and wall plane, and starts transform recording. On later frames Update redraws the
 * ghost through FindWorldPosition until a click commits the drop or Escape restores prevPos;
 * OnUnselected then tears everything down and pushes hardware for the new attachment. OnDestroy
 * hands the sling over to a replacement placeholder end.
 */
using AlmostEngine.Finder;
using TalraRix.Utilities;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.RTHandles;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Needs a MeshRenderer on the same object, which Start hides. The drag code dereferences
/// attachedSlingLogic and SisterSnap, so both must be set before the end is selected.
/// </summary>
public class RiggingSnapTarget : MonoBehaviour
{
    #region public vars
    /// <summary>
    /// Set it through AttachedTarget so AttachedType is recalculated; writing this field directly
    /// leaves the previous type in place.
    /// </summary>
    public GameObject attachedTarget = null;
    /// <summary>
    /// The sling this end belongs to. Most methods dereference it without a check.
    /// </summary>
    public SlingLogic attachedSlingLogic = null;
    /// <summary>
    /// Stays PLACE_HOLDER until AttachedTarget is assigned. FindBaseLogicParent uses it to choose
    /// which BaseLogic list, upper or lower, receives the sling.
    /// </summary>
    public ATTACH_TYPES AttachedType { get; set; } = ATTACH_TYPES.PLACE_HOLDER;
    /// <summary>
    /// Captured in OnSelected; the Escape branch of Update moves the end back here.
    /// </summary>
    public Vector3 prevPos = Vector3.zero;
    /// <summary>
    /// Only UPPER and LOWER add the sling to a BaseLogic list. TAG_LINE and PLACE_HOLDER register
    /// nothing.
    /// </summary>
    public enum ATTACH_TYPES
    {
        UPPER,
        LOWER,
        TAG_LINE,
        PLACE_HOLDER,
    }
    #endregion

    #region private vars
    /// <summary>
    /// Only stored and returned through ClosestCorner.
    /// </summary>
    [HideInInspector] [SerializeField] private Corner closestCorner = Corner.TOP_FRONT_LEFT;
    /// <summary>
    /// Becomes true on the first selected frame and false in OnUnselected. The false-to-true change
    /// is what triggers the one-time drag setup in Update.
    /// </summary>
    private bool m_bDrawGhost = false;
    /// <summary>
    /// The opposite end of the same sling. The ghost line and the length and angle readout are
    /// measured from its position.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    private RiggingSnapTarget sisterSnap = null;
    public bool doOnce;

    [HideInInspector]
    [SerializeField]
    private GameObject sisterSling;
    /// <summary>
    /// Set by OnSelected and cleared by OnUnselected. Update only does drag work while it is true,
    /// and UpdateSling only refreshes mirrors while it is true.
    /// </summary>
    public bool m_isSelected;
    /// <summary>
    /// The object last found under the cursor by FindWorldPosition or CheckWall. It is reset to
    /// null on the first drag frame, so a click cannot commit until a later frame has found a hit.
    /// </summary>
    private GameObject hitObj;
    /// <summary>
    /// A plane prefab turned to the camera's yaw. It is the fallback drop surface when the cursor
    /// ray misses the Crane layer.
    /// </summary>
    private GameObject wallTarget;
    /// <summary>
    /// Floating label showing the ghost sling's length and angle, placed at the midpoint of the
    /// ghost line.
    /// </summary>
    MeasurementDisplay slingMeasurementDisplay = null;
    /// <summary>
    /// Set in OnDestroy so Update stops touching the end.
    /// </summary>
    private bool isBeingDestroyed = false;
    /// <summary>
    /// Recorded on the first drag frame together with mouseStartY: the world height under the
    /// cursor and the screen-space mouse height.
    /// </summary>
    float startY = 0;
    float mouseStartY;
    #endregion

    #region getters and setters
    public float MyXOffset { get; set; }
    public float MyZOffset { get; set; }
    #region object refs
    /// <summary>
    /// Assigning a target also classifies it. The lowercased name is tested in a fixed order and
    /// the first match wins: load, lower, upper, hook, wallsnapsphere. For example,
    /// "UpperHookBlock" gives UPPER, because "upper" is checked before "hook".
    /// </summary>
    public GameObject AttachedTarget
    {
        get { return attachedTarget; }
        set
        {
            attachedTarget = value;
            // Precondition: value must not be null. The field is written first, so a null is
            // stored before this name lookup throws.
            string attachTargetName = attachedTarget.name.ToLower();
            // A load counts as an upper attachment, the same as a name containing "upper".
            if (attachTargetName.Contains("load"))
            {
                AttachedType = ATTACH_TYPES.UPPER;
            }
            else if (attachTargetName.Contains("lower"))
            {
                AttachedType = ATTACH_TYPES.LOWER;
            }
            else if (attachTargetName.Contains("upper"))
            {
                AttachedType = ATTACH_TYPES.UPPER;
            }
            else if (attachTargetName.Contains("hook"))
            {
                AttachedType = ATTACH_TYPES.LOWER;
            }
            else if (attachTargetName.Contains("wallsnapsphere"))
            {
                // Wall drops in Update name their sphere "WallSnapSphere", so they land here and
                // are never added to a BaseLogic list.
                AttachedType = ATTACH_TYPES.PLACE_HOLDER;
            }
            else
            {
                // Unmatched names are classified by height. For example, this end at y=4 with the
                // target at y=10 gives 4<10, so LOWER; equal heights give UPPER.
                if (transform.position.y < attachedTarget.transform.position.y)
                {
                    AttachedType = ATTACH_TYPES.LOWER;
                }
                else
                {
                    AttachedType = ATTACH_TYPES.UPPER;
                }
            }
        }
    }

    public Corner ClosestCorner
    {
        get
        {
            return closestCorner;
        }
        set
        {
            closestCorner = value;
        }
    }

    public RiggingSnapTarget SisterSnap
    {
        get
        {
            return sisterSnap;
        }
        set
        {
            sisterSnap = value;
        }
    }

    public GameObject SisterSling
    {
        get
        {
            return sisterSling;
        }
        set
        {
            sisterSling = value;
        }
    }

    public bool IsStatic { get; set; } = false;

    /// <summary>
    /// MAX_CORNERS has the value 8, the number of real corners listed before it.
    /// </summary>
    public enum Corner
    {
        TOP_FRONT_LEFT,
        TOP_FRONT_RIGHT,
        TOP_BACK_LEFT,
        TOP_BACK_RIGHT,

        BOTTOM_FRONT_LEFT,
        BOTTOM_FRONT_RIGHT,
        BOTTOM_BACK_LEFT,
        BOTTOM_BACK_RIGHT,

        MAX_CORNERS
    }
    #endregion
    #endregion

    #region overriden methods
    // Start is called before the first frame update
    void Start()
    {
        // The end's own mesh stays hidden. During a drag the visible feedback is the ghost sphere.
        GetComponent<MeshRenderer>().enabled = false;
    }

    // Update is called once per frame
    public void Update()
    {
        // Ends tagged "Load" never run drag logic, and neither does an end that is being
        // destroyed.
        if (CompareTag("Load") || isBeingDestroyed)
        {
            return;
        }
        if (m_isSelected)
        {
            // One-time setup, where order matters. The sling is removed from its current BaseLogic
            // lists before it is told its attachment is changing. DrawGhostGuide must run before
            // FindWorldPosition, because FindWorldPosition dereferences the ghost sphere and wall
            // target that DrawGhostGuide creates.
            if (!m_bDrawGhost)
            {
                m_bDrawGhost = true;
                hitObj = null;
                RemoveFromCurrentSnapTargets();

                // disable rendering while moving it around.
                attachedSlingLogic.AttachmentChanging();

                DrawGhostGuide();
                IXTELIXSingleton<Rigging.RiggingController>.Instance.ShowSnapSpheres();
                startY = FindWorldPosition().y;
                mouseStartY = Input.mousePosition.y;
                // Paired with EndRecordTransform, which runs either on a committed drop or on
                // Escape.
                IXTELIXSingleton<A1ABHEventController>.Instance.BeginRecordTransform(transform);
                
            }
            else
            {
                // A commit needs both a click and a hit recorded on an earlier frame; clicking
                // over empty space before any hit does nothing.
                if (Input.GetMouseButtonDown(0) && hitObj != null)
                {
                    // Runs before reparenting because it reads the BaseLogic of the current, old
                    // AttachedTarget.
                    ClearHardwareOnSling();
                    Vector3 worldPostion = FindWorldPosition();
                    // For a normal object the end is parented first, then AttachedTarget
                    // classifies the target, then FindBaseLogicParent adds the sling to the
                    // matching list.
                    if(hitObj != wallTarget)
                    {
                        gameObject.transform.SetParent(hitObj.transform);
                        AttachedTarget = hitObj;
                        FindBaseLogicParent();
                    }
                    else
                    {
                        // A drop on the wall plane creates a placeholder sphere under Jobsite at
                        // the hit point. Its "WallSnapSphere" name makes the setter choose
                        // PLACE_HOLDER, so no list registration follows.
                        var snapSphere = Instantiate(Resources.Load("PlaceHolderSnapSphere") as GameObject, Jobsite.Instance.transform);
                        snapSphere.name = "WallSnapSphere";
                        snapSphere.transform.position = worldPostion;
                        gameObject.transform.SetParent(snapSphere.transform);
                        AttachedTarget = snapSphere;
                    }
                    // A zero position counts as no valid drop. The end stays selected and the
                    // recording stays open, but the sling update and leg resize below still run.
                    if (worldPostion != Vector3.zero)
                    {
                        transform.position = worldPostion;
                        // Tears down the ghosts and pushes hardware for the new attachment.
                        // unlockInput then re-enables pivot selection a second later.
                        OnUnselected();

                        IXTELIXSingleton<Rigging.RiggingController>.Instance.HideSnapSpheres();
                        PreEngCheck();
                        StartCoroutine(unlockInput());

                        IXTELIXSingleton<A1ABHEventController>.Instance.EndRecordTransform(transform);
                    }
                    // m_isSelected is already false here, so this only rebuilds the cylinder;
                    // OnUnselected has already refreshed the mirrors.
                    UpdateSling();
                    // Only the original sling refreshes the rigging objects dropdown.
                    if (attachedSlingLogic.IsOriginal)
                    {
                        UpdateRiggingObjectsDropdownMenu(attachedSlingLogic);
                    }
                    // With SlingResize on, which is the default, the leg length is taken from the
                    // last length shown on the label. DrawGhostLines rounded that value.
                    if (PlayerPrefsUtil.GetBool("SlingResize", true))
                    {
                        IXTELIXSingleton<RiggingManager>.Instance.SetLegLength(attachedSlingLogic.GetComponent<SlingLogic>(), slingMeasurementDisplay.Measurement);
                    }
                }
                else
                {
                    if (m_bDrawGhost)
                    {
                        // Each frame moves the ghost sphere to the cursor and redraws the lines
                        // and the label.
                        DrawGhostGuide();
                    }
                    if (InputUtils.GetKeyDown(Key.Escape))
                    {
                        // Escape returns the end to where it was when selected and re-adds the
                        // sling to the BaseLogic it was removed from on the first selected
                        // frame.
                        transform.position = prevPos;
                        FindBaseLogicParent();
                        OnUnselected();
                        IXTELIXSingleton<Rigging.RiggingController>.Instance.HideSnapSpheres();
                        StartCoroutine(unlockInput());
                        IXTELIXSingleton<A1ABHEventController>.Instance.EndRecordTransform(transform);
                    }
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Clears the pre-engineering flag only when all of these hold: the flag is set, the end is now
    /// attached to the manager's load logic, and a rigging menu other than NONE or RIGGING_DETAILS
    /// is open.
    /// </summary>
    private void PreEngCheck()
    {
        
        if (IXTELIXSingleton<LoadPickPointManager>.Instance.IsPreEngRigging && GetAttachedBaseLogic() == IXTELIXSingleton<LoadPickPointManager>.Instance.loadLogic && IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.RiggingMenu != RiggingMenuDialog.RiggingMenus.NONE && IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.RiggingMenu != RiggingMenuDialog.RiggingMenus.RIGGING_DETAILS)
        {
            IXTELIXSingleton<LoadPickPointManager>.Instance.IsPreEngRigging = false;
        }
    }

    /// <summary>
    /// Undoes the pivot lock set in OnSelected after one second. WaitForSeconds uses scaled time,
    /// so with a time scale of zero the unlock would not arrive.
    /// </summary>
    IEnumerator unlockInput()
    {
        yield return new WaitForSeconds(1.0f);
        
        IRuntimeSelectionComponent pivot = IRuntimEditorExt.GetScenePivot(IOC.Resolve<IRTE>());
        pivot.CanSelect = true;
    }

    #region private methods
    /// <summary>
    /// Does nothing without a sling. The sphere, lines, label and wall plane are created together
    /// when m_ghostSphere is null; after that, each call only moves and redraws them.
    /// </summary>
    private void DrawGhostGuide()
    {
            if (attachedSlingLogic != null)
        {
            if (null == m_ghostSphere)
            {
                InitGhots();

                CreateMeasurementObj();
                CreateWallTarget();
            }
            DrawGhostSphere();
            DrawGhostLines();
        }
    }
    /// <summary>
    /// One main ghost line plus up to three mirror lines. A mirror line is only created when the
    /// sling has the matching mirror object.
    /// </summary>
    GameObject m_ghostSphere;
    GameObject m_ghostLineObj;
    GameObject m_ghostLineObjX;
    GameObject m_ghostLineObjZ;
    GameObject m_ghostLineObjXZ;
    LineRenderer m_ghostLine;
    LineRenderer m_ghostLineX;
    LineRenderer m_ghostLineZ;
    LineRenderer m_ghostLineXZ;

    /// <summary>
    /// The main line is coloured blue and the mirror lines gray, so the dragged leg stands out from
    /// its mirrored copies.
    /// </summary>
    private void InitGhots()
    {
        // Instantiate the sphere
        m_ghostSphere = Instantiate(Resources.Load("Rigging/Slings/SlingWizardGhostSphere") as GameObject);

        // Instantiate the sling
       
        InitGhostSling(ref m_ghostLineObj, ref m_ghostLine, "OriginalGhostLine");
        m_ghostLine.enabled = true;
        new LineRendererUtil().SetColor(m_ghostLine, Color.blue);

        if (attachedSlingLogic.MMirrorXObject != null)
        {
            InitGhostSling(ref m_ghostLineObjX, ref m_ghostLineX, "MirrorX");
            m_ghostLineX.enabled = true;

            new LineRendererUtil().SetColor(m_ghostLineX, Color.gray);
        }

        if (attachedSlingLogic.MMirrorZObject != null)
        {
            InitGhostSling(ref m_ghostLineObjZ, ref m_ghostLineZ, "MirrorZ");
            m_ghostLineZ.enabled = true;

            new LineRendererUtil().SetColor(m_ghostLineZ, Color.gray);
        }

        if (attachedSlingLogic.MMirrorXZObject != null)
        {
            InitGhostSling(ref m_ghostLineObjXZ, ref m_ghostLineXZ, "MirrorXZ");
            m_ghostLineXZ.enabled = true;

            new LineRendererUtil().SetColor(m_ghostLineXZ, Color.gray);
        }
    }

    /// <summary>
    /// Uses ref parameters so the caller's fields receive the new object and renderer. It only
    /// creates an object when none exists, and leaves the renderer disabled for the caller to
    /// enable.
    /// </summary>
    private void InitGhostSling(ref GameObject obj, ref LineRenderer lr, string objName)
    {
        if (null == obj)
        {
            obj = Instantiate(Resources.Load("Rigging/Slings/GhostSling") as GameObject);
            obj.name = objName;
            lr = obj.GetComponent<LineRenderer>();
            lr.enabled = false;
        }
    }

    /// <summary>
    /// Also turns the wall plane to the camera's current yaw every frame, so it keeps facing the
    /// view while the camera orbits.
    /// </summary>
    private void DrawGhostSphere()
    {
        Vector3 mousePos = FindWorldPosition();
        m_ghostSphere.transform.position = mousePos;
        Vector3 defaultWallAngle = new Vector3(0f, IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.transform.localEulerAngles.y, 0f);
        wallTarget.transform.localEulerAngles = defaultWallAngle;
    }

    /// <summary>
    /// Measures from the sister end to the ghost sphere. Worked example: origin (0,10,0) and target
    /// (3,6,0) give length 5 and heightY 4, and the label sits at (1.5,8,0).
    /// </summary>
    private void DrawGhostLines()
    {
        new LineRendererUtil().SetLineRendererPositions(m_ghostLine, SisterSnap.transform.position, m_ghostSphere.transform.position);
        Transform sisterPoint = SisterSnap.transform;
        Transform sphere = m_ghostSphere.transform;

        Vector3 origin = sisterPoint.position;
        Vector3 target = sphere.position;
                        
        slingMeasurementDisplay.transform.position = Vector3.Lerp(origin, target, 0.5f);

        //get Length
        float length = Vector3.Distance(origin, target);
        // Rounding by unit of measure affects only the displayed length and, through it, the leg
        // resize. The angle uses the unrounded distance.
        length = PlayerPrefsUtil.GetBool("SlingResize", true) ? MathUtil.RoundWithUoM(length) : length;
        slingMeasurementDisplay.Measurement = length;
        float heightY = Mathf.Abs(origin.y - target.y);
        //get Angle
        float dist = Vector3.Distance(origin, target);
        float myAngle = MathUtil.MyAngle(heightY, dist);
        // The "f0" format shows whole degrees.
        string angleText = " @ " + myAngle.ToString("f0") + "°";
        slingMeasurementDisplay.angleAttachedText = angleText;

        if (attachedSlingLogic.MMirrorXObject != null)
        {
            // Each mirror line is the main ghost segment reflected by the sling across one axis,
            // and is drawn only when that mirror exists.
            StartEndPoints psMirrorX = attachedSlingLogic.FindMirrorPoint(InputAxis.X, new StartEndPoints(SisterSnap.transform.position, m_ghostSphere.transform.position));
            new LineRendererUtil().SetLineRendererPositions(m_ghostLineX, psMirrorX.start, psMirrorX.end);
        }

        if (attachedSlingLogic.MMirrorZObject != null)
        {
            StartEndPoints psMirrorZ = attachedSlingLogic.FindMirrorPoint(InputAxis.Z, new StartEndPoints(SisterSnap.transform.position, m_ghostSphere.transform.position));
            new LineRendererUtil().SetLineRendererPositions(m_ghostLineZ, psMirrorZ.start, psMirrorZ.end);
        }

        if (attachedSlingLogic.MMirrorXZObject != null)
        {
            StartEndPoints psMirrorXZ = attachedSlingLogic.FindMirrorPoint(InputAxis.Y, new StartEndPoints(SisterSnap.transform.position, m_ghostSphere.transform.position));
            new LineRendererUtil().SetLineRendererPositions(m_ghostLineXZ, psMirrorXZ.start, psMirrorXZ.end);
        }
        
    }

    /// <summary>
    /// Only the label is null-checked here; the other objects are passed to Utilities.DestroyObject
    /// as they are.
    /// </summary>
    private void DestroyGhosts()
    {
        Utilities.DestroyObject(m_ghostSphere);
        Utilities.DestroyObject(m_ghostLineObj);
        Utilities.DestroyObject(m_ghostLineObjX);
        Utilities.DestroyObject(m_ghostLineObjZ);
        Utilities.DestroyObject(m_ghostLineObjXZ);
        if (slingMeasurementDisplay != null)
        {
            Utilities.DestroyObject(slingMeasurementDisplay.gameObject);
        }
        Utilities.DestroyObject(wallTarget);
    }

    public void OnTransformChanged()
    {
        UpdateSling();
    }
    /// <summary>
    /// Skips slings that are being destroyed. Mirror copies are only refreshed for the original
    /// sling while this end is being dragged.
    /// </summary>
    public void UpdateSling()
    {
        if (attachedSlingLogic != null && !attachedSlingLogic.isBeingDestroyed)
        {
            //getstart stop collider
            attachedSlingLogic.UpdateCylinderBetweenPoints();
            if (attachedSlingLogic.IsOriginal && m_isSelected)
            {
                attachedSlingLogic.UpdateSlingMirrors();
            }
        }
    }

    

    /// <summary>
    /// Acts as a toggle: a second call while selected unselects. Only ends whose name contains
    /// "sling" react, which includes the "SlingSnapSphere" replacements made in
    /// CreatePlaceHolderSnapTarget.
    /// </summary>
    public void OnSelected()
    {
        bool isSling = name.ToLower().Contains("sling");
        if (!isSling)
        {
            return;
        }
        IRuntimeSelectionComponent pivot = IRuntimEditorExt.GetScenePivot(IOC.Resolve<IRTE>());
        if (!m_isSelected)
        {
            m_isSelected = true;
            // Saves the start position for Escape, blocks runtime scene input and stops the pivot
            // from selecting, so clicks during the drag place the end rather than select objects.
            prevPos = transform.position;
            IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = m_isSelected;
            //lock pivot selection while we are manipulating ourselves. 
            if (isSling)
            {
                pivot.CanSelect = false;
            }
        }
        else
        {
            OnUnselected();
        }
    }
    /// <summary>
    /// Replaces any existing label with a new one parented to the "GlobalTextContainer" object. The
    /// new label starts at length 0 and " @ 0°".
    /// </summary>
    private void CreateMeasurementObj()
    {
        if (slingMeasurementDisplay != null)
        {
            Utilities.DestroyObject(slingMeasurementDisplay.gameObject);
        }
        slingMeasurementDisplay = (Instantiate(Resources.Load("Dimensions/MeasurementPrefab"), GameObject.Find("GlobalTextContainer").transform) as GameObject).GetComponent<MeasurementDisplay>();
        slingMeasurementDisplay.Measurement = 0;
        string angleText = " @ " + 0.ToString() + "°";
        slingMeasurementDisplay.angleAttachedText = angleText;
    }

    /// <summary>
    /// Places the plane at the first HookLogic found, otherwise at the first LoadLogic, otherwise
    /// at the world origin. Its yaw follows the camera.
    /// </summary>
    private void CreateWallTarget()
    {
        Utilities.DestroyObject(wallTarget);

        if (wallTarget == null)
        {
            wallTarget = Instantiate(Resources.Load("SnapTargetWall") as GameObject);
            wallTarget.name = "SnapTargetWall";
            if (FindObjectOfType<HookLogic>() != null)
            {
                wallTarget.transform.position = FindObjectOfType<HookLogic>().transform.position;
            }
            else if(FindObjectOfType<LoadLogic>() != null){
                wallTarget.transform.position = FindObjectOfType<LoadLogic>().transform.position;
            }
            else
            {
                wallTarget.transform.position = Vector3.zero;
            }
            Vector3 defaultWallAngle = new Vector3(0f, IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.transform.localEulerAngles.y, 0f);
            wallTarget.transform.localEulerAngles = defaultWallAngle;
        }
    }

    /// <summary>
    /// Depth-first search in child order that returns the first transform with an exact name match,
    /// or null. The parent itself is not tested.
    /// </summary>
    private Transform RecursiveFindChild(Transform parent, string childName)
    {
        foreach (Transform child in parent)
        {
            if (child.name == childName)
            {
                return child;
            }
            else
            {
                Transform found = RecursiveFindChild(child, childName);
                if (found != null)
                {
                    return found;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Teardown only runs while selected. OrderEnds runs whenever a sling is attached, even when
    /// the end was not selected.
    /// </summary>
    public void OnUnselected()
    {
        if (m_isSelected)
        {
            m_isSelected = false;

            //unblock after this frame is done processing mouse movements
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunctionUntil(delegate (){
                // The delegate reads m_isSelected when it runs, so if the end is selected again
                // before then, input stays blocked.
                IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = m_isSelected;
            }, () => { return Input.GetMouseButton(0); });

            m_bDrawGhost = false;
            DestroyGhosts();
            // Refreshes the mirrors, reselects the sling object, pushes hardware for the new
            // attachment and then queues a refresh of the dimension toggles.
            attachedSlingLogic.UpdateSlingMirrors();
            IXTELIXSingleton<A1ABHEventController>.Instance.SelectObject(attachedSlingLogic.gameObject);

            UpdateHardwareOnSling();
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(UpdateToggles);

        }
        if (null != attachedSlingLogic)
        {
            attachedSlingLogic.OrderEnds();

        }
    }

    /// <summary>
    /// Skips the refresh when the rigging dimensions panel manager is absent.
    /// </summary>
    private void UpdateToggles()
    {
        if (IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.GetRiggingDimensionsPanelManager() != null)
        {
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.GetRiggingDimensionsPanelManager().UpdateSlingToggles();
        }
    }

    /// <summary>
    /// Casts the cursor ray up to 5000 units against the Crane layer only, ignoring this end,
    /// objects tagged Ghost and the sling body. Needs the ghost sphere and wall plane to exist.
    /// Example: a hit at (2.1,5.3,1) on a SlingSnap object centred at (2,5,1) returns (2,5,1) and
    /// slides the wall to x=2, z=1 at its own height.
    /// </summary>
    public Vector3 FindWorldPosition()
    {
        RaycastHit hit;
        if (Physics.Raycast(IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.ScreenPointToRay(Input.mousePosition), out hit, 5000f, 1 << LayerMask.NameToLayer("Crane")) && hit.transform.gameObject != gameObject && !hit.transform.gameObject.CompareTag("Ghost")
            && null != attachedSlingLogic && hit.transform.gameObject != attachedSlingLogic.gameObject)
        {
            hitObj = hit.transform.gameObject;

            if (hit.transform.gameObject.CompareTag("SlingSnap"))
            {
                wallTarget.transform.position = new Vector3(hit.transform.gameObject.transform.position.x, wallTarget.transform.position.y, hit.transform.gameObject.transform.position.z);
                wallTarget.SetActive(false);
                m_ghostSphere.GetComponent<MeshRenderer>().material.SetColor("_MainColor", Color.green);
                return hit.transform.gameObject.transform.position;
            }
            // A plain hit returns the exact surface point. The sphere turns green and the wall
            // plane is hidden so it cannot catch later rays.
            wallTarget.transform.position = new Vector3(hit.point.x, wallTarget.transform.position.y, hit.point.z);
            wallTarget.SetActive(false);
            m_ghostSphere.GetComponent<MeshRenderer>().material.SetColor("_MainColor", Color.green);
            return hit.point;
        }
        // On a miss the sphere turns red and the plane is activated before CheckWall, because the
        // colliders of inactive objects are not hit by raycasts.
        m_ghostSphere.GetComponent<MeshRenderer>().material.SetColor("_MainColor", Color.red);
        wallTarget.SetActive(true);
        return CheckWall();
    }

    /// <summary>
    /// Casts against every layer and takes the first hit named "SnapTargetWall", setting hitObj to
    /// the wall plane. RaycastAll returns hits in no guaranteed order. If nothing matches, the
    /// sphere's current position is returned, so the ghost stays put and hitObj keeps its previous
    /// value.
    /// </summary>
    public Vector3 CheckWall()
    {
        RaycastHit[] hits;
        Ray ray = IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.ScreenPointToRay(Input.mousePosition);
        hits = Physics.RaycastAll(ray, 5000f);
        if (hits.Length != 0)
        {
            for(int hitIndex = 0; hitIndex < hits.Length; hitIndex++)
            {
                if (hits[hitIndex].collider.gameObject.name == "SnapTargetWall")
                {
                    hitObj = wallTarget;
                    return hits[hitIndex].point;
                }
            }
        }

        return m_ghostSphere.transform.position;
    }

    /// <summary>
    /// Attaches this end in code rather than by dragging: it sets the sling, finds the object at
    /// attachPoint, parents to it, classifies it and registers the sling with its BaseLogic.
    /// </summary>
    public void AttachToTarget(Vector3 attachPoint, SlingLogic sl)
    {
        // set our sling
        attachedSlingLogic = sl;

        // kew objects to ignore
        List<GameObject> ignore = new List<GameObject>()
        {
            m_ghostSphere,
            attachedSlingLogic.gameObject,
            attachedSlingLogic.StartSnapTarget.gameObject,
            attachedSlingLogic.EndSnapTarget.gameObject,
        };
        // The sling's own cylinder snap targets are skipped too, so an end cannot attach to its
        // own sling.
        ignore.AddRange(attachedSlingLogic.GetSlingCylinderSnapTargets());

        Vector3 spherePosition = attachPoint;

        // ignore objects with "sling" or "ghost" in the name
        List<string> ignorePhrases = new List<string>() {
            "sling", "ghost"
        };

        // A radius of 0.001 accepts only colliders that touch the attach point.
        GameObject closestObj = ClosestObject(spherePosition, 0.001f, ignore, ignorePhrases);

        transform.SetParent(closestObj.transform);
        AttachedTarget = closestObj;
        FindHarwareParent();
    }

    /// <summary>
    /// Choice rules for each qualifying collider on the Crane layer, not ignored and with no
    /// flagged phrase in its lowercased name. A name containing "snap" wins at once. Otherwise a
    /// sling is taken if nothing is chosen yet, any collider replaces a chosen sling, and a
    /// non-sling replaces a non-sling when its transform, not its surface, is nearer. Example:
    /// sling A, plain B, plain C at 0.0002 gives A, then B, then C.
    /// </summary>
    public GameObject ClosestObject(Vector3 attachPoint, float range, List<GameObject> ignoreObjects, List<string> ignorePhrases)
    {
        Collider[] hitColliders = Physics.OverlapSphere(attachPoint, range);
        float closestDistance = float.MaxValue;

        Collider closestCollider = null;

        foreach (var hitCollider in hitColliders)
        {
            // ignore objects with a string contained in their name
            bool bObjectHasFlaggedPhrase = false;
            for (int j = 0; j < ignorePhrases.Count; j++)
            {
                // Names are lowercased before matching, so the ignore phrases must be given in
                // lowercase.
                if (hitCollider.gameObject.name.ToLower().Contains(ignorePhrases[j]))
                {
                    bObjectHasFlaggedPhrase = true;
                    break;
                }
            }

            if (hitCollider.gameObject.layer == LayerMask.NameToLayer("Crane") && ignoreObjects.Contains(hitCollider.gameObject) == false && bObjectHasFlaggedPhrase == false)
            {
                // if snap found, call it hero
                if (hitCollider.gameObject.name.ToLower().Contains("snap"))
                {
                    closestCollider = hitCollider;
                    break;
                }
                
                // if a Sling is found, and we don't already have one, use it
                if (hitCollider.gameObject.GetComponent<SlingLogic>() != null && closestCollider == null)
                {
                    closestCollider = hitCollider;
                }
                // if we have a sling and found another, use it
                else if (closestCollider != null && closestCollider.gameObject.GetComponent<SlingLogic>() != null)
                {
                    closestCollider = hitCollider;
                }
                // if no sling, use closest object that is not a sling
                else if (hitCollider.gameObject.GetComponent<SlingLogic>() == null && Vector3.Distance(hitCollider.transform.position, attachPoint) < closestDistance)
                {
                    closestCollider = hitCollider;
                    // closestDistance only changes in this branch, so a non-sling picked by the
                    // branch above leaves it at float.MaxValue.
                    closestDistance = Vector3.Distance(hitCollider.transform.position, attachPoint);
                }
            }
        }

        // When nothing qualifies, a "SplitSnapSphere" placeholder is made at the point with this
        // end at its origin. With equal heights, the AttachedTarget setter then classes it UPPER.
        if (closestCollider == null)
        {
            var snapSphere = Instantiate(Resources.Load("PlaceHolderSnapSphere") as GameObject, Jobsite.Instance.transform);
            snapSphere.name = "SplitSnapSphere";
            snapSphere.transform.position = attachPoint;
            gameObject.transform.SetParent(snapSphere.transform);
            gameObject.transform.localPosition = Vector3.zero;

            return snapSphere;

        }

        // set the object before we return it.
        transform.position = closestCollider.gameObject.name.ToLower().Contains("snap") ? closestCollider.transform.position : attachPoint;

        return closestCollider.gameObject;
    }

    /// <summary>
    /// Returns null before an attachment exists, otherwise registers the sling and returns the
    /// BaseLogic's object.
    /// </summary>
    private GameObject FindHarwareParent()
    {
        // the assigned snap may not be valid yet
        if (AttachedTarget == null)
        {
            return null;
        }

        return FindBaseLogicParent();
    }
    /// <summary>
    /// Looks for BaseLogic on the target or its children first, then on its parents. UPPER and
    /// LOWER add the sling without duplicates. Requires AttachedTarget and, for those two types,
    /// attachedSlingLogic.
    /// </summary>
    public GameObject FindBaseLogicParent()
    {
        BaseLogic bl = AttachedTarget.transform.GetComponentInChildren<BaseLogic>();
        if (bl == null)
        {
            bl = AttachedTarget.transform.GetComponentInParent<BaseLogic>();
        }
        if (bl != null)
        {
            switch (AttachedType)
            {
                case ATTACH_TYPES.UPPER:
                    if(bl.UpperSlings.Contains(attachedSlingLogic.gameObject) == false)
                    {
                        bl.UpperSlings.Add(attachedSlingLogic.gameObject);
                    }
                    break;
                case ATTACH_TYPES.LOWER:
                    if(bl.LowerSlings.Contains(attachedSlingLogic.gameObject) == false)
                    {
                        bl.LowerSlings.Add(attachedSlingLogic.gameObject);
                    }
                    break;
                case ATTACH_TYPES.TAG_LINE:
                    break;
                case ATTACH_TYPES.PLACE_HOLDER:
                    break;
                default:
                    break;
            }

            return bl.gameObject;
        }

        return null;
    }

    /// <summary>
    /// Removes the sling from both lists whatever AttachedType is, so a sling filed under the other
    /// type is still cleared. Requires AttachedTarget.
    /// </summary>
    private void RemoveFromCurrentSnapTargets()
    {
        BaseLogic bl = AttachedTarget.transform.GetComponentInChildren<BaseLogic>();
        if (bl == null)
        {
            bl = AttachedTarget.transform.GetComponentInParent<BaseLogic>();
        }
        if (bl != null && attachedSlingLogic != null)
        {
            bl.UpperSlings.Remove(attachedSlingLogic.gameObject);
            bl.LowerSlings.Remove(attachedSlingLogic.gameObject);
        }

    }
    /// <summary>
    /// Same lookup order as FindBaseLogicParent, but returns null instead of throwing when there is
    /// no target and changes no lists.
    /// </summary>
    public BaseLogic GetAttachedBaseLogic()
    {
        if (AttachedTarget == null)
        {
            return null;
        }
        BaseLogic bl = AttachedTarget.transform.GetComponentInChildren<BaseLogic>();
        if (bl == null)
        {
            bl = AttachedTarget.transform.GetComponentInParent<BaseLogic>();
        }
        return bl;
    }
    /// <summary>
    /// Same children-then-parents lookup for a placeholder sphere. Requires AttachedTarget.
    /// </summary>
    public RiggingPlaceHolderSnapSphere GetAttachedPlaceholderSphere()
    {
        RiggingPlaceHolderSnapSphere bl = AttachedTarget.transform.GetComponentInChildren<RiggingPlaceHolderSnapSphere>();
        if (bl == null)
        {
            bl = AttachedTarget.transform.GetComponentInParent<RiggingPlaceHolderSnapSphere>();
        }
        return bl;
    }
    /// <summary>
    /// Targets without a BaseLogic, such as placeholder spheres, show as "Point".
    /// </summary>
    public string GetAttachedDisplayName()
    {
        if (GetAttachedBaseLogic() != null)
        {
            return GetAttachedBaseLogic().MyDisplayName;
        }   

        return "Point";
    }

    /// <summary>
    /// Setting the flag first stops Update. An end that still belongs to a sling leaves a
    /// replacement behind so the sling keeps both ends.
    /// </summary>
    private void OnDestroy()
    {
        isBeingDestroyed = true;
        if (attachedSlingLogic != null)
        {
            CreatePlaceHolderSnapTarget();
        }
    }
    /// <summary>
    /// The prefab is expected to contain a RiggingSnapTarget child. That child takes over the
    /// sling, the sister link, every cylinder that pointed at this end, and the start or end slot.
    /// Its AttachedTarget is not set, so it keeps the PLACE_HOLDER default.
    /// </summary>
    private void CreatePlaceHolderSnapTarget()
    {
        var snapSphere = Instantiate(Resources.Load("PlaceHolderSnapSphereWithSnapTarget") as GameObject, Jobsite.Instance.transform);
        snapSphere.name = "PlaceHolderSnapSphere";
        snapSphere.transform.position = transform.position;
        var snapSpher = snapSphere.transform.GetComponentInChildren<RiggingSnapTarget>();
        snapSpher.gameObject.name = "SlingSnapSphere";
        snapSpher.attachedSlingLogic = attachedSlingLogic;
        snapSpher.SisterSnap = SisterSnap;

        SlingCylinder[] myCylinders = attachedSlingLogic.transform.GetComponentsInChildren<SlingCylinder>();
        for(int i = 0; i < myCylinders.Length; i++)
        {
            if (myCylinders[i].RiggingSnapTarget == this)
            {
                myCylinders[i].RiggingSnapTarget = snapSpher;
            }
        }
        AttachedType = ATTACH_TYPES.PLACE_HOLDER;
        if (attachedSlingLogic.StartSnapTarget == this)
        {
            attachedSlingLogic.StartSnapTarget = snapSpher;
        }

        if (attachedSlingLogic.EndSnapTarget == this)
        {
            attachedSlingLogic.EndSnapTarget = snapSpher;
        }
    }

    /// <summary>
    /// Start ends clear the BELOW layers 1 to 3 and end ends clear the ABOVE layers; a name
    /// containing both words clears all six. The flag is true for BELOW layers, since for example
    /// "BELOW_LAYER_1" lacks "ABOVE", and false for ABOVE layers.
    /// </summary>
    public void ClearHardwareOnSling()
    {
        BaseLogic bl = GetAttachedBaseLogic();
        if (bl != null)
        {
            Rigging.RiggingLayer rl = IXTELIXSingleton<Rigging.RiggingController>.Instance.GetRiggingLayer(bl);
            if (name.ToLower().Contains("start"))
            {
                attachedSlingLogic.AddStaticCustomHardware(null, (int)RiggingHardwareDTOPanelManager.HardwareLayer.BELOW_LAYER_1, (RiggingHardwareDTOPanelManager.HardwareLayer.BELOW_LAYER_1.ToString().Contains("ABOVE")) ? false : true);
                attachedSlingLogic.AddStaticCustomHardware(null, (int)RiggingHardwareDTOPanelManager.HardwareLayer.BELOW_LAYER_2, (RiggingHardwareDTOPanelManager.HardwareLayer.BELOW_LAYER_2.ToString().Contains("ABOVE")) ? false : true);
                attachedSlingLogic.AddStaticCustomHardware(null, (int)RiggingHardwareDTOPanelManager.HardwareLayer.BELOW_LAYER_3, (RiggingHardwareDTOPanelManager.HardwareLayer.BELOW_LAYER_3.ToString().Contains("ABOVE")) ? false : true);
            }

            if (name.ToLower().Contains("end"))
            {
                attachedSlingLogic.AddStaticCustomHardware(null, (int)RiggingHardwareDTOPanelManager.HardwareLayer.ABOVE_LAYER_1, (RiggingHardwareDTOPanelManager.HardwareLayer.ABOVE_LAYER_1.ToString().Contains("ABOVE")) ? false : true);
                attachedSlingLogic.AddStaticCustomHardware(null, (int)RiggingHardwareDTOPanelManager.HardwareLayer.ABOVE_LAYER_2, (RiggingHardwareDTOPanelManager.HardwareLayer.ABOVE_LAYER_2.ToString().Contains("ABOVE")) ? false : true);
                attachedSlingLogic.AddStaticCustomHardware(null, (int)RiggingHardwareDTOPanelManager.HardwareLayer.ABOVE_LAYER_3, (RiggingHardwareDTOPanelManager.HardwareLayer.ABOVE_LAYER_3.ToString().Contains("ABOVE")) ? false : true);
            }
        }
    }

    /// <summary>
    /// Needs both a BaseLogic and its rigging layer. Start ends push the layer's below objects and
    /// end ends push its above objects, each to its matching slot.
    /// </summary>
    public void UpdateHardwareOnSling()
    {
        BaseLogic bl = GetAttachedBaseLogic();
        if (bl != null)
        {
            Rigging.RiggingLayer rl = IXTELIXSingleton<Rigging.RiggingController>.Instance.GetRiggingLayer(bl);
            if (name.ToLower().Contains("start") && rl != null)
            {
                CreateHardware(rl.belowObject1, rl, RiggingHardwareDTOPanelManager.HardwareLayer.BELOW_LAYER_1);
                CreateHardware(rl.belowObject2, rl, RiggingHardwareDTOPanelManager.HardwareLayer.BELOW_LAYER_2);
                CreateHardware(rl.belowObject3, rl, RiggingHardwareDTOPanelManager.HardwareLayer.BELOW_LAYER_3);
            }

            if (name.ToLower().Contains("end") && rl != null)
            {
                CreateHardware(rl.aboveObject1, rl, RiggingHardwareDTOPanelManager.HardwareLayer.ABOVE_LAYER_1);
                CreateHardware(rl.aboveObject2, rl, RiggingHardwareDTOPanelManager.HardwareLayer.ABOVE_LAYER_2);
                CreateHardware(rl.aboveObject3, rl, RiggingHardwareDTOPanelManager.HardwareLayer.ABOVE_LAYER_3);
            }
        }
    }

    /// <summary>
    /// A missing model or type sends id -1 with empty fields. Otherwise a new id and the model's
    /// fields are sent. Both calls need an active hook carrying HookLogic.
    /// </summary>
    private void CreateHardware(RiggingHardwareDTOModel _riggingHardwareDTOModel, Rigging.RiggingLayer riggingLayer, RiggingHardwareDTOPanelManager.HardwareLayer hardwareLayer) 
    {
        if (_riggingHardwareDTOModel == null || _riggingHardwareDTOModel.type == null)
        {
            WebCallsUtil.AddCustomRiggingHardware(-1, IXTELIXSingleton<Rigging.RiggingController>.Instance.ActiveHook.GetComponent<HookLogic>().ID, riggingLayer.LayerID, (int)hardwareLayer, "", "", "", "", 0, 0, 0);
        }
        else
        {
            WebCallsUtil.AddCustomRiggingHardware(Utilities.AssignNewId(), IXTELIXSingleton<Rigging.RiggingController>.Instance.ActiveHook.GetComponent<HookLogic>().ID, riggingLayer.LayerID, (int)hardwareLayer, _riggingHardwareDTOModel.type, _riggingHardwareDTOModel.name, _riggingHardwareDTOModel.filename, _riggingHardwareDTOModel.subType, _riggingHardwareDTOModel.size, _riggingHardwareDTOModel.rotation, _riggingHardwareDTOModel.angle);
        }
    }

    /// <summary>
    /// Does nothing without a dropdown in the scene. Otherwise it queues two zero-delay calls on
    /// FunctionDelayer in this order: rebuild the options, then select the sling in them.
    /// </summary>
    private void UpdateRiggingObjectsDropdownMenu(SlingLogic slingLogic)
    {
        RiggingObjectsDropdownMenu riggingObjectsDropdownMenu = FindObjectOfType<RiggingObjectsDropdownMenu>();

        if(riggingObjectsDropdownMenu != null)
        {
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(delegate () { riggingObjectsDropdownMenu.RefreshOptions(); }, 0);
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(delegate () { riggingObjectsDropdownMenu.UpdateSelection(slingLogic, false); }, 0);
        }
    }
    #endregion

}
