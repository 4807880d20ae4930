/*
 * Turns mouse drags over the terrain into new scene objects of a chosen shape. A UI button calls
 * SetDrawState to pick a shape; while one is picked, Update shows a translucent ghost under the
 * cursor, and on mouse-down it records the start point and blocks the scene's own input and
 * selection. While the button is held, DrawPrimative grows a grey temporary primitive from
 * per-frame world drag deltas or from screen distance. On release, AddObject turns that
 * primitive's scale and position into feet-based settings, runs an AddObjectCommand through the
 * Commander and destroys the primitive. The new object is then passed to a web selection call or
 * finalized at once; activeShape, startPos and primative are shared across these steps, so the
 * shape must stay set until finalizing ends.
 */
using UnityEngine;
using UnityEngine.UI;
using TalraRix.Scripts.Utilities;
using CrppPrimitives;

/// <summary>
/// Builds on DragUtil, whose mouseDragBuffer, wasMouseMoved, mousePos and drag-direction checks
/// this class reads and writes.
/// </summary>
public class DrawManagerBH : DragUtil {

    [Header("Selection")]
    public PossibleShapes activeShape = PossibleShapes.NONE;
    /// <summary>
    /// Screen pixels per unit of scale for cylinders and spheres: a 60-pixel drag gives 60 / 15 =
    /// 4.
    /// </summary>
    float drawingSpeed = 15f;
    [Header("GameObjects")]
    public Transform jobsite;
    private Camera cam;
    /// <summary>
    /// Holds the world point under the cursor at mouse-down; once a primitive is parented to
    /// jobsite it is replaced by that primitive's local position.
    /// </summary>
    private Vector3 startPos;
    /// <summary>
    /// Screen positions at mouse-down and at the latest held frame; their distance sizes cylinders
    /// and spheres, and equality at release marks a click without movement.
    /// </summary>
    private Vector3 startMousePosition;
    private Vector3 endMousePosition;
    /// <summary>
    /// The grey temporary shape grown while the button is held; it is created on the first held
    /// frame and destroyed once AddObject has issued its command.
    /// </summary>
    private GameObject primative;
    /// <summary>
    /// The translucent preview shown while a tool is active and no drag is running; it is destroyed
    /// on mouse-down and whenever the draw state changes.
    /// </summary>
    private GameObject ghostPrimative;
    /// <summary>
    /// Converted with ToFeet in AddObject, so these values are in scene units, unlike the beam and
    /// lattice defaults below, which are converted with ToMeters for the drawn primitive and used
    /// directly as feet in the settings.
    /// </summary>
    private Vector3 panelDefaultSize = new Vector3(6.096f, 0.229f, 4.572f);
    private Vector3 beamDefaultSize = new Vector3(3.658f, 5f, 5f);
    private Vector3 latticeDefaultSize = new Vector3(15f, 5f, 5f);
    /// <summary>
    /// The logic component of the object just added; FinalizeEditing reads it and then clears it.
    /// </summary>
    private BasicObjectLogic mCurrentObjectLogic;
    private bool bDrawingObject;
    /// <summary>
    /// Set from outside through IsMouseOverUI; a mouse-down while it is true does not start a drag.
    /// </summary>
    private bool bMouseOverUI = false;
    [Header("Buttons")]
    public Button activeBtn;
    /// <summary>
    /// Colors the active button had before it was tinted red, restored when the tool changes.
    /// </summary>
    private ColorBlock defaultColors;
    /// <summary>
    /// Last world point sampled by DragSize, so each call returns only the movement since the
    /// previous one.
    /// </summary>
    private Vector3 prevWorldPosition;

    CameraDirection cameraDirection;
    /// <summary>
    /// Looks up the CameraDirection component on first use and caches it; its facing decides how
    /// cylinders are oriented and which way ghost offsets point.
    /// </summary>
    CameraDirection CameraDirection {
        get {
            if(cameraDirection == null) {
#pragma warning disable
                cameraDirection = GameObject.FindAnyObjectByType<CameraDirection>();
#pragma warning restore
            }
            return cameraDirection;
        }
    }

    // Start is called before the first frame update
    public void Start() {
        mouseDragBuffer = 1f;
    }

    // Set the type of object to add to the scene
    public void SetDrawState(PossibleShapes newShape, Button newActiveButton) {
        // Any change of tool cancels a drag in progress.
        bDrawingObject = false;
        // Restore the previous button before switching, using the colors captured when it became
        // active.
        if(activeBtn != null) {
            activeBtn.colors = defaultColors;
        }
        activeBtn = newActiveButton;
        if(activeBtn != null) {
            defaultColors = activeBtn.colors;
        }
        // Choosing the shape that is already active, or NONE, switches the tool off: pressing the
        // Box button twice leaves activeShape at NONE with the button back in its normal colors.
        if ((activeShape != newShape) && newShape != PossibleShapes.NONE) {
            activeShape = newShape;
            if(activeBtn != null) {
                ColorBlock cb = activeBtn.colors;
                cb.normalColor = Color.red;
                cb.highlightedColor = Color.red;
                cb.selectedColor = Color.red;

                activeBtn.colors = cb;
            }

        } else {
            activeShape = PossibleShapes.NONE;
        }
        // The next Update rebuilds the ghost for the new shape, so the old one is removed here.
        if(ghostPrimative != null) {
            Destroy(ghostPrimative);
        }
    }

    public void IsMouseOverUI(bool value) {
        bMouseOverUI = value;
    }

    void Update() {

        if(activeShape != PossibleShapes.NONE) {

            // The ghost only follows the cursor between drags.
            if(!bDrawingObject) {

                DrawGhostPrimative();
            }
            // Runs on every mouse-down, even over UI, so a click on a button also clears the ghost
            // and the inherited moved flag.
            if(Input.GetMouseButtonDown(0)) {
                if(ghostPrimative != null) {
                    Destroy(ghostPrimative);
                }
                wasMouseMoved = false;
            }
            // Only a press outside UI starts drawing; the start point is read here so the first
            // held frame grows from it.
            if(Input.GetMouseButtonDown(0) && !bMouseOverUI) {
                if(ghostPrimative != null) {
                    Destroy(ghostPrimative);
                }
                startPos = FindWorldPosition();
                startMousePosition = Input.mousePosition;
                bDrawingObject = true;
                // Block the scene's own input and object selection for the length of the drag so
                // the same mouse movement does not also act on the scene.
                IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = bDrawingObject;
                IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = false;
            } else if(Input.GetMouseButton(0) && bDrawingObject) {
                DrawPrimative();
            } else if(Input.GetMouseButtonUp(0) && bDrawingObject) {

                // Only in the rigging designer sub app does a release turn the drawn primitive
                // into an object.
                if(IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner) {
                    AddObject();
                }

                primative = null;

                // Each selection draws one object: after release the tool is switched off and its
                // button colors restored.
                SetDrawState(PossibleShapes.NONE, activeBtn);

                bDrawingObject = false;
                // Hand input and selection back to the scene now that the drag has ended.
                IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = bDrawingObject;
                IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = true;
            }
        } else {
            // Clears a drawing flag left over when the tool was switched off mid-drag and lets
            // selection resume.
            if(activeShape == PossibleShapes.NONE) {
                if(bDrawingObject) {
                    bDrawingObject = false;
                    IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = true;
                }
            }

        }
    }

    private void SearchJobsiteObstructions(ref int id) {
        foreach(Transform jobsiteChildTransform in jobsite) {
            if(jobsiteChildTransform.name == "New Game Object") {
                if(jobsiteChildTransform.childCount > 0) {
                    if(jobsiteChildTransform.transform.GetChild(0) != null && jobsiteChildTransform.transform.GetChild(0).name == id.ToString()) {
                        id = int.Parse(jobsiteChildTransform.transform.GetChild(0).name);
                        id = id - 1;
                        SearchJobsiteObstructions(ref id);
                    }
                }
            } else {
                if(jobsiteChildTransform.name == id.ToString()) {
                    id = int.Parse(jobsiteChildTransform.name);
                    id = id - 1;
                    SearchJobsiteObstructions(ref id);
                }
            }
        }
    }

    private string AssignNewDescription(string type, int count) {
        return type;
    }

    /// <summary>
    /// Runs on release: maps the temporary primitive to a settings object of the matching type,
    /// executes it as an AddObjectCommand and then selects or finalizes the result. Returns at once
    /// when nothing was drawn, for example for Custom, which DrawPrimative does not build.
    /// </summary>
    private void AddObject() {
        if(primative == null) {
            return;
        }

        BaseObjectSettingsParameter BaseSettings = new BaseObjectSettingsParameter();

        // First pass chooses the settings class and a default description of the shape name plus
        // the number of objects of that logic type already in the scene, counted before the new
        // one exists; with two boxes present the text is "Box 2".
        switch(activeShape) {
            case PossibleShapes.Box:
            BaseSettings = new BoxSettingsParameter();
            BaseSettings.Type = "Box";
                BaseSettings.Description = activeShape.ToString() + " " + (FindObjectsOfType<BoxObjectLogic>() == null ? 0 : FindObjectsOfType<BoxObjectLogic>().Length).ToString();
            break;
            case PossibleShapes.ConstrBuilding:
            case PossibleShapes.LatticeSection:
            case PossibleShapes.Beam:
            case PossibleShapes.TiltUpPanel:
            BaseSettings = new WidthHeightLengthSettingsParameter();
            BaseSettings.Type = "Complex";
            BaseSettings.Description = activeShape.ToString() + " " + ((FindObjectsOfType<ComplexObjectLogic>() == null ? 0 : FindObjectsOfType<ComplexObjectLogic>().Length)).ToString();
            break;
            case PossibleShapes.ZCylinder:
            BaseSettings = new ZCylinderSettingsParameter();
            BaseSettings.Type = "ZCylinder";
            BaseSettings.Description = activeShape.ToString() + " " + ((FindObjectsOfType<ZCylinderObjectLogic>() == null ? 0 : FindObjectsOfType<ZCylinderObjectLogic>().Length)).ToString();
            break;
            case PossibleShapes.Cylinder:
            BaseSettings = new CylinderSettingsParameter();
            BaseSettings.Type = "Cylinder";
            BaseSettings.Description = activeShape.ToString() + " " + ((FindObjectsOfType<CylinderObjectLogic>() == null ? 0 : FindObjectsOfType<CylinderObjectLogic>().Length)).ToString();
            break;
            case PossibleShapes.Sphere:
            BaseSettings = new SphereSettingsParameter();
            BaseSettings.Type = "Sphere";
            BaseSettings.Description = activeShape.ToString() + " " + ((FindObjectsOfType<SphereObjectLogic>() == null ? 0 : FindObjectsOfType<SphereObjectLogic>().Length)).ToString();
            break;
            case PossibleShapes.Ground:
            BaseSettings = new GroundSettingsParameter();
            BaseSettings.Type = "Ground";
            BaseSettings.Description = activeShape.ToString() + " " + ((FindObjectsOfType<GroundObjectLogic>() == null ? 0 : FindObjectsOfType<GroundObjectLogic>().Length)).ToString();
            break;
        }

        // A release at the exact press position counts as a click, whatever DragUtil or the
        // cylinder and sphere branches set earlier.
        if(startMousePosition == Input.mousePosition) {
            wasMouseMoved = false;
        }
        // A click without movement gives a 10 x 10 x 10 foot object; otherwise the primitive's
        // scale is converted to feet, rounded and made positive, since dragging left or back
        // leaves a negative scale.
        Vector3 Size = new Vector3(10.0f, 10.0f, 10.0f);
        if(wasMouseMoved) {
            Size = MathUtil.RoundedSize(primative.transform.localScale.ToFeet());
            Size = new Vector3(Mathf.Abs(Size.x), Mathf.Abs(Size.y), Mathf.Abs(Size.z));
        }
        // The parent name comes from the primitive's parent, which is jobsite for every shape
        // DrawPrimative builds.
        BaseSettings.Parent = primative.transform.parent.gameObject.name;
        BaseSettings.ID = Utilities.AssignNewId();
        BaseSettings.strColor = "#808080";
        BaseSettings.Transparent = false;
        BaseSettings.Level = 0;

        // Position is rounded in feet and stored with Z negated, so the settings use the opposite
        // Z direction to the scene.
        Vector3 Position = MathUtil.RoundedPosition(primative.transform.position.ToFeet());
        BaseSettings.X = Position.x;
        BaseSettings.Y = Position.y;
        BaseSettings.Z = -Position.z;

        // Second pass fills shape-specific fields; for box-like shapes Y is set to half the height
        // so the stored centre puts the base on the ground, e.g. a 10-foot-tall box gets Y = 5.
        switch(activeShape) {
            case PossibleShapes.Box:
            (BaseSettings as BoxSettingsParameter).Length = Size.x;
            (BaseSettings as BoxSettingsParameter).Depth = Size.y;
            (BaseSettings as BoxSettingsParameter).Width = Size.z;
            (BaseSettings as BoxSettingsParameter).RotationX = primative.transform.localEulerAngles.x;
            (BaseSettings as BoxSettingsParameter).ShowDepth = false; (BaseSettings as BoxSettingsParameter).ShowLength = false; (BaseSettings as BoxSettingsParameter).ShowWidth = false;
            BaseSettings.Y = Size.y / 2.0f;
            break;
            // Beam and lattice take only their length from the drag; depth and width come from the
            // fixed defaults, and the counted description is replaced by a plain name.
            case PossibleShapes.Beam:
            (BaseSettings as WidthHeightLengthSettingsParameter).Length = Size.x;
            (BaseSettings as WidthHeightLengthSettingsParameter).Depth = beamDefaultSize.y;
            (BaseSettings as WidthHeightLengthSettingsParameter).Width = beamDefaultSize.z;
            (BaseSettings as WidthHeightLengthSettingsParameter).RotationX = primative.transform.localEulerAngles.x;
            (BaseSettings as WidthHeightLengthSettingsParameter).ShowDepth = false; (BaseSettings as WidthHeightLengthSettingsParameter).ShowLength = false; (BaseSettings as WidthHeightLengthSettingsParameter).ShowWidth = false;
            (BaseSettings as WidthHeightLengthSettingsParameter).SubType = 10;
            BaseSettings.Description = "Beam";
            BaseSettings.Y = Size.y / 2.0f;
            break;
            case PossibleShapes.LatticeSection:
            (BaseSettings as WidthHeightLengthSettingsParameter).Length = Size.x;
            (BaseSettings as WidthHeightLengthSettingsParameter).Depth = latticeDefaultSize.y;
            (BaseSettings as WidthHeightLengthSettingsParameter).Width = latticeDefaultSize.z;
            (BaseSettings as WidthHeightLengthSettingsParameter).RotationX = primative.transform.localEulerAngles.x;
            (BaseSettings as WidthHeightLengthSettingsParameter).ShowDepth = false; (BaseSettings as WidthHeightLengthSettingsParameter).ShowLength = false; (BaseSettings as WidthHeightLengthSettingsParameter).ShowWidth = false;
            (BaseSettings as WidthHeightLengthSettingsParameter).SubType = 6;
            BaseSettings.Description = "Lattice";
            BaseSettings.Y = Size.y / 2.0f;
            break;
            // A panel placed by a click uses panelDefaultSize converted to feet instead of the
            // 10-foot cube.
            case PossibleShapes.TiltUpPanel:
            if(!wasMouseMoved) {
                Size = panelDefaultSize.ToFeet();
            }
            (BaseSettings as WidthHeightLengthSettingsParameter).Length = Size.x;
            (BaseSettings as WidthHeightLengthSettingsParameter).Depth = Size.y;
            (BaseSettings as WidthHeightLengthSettingsParameter).Width = Size.z;
            (BaseSettings as WidthHeightLengthSettingsParameter).RotationX = primative.transform.localEulerAngles.x;
            (BaseSettings as WidthHeightLengthSettingsParameter).ShowDepth = false; (BaseSettings as WidthHeightLengthSettingsParameter).ShowLength = false; (BaseSettings as WidthHeightLengthSettingsParameter).ShowWidth = false;
            (BaseSettings as WidthHeightLengthSettingsParameter).SubType = 11;
            BaseSettings.Description = "Panel";
            BaseSettings.Y = Size.y / 2.0f;
            break;
            // A building keeps the counted description from the first pass.
            case PossibleShapes.ConstrBuilding:
            (BaseSettings as WidthHeightLengthSettingsParameter).Length = Size.x;
            (BaseSettings as WidthHeightLengthSettingsParameter).Depth = Size.y;
            (BaseSettings as WidthHeightLengthSettingsParameter).Width = Size.z;
            (BaseSettings as WidthHeightLengthSettingsParameter).RotationX = primative.transform.localEulerAngles.x;
            (BaseSettings as WidthHeightLengthSettingsParameter).ShowDepth = false; (BaseSettings as WidthHeightLengthSettingsParameter).ShowLength = false; (BaseSettings as WidthHeightLengthSettingsParameter).ShowWidth = false;
            (BaseSettings as WidthHeightLengthSettingsParameter).SubType = 4;
            BaseSettings.Y = Size.y / 2.0f;
            break;
            // Cylinder fields follow the Unity cylinder mesh, which is 2 units tall and 1 wide at
            // unit scale: Size is twice the Y scale and Radius half the X scale, so a scale of 4 x
            // 3 x 4 feet becomes radius 2 and size 6. A clicked Z cylinder is lifted by half its X
            // size, its radius, so it lies on the ground.
            case PossibleShapes.ZCylinder:
            if(!wasMouseMoved) {
                BaseSettings.Y = Position.y + Size.x / 2.0f;
            }
            (BaseSettings as ZCylinderSettingsParameter).Rotation = primative.transform.localEulerAngles.y;
            (BaseSettings as ZCylinderSettingsParameter).ShowSize = false; (BaseSettings as ZCylinderSettingsParameter).ShowDiameter = false;
            (BaseSettings as ZCylinderSettingsParameter).Size = Size.y * 2;
            (BaseSettings as ZCylinderSettingsParameter).Radius = Size.x / 2.0f;
            break;
            // An upright cylinder is stored with only its yaw; tilt and angle are zeroed.
            case PossibleShapes.Cylinder:
            (BaseSettings as CylinderSettingsParameter).Rotation = primative.transform.localEulerAngles.y;
            (BaseSettings as CylinderSettingsParameter).RotationX = 0;
            (BaseSettings as CylinderSettingsParameter).Angle = 0;
            (BaseSettings as CylinderSettingsParameter).ShowSize = false; (BaseSettings as CylinderSettingsParameter).ShowDiameter = false;
            (BaseSettings as CylinderSettingsParameter).Size = Size.y * 2;
            (BaseSettings as CylinderSettingsParameter).Radius = Size.x / 2.0f;
            break;
            // A clicked sphere is raised by half its size so it rests on the ground; a dragged one
            // keeps the Y of the primitive, which DrawPrimative already set to half its diameter.
            case PossibleShapes.Sphere:
            if(!wasMouseMoved) {
                BaseSettings.Y = Size.y / 2.0f;
            }
            (BaseSettings as SphereSettingsParameter).ShowDiameter = false;
            (BaseSettings as SphereSettingsParameter).Radius = Size.x / 2.0f;
            break;
            // A clicked ground gets a 30 x 0.1 x 30 foot slab. Its box fields are written through
            // a BoxSettingsParameter cast, so that cast must succeed for a
            // GroundSettingsParameter; placement goes into the origin and X, Y, Z are zeroed.
            case PossibleShapes.Ground:
            if(!wasMouseMoved) {
                Size = new Vector3(30, 0.1f, 30);
            }
            (BaseSettings as BoxSettingsParameter).Length = Size.x;
            (BaseSettings as BoxSettingsParameter).Depth = Size.y;
            (BaseSettings as BoxSettingsParameter).Width = Size.z;
            (BaseSettings as BoxSettingsParameter).RotationX = primative.transform.localEulerAngles.x;
            (BaseSettings as BoxSettingsParameter).ShowDepth = false; (BaseSettings as BoxSettingsParameter).ShowLength = false; (BaseSettings as BoxSettingsParameter).ShowWidth = false;
            (BaseSettings as GroundSettingsParameter).OriginX = Position.x;
            (BaseSettings as GroundSettingsParameter).OriginY = Position.y;
            (BaseSettings as GroundSettingsParameter).OriginZ = -Position.z;
            (BaseSettings as GroundSettingsParameter).X = 0;
            (BaseSettings as GroundSettingsParameter).Y = 0;
            (BaseSettings as GroundSettingsParameter).Z = 0;
            break;
        }

        // The command builds the real object, so the temporary primitive is destroyed once it has
        // run.
        AddObjectCommand command = new AddObjectCommand(BaseSettings);
        IXTELIXSingleton<Commander>.Instance.ExecuteCommand(command);
        Destroy(primative);

        // The new object is found by the name equal to its ID, so the command must create and name
        // it before returning; if it does not, temp is null and GetComponent throws.
        GameObject temp = GameObject.Find(BaseSettings.ID.ToString());
        mCurrentObjectLogic = temp.GetComponent<BasicObjectLogic>();
        // Without a server requirement the object goes to the web selection call and is not
        // finalized here; with one it is finalized at once, while activeShape is still set.
        if(!URILibrary.RequiresServer) {
            WebCallsUtil.SelectObject(temp);
        } else {
            FinalizeEditing();
        }
    }

    /// <summary>
    /// Completes a newly added object: ground first has its origin reset, then FinalizeObject
    /// reports it, and the current object is cleared. FinalizeObject picks its action from
    /// activeShape, so once Update has reset the tool to NONE no shape branch runs.
    /// </summary>
    public void FinalizeEditing() {
        if (activeShape == PossibleShapes.Ground && mCurrentObjectLogic != null)
        {
            int temp = -1;
            (mCurrentObjectLogic as GroundObjectLogic).ResetOrigin(temp);
        }

        FinalizeObject();

        mCurrentObjectLogic = null;
    }

    /// <summary>
    /// Reports the finished size of the current object through WebCallsUtil according to
    /// activeShape. Box and cylinder objects also get a primitive component added; building, beam,
    /// lattice and panel objects are reported under their own event name and then removed by
    /// FinalizeComplexObject, so they stay in the scene only until this point.
    /// </summary>
    void FinalizeObject() {
        if(mCurrentObjectLogic != null) {
            // This calls the ScalingEnded function.  The function was kept as an output of the other functions
            // and is just set directly here for caller identification purposes.
            mCurrentObjectLogic.Settings = mCurrentObjectLogic.Settings;

            switch(activeShape) {

                case PossibleShapes.Box:
                BoxSettingsParameter BoxSettings = mCurrentObjectLogic.Settings as BoxSettingsParameter;
                if(BoxSettings != null) {
                    WebCallsUtil.BoxScalingFinished(BoxSettings);
                }
                mCurrentObjectLogic.gameObject.AddComponent<CrppPrim_Box>();
                break;

                case PossibleShapes.ZCylinder:
                ZCylinderSettingsParameter ZCylinderSettings = mCurrentObjectLogic.Settings as ZCylinderSettingsParameter;
                if(ZCylinderSettings != null) {
                    WebCallsUtil.ZCylinderScalingFinished(ZCylinderSettings);
                }
                break;

                case PossibleShapes.Cylinder:
                CylinderSettingsParameter CylinderSettings = mCurrentObjectLogic.Settings as CylinderSettingsParameter;
                if(CylinderSettings != null) {
                    WebCallsUtil.CylinderScalingFinished(CylinderSettings);
                }
                mCurrentObjectLogic.gameObject.AddComponent<CrppPrim_Cylinder>();
                break;

                case PossibleShapes.Sphere:
                SphereSettingsParameter SphereSettings = mCurrentObjectLogic.Settings as SphereSettingsParameter;
                if(SphereSettings != null) {
                    WebCallsUtil.SphereScalingFinished(SphereSettings);
                }
                break;

                case PossibleShapes.Ground:
                GroundSettingsParameter GroundSettings = mCurrentObjectLogic.Settings as GroundSettingsParameter;
                if(GroundSettings != null) {
                    WebCallsUtil.GroundScalingFinished(GroundSettings);
                }
                break;

                case PossibleShapes.ConstrBuilding:
                WidthHeightLengthSettingsParameter BuildingSettings = mCurrentObjectLogic.Settings as WidthHeightLengthSettingsParameter;
                if(BuildingSettings != null) {
                    WebCallsUtil.BoxScalingFinished(BuildingSettings, "BuildingScalingFinished");
                    FinalizeComplexObject(BuildingSettings);
                }
                break;

                case PossibleShapes.Beam:
                WidthHeightLengthSettingsParameter BeamSettings = mCurrentObjectLogic.Settings as WidthHeightLengthSettingsParameter;
                if(BeamSettings != null) {
                    WebCallsUtil.BoxScalingFinished(BeamSettings, "BeamScalingFinished");
                    FinalizeComplexObject(BeamSettings);
                }
                break;

                case PossibleShapes.LatticeSection:
                WidthHeightLengthSettingsParameter LatticeSettings = mCurrentObjectLogic.Settings as WidthHeightLengthSettingsParameter;
                if(LatticeSettings != null) {
                    WebCallsUtil.BoxScalingFinished(LatticeSettings, "LatticeScalingFinished");
                    FinalizeComplexObject(LatticeSettings);
                }
                break;

                case PossibleShapes.TiltUpPanel:
                WidthHeightLengthSettingsParameter PanelSettings = mCurrentObjectLogic.Settings as WidthHeightLengthSettingsParameter;
                if(PanelSettings != null) {
                    WebCallsUtil.BoxScalingFinished(PanelSettings, "PanelScalingFinished");
                    FinalizeComplexObject(PanelSettings);
                }
                break;

            }
        }
    }

    /// <summary>
    /// Undoes the add through a RemoveObjectCommand, then destroys the object's GameObject if it is
    /// still there.
    /// </summary>
    void FinalizeComplexObject(WidthHeightLengthSettingsParameter BoxSettings) {
        RemoveObjectCommand removeCommand = new RemoveObjectCommand(BoxSettings);
        IXTELIXSingleton<Commander>.Instance.ExecuteCommand(removeCommand);
        if (mCurrentObjectLogic != null)
        {
            if (mCurrentObjectLogic.gameObject != null)
            {
                Destroy(mCurrentObjectLogic.gameObject);
            }
        }
    }

    /// <summary>
    /// Called every frame while the button is held. Most shapes add this frame's world drag delta
    /// to the current scale and place the centre at the start point plus half the scale, so the
    /// start corner stays fixed: with start x = 2 and accumulated scale x = -4, the centre is at x
    /// = 0 and the shape spans 2 to -2. Cylinders and spheres instead take their diameter from
    /// screen distance.
    /// </summary>
    void DrawPrimative() {
        endMousePosition = Input.mousePosition;

        switch(activeShape) {
            default:
            break;
            case PossibleShapes.Box:
            case PossibleShapes.ConstrBuilding:
            // The cube is created on the first held frame; SetCommonPrimativeProperties gives it
            // its start scale from AdjustGhost, which is zero because the ghost was destroyed on
            // the press frame, so growth starts from nothing.
            if(primative == null) {
                primative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                SetCommonPrimativeProperties();
            }

            Vector3 tempBox = primative.transform.localScale;
            Vector3 scaleBox = DragSize();
            // Fixed height, with Y at half of it so the base sits at zero.
            float heightBox = 3.05f;
            Vector3 defaultScaleBox = new Vector3(tempBox.x + scaleBox.x, heightBox, tempBox.z + scaleBox.z);
            primative.transform.localScale = defaultScaleBox;
            primative.transform.position = new Vector3(startPos.x + defaultScaleBox.x / 2.0f, heightBox / 2.0f, startPos.z + defaultScaleBox.z / 2.0f);
            break;

            case PossibleShapes.Beam:
            if(primative == null) {
                primative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                SetCommonPrimativeProperties();
            }

            Vector3 tempBeam = primative.transform.localScale;
            Vector3 scaleBeam = DragSize();
            // Only the length follows the drag; depth and width stay at the beam defaults
            // converted with ToMeters.
            Vector3 defaultScaleBeam = new Vector3(tempBeam.x + scaleBeam.x, beamDefaultSize.ToMeters().y, beamDefaultSize.ToMeters().z);
            primative.transform.localScale = defaultScaleBeam;
            primative.transform.position = new Vector3(startPos.x + defaultScaleBeam.x / 2.0f, 1, startPos.z + defaultScaleBeam.z / 2.0f);
            break;

            case PossibleShapes.LatticeSection:
            if(primative == null) {
                primative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                SetCommonPrimativeProperties();
            }

            Vector3 tempLattice = primative.transform.localScale;
            Vector3 scaleLattice = DragSize();
            // As for beams, with the lattice defaults for depth and width.
            Vector3 defaultScaleLattice = new Vector3(tempLattice.x + scaleLattice.x, latticeDefaultSize.ToMeters().y, latticeDefaultSize.ToMeters().z);
            primative.transform.localScale = defaultScaleLattice;
            primative.transform.position = new Vector3(startPos.x + defaultScaleLattice.x / 2.0f, 1, startPos.z + defaultScaleLattice.z / 2.0f);
            break;

            case PossibleShapes.ZCylinder:
            // Lays the cylinder on its side: 90 degrees about X puts its long axis along world Z
            // for front or back facing, and the extra 90 about Y puts it along world X otherwise.
            if(primative == null) {
                primative = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
                primative.GetComponent<MeshRenderer>().material.color = Color.grey;
                primative.transform.position = startPos;
                prevWorldPosition = startPos;
                if(CameraDirection.GetFacing() == CameraDirection.Direction.FACE_FRONT || CameraDirection.GetFacing() == CameraDirection.Direction.FACE_BACK) {
                    primative.transform.localEulerAngles = new Vector3(90, 0 , 0);
                } else {
                    primative.transform.localEulerAngles = new Vector3(90, 90, 0);
                }
                primative.transform.SetParent(jobsite);
                startPos = primative.transform.localPosition;
                primative.transform.localScale = AdjustGhost();
                // Its collider is removed, as SetCommonPrimativeProperties does for other shapes.
                Destroy(primative.GetComponent<Collider>());
            }

            // ROTATE ORIENTATION BASED ON CAMERA DIRECTION
            Vector3 tempZCylinder = primative.transform.localScale;
            Vector3 scaleZCylinder = DragSize();
            // Local Y is the cylinder's length and the mesh is 2 units long per unit of scale, so
            // half the drag along the long axis is added; the other drag component widens X and Z
            // equally as the diameter. The centre is placed half a length (scale.y) and half a
            // diameter from the start, so one end and one side stay there, and raised by the
            // radius to lie on the ground.
            float heightZ = tempZCylinder.y + scaleZCylinder.x / 2;
            if(CameraDirection.GetFacing() == CameraDirection.Direction.FACE_FRONT || CameraDirection.GetFacing() == CameraDirection.Direction.FACE_BACK) {
                heightZ = tempZCylinder.y + scaleZCylinder.z / 2;
                Vector3 defaultScaleZCylinder = new Vector3(tempZCylinder.x + scaleZCylinder.x, heightZ, tempZCylinder.z + scaleZCylinder.x);
                primative.transform.localScale = defaultScaleZCylinder;
                primative.transform.position = new Vector3(startPos.x + defaultScaleZCylinder.x / 2, startPos.y + Mathf.Abs(defaultScaleZCylinder.x / 2), startPos.z + defaultScaleZCylinder.y);
            } else {
                Vector3 defaultScaleZCylinder = new Vector3(tempZCylinder.x + scaleZCylinder.z, heightZ, tempZCylinder.z + scaleZCylinder.z);
                primative.transform.localScale = defaultScaleZCylinder;
                primative.transform.position = new Vector3(startPos.x + defaultScaleZCylinder.y, startPos.y + Mathf.Abs(defaultScaleZCylinder.x / 2), startPos.z + defaultScaleZCylinder.z / 2);
            }
            break;

            case PossibleShapes.Cylinder:
            if(primative == null) {
                primative = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
                primative.GetComponent<MeshRenderer>().material.color = Color.grey;
                primative.transform.position = startPos;
                primative.transform.SetParent(jobsite);
                primative.transform.localScale = AdjustGhost();
                // Marked as moved on creation; AddObject still clears this if the mouse ends where
                // it was pressed.
                wasMouseMoved = true;
            }
            // Diameter grows with screen distance from the press point, at least 1; with Y scale
            // 3.05 the mesh is 6.1 tall, so placing its centre at 3.05 puts the base at zero.
            float scaleCylinder = Vector3.Distance(startMousePosition, endMousePosition) / drawingSpeed;
            if(scaleCylinder < 1) { scaleCylinder = 1; }
            float heightCylinder = 3.05f;
            primative.transform.localScale = new Vector3(scaleCylinder, heightCylinder, scaleCylinder);
            Vector3 positionCylinder = primative.transform.position;
            primative.transform.position = new Vector3(positionCylinder.x, heightCylinder, positionCylinder.z);
            break;

            case PossibleShapes.Sphere:
            if(primative == null) {
                primative = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                SetCommonPrimativeProperties();
                primative.transform.localScale = Vector3.one;
                wasMouseMoved = true;
            }
            // Same screen-distance rule as the cylinder; Y is half the diameter so the sphere
            // touches the ground. A 30-pixel drag gives scale 2 and Y 1, and anything under 15
            // pixels stays at 1.
            float scaleSphere = Vector3.Distance(startMousePosition, endMousePosition) / drawingSpeed;
            if(scaleSphere < 1) { scaleSphere = 1; }
            primative.transform.localScale = new Vector3(scaleSphere, scaleSphere, scaleSphere);
            Vector3 positionSphere = primative.transform.position;
            primative.transform.position = new Vector3(positionSphere.x, scaleSphere / 2, positionSphere.z);
            break;

            case PossibleShapes.Ground:
            case PossibleShapes.TiltUpPanel:
            if(primative == null) {
                primative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                SetCommonPrimativeProperties();
            }

            Vector3 tempGround = primative.transform.localScale;
            Vector3 scaleGround = DragSize();
            // Ground and panels are drawn as flat 0.1-thick slabs at Y zero, so a dragged panel
            // keeps that thickness.
            Vector3 defaultScaleGround = new Vector3(tempGround.x + scaleGround.x, 0.1f, tempGround.z + scaleGround.z);
            primative.transform.localScale = defaultScaleGround;
            primative.transform.position = new Vector3(startPos.x + defaultScaleGround.x / 2.0f, 0f, startPos.z + defaultScaleGround.z / 2.0f);
            break;

            case PossibleShapes.CUSTOM_BY_NAME:
            break;

            case PossibleShapes.Rope:
            break;

            case PossibleShapes.Text:

            break;
        }
    }

    /// <summary>
    /// Shared setup for cube and sphere primitives. prevWorldPosition is seeded with the world
    /// start point before parenting, so the first DragSize delta is measured from the click;
    /// startPos is then re-read as the local position under jobsite.
    /// </summary>
    void SetCommonPrimativeProperties() {
        Destroy(primative.GetComponent<Collider>());

        primative.GetComponent<MeshRenderer>().material.color = Color.grey;
        primative.transform.position = startPos;
        prevWorldPosition = startPos;
        primative.transform.SetParent(jobsite);
        startPos = primative.transform.localPosition;
        primative.transform.localScale = AdjustGhost();
    }

    /// <summary>
    /// Creates the preview on the first frame a tool is active and moves it with the cursor
    /// afterwards. Most shapes use a cube whose corner tracks the cursor; cylinders, spheres and
    /// ground differ only in mesh, fixed offsets or flattening.
    /// </summary>
    void DrawGhostPrimative() {
        switch(activeShape) {
            default:
                if(ghostPrimative == null) {
                    ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    SetCommonGhostProperties();
                } else {
                    UpdateGhostPosition();
                }
            break;

            case PossibleShapes.Custom:
                if(ghostPrimative == null) {
                    ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                    SetCommonGhostProperties();
                } else {
                    UpdateGhostPosition();
                }
            break;

            case PossibleShapes.ZCylinder:
            if(ghostPrimative == null) {
                ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
                SetCommonGhostProperties();
                // Oriented like the drawn Z cylinder, so the preview matches what a drag will
                // produce.
                if(CameraDirection.GetFacing() == CameraDirection.Direction.FACE_FRONT || CameraDirection.GetFacing() == CameraDirection.Direction.FACE_BACK) {
                    ghostPrimative.transform.localEulerAngles = new Vector3(90, 0, 0);
                } else {
                    ghostPrimative.transform.localEulerAngles = new Vector3(90, 90, 0);
                }
            } else {
                // Each facing shifts the lying cylinder by fixed half-unit and one-unit offsets
                // instead of using AdjustGhost.
                Vector3 WorldPosition = FindWorldPosition();
                if(CameraDirection.GetFacing() == CameraDirection.Direction.FACE_FRONT) {
                    ghostPrimative.transform.position = new Vector3(WorldPosition.x - 0.5f, 0.5f, WorldPosition.z - 1);
                } else if(CameraDirection.GetFacing() == CameraDirection.Direction.FACE_BACK) {
                    ghostPrimative.transform.position = new Vector3(WorldPosition.x + 0.5f, 0.5f, WorldPosition.z + 1);
                } else if(CameraDirection.GetFacing() == CameraDirection.Direction.FACE_LEFT) {
                    ghostPrimative.transform.position = new Vector3(WorldPosition.x - 1, 0.5f, WorldPosition.z + 0.5f);
                } else if(CameraDirection.GetFacing() == CameraDirection.Direction.FACE_RIGHT) {
                    ghostPrimative.transform.position = new Vector3(WorldPosition.x + 1, 0.5f, WorldPosition.z - 0.5f);
                }
            }
            break;

            case PossibleShapes.Cylinder:
            if(ghostPrimative == null) {
                ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
                SetCommonGhostProperties();
            } else {
                Vector3 WorldPosition = FindWorldPosition();
                ghostPrimative.transform.position = new Vector3(WorldPosition.x, 1, WorldPosition.z);
            }
            break;

            case PossibleShapes.Sphere:
            if(ghostPrimative == null) {
                ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                SetCommonGhostProperties();
            } else {
                Vector3 WorldPosition = FindWorldPosition();
                ghostPrimative.transform.position = new Vector3(WorldPosition.x - 0.5f, 1, WorldPosition.z - 0.5f);
            }
            break;

            case PossibleShapes.Ground:
            if(ghostPrimative == null) {
                ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                SetCommonGhostProperties();
            } else {
                UpdateGhostPosition();
                // Flattened on each frame after the first so the preview matches the ground slab.
                Vector3 Size = new Vector3(1.0f, 0.1f, 1.0f);
                ghostPrimative.transform.localScale = Size;
            }
            break;

            case PossibleShapes.CUSTOM_BY_NAME:
            if(ghostPrimative == null) {
                ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                SetCommonGhostProperties();
            } else {
                UpdateGhostPosition();
            }
            break;

            case PossibleShapes.Rope:
            if(ghostPrimative == null) {
                ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                SetCommonGhostProperties();
            } else {
                UpdateGhostPosition();
            }
            break;

            case PossibleShapes.Text:
            if(ghostPrimative == null) {
                ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                SetCommonGhostProperties();
            } else {
                UpdateGhostPosition();
            }
            break;
        }
    }

    /// <summary>
    /// Makes the ghost translucent blue at 30% alpha and puts it at the cursor shifted by half its
    /// scale; the first frame sits at height 1, later frames at 0.5 through UpdateGhostPosition.
    /// </summary>
    void SetCommonGhostProperties() {
        StandardShaderUtils.ChangeRenderMode(ghostPrimative.GetComponent<MeshRenderer>().material, StandardShaderUtils.BlendMode.Transparent);
        ghostPrimative.GetComponent<MeshRenderer>().material.color = new Color(Color.blue.r, Color.blue.g, Color.blue.b, 0.3f);
        Vector3 WorldPosition = FindWorldPosition();
        ghostPrimative.transform.position = new Vector3(WorldPosition.x + AdjustGhost().x, 1.0f, WorldPosition.z + AdjustGhost().z);
    }

    /// <summary>
    /// For the unit cube preview, height 0.5 puts its base on the ground.
    /// </summary>
    void UpdateGhostPosition() {
        Vector3 WorldPosition = FindWorldPosition();
        ghostPrimative.transform.position = new Vector3(WorldPosition.x + AdjustGhost().x, 0.5f, WorldPosition.z + AdjustGhost().z);
    }

    /// <summary>
    /// Returns half the ghost's X and Z scale with signs chosen by camera facing, so adding it to
    /// the cursor point puts a corner of the ghost at the cursor; facing front with scale 1 gives
    /// (-0.5, 1, -0.5). Returns zero when there is no ghost or the facing matches none of the four
    /// cases; the Y of 1 only matters where the result is used as a scale.
    /// </summary>
    public Vector3 AdjustGhost() {
        if(ghostPrimative != null) {
            Vector3 scale = ghostPrimative.transform.localScale;
            if(CameraDirection.GetFacing() == CameraDirection.Direction.FACE_FRONT) {
                return new Vector3(-scale.x / 2, 1, -scale.z / 2);
            } else if(CameraDirection.GetFacing() == CameraDirection.Direction.FACE_BACK) {
                return new Vector3(scale.x / 2, 1, scale.z / 2);
            } else if(CameraDirection.GetFacing() == CameraDirection.Direction.FACE_LEFT) {
                return new Vector3(-scale.x / 2, 1, scale.z / 2);
            } else if(CameraDirection.GetFacing() == CameraDirection.Direction.FACE_RIGHT) {
                return new Vector3(scale.x / 2, 1, -scale.z / 2);
            }
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Casts a ray from the mouse through the scene camera, cached on first use, up to 5000 units
    /// and returns the first hit on the object named BaseTerrain, flattened to Y zero, also
    /// recording the mouse position in DragUtil's mousePos. With no terrain hit it returns (999,
    /// 999, 999).
    /// </summary>
    public Vector3 FindWorldPosition() {
        if(cam == null) {
            cam = IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera;
        }
        RaycastHit[] hits;
        hits = Physics.RaycastAll(cam.ScreenPointToRay(Input.mousePosition), 5000.0f);

        for(int i = 0; i < hits.Length; ++i) {
            if(hits[i].collider.gameObject.name == "BaseTerrain") {
                mousePos = Input.mousePosition;
                return new Vector3(hits[i].point.x, 0.0f, hits[i].point.z);
            }
        }

        return new Vector3(999.0f, 999.0f, 999.0f);
    }

    /// <summary>
    /// Only when DragUtil reports a drag in some direction does this return the world movement
    /// since the previous sample and move the sample point forward; otherwise it returns zero and
    /// leaves prevWorldPosition alone, so that movement is counted in a later delta.
    /// </summary>
    public Vector3 DragSize() {
        if(IsDragDown() || IsDragUp() || IsDragLeft() || IsDragRight()) {
            Vector3 currentPosition = FindWorldPosition();
            Vector3 tempSize = currentPosition - prevWorldPosition;
            prevWorldPosition = currentPosition;
            return tempSize;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Selects the Custom tool without a button, so nothing is tinted; calling it again while
    /// Custom is active switches the tool off. Custom only shows a ghost, since DrawPrimative
    /// builds nothing for it.
    /// </summary>
    public void Send3DCommand() {
        SetDrawState(PossibleShapes.Custom, null);
    }

    /// <summary>
    /// This and the next three methods forward an event name to WebCallsUtil.ExternalCall and draw
    /// nothing here.
    /// </summary>
    public void SendTextObjectCommand() {
        WebCallsUtil.ExternalCall("TextObjectAdded");
    }

    public void SendRopeCommand() {
        WebCallsUtil.ExternalCall("RopeObjectAdded");
    }

    public void SendImageCommand() {
        WebCallsUtil.ExternalCall("GroundImageObjectAdded");
    }

    public void SendSlingCommand() {
        WebCallsUtil.ExternalCall("DesignSlingObjectAdded");
    }
}
