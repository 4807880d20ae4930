/*
 * Drives a two-click tool that places sling objects in the 3D scene, with optional mirrored copies
 * across X, Z or both. AddSling arms the tool: it blocks normal scene input, shows snap spheres
 * and spawns a ghost sphere, a measurement label and a wall target. Half a second later Update
 * starts reading clicks and calling DrawGhostGuide each frame to draw the blue original guide and
 * the grey mirror guides. FindWorldPosition and CheckWall turn the cursor into a world point and
 * record which object was hit. On the second click Update calls CreateSling for the original and
 * each enabled mirror and links each mirror back to it. ResetAddSling tears the tool state down
 * and, one second later, restores selection and the menu lock.
 */
using Battlehub;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.UIControls.Dialogs;
using Battlehub.UIControls.MenuControl;
using Battlehub.Utils;
using TalraRix.Utilities;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using static System.String;
using static MathUtil;

// ReSharper disable once CheckNamespace
public class SlingWizard : MonoBehaviour
{
    /// <summary>
    /// Panel holding the sling options; the public CreateSling toggles it, and closing it also
    /// cancels any sling in progress.
    /// </summary>
    public GameObject OptionsContainer;
    

    /// <summary>
    /// Checkbox editors that Init binds by reflection to the MMirrorX, MMirrorZ, MMirrorXZ and
    /// VerticalSling properties, so toggling them writes straight into the m_mirror* and
    /// m_verticalSling flags.
    /// </summary>
    [SerializeField] private BoolEditor mirrorXEditor;
    [SerializeField] private BoolEditor mirrorZEditor;
    [SerializeField] private BoolEditor mirrorXZEditor;
    [SerializeField] private BoolEditor verticalSlingEditor;
    
    /// <summary>
    /// Starts at 8 and is converted once in Init through CentimetersToInches when the project is
    /// not metric.
    /// </summary>
    private float slingDiameter = 8f;


    /// <summary>
    /// Highlight on the add-sling button; AddSling also reads its active state to tell whether the
    /// tool is already armed.
    /// </summary>
    public GameObject addSlingButtonHighlight;

    /// <summary>
    /// Prefab instantiated under the Jobsite for every real sling, original or mirror.
    /// </summary>
    [Header("Sling Objects")] [Space(20)] public GameObject SlingPrefab;

    /// <summary>
    /// Endpoints recomputed every frame by DrawGhostGuide; on the second click Update passes the
    /// mirror pairs to CreateSling as they stood after the previous frame's DrawGhostGuide call,
    /// and ResetAddSling zeroes the mirror pairs.
    /// </summary>
    private Vector3 m_originalStartVec = Vector3.zero;
    private Vector3 m_originalEndVec = Vector3.zero;
    private Vector3 m_mirrorXStartVec = Vector3.zero;
    private Vector3 m_mirrorXEndVec = Vector3.zero;
    private Vector3 m_mirrorZStartVec = Vector3.zero;
    private Vector3 m_mirrorZEndVec = Vector3.zero;
    private Vector3 m_mirrorXZStartVec = Vector3.zero;
    private Vector3 m_mirrorXZEndVec = Vector3.zero;

    // Ghost objects references
    private GameObject m_ghostSphere;
    /// <summary>
    /// Floating label placed at the midpoint of the original guide; it shows the length and the
    /// angle, and Update reads its Measurement when resizing legs.
    /// </summary>
    private MeasurementDisplay slingMeasurementDisplay;
    /// <summary>
    /// Ghost sling objects created once by InitGhostSling and destroyed in OnDestroy; each one
    /// supplies the LineRenderer that draws a guide.
    /// </summary>
    private GameObject m_OriginalGo;
    private GameObject m_mirrorXGO;
    private GameObject m_mirrorZGO;
    private GameObject m_mirrorXZGO;

    private LineRenderer m_OriginalLR;
    private LineRenderer m_mirrorXLR;
    private LineRenderer m_mirrorZLR;
    private LineRenderer m_mirrorXZLR;

    /// <summary>
    /// Objects hit by the first and second click, set by FindWorldPosition or CheckWall according
    /// to m_bHaveFirstSlingEnd; CreateSling uses their heights and names to decide how each sling
    /// end attaches.
    /// </summary>
    private GameObject m_firstClickGO;
    private GameObject m_secondClickGO;
    /// <summary>
    /// Invisible wall that catches the cursor when nothing on the Crane layer is hit; it is rotated
    /// each frame to match the camera yaw.
    /// </summary>
    private GameObject wallTarget;

    // End point for sling
    private Vector3 m_firstClick = Vector3.zero;

    // Indicates the user has chosen an end point
    private bool m_haveFirstClick;

    /// <summary>
    /// Backing fields for the bindable properties below; ResetAddSling clears all four after every
    /// sling or cancel.
    /// </summary>
    private bool m_mirrorX;
    private bool m_mirrorZ;
    private bool m_mirrorXZ;
    private bool m_verticalSling;
    /// <summary>
    /// Read only by DrawGhostGuide, where it pins the ghost sphere to the vertical line through
    /// m_firstClick.
    /// </summary>
    private bool m_bForceVertical; // Need to make sure sling is vertical

    private bool MenuLockedState;
    /// <summary>
    /// Tool state: m_bDrawGhost is set as soon as the tool is armed, m_bAddingSling half a second
    /// later, and m_bHaveFirstSlingEnd after the first accepted click; ResetAddSling clears all
    /// three.
    /// </summary>
    private bool m_bAddingSling;
    private bool m_bDrawGhost;
    private bool m_bHaveFirstSlingEnd;

    // Indicates the start of the sling is in the air!
    public bool HaveFirstClick
    {
        get { return m_haveFirstClick; }
        set { m_haveFirstClick = value; }
    }

    /// <summary>
    /// Exposed as properties so the BoolEditor fields can bind to them through Strong.PropertyInfo.
    /// </summary>
    public bool MMirrorX
    {
        set { m_mirrorX = value; }
        get { return m_mirrorX; }
    }

    public bool MMirrorZ
    {
        set { m_mirrorZ = value; }
        get { return m_mirrorZ; }
    }

    public bool MMirrorXZ
    {
        set { m_mirrorXZ = value; }
        get { return m_mirrorXZ; }
    }

    public bool VerticalSling
    {
        set { m_verticalSling = value; }
        get { return m_verticalSling; }
    }

    public float SlingDiameter
    {
        set { slingDiameter = value; }
        get { return slingDiameter; }
    }

    // Reference to object the sling is attached to
    private Rigging.RiggingLayer ActiveRiggingLayer { get; set; } = null;

    private ILocalization m_localization;
    private IRTE m_editor;
    private IWindowManager m_windowManager;
    private Dialog m_parentDialog;

    /// <summary>
    /// Runs Init as soon as the component is created, so the bound editors and ghost lines exist
    /// before the first Update.
    /// </summary>
    private void Awake()
    {
        Init();
    }

    /// <summary>
    ///     Initialize this menu
    /// </summary>
    public void Init()
    {
        // Initialize all references/diameter display
        m_localization = Battlehub.RTCommon.IOC.Resolve<ILocalization>();
        // Services are resolved from the editor's IOC container; Init depends on all three being
        // registered.
        m_editor = Battlehub.RTCommon.IOC.Resolve<IRTE>();
        m_windowManager = Battlehub.RTCommon.IOC.Resolve<IWindowManager>();
        // The unit conversion happens on every Init call, so calling Init a second time converts a
        // value that is already in inches again.
        SlingDiameter = ExtensionMethods.IsMetric ? slingDiameter : ExtensionMethods.CentimetersToInches(slingDiameter);
        // Disable the skeletal lines

        if (null != m_OriginalLR)
        {
            m_OriginalLR.enabled = false;
        }

        // Set up the custom fields
        mirrorXEditor.Init(this, Strong.PropertyInfo((SlingWizard x) => x.MMirrorX, null),
            m_localization.GetString("ID_RTEditor_RiggingSetupDialog_MirrorX", "Mirror X"));
        mirrorZEditor.Init(this, Strong.PropertyInfo((SlingWizard x) => x.MMirrorZ, null),
            m_localization.GetString("ID_RTEditor_RiggingSetupDialog_MirrorZ", "Mirror Z"));
        mirrorXZEditor.Init(this, Strong.PropertyInfo((SlingWizard x) => x.MMirrorXZ, null),
            m_localization.GetString("ID_RTEditor_RiggingSetupDialog_MirrorXZ", "Mirror XZ"));
        verticalSlingEditor.Init(this, Strong.PropertyInfo((SlingWizard x) => x.VerticalSling, null),
            m_localization.GetString("ID_RTEditor_RiggingSetupDialog_VerticalSling", "Vertical Sling"));
        // When the wizard sits inside a Dialog, only its Cancel button stays visible, and that
        // button is relabelled as a localized "Close".
        m_parentDialog = GetComponentInParent<Dialog>();
        if (m_parentDialog != null)
        {
            m_parentDialog.IsOkVisible = false;
            m_parentDialog.IsCancelVisible = true;
            m_parentDialog.CancelText =
                m_localization.GetString("ID_RTEditor_SettingsDialog_Close",
                    "Close");
        }

        // Setup the ghost slings!
        InitGhostSling(ref m_OriginalGo, ref m_OriginalLR, "Original");
        // InitGhostSling only instantiates when the reference is null, so a repeated Init call
        // reuses the existing ghosts and just sets their colours again.
        new LineRendererUtil().SetColor(m_OriginalLR, Color.blue);
        InitGhostSling(ref m_mirrorXGO, ref m_mirrorXLR, "MirrorXGuide");
        new LineRendererUtil().SetColor(m_mirrorXLR, Color.grey);
        InitGhostSling(ref m_mirrorZGO, ref m_mirrorZLR, "MirrorZGuide");
        new LineRendererUtil().SetColor(m_mirrorZLR, Color.grey);
        InitGhostSling(ref m_mirrorXZGO, ref m_mirrorXZLR, "MirrorXZGuide");
        new LineRendererUtil().SetColor(m_mirrorXZLR, Color.grey);
    }

    /// <summary>
    ///     Common ghost sling setup method
    /// </summary>
    /// <param name="obj">ghost sling obj</param>
    /// <param name="lr">Line renderer to setup</param>
    /// <param name="objName">Name to give the object</param>
    private void InitGhostSling(ref GameObject obj, ref LineRenderer lr, string objName)
    {
        // Creates the ghost only once; its LineRenderer is disabled until DrawGhostGuide has a
        // first click to draw from.
        if (obj == null)
        {
            obj = Instantiate(Resources.Load("Rigging/Slings/GhostSling") as GameObject);
            obj.name = objName;
            lr = obj.GetComponent<LineRenderer>();
            lr.enabled = false;
        }
    }

    /// <summary>
    /// Only the four guide objects are destroyed here; the ghost sphere, measurement label and wall
    /// target are removed in ResetAddSling.
    /// </summary>
    private void OnDestroy()
    {
        // Destroy the ghost sling objects on menu close
        Utilities.DestroyObject(m_OriginalGo);
        Utilities.DestroyObject(m_mirrorXGO);
        Utilities.DestroyObject(m_mirrorZGO);
        Utilities.DestroyObject(m_mirrorXZGO);
    }

    /// <summary>
    ///     Draws ghosts and handles user input
    /// </summary>
    private void Update()
    {
        // Input is ignored until AddSling's delayed callback sets m_bAddingSling, so the ghost
        // guide is not drawn during the first half second either.
        if (m_bAddingSling)
        {
            // Escape is checked before clicks, so pressing it in the same frame as a click release
            // discards the click.
            if (InputUtils.GetKeyDown(UnityEngine.InputSystem.Key.Escape)) // Escape button cancels sling creation
            {
                ResetAddSling();
                return;
            }

            // The click is acted on when the left button is released, not when it is pressed.
            if (A1ABHInput.LeftClickEnd())
            {
                // Accepts the click only when the scene window's SceneView object name contains
                // the lowercase text "scene"; the match is case-sensitive.
                if (m_windowManager.GetWindow(
                        RuntimeWindowType.Scene.ToString())
                    .GetComponent<SceneView>().name.Contains("scene")) // Make sure we clicked on the 3D scene
                {
                    Vector3 clickPoint = FindWorldPosition();
                    // A zero vector is read as "no point found", so a click that lands exactly on
                    // the world origin is ignored.
                    if (clickPoint != Vector3.zero)
                    {
                        // The first accepted click only stores the start point; the sling is built
                        // on the second one.
                        if (!m_bHaveFirstSlingEnd)
                        {
                            m_firstClick = clickPoint;
                            m_bHaveFirstSlingEnd = true;
                        }
                        else if (m_bHaveFirstSlingEnd)
                        {
                            // Create first sling
                            m_originalStartVec = m_firstClick;
                            // With VerticalSling the end keeps the first click's x and z and takes
                            // only the height of the second click: first (2,5,3) and click (4,1,7)
                            // give an end of (2,1,3).
                            m_originalEndVec = VerticalSling
                                ? new Vector3(m_firstClick.x, clickPoint.y, m_firstClick.z)
                                : clickPoint;

                            // Menus stay locked while the slings are built; unlockInput clears
                            // this override one second after ResetAddSling runs.
                            IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.MenusLockedOverride = true;
                            // CreateSling reads m_firstClickGO and m_secondClickGO to attach the
                            // ends, so it must run before ResetAddSling clears the click state.
                            GameObject origSling = CreateSling(m_originalStartVec, m_originalEndVec, false,
                                InputAxis.Vertical);
                            // Mirrors created below are tagged with CreateSling's isMirror flag,
                            // and the original is marked here.
                            origSling.GetComponent<SlingLogic>().IsOriginal = true;

                            // Create mirror slings if they apply
                            if (MMirrorX)
                            {
                                // Mirror slings use the endpoints cached by DrawGhostGuide, and
                                // each mirror stores a back-reference to the original through
                                // OriginalSling.
                                origSling.GetComponent<SlingLogic>().MMirrorXObject =
                                    CreateSling(m_mirrorXStartVec, m_mirrorXEndVec, true, InputAxis.X);
                                origSling.GetComponent<SlingLogic>().MMirrorXObject.GetComponent<SlingLogic>()
                                    .OriginalSling = origSling;
                            }

                            if (MMirrorZ)
                            {
                                origSling.GetComponent<SlingLogic>().MMirrorZObject =
                                    CreateSling(m_mirrorZStartVec, m_mirrorZEndVec, true, InputAxis.Z);
                                origSling.GetComponent<SlingLogic>().MMirrorZObject.GetComponent<SlingLogic>()
                                    .OriginalSling = origSling;
                            }

                            // The XZ mirror is created with InputAxis.Y as its mirror axis.
                            if (MMirrorXZ)
                            {
                                origSling.GetComponent<SlingLogic>().MMirrorXZObject =
                                    CreateSling(m_mirrorXZStartVec, m_mirrorXZEndVec, true, InputAxis.Y);
                                origSling.GetComponent<SlingLogic>().MMirrorXZObject.GetComponent<SlingLogic>()
                                    .OriginalSling = origSling;
                            }

                            // Clearing the state here returns the tool to idle, so each sling
                            // needs a fresh press of the add button.
                            ResetAddSling();

                            // The "SlingResize" preference defaults to true; when on, the rigging
                            // manager sets the original sling's leg length from the displayed
                            // measurement.
                            if (PlayerPrefsUtil.GetBool("SlingResize", true))
                            {
                                IXTELIXSingleton<RiggingManager>.Instance.SetLegLength(
                                    origSling.GetComponent<SlingLogic>(),
                                    slingMeasurementDisplay.Measurement);
                            }
                        }
                    }
                }
            }

            if (m_bDrawGhost)
            {
                DrawGhostGuide();
            }
        }
    }

    /// <summary>
    ///     Resets relevant variables to start a new sling
    /// </summary>
    private void ResetAddSling()
    {
        // Scene input is unblocked at once, while scene selection and the menu lock are restored
        // only after unlockInput's one-second wait.
        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput =
            false;
        addSlingButtonHighlight.SetActive(false);
        m_bAddingSling = false;
        m_bDrawGhost = false;
        IXTELIXSingleton<Rigging.RiggingController>.Instance.HideSnapSpheres();
        m_OriginalLR.enabled = false;
        m_bHaveFirstSlingEnd = false;
        // Mirror and vertical options are reset to off after every sling, so they must be ticked
        // again for the next one.
        MMirrorX = MMirrorZ = MMirrorXZ = VerticalSling = false;
        m_mirrorXStartVec = m_mirrorZStartVec = m_mirrorXZStartVec = m_mirrorXEndVec = m_mirrorZEndVec =
            m_mirrorXZEndVec = Vector3.zero;
        m_OriginalLR.enabled = m_mirrorXLR.enabled = m_mirrorZLR.enabled = m_mirrorXZLR.enabled = false;
        m_firstClick = Vector3.zero;
        Utilities.DestroyObject(m_ghostSphere);

        if (slingMeasurementDisplay != null)
        {
            Utilities.DestroyObject(slingMeasurementDisplay.gameObject);
        }

        Utilities.DestroyObject(wallTarget);
        // Cancels every method scheduled through Invoke on this component.
        CancelInvoke();


        // Runs as a coroutine, so this component must still be active for the delayed unlock to
        // happen.
        StartCoroutine(unlockInput());
    }

    /// <summary>
    /// Waits one second of scaled time before restoring scene selection and clearing the menu lock
    /// override.
    /// </summary>
    private System.Collections.IEnumerator unlockInput()
    {
        yield return new WaitForSeconds(1);
        m_editor.GetScenePivot().CanSelect = true;
        IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.MenusLockedOverride = false;
    }
    /// <summary>
    /// Runs every frame while the tool is armed: it moves the ghost sphere to the cursor and, after
    /// the first click, redraws the guides and updates the label.
    /// </summary>
    private void DrawGhostGuide()
    {
        m_ghostSphere.SetActive(true);
        m_ghostSphere.transform.position = FindWorldPosition();
        // The wall target's yaw follows the camera every frame, so the wall stays at the same
        // angle to the view as the camera turns.
        wallTarget.transform.localEulerAngles =
            new Vector3(0, IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.transform.localEulerAngles.y, 0);
        if (m_bForceVertical)
        {
            Vector3 ghostForceVert = m_firstClick;
            ghostForceVert.y = m_ghostSphere.transform.position.y;
            m_ghostSphere.transform.position = ghostForceVert;
        }

        // Before the first click only the ghost sphere moves; the guides and mirror endpoints are
        // left unchanged.
        if (m_bHaveFirstSlingEnd) // If we clicked and have an end point
        {
            Vector3 clickPoint = m_ghostSphere.transform.position;
            // With no active hook, hookPos is the origin, so the vertical-mode mirrors reflect
            // about the world origin.
            Vector3 hookPos = IXTELIXSingleton<Rigging.RiggingController>.Instance.ActiveHook != null
                ? IXTELIXSingleton<Rigging.RiggingController>.Instance.ActiveHook.transform.position
                : Vector3.zero;
            // The x and z parts are first minus cursor, used to reflect the cursor about the first
            // click; the y part holds the raw cursor height, not a difference.
            Vector3 diffFromFirstToClick =
                new Vector3(m_firstClick.x - clickPoint.x, clickPoint.y, m_firstClick.z - clickPoint.z);
            // Only vertical mode reflects about the hook; otherwise this is zero and the mirror
            // starts are replaced by m_firstClick below.
            Vector3 diffFromFirstToHook = VerticalSling
                ? new Vector3(hookPos.x - m_firstClick.x, m_firstClick.y, hookPos.z - m_firstClick.z)
                : Vector3.zero;

            // Update original sling guide
            if (null != m_OriginalLR)
            {
                m_OriginalLR.enabled = true;
                m_originalStartVec = m_firstClick;
                // Same vertical rule as in Update, so the guide line shows the exact endpoints the
                // real sling will get.
                m_originalEndVec = VerticalSling
                    ? new Vector3(m_firstClick.x, m_ghostSphere.transform.position.y, m_firstClick.z)
                    : m_ghostSphere.transform.position;
                new LineRendererUtil().SetLineRendererPositions(m_OriginalLR, m_originalStartVec,
                    m_originalEndVec);
                // The label sits at the halfway point of the guide.
                slingMeasurementDisplay.transform.position =
                    Vector3.Lerp(m_originalStartVec, m_originalEndVec, 0.5f);

                // Calculate new diameter and display
                float displayDist = Vector3.Distance(m_originalStartVec, m_originalEndVec);
                // Rounds to the unit of measure only when "SlingResize" is on, so the label shows
                // the value that Update passes to SetLegLength.
                displayDist = PlayerPrefsUtil.GetBool("SlingResize", true)
                    ? MathUtil.RoundWithUoM(displayDist)
                    : displayDist;
                slingMeasurementDisplay.Measurement = displayDist;

                // Display Angle
                float opposite = Mathf.Abs(m_originalStartVec.y - m_originalEndVec.y);
                float adjacent = Vector3.Distance(m_originalStartVec, m_originalEndVec);
                // The "f0" format drops decimals before the degree sign is appended.
                string displayAngle = " @ " + MyAngle(opposite, adjacent).ToString("f0") + "\u00b0";
                slingMeasurementDisplay.angleAttachedText = displayAngle;
            }

            // Update Mirror X
            if (MMirrorX)
            {
                // Vertical mode reflects the first click's x about the hook's x and keeps its z:
                // hook x 10 and first x 4 give 10 + (10 - 4) = 16.
                m_mirrorXStartVec = new Vector3(hookPos.x + diffFromFirstToHook.x, m_firstClick.y, m_firstClick.z);
                // Otherwise the mirror shares the original's start point.
                m_mirrorXStartVec = VerticalSling ? m_mirrorXStartVec : m_firstClick;
                // In non-vertical mode the end is the cursor reflected in x about the first click:
                // first x 2 and cursor x 5 give 2 + (2 - 5) = -1, with the cursor's y and z kept.
                m_mirrorXEndVec = VerticalSling
                    ? new Vector3(m_mirrorXStartVec.x, clickPoint.y, m_mirrorXStartVec.z)
                    : new Vector3(m_firstClick.x + diffFromFirstToClick.x, clickPoint.y, clickPoint.z);
                m_mirrorXLR.enabled = true;
                new LineRendererUtil().SetLineRendererPositions(m_mirrorXLR, m_mirrorXStartVec, m_mirrorXEndVec);
            }

            // Update Mirror Z
            if (MMirrorZ)
            {
                // The Z mirror reflects only z about the hook: hook z 0 and first z 3 give a start
                // z of -3; x stays at the first click.
                m_mirrorZStartVec = new Vector3(m_firstClick.x, m_firstClick.y, hookPos.z + diffFromFirstToHook.z);
                m_mirrorZStartVec = VerticalSling ? m_mirrorZStartVec : m_firstClick;
                // Vertical mode drops straight to the cursor height; otherwise the cursor's z is
                // reflected about the first click's z: first z 3 and cursor z 5 give 1.
                m_mirrorZEndVec = VerticalSling
                    ? new Vector3(m_mirrorZStartVec.x, clickPoint.y, m_mirrorZStartVec.z)
                    : new Vector3(clickPoint.x, clickPoint.y, m_firstClick.z + diffFromFirstToClick.z);
                m_mirrorZLR.enabled = true;
                new LineRendererUtil().SetLineRendererPositions(m_mirrorZLR, m_mirrorZStartVec, m_mirrorZEndVec);
            }

            // Update Mirror XZ
            if (MMirrorXZ)
            {
                // The XZ mirror reflects the first click about the hook in both x and z, giving a
                // point on the opposite diagonal.
                m_mirrorXZStartVec = new Vector3(hookPos.x + diffFromFirstToHook.x, m_firstClick.y,
                    hookPos.z + diffFromFirstToHook.z);
                m_mirrorXZEndVec = new Vector3(m_firstClick.x + diffFromFirstToClick.x, clickPoint.y,
                    m_firstClick.z + diffFromFirstToClick.z);

                // In non-vertical mode the start becomes the first click, and the end is the
                // cursor reflected about it in both x and z: first (2,·,3) and cursor (5,·,5) give
                // (-1,·,1).
                m_mirrorXZStartVec = VerticalSling ? m_mirrorXZStartVec : m_firstClick;
                m_mirrorXZEndVec = VerticalSling
                    ? new Vector3(m_mirrorXZStartVec.x, clickPoint.y, m_mirrorXZStartVec.z)
                    : new Vector3(m_firstClick.x + diffFromFirstToClick.x, clickPoint.y,
                        m_firstClick.z + diffFromFirstToClick.z);
                m_mirrorXZLR.enabled = true;
                new LineRendererUtil().SetLineRendererPositions(m_mirrorXZLR, m_mirrorXZStartVec, m_mirrorXZEndVec);
            }
        }
    }

    /// <summary>
    ///     Finds a worldpos from mouse screenpos
    /// </summary>
    /// <returns>World position based on screen click</returns>
    public Vector3 FindWorldPosition()
    {
        // When the input helper returns the (999,999,999) value, the ghost sphere's current
        // position is returned and no raycast is made.
        if (A1ABHInput.LeftClickPosition() == new Vector3(999, 999, 999))
        {
            return m_ghostSphere.transform.position;
        }

        // The raycast reaches 5000 units on the Crane layer only and skips hits on this object or
        // on anything tagged Ghost.
        if (Physics.Raycast(IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.ScreenPointToRay(A1ABHInput.LeftClickPosition()),
                out RaycastHit clickedObject, 5000,
                1 << LayerMask.NameToLayer("Crane")) // We use layer Crane only as an optimization
            && clickedObject.transform.gameObject !=
            gameObject // Make sure we're not hitting ourselves or some UI object!
            && !clickedObject.transform.gameObject.CompareTag("Ghost"))
        {
            Vector3 point = clickedObject.point;
            // Hits on a SlingSnap object snap to that object's pivot instead of the surface point,
            // so the sling end lands on the snap sphere's centre.
            if (clickedObject.transform.gameObject.CompareTag("SlingSnap"))
            {
                wallTarget.transform.position =
                    new Vector3(clickedObject.transform.gameObject.transform.position.x, wallTarget.transform.position.y,
                        clickedObject.transform.gameObject.transform.position.z);
                point = clickedObject.transform.gameObject.transform.position;
            }

            // The hit object is recorded as the first or second click object, depending on whether
            // a start point already exists.
            if (!m_bHaveFirstSlingEnd)
            {
                m_firstClickGO = clickedObject.transform.gameObject;
            }
            else if (m_bHaveFirstSlingEnd)
            {
                m_secondClickGO = clickedObject.transform.gameObject;
            }

            // The wall target follows the hit point horizontally and keeps its own height, then is
            // hidden because a real object was hit.
            wallTarget.transform.position = new Vector3(clickedObject.point.x, wallTarget.transform.position.y,
                clickedObject.point.z);
            wallTarget.SetActive(false);
            return point;
        }
        else //Hovering over nothing so place the wall and check for it
        {
            // Nothing on the Crane layer was hit, so the wall target is shown and CheckWall looks
            // for it.
            wallTarget.SetActive(true);
            return CheckWall(); //Returning only the hit point here
        }
    }

    /// <summary>
    ///     Finds the wall target at a mouse position
    /// </summary>
    /// <returns></returns>
    public Vector3 CheckWall()
    {
        // Unlike FindWorldPosition, this casts from the raw mouse position across every layer and
        // takes the first result named SnapTargetWall in the order RaycastAll returns them, which
        // is not sorted by distance.
        RaycastHit[] hits = Physics.RaycastAll(IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.ScreenPointToRay(Input.mousePosition
        ), 5000);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.gameObject.name == "SnapTargetWall")
            {
                // A wall hit records the wall target itself as the click object; CreateSling later
                // replaces it with a placeholder snap sphere.
                if (!m_bHaveFirstSlingEnd)
                {
                    m_firstClickGO = wallTarget;
                }
                else if (m_bHaveFirstSlingEnd)
                {
                    m_secondClickGO = wallTarget;
                }

                return hits[i].point;
            }
        }

        // With no wall hit the ghost sphere's last position is returned, so the ghost stays where
        // it was.
        return m_ghostSphere.transform.position;
    }

    /// <summary>
    ///     Create a sling between given points
    /// </summary>
    /// <param name="start">Start of the sling</param>
    /// <param name="end">End of the sling</param>
    /// <param name="isMirror">Whether this is a mirror sling or not</param>
    /// <param name="mirrorAxis">What axis this is mirroring</param>
    /// <returns></returns>
    private GameObject CreateSling(Vector3 start, Vector3 end, bool isMirror, InputAxis mirrorAxis)
    {
        // Each new sling is parented under the Jobsite and registered with the runtime editor.
        GameObject newGo = Instantiate(SlingPrefab, Jobsite.Instance.gameObject.transform);
        newGo.name = "newsling";
        IRTE editor = Battlehub.RTCommon.IOC.Resolve<IRTE>();
        // The object starts at (0,-9999,0) until its snap targets are attached.
        newGo.transform.position = new Vector3(0, -9999, 0);
        editor.AddGameObjectToScene(newGo);
        SlingLogic slingLogic = newGo.GetComponent<SlingLogic>();

        if (null != slingLogic)
        {
            // The third Init argument is always false here.
            slingLogic.Init(isMirror, mirrorAxis, false);

            // A click on the wall has no object to hold the sling end, so a placeholder snap
            // sphere is created at that point and becomes the click object.
            if (m_firstClickGO == wallTarget)
            {
                GameObject wallSnapInstance =
                    Instantiate(Resources.Load("PlaceHolderSnapSphere") as GameObject, Jobsite.Instance.transform);
                wallSnapInstance.name = "WallSnapSphere";
                wallSnapInstance.transform.position = start;
                m_firstClickGO = wallSnapInstance;
            }

            if (m_secondClickGO == wallTarget)
            {
                GameObject wallSnapInstance =
                    Instantiate(Resources.Load("PlaceHolderSnapSphere") as GameObject, Jobsite.Instance.transform);
                wallSnapInstance.name = "WallSnapSphere";
                wallSnapInstance.transform.position = end;
                m_secondClickGO = wallSnapInstance;
            }

            // The start snap target goes to whichever click object is higher: first y 1 and second
            // y 5 give a start on the second object and an end on the first; equal heights take
            // the else branch.
            if (m_firstClickGO.transform.position.y < m_secondClickGO.transform.position.y)
            {
                slingLogic.StartSnapTarget.transform.SetParent(m_secondClickGO.transform);
                slingLogic.EndSnapTarget.transform.SetParent(m_firstClickGO.transform);
                // An end whose object is named WallTarget only stores it as AttachedTarget; any
                // other object gets AttachToTarget with the matching point.
                if (m_secondClickGO.name == "WallTarget")
                {
                    slingLogic.StartSnapTarget.AttachedTarget = m_secondClickGO;
                }
                else
                {
                    slingLogic.StartSnapTarget.AttachToTarget(end, slingLogic);
                }

                if (m_firstClickGO.name == "WallTarget")
                {
                    slingLogic.EndSnapTarget.AttachedTarget = m_firstClickGO;
                }
                else
                {
                    slingLogic.EndSnapTarget.AttachToTarget(start, slingLogic);
                }
            }
            else
            {
                // In this branch both targets are attached to their points first, then the same
                // name check runs for each end.
                slingLogic.StartSnapTarget.transform.SetParent(m_firstClickGO.transform);
                slingLogic.EndSnapTarget.transform.SetParent(m_secondClickGO.transform);
                slingLogic.StartSnapTarget.AttachToTarget(start, slingLogic);
                slingLogic.EndSnapTarget.AttachToTarget(end, slingLogic);
                if (m_firstClickGO.name == "WallTarget")
                {
                    slingLogic.StartSnapTarget.AttachedTarget = m_firstClickGO;
                }
                else
                {
                    slingLogic.StartSnapTarget.AttachToTarget(start, slingLogic);
                }

                if (m_secondClickGO.name == "WallTarget")
                {
                    slingLogic.EndSnapTarget.AttachedTarget = m_secondClickGO;
                }
                else
                {
                    slingLogic.EndSnapTarget.AttachToTarget(end, slingLogic);
                }
            }

            // Every sling made here is given the SLINGS layer type.
            slingLogic.LayerDescription = BaseLogic.LayerType.SLINGS;

            // ActiveRiggingLayer is only looked up when the sling already reports IsOriginal at
            // this point.
            if (slingLogic.IsOriginal)
            {
                ActiveRiggingLayer = IXTELIXSingleton<Rigging.RiggingController>.Instance.GetRiggingLayer(
                    slingLogic);
            }

            // Cylinders are hidden, and the hardware on both ends is refreshed after both snap
            // targets are attached.
            slingLogic.SetSlingCylindersActive(false);
            slingLogic.StartSnapTarget.UpdateHardwareOnSling();
            slingLogic.EndSnapTarget.UpdateHardwareOnSling();
        }

        return newGo;
    }

    /// <summary>
    ///     Gets the appropriate layer ID for the given objects
    /// </summary>
    /// <param name="upperObject">The object considered the upper layer</param>
    /// <param name="lowerObject">The other object, which is considered the "lower" layer</param>
    /// <returns>The layer ID of the objects</returns>
    private int GetLayerID(GameObject upperObject, GameObject lowerObject)
    {
        // A LayerID of -1 means no layer is assigned; the first assigned ID found decides the
        // result.
        if (null != upperObject)
        {
            var upperLayer = upperObject.GetComponent<BaseLogic>();
            // An assigned upper layer gives one below it: a LayerID of 3 returns 2.
            if (upperLayer.LayerID != -1)
            {
                // If the first object has a layer ID, that layer is now considered the lower layer
                return (upperLayer.LayerID - 1);
            }

            // With no upper ID, the lower object's ID plus one is returned: an ID of 3 returns 4.
            upperLayer = lowerObject.GetComponent<BaseLogic>();
            if (upperLayer.LayerID != -1)
            {
                return (upperLayer.LayerID + 1);
            }
        }

        // This block runs only when the upperObject block returned nothing, and it reads the lower
        // object's BaseLogic.
        if (null != lowerObject)
        {
            var lowerLayer = lowerObject.GetComponent<BaseLogic>();
            if (lowerLayer.LayerID != -1)
            {
                return (lowerLayer.LayerID - 1);
            }

            lowerLayer = lowerObject.GetComponent<BaseLogic>();
            if (lowerLayer.LayerID != -1)
            {
                return (lowerLayer.LayerID + 1);
            }
        }

        // -1 is returned when no object carries an assigned layer ID.
        return -1;
    }


    /// <summary>
    ///     Gets the attached object based on what user clicked
    /// </summary>
    /// <param name="clickedGO">GO that was clicked</param>
    /// <returns>What layer object we're attached to</returns>
    private GameObject GetAttachedObject(GameObject clickedGO)
    {
        // Names are compared in lowercase; for a hook snap the parent of m_firstClickGO is
        // returned, not the parent of clickedGO.
        if (clickedGO.name.ToLower().Contains("hooksnap"))
        {
            return m_firstClickGO.transform.parent.gameObject;
        }

        // For a lug, the object three levels up from the clicked object is returned.
        if (clickedGO.name.ToLower().Contains("lug"))
        {
            return clickedGO.transform.parent.parent.parent.gameObject;
        }

        // Any other click returns the first click object itself.
        return m_firstClickGO;
    }


    /// <summary>
    ///     BiForm Function to add the sling
    /// </summary>
    public void CreateSling()
    {
        // Toggles the options panel; closing it also cancels any sling in progress, while opening
        // it leaves the tool state as it is.
        if (OptionsContainer.activeSelf) // Reset everything if we're in the menu.
        {
            OptionsContainer.SetActive(false);
            ResetAddSling();
        }
        else
            OptionsContainer.SetActive(true);
    }

    /// <summary>
    ///     Add sling button callback
    /// </summary>
    private void AddSling()
    {
        // A second press while armed cancels, so the same button toggles the tool on and off.
        if (addSlingButtonHighlight.activeSelf)
        {
            ResetAddSling();
            return;
        }
        addSlingButtonHighlight.SetActive(true);
        // Arms the tool only from idle, so a press while a sling is already half placed does not
        // start a second one.
        if (!m_bAddingSling && !m_bDrawGhost && !m_bHaveFirstSlingEnd)
        {
            // m_bAddingSling is set half a second later and only if m_bDrawGhost is still true, so
            // a cancel within that time stops the tool from arming.
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() => { if (m_bDrawGhost) m_bAddingSling = true; }, 0.5f);
            m_bDrawGhost = true;
            m_editor.GetScenePivot().CanSelect = false;
            IXTELIXSingleton<A1ABHEventController>.Instance.UnSelectAll();
            IXTELIXSingleton<A1ABHEventController>.Instance
                .RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = true;
            IXTELIXSingleton<Rigging.RiggingController>.Instance.ShowSnapSpheres();
            // The ghost sphere, label and wall target are created together when no ghost sphere
            // exists.
            if (m_ghostSphere == null)
            {
                m_ghostSphere = Instantiate(Resources.Load("Rigging/Slings/SlingWizardGhostSphere") as GameObject);
                CreateMeasurementObj();
                CreateWallTarget();
            }
        }
    }

    /// <summary>
    ///     Creates a 3D dimension marker for the clicked sling
    /// </summary>
    private void CreateMeasurementObj()
    {
        // if it already exists, kill it and we'll recreate it.
        if (slingMeasurementDisplay != null)
        {
            // Any existing label is destroyed first, so only one measurement display exists at a
            // time.
            Utilities.DestroyObject(slingMeasurementDisplay.gameObject);
        }

        // The label prefab is parented under the scene object named GlobalTextContainer.
        slingMeasurementDisplay =
            (Instantiate(Resources.Load("Dimensions/MeasurementPrefab"),
                    GameObject.Find("GlobalTextContainer")
                        .transform) as GameObject)
            .GetComponent<MeasurementDisplay>(); // Instantiate our dimension marker and get script ref
        // Starts at zero length and a 0° angle until DrawGhostGuide updates it.
        slingMeasurementDisplay.Measurement = 0; // Init distance at 0
        string displayAngle = " @ " + 0.ToString() + "\u00b0";
        slingMeasurementDisplay.angleAttachedText = displayAngle; //get and set degree
    }

    /// <summary>
    ///     Creates a wall snap target for complete freedom of slings!
    /// </summary>
    private void CreateWallTarget()
    {
        // Any previous wall target is destroyed before the null check that decides whether to
        // create a new one.
        Utilities.DestroyObject(wallTarget);
        if (wallTarget == null)
        {
            wallTarget =
                Instantiate(Resources.Load("SnapTargetWall") as GameObject,
                    null); // Instantiate our wall target if we need to
            wallTarget.name = "SnapTargetWall";
            // The wall target starts at the first hook found, then the first load, and at the
            // world origin when there is neither.
            if (FindObjectOfType<HookLogic>() != null)
            {
                wallTarget.transform.position = FindObjectOfType<HookLogic>().transform.position;
            }
            else if (FindObjectOfType<LoadLogic>() !=
                     null) // Just trying to find any valid reference point to set wall target at initial location
            {
                wallTarget.transform.position = FindObjectOfType<LoadLogic>().transform.position;
            }
            else
            {
                wallTarget.transform.position = Vector3.zero;
            }

            // Only the camera's yaw is copied, so the wall stays upright.
            wallTarget.transform.localEulerAngles =
                new Vector3(0, IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.transform.localEulerAngles.y, 0);
        }
    }

    /// <summary>
    ///     Used to cancel sling creation
    /// </summary>
    private void Cancel()
    {
        ResetAddSling();
    }

    public void ResetMenu()
    {
        // Public entry point that does the same teardown as Cancel.
        ResetAddSling();
    }
}
