/*
 * Lets the user draw a new jobsite object by dragging on the terrain: SetDrawState picks a shape,
 * a translucent ghost follows the cursor, and a press, drag and release grows a grey preview
 * before the object is requested through WebCallsUtil. Update runs the cycle each frame from mouse
 * state. bDrawingObject marks a drag in progress, during which scene input and selection on
 * A1ABHEventController are blocked until Clear restores them. FindWorldPosition raycasts the
 * cursor onto the terrain, and DrawPrimative grows the preview from DragSize's per-frame world
 * deltas or from screen distance. On release, AddJobsiteObject has the preview's object logic
 * create the object or sends a default or custom one, then shows a progress dialog.
 */
using NovaSamples.UIControls;
using UnityEngine;
using UnityEngine.EventSystems;

public class CreateJobsiteObjects : DragUtil {
    [Header("Selection")]
    public PossibleShapes activeShape = PossibleShapes.NONE;
    /// <summary>
    /// Scene camera, fetched from IXTELIXSceneManager on the first FindWorldPosition call.
    /// </summary>
    private Camera cam;

    /// <summary>
    /// Screen pixels of drag per unit of scale for Cylinder and Sphere; a 45-pixel drag gives scale
    /// 3.
    /// </summary>
    float drawingSpeed = 15f;
    /// <summary>
    /// World point under the cursor at press time; once the preview is parented to the Jobsite it
    /// holds the preview's local position there instead.
    /// </summary>
    Vector3 startPos;
    /// <summary>
    /// Screen positions at press and on the latest held frame; their distance sizes Cylinder and
    /// Sphere and tells AddJobsiteObject whether a real drag happened.
    /// </summary>
    Vector3 startMousePosition;
    Vector3 endMousePosition;
    /// <summary>
    /// Grey preview grown while the mouse is held; handed to Utilities.DestroyObject in
    /// AddJobsiteObject once the object is requested.
    /// </summary>
    GameObject primative;
    /// <summary>
    /// Translucent marker that follows the cursor before the press; removed on press and by Clear.
    /// </summary>
    GameObject ghostPrimative;
    /// <summary>
    /// True from a press on the scene until release or Clear; while true no ghost is drawn and held
    /// frames call DrawPrimative.
    /// </summary>
    bool bDrawingObject = false;
    Vector3 panelDefaultSize = new Vector3(6.096f, 0.229f, 4.572f);
    /// <summary>
    /// Passed through ToMeters when used; only y and z matter, the x length comes from the drag.
    /// </summary>
    Vector3 beamDefaultSize = new Vector3(3.658f, 5f, 5f);
    Vector3 latticeDefaultSize = new Vector3(15f, 5f, 5f);
    /// <summary>
    /// Last world point used by DragSize, so each call returns only the movement since the previous
    /// one.
    /// </summary>
    Vector3 prevWorldPosition = Vector3.zero;


    [Header("Buttons")]
    private Button activeBtnNova;
    CameraDirection cameraDirection;

    /// <summary>
    /// Found on first use; its facing picks the ghost offsets, the ZCylinder orientation and which
    /// drag axis drives the ZCylinder length.
    /// </summary>
    CameraDirection CameraDirection
    {
        get
        {
            if(cameraDirection == null)
            {
                cameraDirection = FindAnyObjectByType<CameraDirection>();
            }

            return cameraDirection;
        }
    }

    Coroutine duplicateObjCo = null;

    /// <summary>
    /// Object logic on the current preview; AddJobsiteObject asks it to create the object when a
    /// real drag took place.
    /// </summary>
    BasicObjectLogic ghostObjectLogic;

    NovaSamples.UIControls.InputManager inputManager;
    /// <summary>
    /// Looked up on first access; Update uses it to tell whether a press landed on visible UI.
    /// </summary>
    private NovaSamples.UIControls.InputManager InputManager
    {
        get
        {
            if (inputManager == null)
            {
                inputManager = FindFirstObjectByType<InputManager>();
            }

            return inputManager;
        }
    }

    public void Start()
    {
        // Sets the inherited mouseDragBuffer before any drawing; DragSize relies on the inherited
        // IsDrag checks.
        mouseDragBuffer = 1f;
    }

    /// <summary>
    /// Ends any drawing in progress without changing activeShape: scene input and selection are
    /// released, the ghost is handed to Utilities.DestroyObject and the button colour is reset. The
    /// preview reference is only dropped, so AddJobsiteObject disposes of the preview before this
    /// runs.
    /// </summary>
    void Clear()
    {
        primative = null;
        bDrawingObject = false;
        // bDrawingObject was just set to false, so this unblocks scene input.
        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = bDrawingObject;
        IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = true;
        Utilities.DestroyObject(ghostPrimative);
        if (activeBtnNova != null)
        {
            activeBtnNova.ResetColors();
        }
    }

    /// <summary>
    /// Image is sent to the web side at once and never becomes the active shape. Choosing the
    /// active shape again, or NONE, turns drawing off; any other shape becomes active and its
    /// button turns grey, so newActiveButton must not be null then.
    /// </summary>
    public void SetDrawState(PossibleShapes newShape, Button newActiveButton )
    {
        if(newShape == PossibleShapes.Image)
        {
            SendImageCommand();
            return;
        }

        // Runs first so the previous button's colour and ghost are reset before switching.
        Clear();

        if (activeShape == newShape || newShape == PossibleShapes.NONE)
        {
            activeShape = PossibleShapes.NONE;
            activeBtnNova = null;
        }
        else
        {
            activeBtnNova = newActiveButton;
            activeShape = newShape;

            activeBtnNova.SetColor(Color.gray);
        }


    }

    /// <summary>
    /// Per-frame cycle: a ghost while idle, a press starts a drag, holding grows the preview, and
    /// release creates the object.
    /// </summary>
    void Update()
    {
        if (activeShape != PossibleShapes.NONE)
        {
            if(!bDrawingObject)
            {
                DrawGhostPrimative();    
            }

            // Every press removes the ghost and resets the inherited moved flag, including a press
            // that lands on UI.
            if(Input.GetMouseButtonDown(0))
            {
                if (ghostPrimative != null)
                {
                    Object.Destroy(ghostPrimative);
                }

                wasMouseMoved = false;
            }

            // On desktop a press on visible UI cancels drawing but keeps the shape active; on
            // mobile the UI check is skipped, so every press starts a drag.
            if (Input.GetMouseButtonDown(0) && !Utilities.IsMobile && InputManager.MouseOverVisibleUIObject())
            {
                Clear();
            }
            else if ((Input.GetMouseButtonDown(0) && Utilities.IsMobile) ||
            (Input.GetMouseButtonDown(0) && !InputManager.MouseOverVisibleUIObject()))
            {
                if (ghostPrimative != null)
                {
                    Object.Destroy(ghostPrimative);
                }

                // Drag origin in world space and on screen; DrawPrimative measures growth from
                // these.
                startPos = FindWorldPosition();
                startMousePosition = Input.mousePosition;
                bDrawingObject = true;
                IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = true; //On Site 3DLP needs this. No UI elements were being hit at this point because the shape is one that cannot be selected anyway and the creation only takes place during the MouseUp
                IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = false;
            }
            else if (Input.GetMouseButton(0) && bDrawingObject)
            {
                // Only on held frames after the press frame, because a press frame always takes
                // one of the branches above.
                DrawPrimative();
            }
            else if(Input.GetMouseButtonUp(0) && bDrawingObject)
            {
                // Creates the object, then SetDrawState with NONE clears state and deactivates the
                // shape, so each drawing needs the shape chosen again.
                AddJobsiteObject();
                SetDrawState(PossibleShapes.NONE, null);
            }
        }
        else if(activeShape == PossibleShapes.NONE)
        {
            // Reached only when activeShape was set to NONE directly during a drag, as
            // CreateCustomObject does, since SetDrawState already clears bDrawingObject; only
            // CanSelect is restored here.
            if (bDrawingObject == true)
            {
                bDrawingObject = false;
                IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = true;
                return;
            }
        }
    }

    void AddJobsiteObject()
    {
        // CUSTOM_BY_NAME ignores the preview and sends the stored custom dimensions.
        if (activeShape == PossibleShapes.CUSTOM_BY_NAME)
        {
            CreateCustomJobsiteObject();
        }
        else
        {
            // this changes the size of the object to the size of the drag.
            if (ghostObjectLogic == null || Vector3.Distance(startMousePosition, endMousePosition) <= 0.02f)
            {
                // With no preview logic, or a screen drag of at most 0.02 pixels (a plain click),
                // a default object is requested at the cursor; CUSTOM_BY_NAME_DRAWABLE is sent as
                // Custom.
                if(activeShape == PossibleShapes.CUSTOM_BY_NAME_DRAWABLE)
                {
                    WebCallsUtil.CreateDefaultJobsiteObject(PossibleShapes.Custom,GetObjectPosition());
                }
                else
                {
                    WebCallsUtil.CreateDefaultJobsiteObject(activeShape, GetObjectPosition());
                }
            }
            else
            {
                // Otherwise the preview's logic creates the object from the drawn size.
                ghostObjectLogic.CreateJobsiteObject();
            }
        }
        Utilities.DestroyObject(primative);

        // Open Object Dto Panel
        if( activeShape == PossibleShapes.Custom)
        {
            // Only Custom opens the DTO panel here; CUSTOM_BY_NAME_DRAWABLE does not.
            OpenDTOPanel();
        }

        // create loading wheel for wait time until object spawns.
        ProgressDialog.CreateNew("Loading object from the server. Please wait.", "Creating New Object").HideStopButton(true).HidePercentText(true).StartSpin().CloseOnObjectAdded();
    }

    /// <summary>
    /// Stored by SetCustomDimensions and read when a CUSTOM_BY_NAME object is created.
    /// </summary>
    CustomObjectDimensions customObjectDimensions;
    public void SetCustomDimensions(CustomObjectDimensions customObjectDimensions)
    {
        this.customObjectDimensions = customObjectDimensions;
    }

    /// <summary>
    /// Builds the request body from CreateParamNoBrackets pieces. Length, width and height are sent
    /// only when setSize is true and rotation only when setRotation is true, otherwise 0; Angle is
    /// always 0 and Bottom always comes from the stored dimensions.
    /// </summary>
    void CreateCustomJobsiteObject()
    {
        // x and z come from the cursor, in feet.
        Vector3 pos = GetObjectPosition();

        WebCallsUtil.ExternalCall("CreateJobsiteObject", "{" +
            WebCallsUtil.CreateParamNoBrackets("Shape", (int)PossibleShapes.Custom) + "," +
            WebCallsUtil.CreateParamNoBrackets("Length", customObjectDimensions.setSize ? customObjectDimensions.length : 0) + "," +
            WebCallsUtil.CreateParamNoBrackets("Width", customObjectDimensions.setSize ? customObjectDimensions.width : 0) + "," +
            WebCallsUtil.CreateParamNoBrackets("Height", customObjectDimensions.setSize ? customObjectDimensions.height : 0) + "," +
            WebCallsUtil.CreateParamNoBrackets("X", pos.x) + "," +
            WebCallsUtil.CreateParamNoBrackets("Bottom", customObjectDimensions.bottom) + "," +
            WebCallsUtil.CreateParamNoBrackets("Z", pos.z) + "," +
            WebCallsUtil.CreateParamNoBrackets("Angle", 0) + "," +
            WebCallsUtil.CreateParamNoBrackets("Rotation", customObjectDimensions.setRotation ? customObjectDimensions.rotation : 0) + "," +
            "}");
    }

    /// <summary>
    /// Notifies the web side and opens the DTO panel. It sets activeShape directly instead of
    /// calling SetDrawState, so Clear does not run and the button colour and ghost stay as they
    /// are.
    /// </summary>
    public void CreateCustomObject()
    {
        WebCallsUtil.ExternalCall("Object3dAdded");
        OpenDTOPanel();
        activeShape = PossibleShapes.NONE;
    }

    /// <summary>
    /// Cursor position converted with ToFeet, rounded by MathUtil.RoundedPosition, then z negated;
    /// off the terrain, FindWorldPosition's (999, 999, 999) is converted the same way.
    /// </summary>
    Vector3 GetObjectPosition()
    {
        Vector3 ret = MathUtil.RoundedPosition(FindWorldPosition().ToFeet());
        ret.z = -ret.z;
        return ret;
    }

    void OpenDTOPanel()
    {
        GlobalSettings.MenuData.DTOObjects3DLP.LoadMenu();
    }


    /// <summary>
    /// Runs on each held frame. The first call in a drag creates the preview for the shape and
    /// later calls grow it. Most shapes add DragSize's world delta to the current scale, so size
    /// builds up frame by frame; Cylinder and Sphere use the total screen distance from the press
    /// instead.
    /// </summary>
    void DrawPrimative()
    {
        endMousePosition = Input.mousePosition;

        switch(activeShape)
        {
            case PossibleShapes.Box:
            case PossibleShapes.ConstrBuilding:
                // First held frame of this drag: build the preview and attach its object logic.
                if(primative == null) // Loads Primative
                {
                    primative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    primative.AddComponent<BoxCollider>();
                    ghostObjectLogic = primative.AddComponent<BoxObjectLogic>();
                    SetCommonPrimativeProperties();
                }

                // determines if X and/or Z scale should increase, set Y scale
                Vector3 scale = primative.transform.localScale;
                Vector3 adjustBySize = DragSize();
                float ySize = 3.05f; // (10ft), Default Y
                // x and z grow by the drag delta; scale (2, 3.05, 1) with delta (0.5, 0, -0.25)
                // becomes (2.5, 3.05, 0.75).
                Vector3 newScale = new Vector3(scale.x + adjustBySize.x, ySize, scale.z + adjustBySize.z);
                primative.transform.localScale = newScale;

                // Centre offset by half the size so one corner stays at startPos, and y at half
                // the height so the box sits on the ground.
                primative.transform.position = new Vector3(startPos.x + (newScale.x / 2), ySize / 2, startPos.z + (newScale.z / 2));
                break;
            case PossibleShapes.Beam:
                if (primative == null) // Loads Primative
                {
                    primative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    primative.AddComponent<BoxCollider>();
                    // DTO
                    ghostObjectLogic = primative.AddComponent<ComplexObjectLogic>();
                    SetCommonPrimativeProperties();
                }

                // determines if X and/or Z scale should increase
                scale = primative.transform.localScale;
                adjustBySize = DragSize();
                // Only the length along x follows the drag; height and depth stay at the beam
                // defaults.
                newScale = new Vector3(scale.x + adjustBySize.x, beamDefaultSize.ToMeters().y, beamDefaultSize.ToMeters().z);
                primative.transform.localScale = newScale;
                primative.transform.position = new Vector3(startPos.x + (newScale.x / 2), 1, startPos.z + (newScale.z / 2));
                break;
            case PossibleShapes.LatticeSection: 
                if (primative == null) // Loads Primative
                {
                    primative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    primative.AddComponent<BoxCollider>();
                    // DTO
                    ghostObjectLogic = primative.AddComponent<ComplexObjectLogic>();
                    SetCommonPrimativeProperties();
                }

                // determines if X and/or Z scale should increase
                scale = primative.transform.localScale;
                adjustBySize = DragSize();
                // Same as Beam, but with the lattice default height and depth.
                newScale = new Vector3(scale.x + adjustBySize.x, latticeDefaultSize.ToMeters().y, latticeDefaultSize.ToMeters().z);
                primative.transform.localScale = newScale;
                primative.transform.position = new Vector3(startPos.x + (newScale.x / 2), 1, startPos.z + (newScale.z / 2));
                break;
            case PossibleShapes.ZCylinder:
                if (primative == null) // Loads Primative
                {
                    // Unity's cylinder primitive is 2 units tall along its local y and 1 wide, so
                    // scale.y equals half its length.
                    primative = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
                    primative.AddComponent<CapsuleCollider>();

                    ghostObjectLogic = primative.AddComponent<ZCylinderObjectLogic>();

                    primative.GetComponent<MeshRenderer>().material.color = Color.grey;
                    primative.transform.position = startPos;
                    prevWorldPosition = startPos;
                    // Laid on its side: with the camera facing front or back the length runs along
                    // z, otherwise a further 90 degrees about y turns it along x.
                    if(CameraDirection.GetFacing() == CameraDirection.Direction.FACE_FRONT || CameraDirection.GetFacing() == CameraDirection.Direction.FACE_BACK ) 
                    {
                        primative.transform.localEulerAngles = new Vector3(90, 0, 0);
                    }
                    else
                    {
                        primative.transform.localEulerAngles = new Vector3(90, 90, 0);
                    }
                    primative.transform.SetParent(Jobsite.Instance.transform);
                    // startPos becomes Jobsite-local here, as in SetCommonPrimativeProperties.
                    startPos = primative.transform.localPosition;
                    primative.transform.localScale = AdjustGhost();
                    // This branch does not call SetCommonPrimativeProperties, so the collider is
                    // removed here.
                    Object.Destroy(primative.GetComponent<Collider>());

                }

                // determines if X and/or Z scale should increase
                scale = primative.transform.localScale;
                adjustBySize = DragSize();
                // For left or right facing the length axis is x, so half the x delta goes to
                // scale.y; a 1-unit drag adds 0.5 to scale.y, which is 1 unit of length.
                ySize = scale.y + (adjustBySize.x / 2);


                if (CameraDirection.GetFacing() == CameraDirection.Direction.FACE_FRONT || CameraDirection.GetFacing() == CameraDirection.Direction.FACE_BACK)
                {
                    // Facing front or back the length axis is z, so the z delta drives the length
                    // and the x delta drives the diameter.
                    ySize = scale.y + (adjustBySize.z / 2);
                    newScale = new Vector3(scale.x + adjustBySize.x, ySize, scale.z + adjustBySize.x);
                    primative.transform.localScale = newScale;
                    // y at half the diameter keeps it on the ground; offsetting z by newScale.y,
                    // half the length, keeps one end at startPos.
                    primative.transform.position = new Vector3(startPos.x + (newScale.x / 2), startPos.y + Mathf.Abs(newScale.x / 2), startPos.z + newScale.y);
                }
                else
                {
                    // Left or right: the z delta drives the diameter, and x is offset by half the
                    // length.
                    newScale = new Vector3(scale.x + adjustBySize.z, ySize, scale.z + adjustBySize.z);
                    primative.transform.localScale = newScale;
                    primative.transform.position = new Vector3(startPos.x + newScale.y, startPos.y + Mathf.Abs(newScale.x / 2), startPos.z + newScale.z / 2);
                }
                break;
            case PossibleShapes.Cylinder:
                if (primative == null) // Loads Primative
                {
                    primative = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
                    primative.AddComponent<CapsuleCollider>();
                    // DTO
                    ghostObjectLogic = primative.AddComponent<CylinderObjectLogic>();
                    primative.GetComponent<MeshRenderer>().material.color = Color.grey;
                    primative.transform.position = startPos;
                    primative.transform.SetParent(Jobsite.Instance.transform);
                    primative.transform.localScale = AdjustGhost();
                    wasMouseMoved = true;
                }

                // determines if X and/or Z scale should increase
                float newsScale = (Vector3.Distance(startMousePosition, endMousePosition) / drawingSpeed); 
                // Diameter is the total screen drag over drawingSpeed, at least 1; a 90-pixel drag
                // gives 6.
                if(newsScale < 1)
                {
                    newsScale = 1;
                }
                // Height scale 3.05 on the 2-unit primitive gives 6.1 units, and centring at y
                // 3.05 puts its base at ground level.
                ySize = 3.05f;
                primative.transform.localScale = new Vector3(newsScale, ySize, newsScale);
                Vector3 currentPos = primative.transform.position;
                primative.transform.position = new Vector3(currentPos.x, ySize, currentPos.z);
                break;
            case PossibleShapes.Sphere:
                if (primative == null) // Loads Primative
                {
                    primative = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                    primative.AddComponent<SphereCollider>();
                    // DTO
                    ghostObjectLogic = primative.AddComponent<SphereObjectLogic>();
                    SetCommonPrimativeProperties();
                    primative.transform.localScale = Vector3.one;
                    wasMouseMoved = true;
                }

                // determines if X and/or Z scale should increase
                float sScale = Vector3.Distance(startMousePosition, endMousePosition) / drawingSpeed; 
                // Uniform size from screen distance, at least 1; 30 pixels gives 2.
                if(sScale < 1)
                {
                    sScale = 1;
                }
                primative.transform.localScale = new Vector3(sScale, sScale, sScale);
                Vector3 crnt = primative.transform.position;
                // Centre at half the diameter so the sphere rests on the ground; size 2 gives y 1.
                primative.transform.position = new Vector3(crnt.x, sScale / 2, crnt.z);
                break;
            // Falls through to the flat-box case below.
            case PossibleShapes.Ground:
    
            case PossibleShapes.TiltUpPanel:
            case PossibleShapes.Map:
            case PossibleShapes.CUSTOM_BY_NAME_DRAWABLE:
                if (primative == null) // Loads Primative
                {
                    primative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    primative.AddComponent<BoxCollider>();
                    // DTO
                    ghostObjectLogic = primative.AddComponent<BoxObjectLogic>();
                    SetCommonPrimativeProperties();
                }

                // determines if X and/or Z scale should increase
                scale = primative.transform.localScale;
                Vector3 dragSize = DragSize();
                // Flat slab 0.1 thick at y 0, grown in x and z like Box.
                Vector3 nScale = new Vector3(scale.x + dragSize.x, 0.1f, scale.z + dragSize.z);
                primative.transform.localScale = nScale;
                primative.transform.position = new Vector3(startPos.x + (nScale.x / 2), 0, startPos.z + (nScale.z / 2));
                break;
            // Rope, Text and Pen draw no preview.
            case PossibleShapes.Rope:
                break;
            case PossibleShapes.Text:
                break;
            case PossibleShapes.Pen:
                break;
            default:
                break;
        }

        // Tags the preview logic with the shape to create; CUSTOM_BY_NAME_DRAWABLE is created as
        // Custom.
        if(ghostObjectLogic != null)
        {
            if(activeShape == PossibleShapes.CUSTOM_BY_NAME_DRAWABLE)
            {
                ghostObjectLogic.MyShape = PossibleShapes.Custom;
            }
            else
            {
                ghostObjectLogic.MyShape = activeShape;
            }
        }

    }


    /// <summary>
    /// Shared preview setup: collider removed, grey colour, placed at the press point and parented
    /// under the Jobsite, with its starting scale from AdjustGhost.
    /// </summary>
    void SetCommonPrimativeProperties()
    {
        Object.Destroy(primative.GetComponent<Collider>());
        primative.GetComponent<MeshRenderer>().material.color = Color.grey;
        primative.transform.position = startPos;
        // The first DragSize delta is then measured from the press point.
        prevWorldPosition = startPos;
        primative.transform.SetParent(Jobsite.Instance.transform);
        startPos = primative.transform.localPosition; // Not sure why we need to reset the startPos here but if we don't the object draws the object in the wrong place
        primative.transform.localScale = AdjustGhost();
    }

    /// <summary>
    /// Runs every idle frame: the first call creates the ghost for the shape and later calls move
    /// it to the cursor. Custom, Box, ConstrBuilding, LatticeSection, Beam and TiltUpPanel get no
    /// ghost.
    /// </summary>
    void DrawGhostPrimative()
    {
        switch (activeShape)
        {
            case PossibleShapes.Custom:
                break;
            case PossibleShapes.Box:
                break;
                // none of the following should have a ghost
            case PossibleShapes.ConstrBuilding:
                break;
            case PossibleShapes.LatticeSection:
                break;
            case PossibleShapes.Beam:
                break;
            case PossibleShapes.TiltUpPanel:
                break;
            case PossibleShapes.ZCylinder:
                if (ghostPrimative == null) // Loads Primative
                {
                    ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
                    SetCommonGhostProperties();
                    if(CameraDirection.GetFacing() == CameraDirection.Direction.FACE_FRONT || CameraDirection.GetFacing() == CameraDirection.Direction.FACE_BACK)
                    {
                        ghostPrimative.transform.localEulerAngles = new Vector3(90, 0, 0);
                    }
                    else
                    {
                        ghostPrimative.transform.localEulerAngles = new Vector3(90, 90, 0);
                    }
                }
                else
                {
                    // Offset by 0.5 and 1 units according to camera facing; a facing outside the
                    // four leaves it where it was.
                    Vector3 wPos = FindWorldPosition();
                    if (CameraDirection.GetFacing() == CameraDirection.Direction.FACE_FRONT)
                    {
                        ghostPrimative.transform.position = new Vector3(wPos.x - 0.5f, 0.5f, wPos.z - 1f);
                    }
                    else if (CameraDirection.GetFacing() == CameraDirection.Direction.FACE_BACK)
                    {
                        ghostPrimative.transform.position = new Vector3(wPos.x + 0.5f, 0.5f, wPos.z + 1f);
                    }
                    else if (CameraDirection.GetFacing() == CameraDirection.Direction.FACE_LEFT)
                    {
                        ghostPrimative.transform.position = new Vector3(wPos.x - 1f, 0.5f, wPos.z + 0.5f);
                    }
                    else if (CameraDirection.GetFacing() == CameraDirection.Direction.FACE_RIGHT)
                    {
                        ghostPrimative.transform.position = new Vector3(wPos.x + 1f, 0.5f, wPos.z - 0.5f);
                    }
                }
                break;
            case PossibleShapes.Cylinder:
                if (ghostPrimative == null) // Loads Primative
                {
                    ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
                    SetCommonGhostProperties();
                }
                else
                {
                    Vector3 wPos = FindWorldPosition();
                    // Cylinder ghost centred on the cursor at y 1.
                    ghostPrimative.transform.position = new Vector3(wPos.x, 1f, wPos.z);
                }
                break;
            case PossibleShapes.Sphere:
                if (ghostPrimative == null) // Loads Primative
                {
                    ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                    SetCommonGhostProperties();
                }
                else
                {
                    Vector3 wPos = FindWorldPosition();
                    ghostPrimative.transform.position = new Vector3(wPos.x - 0.5f, 1f, wPos.z - 0.5f );
                }
                break;
            case PossibleShapes.Ground:
                if (ghostPrimative == null) // Loads Primative
                {
                    ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    SetCommonGhostProperties();
                }
                else
                {
                    UpdateGhostPosition();
                    // Flattened to a 1 by 1 tile, 0.1 thick, on every frame.
                    ghostPrimative.transform.localScale = new Vector3(1f, 0.1f, 1f);
                }
                break;
            // Any shape not listed above, such as Map or CUSTOM_BY_NAME_DRAWABLE, shows a cube
            // ghost.
            default:
                if (ghostPrimative == null) // Loads Primative
                {
                    ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    SetCommonGhostProperties();
                }
                else
                {
                    UpdateGhostPosition();
                }
                break;
        }

    }

    /// <summary>
    /// Blue at 30% alpha in transparent render mode, placed at the cursor shifted by AdjustGhost's
    /// half-size offset.
    /// </summary>
    void SetCommonGhostProperties()
    {
        StandardShaderUtils.ChangeRenderMode(ghostPrimative.GetComponent<MeshRenderer>().material, StandardShaderUtils.BlendMode.Transparent);
        ghostPrimative.GetComponent<MeshRenderer>().material.color = new Color(Color.blue.r, Color.blue.g, Color.blue.b, 0.3f);
        Vector3 wPos = FindWorldPosition();
        ghostPrimative.transform.position = new Vector3(wPos.x + AdjustGhost().x, 1, wPos.z + AdjustGhost().z);
    }

    /// <summary>
    /// Moves the ghost to the cursor at y 0.5 with the same offset.
    /// </summary>
    void UpdateGhostPosition()
    {
        Vector3 wPos = FindWorldPosition();
        ghostPrimative.transform.position = new Vector3(wPos.x + AdjustGhost().x, 0.5f, wPos.z + AdjustGhost().z);
    }

    /// <summary>
    /// Half the ghost's x and z size, signed by camera facing, with y 1; scale (1, 1, 2) facing
    /// back gives (0.5, 1, 1). Returns zero with no ghost or a facing outside the four.
    /// DrawPrimative also uses it as the preview's starting scale.
    /// </summary>
    public Vector3 AdjustGhost()
    {
        if(ghostPrimative != null)
        {
            Vector3 ghostSize = ghostPrimative.transform.localScale;
            if (CameraDirection.GetFacing() == CameraDirection.Direction.FACE_FRONT)
            {
                return new Vector3(-ghostSize.x / 2, 1, -ghostSize.z / 2);
            }
            else if (CameraDirection.GetFacing() == CameraDirection.Direction.FACE_BACK)
            {
                return new Vector3(ghostSize.x / 2, 1f, ghostSize.z / 2);
            }
            else if (CameraDirection.GetFacing() == CameraDirection.Direction.FACE_LEFT)
            {
                return new Vector3(-ghostSize.x / 2, 1, ghostSize.z / 2);
            }
            else if (CameraDirection.GetFacing() == CameraDirection.Direction.FACE_RIGHT)
            {
                return new Vector3(ghostSize.x / 2, 1f, -ghostSize.z / 2);
            }
        }

        return Vector3.zero;
    }

    /// <summary>
    /// Raycasts from the cursor up to 5000 units and returns the first hit in the array on an
    /// object named BaseTerrain, flattened to y 0, also recording the inherited mousePos. Without a
    /// terrain hit it returns (999, 999, 999), which callers use unchanged.
    /// </summary>
    public Vector3 FindWorldPosition()
    {
        if (cam == null)
        {
            cam = IXTELIXSceneManager.Instance.SceneCamera;
        }
        
        RaycastHit[] hits = Physics.RaycastAll(cam.ScreenPointToRay(Input.mousePosition), 5000f);
        for(int x = 0; x < hits.Length; x++)
        {
            if (hits[x].collider.gameObject.name == "BaseTerrain")
            {
                mousePos = Input.mousePosition;
                return new Vector3(hits[x].point.x, 0, hits[x].point.z);
            }
        }

        return new Vector3(999f, 999f, 999f);
    }

    /// <summary>
    /// Only when an inherited IsDrag check reports movement: returns the world movement since the
    /// last call and advances prevWorldPosition; from (2, 0, 3) to (2.5, 0, 4) gives (0.5, 0, 1).
    /// Otherwise zero, with prevWorldPosition unchanged.
    /// </summary>
    public Vector3 DragSize()
    {
        if (IsDragDown() || IsDragUp() || IsDragLeft() || IsDragRight())
        {
            Vector3 newWorldPos = FindWorldPosition();
            Vector3 dragSize = newWorldPos - prevWorldPosition; 
            prevWorldPosition = newWorldPos;
            return dragSize;
        }
       return Vector3.zero;
    }


    /// <summary>
    /// Image has no drawing step; the web side is told directly.
    /// </summary>
    public void SendImageCommand()
    {
        WebCallsUtil.ExternalCall("GroundImageObjectAdded");
    }
}
