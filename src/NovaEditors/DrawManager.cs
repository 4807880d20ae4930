/*
 * Lets the user draw primitive shapes onto the jobsite with the left mouse button and turns each
 * finished drawing into an added scene object. A shape is chosen through SetDrawState or
 * SetDrawStateNova, which toggle activeShape and paint the chosen button red. While a shape is
 * active and nothing is being drawn, Update keeps a translucent ghost under the cursor on the
 * BaseTerrain. A press outside the UI starts a draw, each held frame grows a grey primitive
 * through DrawPrimative and DragSize, and the release in the _RiggingDesigner sub-app calls
 * AddObject to build settings and run an AddObjectCommand. FinalizeEditing then reports the new
 * object's settings through WebCallsUtil, either at once or when called later, and removes the
 * local copy of complex shapes.
 */
using Nova;
using System.Runtime.CompilerServices;
using System;
using UnityEngine;
using UnityEngine.UI;
using NovaSamples.UIControls;
using Button = UnityEngine.UI.Button;
using Object = UnityEngine.Object;

namespace NovaEditors
{
    /// <summary>
    /// Builds on DragUtil, whose drag-direction tests and the inherited wasMouseMoved, mousePos and
    /// mouseDragBuffer fields are used throughout.
    /// </summary>
    public class DrawManager : DragUtil
    {
        [Header("Selection")]
        public PossibleShapes activeShape = PossibleShapes.NONE;

        [Header("GameObjects")]
        public Transform jobsite;

        /// <summary>
        /// Fetched on first use inside FindWorldPosition and then reused.
        /// </summary>
        Camera cam;
        /// <summary>
        /// Set to the terrain hit point at the press. For most shapes SetCommonPrimativeProperties
        /// then replaces it with the primitive's local position under jobsite. The Cylinder branch
        /// leaves it as the world point.
        /// </summary>
        Vector3 startPos;
        /// <summary>
        /// Screen positions at the press and on the latest held frame. AddObject compares the press
        /// position with the release position, and the Cylinder and Sphere branches turn the
        /// distance between them into Span.
        /// </summary>
        Vector3 startMousePosition;
        Vector3 endMousePosition;

        /// <summary>
        /// Divisor that turns a screen-pixel distance into Span. For example, 90 pixels / 15 = 6.
        /// </summary>
        private float drawingSpeed = 15f;

        /// <summary>
        /// primative is the object being drawn. ghostPrimative is only the cursor preview,
        /// destroyed at the press and recreated once drawing ends.
        /// </summary>
        GameObject primative;
        GameObject ghostPrimative;

        /// <summary>
        /// Saved by AddObject so that a later FinalizeEditing call still knows which object and
        /// shape to report after activeShape has been reset.
        /// </summary>
        BasicObjectLogic mCurrentObjectLogic;
        private PossibleShapes mCurrentShape = PossibleShapes.NONE;

        /// <summary>
        /// Defaults for shapes whose size is partly fixed. The panel size is used only for an
        /// unmoved click, through ToFeet. The beam and lattice y and z set the preview through
        /// ToMeters and the settings' Depth and Width unconverted.
        /// </summary>
        private Vector3 panelDefaultSize = new Vector3(6.096f, 0.229f, 4.572f);
        private Vector3 beamDefaultSize = new Vector3(3.658f, 5f, 5f);
        private Vector3 latticeDefaultSize = new Vector3(15f, 5f, 5f);

        /// <summary>
        /// True from an accepted press until the release or a state change. It stops the ghost from
        /// being redrawn during a draw.
        /// </summary>
        private bool bDrawingObject;
        /// <summary>
        /// Set at every press and checked in the same frame to decide whether a draw may start.
        /// </summary>
        private bool bMouseOverUI;
        /// <summary>
        /// The world point from which DragSize measures the next increment. It is reset to the
        /// press point whenever a primitive is created.
        /// </summary>
        private Vector3 prevWorldPosition;

        [Header("Buttons")]
        public NovaSamples.UIControls.Button activeNovaBtn;
        /// <summary>
        /// Only one of these two button kinds is used per draw, depending on which setter started
        /// it.
        /// </summary>
        public UnityEngine.UI.Button activeBtn;
        /// <summary>
        /// Colours of the current button from before it was painted red, shared by both setters.
        /// The Nova path reads and writes only the normal, highlighted and pressed entries.
        /// </summary>
        UnityEngine.UI.ColorBlock defaultColors;

        CameraDirection cameraDirection;
        /// <summary>
        /// Looks the CameraDirection up in the scene on each access until one is found, then keeps
        /// it.
        /// </summary>
        private CameraDirection CameraDirection
        {
            get
            {
                if (cameraDirection == null)
                {
                    cameraDirection = FindAnyObjectByType<CameraDirection>();
                }

                return cameraDirection;
            }
        }

        public void Start()
        {
            // Sets the inherited drag buffer before any drag test in DragSize runs.
            mouseDragBuffer = 1.0f;
        }

        /// <summary>
        /// Toggles draw mode for a Nova button. Choosing the active shape again, or NONE, switches
        /// drawing off. Any other shape switches it on. The old button's colours are always
        /// restored first, and any ghost is removed.
        /// </summary>
        public void SetDrawStateNova(PossibleShapes newShape, NovaSamples.UIControls.Button newActiveButton)
        {
            // Cancels a draw in progress so Update won't keep growing a primitive for the old
            // shape.
            bDrawingObject = false;

            // Must run before defaultColors is overwritten below, or the old button could not get
            // its colours back.
            if (activeNovaBtn != null)
            {
                activeNovaBtn.BackgroundColor = defaultColors.normalColor;
                activeNovaBtn.HoveredColor = defaultColors.highlightedColor;
                activeNovaBtn.PressedColor = defaultColors.pressedColor;
            }

            activeNovaBtn = newActiveButton;
            // newActiveButton may be null, as when a draw began from Send3DCommand, and then no
            // colours are saved. Update passes the current one back in to end a draw.
            if (newActiveButton != null)
            {
                defaultColors.normalColor = newActiveButton.BackgroundColor;
                defaultColors.highlightedColor = newActiveButton.HoveredColor;
                defaultColors.pressedColor = newActiveButton.PressedColor;
            }

            // Example: with activeShape Box, passing Box again falls to the else branch and sets
            // NONE, which is how a second click on the same button ends draw mode.
            if (activeShape != newShape && newShape != PossibleShapes.NONE)
            {
                activeShape = newShape;

                activeNovaBtn.BackgroundColor = Color.red;
                activeNovaBtn.DefaultColor = Color.red;
                activeNovaBtn.HoveredColor = Color.red;
                activeNovaBtn.PressedColor = Color.red;
            }
            else
            {
                activeShape = PossibleShapes.NONE;
            }

            // A ghost is created only when the field is empty, so it has to be destroyed here for
            // the next Update to build one that matches the new shape.
            if (ghostPrimative != null)
            {
                Destroy(ghostPrimative);
            }

        }
        /// <summary>
        /// Same toggle as SetDrawStateNova for a UnityEngine.UI button, saving and restoring the
        /// whole ColorBlock. A null button, as Send3DCommand passes, only changes the shape.
        /// </summary>
        public void SetDrawState(PossibleShapes newShape, Button newActiveButton)
        {
            bDrawingObject = false;
            if (activeBtn != null)
            {
                activeBtn.colors = defaultColors;
            }

            activeBtn = newActiveButton;
            if (activeBtn != null)
            {
                defaultColors = activeBtn.colors;
            }
            // Only the normal, highlighted and selected colours turn red; the pressed colour keeps
            // its saved value.
            if (activeShape != newShape && newShape != PossibleShapes.NONE)
            {
                activeShape = newShape;

                if (activeBtn != null)
                {
                    UnityEngine.UI.ColorBlock drawColors = activeBtn.colors;
                    drawColors.normalColor = Color.red;
                    drawColors.highlightedColor = Color.red;
                    drawColors.selectedColor = Color.red;
                    activeBtn.colors = drawColors;
                }
            }
            else
            {
                activeShape = PossibleShapes.NONE;
            }

            if (ghostPrimative != null)
            {
                Destroy(ghostPrimative);
            }
        }

        /// <summary>
        /// Runs the draw state machine each frame: ghost while idle, start on press, grow while
        /// held, add on release. The else-if chain means a press frame never also grows the
        /// primitive.
        /// </summary>
        private void Update()
        {
            // With no active shape, only the clean-up below can run.
            if (activeShape != PossibleShapes.NONE)
            {
                // The ghost follows the cursor only between draws.
                if (bDrawingObject == false)
                {
                    DrawGhostPrimative();
                }
                // This branch also runs when the press lands on UI. It removes the ghost, clears
                // the moved flag and notes whether the press is on the UI, where no draw starts.
                if (Input.GetMouseButtonDown(0))
                {
                    // The ghost is removed on every press, so it is gone even when the press lands
                    // on UI.
                    if (ghostPrimative != null)
                    {
                        Destroy(ghostPrimative);
                    }


                    wasMouseMoved = false;
                    // This result is kept until the next press and decides in the following check
                    // whether the press starts a draw.
                    bMouseOverUI = InputManager.MouseOverVisibleUIObject();
                }
                if (Input.GetMouseButtonDown(0) && !bMouseOverUI)
                {
                    if (ghostPrimative != null)
                    {
                        Destroy(ghostPrimative);
                    }
                    // If the cursor misses the BaseTerrain, FindWorldPosition returns (999, 999,
                    // 999) and the draw starts from that point.
                    startPos = FindWorldPosition();
                    startMousePosition = Input.mousePosition;
                    bDrawingObject = true;
                    // Scene input is blocked and selection is disabled while the draw runs. The
                    // release branch sets both back.
                    IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = bDrawingObject;
                    IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = false;
                }
                else if (Input.GetMouseButton(0) && bDrawingObject)
                {
                    // Called every held frame. It creates the primitive on the first call and
                    // grows it afterwards.
                    DrawPrimative();
                }
                else if (Input.GetMouseButtonUp(0) && bDrawingObject)
                {
                    // Only the _RiggingDesigner sub-app turns the drawing into an object; in any
                    // other sub-app no command is issued.
                    if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._RiggingDesigner)
                    {
                        AddObject();
                    }
                    // Cleared so that the next draw's first DrawPrimative call creates a new
                    // primitive.
                    primative = null;

                    // Passing NONE ends draw mode after a single shape. Passing the current Nova
                    // button back restores its colours and saves them again unchanged.
                    SetDrawStateNova(PossibleShapes.NONE, activeNovaBtn);
                    bDrawingObject = false;
                    // Writes the now-false flag, which lifts the input block set at the press.
                    IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = bDrawingObject;
                    IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = true;
                }

            }
            else
            {
                // Handles activeShape becoming NONE while the drawing flag is still set, for
                // example through the public field, by clearing the flag and allowing selection
                // again.
                if (activeShape == PossibleShapes.NONE && bDrawingObject == true)
                {
                    bDrawingObject = false;
                    IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = true;
                }
            }
        }

        /// <summary>
        /// Lowers id until no direct jobsite child uses it as its name. For children named "New
        /// Game Object", the first grandchild's name is checked instead. Each match decrements id
        /// and rescans from the start. Example: children named 5 and 4 turn id 5 into 4 and then 3.
        /// After a nested scan returns, the outer loop keeps comparing the remaining children with
        /// the updated id.
        /// </summary>
        private void SearchJobsiteObstructions(ref int id)
        {
            foreach (Transform t in jobsite)
            {
                //if the new shape occupies the same space as another object then change its id to the unit that it occupies so we can search all object hierarchies later if neccessary
                if (t.name == "New Game Object")
                {
                    // Checks childCount before GetChild(0), so children with no children are
                    // skipped.
                    if (t.childCount > 0 && t.transform.GetChild(0) != null && t.transform.GetChild(0).name == id.ToString())
                    {
                        // Parsing the name gives back the same value as id, because the names were
                        // just found equal; the decrement that follows makes the actual change.
                        id = int.Parse(t.transform.GetChild(0).name);
                        id--;
                        SearchJobsiteObstructions(ref id);
                    }
                }
                else
                {
                    if (t.name == id.ToString())
                    {
                        id = int.Parse(t.name);
                        id--;
                        SearchJobsiteObstructions(ref id);
                    }
                }
            }
        }

        /// <summary>
        /// Returns type unchanged; count has no effect on the result.
        /// </summary>
        string AssignNewDescription(string type, int count)
        {
            return type;
        }

        /// <summary>
        /// Turns the finished preview into settings, runs an AddObjectCommand, and destroys the
        /// preview. It then finds the created object by its ID and either selects it through
        /// WebCallsUtil or finalizes it at once, depending on URILibrary.RequiresServer.
        /// </summary>
        private void AddObject()
        {
            // DrawPrimative creates nothing for Rope, Text, Custom or other unlisted shapes, so
            // for those the method stops here and never builds settings from the base type.
            if (primative == null)
            {
                return;
            }

            // First Create the BaseObjectSettings to be used in the Command.
            BaseObjectSettingsParameter newSettings = new BaseObjectSettingsParameter();

            // Determine which type of Setting Paramater to create.
            switch (activeShape)
            {
                // Description joins the shape name with the number of existing BoxObjectLogic
                // components. For example, three boxes give "Box 3". The other cases count their
                // own logic type the same way.
                case PossibleShapes.Box:
                    newSettings = new BoxSettingsParameter();
                    newSettings.Type = "Box";
                    newSettings.Description = activeShape.ToString() + " " + (FindObjectsOfType<BoxObjectLogic>() == null ? 0 : FindObjectsOfType<BoxObjectLogic>().Length);
                    break;
                // These four shapes share WidthHeightLengthSettingsParameter and one count of
                // ComplexObjectLogic. Beam, LatticeSection and TiltUpPanel later overwrite
                // Description with a fixed word; ConstrBuilding keeps the counted one.
                case PossibleShapes.ConstrBuilding:
                case PossibleShapes.LatticeSection:
                case PossibleShapes.Beam:
                case PossibleShapes.TiltUpPanel:
                    newSettings = new WidthHeightLengthSettingsParameter();
                    newSettings.Type = "Complex";
                    newSettings.Description = activeShape.ToString() + " " + (FindObjectsOfType<ComplexObjectLogic>() == null ? 0 : FindObjectsOfType<ComplexObjectLogic>().Length);
                    break;
                case PossibleShapes.ZCylinder:
                    newSettings = new ZCylinderSettingsParameter();
                    newSettings.Type = "ZCylinder";
                    newSettings.Description = activeShape.ToString() + " " + (FindObjectsOfType<ZCylinderObjectLogic>() == null ? 0 : FindObjectsOfType<ZCylinderObjectLogic>().Length);
                    break;
                case PossibleShapes.Cylinder:
                    newSettings = new CylinderSettingsParameter();
                    newSettings.Type = "Cylinder";
                    newSettings.Description = activeShape.ToString() + " " + (FindObjectsOfType<CylinderObjectLogic>() == null ? 0 : FindObjectsOfType<CylinderObjectLogic>().Length);
                    break;
                case PossibleShapes.Sphere:
                    newSettings = new SphereSettingsParameter();
                    newSettings.Type = "Sphere";
                    newSettings.Description = activeShape.ToString() + " " + (FindObjectsOfType<SphereObjectLogic>() == null ? 0 : FindObjectsOfType<SphereObjectLogic>().Length);
                    break;
                // The Ground settings are later filled through both BoxSettingsParameter and
                // GroundSettingsParameter casts.
                case PossibleShapes.Ground:
                    newSettings = new GroundSettingsParameter();
                    newSettings.Type = "Ground";
                    newSettings.Description = activeShape.ToString() + " " + (FindObjectsOfType<GroundObjectLogic>() == null ? 0 : FindObjectsOfType<GroundObjectLogic>().Length);
                    break;
            }

            // A press and release at the same screen point count as unmoved even if a drag was
            // flagged. This matters for Cylinder and Sphere, which set wasMouseMoved to true when
            // their primitive is created.
            if (startMousePosition == Input.mousePosition)
            {
                wasMouseMoved = false;
            }

            // Size used for an unmoved click. TiltUpPanel and Ground replace it with their own
            // defaults below.
            Vector3 scale = new Vector3(10f, 10f, 10f);
            if (wasMouseMoved)
            {
                // The preview scale goes through ToFeet and RoundedSize, and Abs then removes the
                // sign. Dragging left or down makes the scale negative, for example x = -4 becomes
                // 4.
                scale = MathUtil.RoundedSize(primative.transform.localScale.ToFeet());

                scale = new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z));
            }

            // Parent name as seen in the scene; drawn primitives are parented to jobsite, so this
            // is normally its name.
            newSettings.Parent = primative.transform.parent.gameObject.name;

            // Gets the ID for the Object.
            newSettings.ID = Utilities.AssignNewId();

            // New objects always start grey, opaque and at level 0.
            newSettings.strColor = "#808080";
            newSettings.Transparent = false;
            newSettings.Level = 0;

            // Z is stored with the opposite sign to the scene. For example, a rounded z of 12
            // becomes Z = -12.
            Vector3 roundedPosition = MathUtil.RoundedPosition(primative.transform.position.ToFeet());
            newSettings.X = roundedPosition.x;
            newSettings.Y = roundedPosition.y;
            newSettings.Z = -roundedPosition.z;
            switch (activeShape)
            {
                // Y becomes half the height so the box rests at zero. For example, the default
                // 10-unit scale gives Y = 5.
                case PossibleShapes.Box:
                    (newSettings as BoxSettingsParameter).Length = scale.x;
                    (newSettings as BoxSettingsParameter).Depth = scale.y;
                    (newSettings as BoxSettingsParameter).Width = scale.z;
                    (newSettings as BoxSettingsParameter).RotationX = primative.transform.localEulerAngles.x;
                    (newSettings as BoxSettingsParameter).ShowDepth = false;
                    (newSettings as BoxSettingsParameter).ShowLength = false;
                    (newSettings as BoxSettingsParameter).ShowWidth = false;
                    newSettings.Y = scale.y / 2f;
                    break;
                // Only Length follows the drag. Depth and Width come from beamDefaultSize, and the
                // fixed Description replaces the counted one.
                case PossibleShapes.Beam:
                    (newSettings as WidthHeightLengthSettingsParameter).Length = scale.x;
                    (newSettings as WidthHeightLengthSettingsParameter).Depth = beamDefaultSize.y;
                    (newSettings as WidthHeightLengthSettingsParameter).Width = beamDefaultSize.z;
                    (newSettings as WidthHeightLengthSettingsParameter).RotationX = primative.transform.localEulerAngles.x;
                    (newSettings as WidthHeightLengthSettingsParameter).ShowDepth = false;
                    (newSettings as WidthHeightLengthSettingsParameter).ShowLength = false;
                    (newSettings as WidthHeightLengthSettingsParameter).ShowWidth = false;
                    (newSettings as WidthHeightLengthSettingsParameter).SubType = 10;
                    newSettings.Description = "Beam";
                    newSettings.Y = scale.y / 2f;
                    break;
                // Same as Beam but with latticeDefaultSize and its own SubType and Description.
                case PossibleShapes.LatticeSection:
                    (newSettings as WidthHeightLengthSettingsParameter).Length = scale.x;
                    (newSettings as WidthHeightLengthSettingsParameter).Depth = latticeDefaultSize.y;
                    (newSettings as WidthHeightLengthSettingsParameter).Width = latticeDefaultSize.z;
                    (newSettings as WidthHeightLengthSettingsParameter).RotationX = primative.transform.localEulerAngles.x;
                    (newSettings as WidthHeightLengthSettingsParameter).ShowDepth = false;
                    (newSettings as WidthHeightLengthSettingsParameter).ShowLength = false;
                    (newSettings as WidthHeightLengthSettingsParameter).ShowWidth = false;
                    (newSettings as WidthHeightLengthSettingsParameter).SubType = 6;
                    newSettings.Description = "Lattice";
                    newSettings.Y = scale.y / 2f;
                    break;
                // An unmoved click uses the default panel size through ToFeet instead of the
                // 10-unit fallback, and all three sizes are then taken from scale.
                case PossibleShapes.TiltUpPanel:
                    if (!wasMouseMoved)
                    {
                        scale = panelDefaultSize.ToFeet();
                    }

                    (newSettings as WidthHeightLengthSettingsParameter).Length = scale.x;
                    (newSettings as WidthHeightLengthSettingsParameter).Depth = scale.y;
                    (newSettings as WidthHeightLengthSettingsParameter).Width = scale.z;
                    (newSettings as WidthHeightLengthSettingsParameter).RotationX = primative.transform.localEulerAngles.x;
                    (newSettings as WidthHeightLengthSettingsParameter).ShowDepth = false;
                    (newSettings as WidthHeightLengthSettingsParameter).ShowLength = false;
                    (newSettings as WidthHeightLengthSettingsParameter).ShowWidth = false;
                    (newSettings as WidthHeightLengthSettingsParameter).SubType = 11;
                    newSettings.Description = "Panel";
                    newSettings.Y = scale.y / 2f;
                    break;
                // All three sizes come from the drawn scale, and the counted Description from the
                // first switch is kept.
                case PossibleShapes.ConstrBuilding:
                    (newSettings as WidthHeightLengthSettingsParameter).Length = scale.x;
                    (newSettings as WidthHeightLengthSettingsParameter).Depth = scale.y;
                    (newSettings as WidthHeightLengthSettingsParameter).Width = scale.z;
                    (newSettings as WidthHeightLengthSettingsParameter).RotationX = primative.transform.localEulerAngles.x;
                    (newSettings as WidthHeightLengthSettingsParameter).ShowDepth = false;
                    (newSettings as WidthHeightLengthSettingsParameter).ShowLength = false;
                    (newSettings as WidthHeightLengthSettingsParameter).ShowWidth = false;
                    (newSettings as WidthHeightLengthSettingsParameter).SubType = 4;
                    newSettings.Y = scale.y / 2f;
                    break;
                // An unmoved click raises Y by half of scale.x. For example, the default 10 gives
                // y + 5. Unity's cylinder mesh is two units tall and one wide at scale 1, so Size
                // doubles scale.y and Radius halves scale.x. For example, a scale of (4, 3, 4)
                // gives Size 6 and Radius 2.
                case PossibleShapes.ZCylinder:
                    if (!wasMouseMoved)
                    {
                        newSettings.Y = roundedPosition.y + (scale.x / 2f);
                    }

                    (newSettings as ZCylinderSettingsParameter).Rotation = primative.transform.localEulerAngles.y;
                    (newSettings as ZCylinderSettingsParameter).ShowSize = false;
                    (newSettings as ZCylinderSettingsParameter).ShowDiameter = false;
                    (newSettings as ZCylinderSettingsParameter).Size = scale.y * 2;
                    (newSettings as ZCylinderSettingsParameter).Radius = scale.x / 2;
                    break;
                // Same size mapping as ZCylinder, with RotationX and Angle fixed at zero and Y
                // left at the rounded position.
                case PossibleShapes.Cylinder:
                    (newSettings as CylinderSettingsParameter).Rotation = primative.transform.localEulerAngles.y;
                    (newSettings as CylinderSettingsParameter).RotationX = 0f;
                    (newSettings as CylinderSettingsParameter).Angle = 0f;
                    (newSettings as CylinderSettingsParameter).ShowSize = false;
                    (newSettings as CylinderSettingsParameter).ShowDiameter = false;
                    (newSettings as CylinderSettingsParameter).Size = scale.y * 2;
                    (newSettings as CylinderSettingsParameter).Radius = scale.x / 2;
                    break;
                // Unity's sphere mesh is one unit across at scale 1, so Radius is half of scale.x.
                // An unmoved click sets Y to half of scale.y so the sphere rests at zero.
                case PossibleShapes.Sphere:
                    if (!wasMouseMoved)
                    {
                        newSettings.Y = scale.y / 2f;
                    }

                    (newSettings as SphereSettingsParameter).ShowDiameter = false;
                    (newSettings as SphereSettingsParameter).Radius = scale.x / 2;
                    break;
                // An unmoved click uses a fixed 30 × 0.1 × 30 default. The rounded position moves
                // into the Origin fields, and X, Y and Z are zeroed, so the ground is placed
                // through its origin.
                case PossibleShapes.Ground:
                    if (!wasMouseMoved)
                    {
                        scale = new Vector3(30f, 0.1f, 30f);
                    }

                    (newSettings as BoxSettingsParameter).Length = scale.x;
                    (newSettings as BoxSettingsParameter).Depth = scale.y;
                    (newSettings as BoxSettingsParameter).Width = scale.z;
                    (newSettings as BoxSettingsParameter).RotationX = primative.transform.localEulerAngles.x;
                    (newSettings as BoxSettingsParameter).ShowDepth = false;
                    (newSettings as BoxSettingsParameter).ShowLength = false;
                    (newSettings as BoxSettingsParameter).ShowWidth = false;
                    (newSettings as GroundSettingsParameter).OriginX = roundedPosition.x;
                    (newSettings as GroundSettingsParameter).OriginY = roundedPosition.y;
                    (newSettings as GroundSettingsParameter).OriginZ = -roundedPosition.z;
                    (newSettings as GroundSettingsParameter).X = 0f;
                    (newSettings as GroundSettingsParameter).Y = 0f;
                    (newSettings as GroundSettingsParameter).Z = 0f;
                    break;
            }

            // The command runs through the Commander singleton. The lines that follow expect it to
            // have created a GameObject named with the new ID.
            AddObjectCommand cmd = new AddObjectCommand(newSettings);
            IXTELIXSingleton<Commander>.Instance.ExecuteCommand(cmd);
            // The preview is removed once the real object exists; Update then clears the
            // reference.
            Destroy(primative);

            GameObject activeGameObject = GameObject.Find(newSettings.ID.ToString());
            mCurrentObjectLogic = activeGameObject.GetComponent<BasicObjectLogic>();
            // The shape is saved here because Update resets activeShape to NONE right after this
            // method returns.
            mCurrentShape = activeShape;

            // Without a server requirement the object is handed to WebCallsUtil.SelectObject and
            // finalizing is left to a later public FinalizeEditing call. Otherwise it is finalized
            // at once.
            if (!URILibrary.RequiresServer)
            {
                WebCallsUtil.SelectObject(activeGameObject);
            }
            else
            {
                FinalizeEditing();
            }
        }

        /// <summary>
        /// Completes the object saved by AddObject. A Ground object has its origin reset first. The
        /// reference is then cleared, so a second call does nothing.
        /// </summary>
        public void FinalizeEditing()
        {
            if (mCurrentShape == PossibleShapes.Ground)
            {
                if (mCurrentObjectLogic != null)
                {
                    (mCurrentObjectLogic as GroundObjectLogic).ResetOrigin();
                }
            }

            // Must run before the reference is cleared, because FinalizeObject reads
            // mCurrentObjectLogic.
            FinalizeObject();
            mCurrentObjectLogic = null;
        }

        /// <summary>
        /// Reports the saved object's final settings through WebCallsUtil, choosing the call and
        /// any extra component by the shape saved in mCurrentShape.
        /// </summary>
        void FinalizeObject()
        {
            // activeShape may already be reset to NONE when the host calls this later, so the
            // switch below uses the shape saved when the object was added.
            if (mCurrentObjectLogic != null)
            {

                // Force the SendServerCommand to happen.
                mCurrentObjectLogic.Settings = mCurrentObjectLogic.Settings;

                // Update server.
                switch (mCurrentShape)
                {
                    // Boxes are reported and then given a CrppPrim_Box component. Cylinders below
                    // get a CrppPrim_Cylinder. ZCylinder, Sphere and Ground are only reported.
                    case PossibleShapes.Box:
                        BoxSettingsParameter box = mCurrentObjectLogic.Settings as BoxSettingsParameter;
                        if (box != null)
                        {
                            WebCallsUtil.BoxScalingFinished(box);
                        }
                        mCurrentObjectLogic.gameObject.AddComponent<CrppPrim_Box>();
                        break;
                    case PossibleShapes.ZCylinder:
                        ZCylinderSettingsParameter zcylinder = mCurrentObjectLogic.Settings as ZCylinderSettingsParameter;
                        if (zcylinder != null)
                        {
                            WebCallsUtil.ZCylinderScalingFinished(zcylinder);
                        }
                        break;
                    case PossibleShapes.Cylinder:
                        CylinderSettingsParameter cylinder = mCurrentObjectLogic.Settings as CylinderSettingsParameter;
                        if (cylinder != null)
                        {
                            WebCallsUtil.CylinderScalingFinished(cylinder);
                        }
                        mCurrentObjectLogic.gameObject.AddComponent<CrppPrim_Cylinder>();
                        break;
                    case PossibleShapes.Sphere:
                        SphereSettingsParameter sphere = mCurrentObjectLogic.Settings as SphereSettingsParameter;
                        if (sphere != null)
                        {
                            WebCallsUtil.SphereScalingFinished(sphere);
                        }
                        break;
                    case PossibleShapes.Ground:
                        GroundSettingsParameter ground = mCurrentObjectLogic.Settings as GroundSettingsParameter;
                        if (ground != null)
                        {
                            WebCallsUtil.GroundScalingFinished(ground);
                        }
                        break;
                    // The four complex shapes are all reported through BoxScalingFinished with
                    // their own event name and then removed locally by FinalizeComplexObject.
                    case PossibleShapes.ConstrBuilding:
                        WidthHeightLengthSettingsParameter constrBuilding = mCurrentObjectLogic.Settings as WidthHeightLengthSettingsParameter;
                        if (constrBuilding != null)
                        {
                            WebCallsUtil.BoxScalingFinished(constrBuilding, "BuildingScalingFinished");
                            FinalizeComplexObject(constrBuilding);
                        }
                        break;
                    case PossibleShapes.Beam:
                        WidthHeightLengthSettingsParameter beam = mCurrentObjectLogic.Settings as WidthHeightLengthSettingsParameter;
                        if (beam != null)
                        {
                            WebCallsUtil.BoxScalingFinished(beam, "BeamScalingFinished");
                            FinalizeComplexObject(beam);
                        }
                        break;
                    case PossibleShapes.LatticeSection:
                        WidthHeightLengthSettingsParameter lattice = mCurrentObjectLogic.Settings as WidthHeightLengthSettingsParameter;
                        if (lattice != null)
                        {
                            WebCallsUtil.BoxScalingFinished(lattice, "LatticeScalingFinished");
                            FinalizeComplexObject(lattice);
                        }
                        break;
                    case PossibleShapes.TiltUpPanel:
                        WidthHeightLengthSettingsParameter panel = mCurrentObjectLogic.Settings as WidthHeightLengthSettingsParameter;
                        if (panel != null)
                        {
                            WebCallsUtil.BoxScalingFinished(panel, "PanelScalingFinished");
                            FinalizeComplexObject(panel);
                        }
                        break;
                    // Rope, Text and any other shape get no server update.
                    case PossibleShapes.Rope:
                        break;
                    case PossibleShapes.Text:
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Runs a RemoveObjectCommand with the settings just reported. It then destroys the
        /// object's GameObject if it still exists; Unity's equality treats an already destroyed
        /// object as null.
        /// </summary>
        void FinalizeComplexObject(WidthHeightLengthSettingsParameter BoxSettings)
        {
            RemoveObjectCommand cmd = new RemoveObjectCommand(BoxSettings);
            IXTELIXSingleton<Commander>.Instance.ExecuteCommand(cmd);

            //doing it again to destroy any nested children instantiated in the server.
            if (mCurrentObjectLogic != null && mCurrentObjectLogic.gameObject != null)
            {
                Destroy(mCurrentObjectLogic.gameObject);
            }
        }

        /// <summary>
        /// Runs each held frame. It creates the primitive on the first call and then adds the world
        /// drag increment from DragSize to its scale, so the size accumulates over frames. Most
        /// shapes re-centre the primitive at startPos plus half the scale to keep the start corner
        /// fixed. For example, startPos x = 2 and scale x = 4 give a centre x of 4.
        /// </summary>
        void DrawPrimative()
        {
            endMousePosition = Input.mousePosition;

            // Screen-based size shared by the Cylinder and Sphere cases.
            float Span;

            switch (activeShape)
            {
                case PossibleShapes.Box:
                case PossibleShapes.ConstrBuilding:
                    if (primative == null)
                    {
                        // The ghost was destroyed at the press, so the AdjustGhost call inside
                        // SetCommonPrimativeProperties finds it null and returns zero. The
                        // primitive therefore starts at zero scale and grows only by drag.
                        primative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                        SetCommonPrimativeProperties();
                    }

                    Vector3 scale = primative.transform.localScale;
                    Vector3 dragSize = DragSize();

                    // Box and ConstrBuilding keep this fixed height; only x and z follow the drag,
                    // and y is half the height so the base sits at zero.
                    float height = 3.05f;
                    Vector3 newScale = new Vector3(scale.x + dragSize.x, height, scale.z + dragSize.z);
                    primative.transform.localScale = newScale;
                    primative.transform.position = new Vector3(startPos.x + (newScale.x / 2), height / 2, startPos.z + (newScale.z / 2));
                    break;
                case PossibleShapes.Beam:
                    if (primative == null)
                    {
                        primative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                        SetCommonPrimativeProperties();
                    }
                    Vector3 beamScale = primative.transform.localScale;
                    Vector3 beamDragSize = DragSize();
                    // Only x grows with the drag. y and z stay at the beam default through
                    // ToMeters, and the centre height is fixed at 1.
                    Vector3 beamNewScale = new Vector3(beamScale.x + beamDragSize.x, beamDefaultSize.ToMeters().y, beamDefaultSize.ToMeters().z);
                    primative.transform.localScale = beamNewScale;
                    primative.transform.position = new Vector3(startPos.x + (beamNewScale.x / 2), 1, startPos.z + (beamNewScale.z / 2));
                    break;
                case PossibleShapes.LatticeSection:
                    if (primative == null)
                    {
                        primative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                        SetCommonPrimativeProperties();
                    }
                    Vector3 latticeScale = primative.transform.localScale;
                    Vector3 latticeDragSize = DragSize();
                    // Same as Beam with latticeDefaultSize.
                    Vector3 latticeNewScale = new Vector3(latticeScale.x + latticeDragSize.x, latticeDefaultSize.ToMeters().y, latticeDefaultSize.ToMeters().z);
                    primative.transform.localScale = latticeNewScale;
                    primative.transform.position = new Vector3(startPos.x + (latticeNewScale.x / 2), 1, startPos.z + (latticeNewScale.z / 2));
                    break;
                // Lies the cylinder flat with a 90° x rotation. Its yaw depends on camera facing:
                // 0 for front or back, 90 for left or right. The same facing test later picks
                // which drag axis sets the diameter.
                case PossibleShapes.ZCylinder:
                    if (primative == null)
                    {
                        primative = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
                        primative.GetComponent<MeshRenderer>().material.color = Color.grey;
                        primative.transform.position = startPos;
                        prevWorldPosition = startPos;

                        if (CameraDirection.GetFacing() == CameraDirection.Direction.FACE_FRONT || CameraDirection.GetFacing() == CameraDirection.Direction.FACE_BACK)
                        {
                            primative.transform.localEulerAngles = new Vector3(90, 0, 0);
                        }
                        else
                        {
                            primative.transform.localEulerAngles = new Vector3(90, 90, 0);
                        }

                        primative.transform.SetParent(jobsite);
                        startPos = primative.transform.localPosition;
                        // The ghost is already destroyed here, so this also sets the scale to zero
                        // before the first drag increment.
                        primative.transform.localScale = AdjustGhost();

                        Destroy(primative.GetComponent<Collider>());
                    }

                    Vector3 Zscale = primative.transform.localScale;
                    Vector3 ZdragSize = DragSize();
                    // These first values are overwritten in both branches below.
                    Vector3 ZnewScale = new Vector3(Zscale.x + ZdragSize.x, Zscale.y + ZdragSize.x / 2, Zscale.z + ZdragSize.x);

                    float yVal = Zscale.y + ZdragSize.x / 2;
                    if (CameraDirection.GetFacing() == CameraDirection.Direction.FACE_FRONT || CameraDirection.GetFacing() == CameraDirection.Direction.FACE_BACK)
                    {
                        // For front or back facing, the x drag sets the diameter and half the z
                        // drag sets scale.y. The centre moves along z by scale.y, which is half
                        // the length of Unity's two-unit cylinder, so one end stays at startPos.
                        // Lifting by half the diameter rests it at zero.
                        yVal = Zscale.y + ZdragSize.z / 2;
                        ZnewScale = new Vector3(Zscale.x + ZdragSize.x, yVal, Zscale.z + ZdragSize.x);
                        primative.transform.localScale = ZnewScale;
                        primative.transform.position = new Vector3(startPos.x + (ZnewScale.x / 2), startPos.y + Mathf.Abs(ZnewScale.x / 2), startPos.z + ZnewScale.y);
                    }
                    else
                    {
                        // For left or right facing, the z drag sets the diameter and the length
                        // runs along x, again offset by scale.y from startPos.
                        ZnewScale = new Vector3(Zscale.x + ZdragSize.z, yVal, Zscale.z + ZdragSize.z);
                        primative.transform.localScale = ZnewScale;
                        primative.transform.position = new Vector3(startPos.x + ZnewScale.y, startPos.y + Mathf.Abs(ZnewScale.x / 2), startPos.z + (ZnewScale.z / 2));
                    }
                    break;
                // Unlike the other shapes, the Cylinder case keeps startPos as the world point,
                // and it marks the mouse as moved so AddObject uses the drawn scale.
                case PossibleShapes.Cylinder:
                    if (primative == null)
                    {
                        primative = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
                        primative.GetComponent<MeshRenderer>().material.color = Color.grey;
                        primative.transform.position = startPos;
                        primative.transform.SetParent(jobsite);
                        primative.transform.localScale = AdjustGhost();
                        wasMouseMoved = true;
                    }


                    // Span is the screen distance divided by drawingSpeed, with a minimum of 1.
                    // For example, 60 pixels give 4, and 10 pixels give 0.67, which is raised to
                    // 1.
                    Span = Vector3.Distance(startMousePosition, endMousePosition) / drawingSpeed;

                    if (Span < 1)
                    {
                        Span = 1f;
                    }

                    height = 3.05f;
                    // A y scale of 3.05 makes the two-unit mesh 6.1 tall, so centring it at 3.05
                    // puts its base at zero.
                    primative.transform.localScale = new Vector3(Span, height, Span);
                    Vector3 cylPos = primative.transform.position;
                    primative.transform.position = (new Vector3(cylPos.x, height, cylPos.z));
                    break;
                case PossibleShapes.Sphere:
                    if (primative == null)
                    {
                        primative = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                        SetCommonPrimativeProperties();
                        // Replaces the zero scale from AdjustGhost so the sphere is visible before
                        // the first size update.
                        primative.transform.localScale = Vector3.one;
                        wasMouseMoved = true;
                    }

                    Span = Vector3.Distance(startMousePosition, endMousePosition) / drawingSpeed;

                    if (Span < 1)
                    {
                        Span = 1f;
                    }

                    primative.transform.localScale = new Vector3(Span, Span, Span);
                    Vector3 spherePos = primative.transform.position;
                    // Centre height of Span / 2 keeps the bottom of the one-unit sphere mesh at
                    // zero.
                    primative.transform.position = (new Vector3(spherePos.x, Span / 2, spherePos.z));
                    break;
                case PossibleShapes.Ground:
                    if (primative == null)
                    {
                        primative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                        SetCommonPrimativeProperties();
                    }

                    Vector3 groundScale = primative.transform.localScale;
                    Vector3 groundDragSize = DragSize();

                    // A thin slab whose x and z follow the drag, centred at height zero.
                    float groundHeight = 0.1f;
                    Vector3 groundNewScale = new Vector3(groundScale.x + groundDragSize.x, groundHeight, groundScale.z + groundDragSize.z);
                    primative.transform.localScale = groundNewScale;
                    primative.transform.position = new Vector3(startPos.x + (groundNewScale.x / 2), 0, startPos.z + (groundNewScale.z / 2));
                    break;
                case PossibleShapes.TiltUpPanel:
                    if (primative == null)
                    {
                        primative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                        SetCommonPrimativeProperties();
                    }

                    Vector3 panelScale = primative.transform.localScale;
                    Vector3 panelDragSize = DragSize();

                    // Grows flat like Ground; its thin scale.y later becomes the panel's Depth.
                    Vector3 panelNewScale = new Vector3(panelScale.x + panelDragSize.x, 0.1f, panelScale.z + panelDragSize.z);
                    primative.transform.localScale = panelNewScale;
                    primative.transform.position = new Vector3(startPos.x + (panelNewScale.x / 2), 0, startPos.z + (panelNewScale.z / 2));
                    break;
                // No primitive is made for these shapes, so AddObject returns early for them.
                case PossibleShapes.Rope:
                    break;
                case PossibleShapes.Text:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The order matters. The primitive is placed at the world press point, and
        /// prevWorldPosition takes that world point so DragSize measures in world space. Only after
        /// parenting is startPos swapped for the local position used in the re-centring maths. The
        /// collider is removed and the colour set to grey.
        /// </summary>
        void SetCommonPrimativeProperties()
        {
            Destroy(primative.GetComponent<Collider>());
            primative.GetComponent<MeshRenderer>().material.color = Color.grey;
            primative.transform.position = startPos;
            prevWorldPosition = startPos;
            primative.transform.SetParent(jobsite);
            startPos = primative.transform.localPosition;
            primative.transform.localScale = AdjustGhost();
        }

        /// <summary>
        /// Creates the ghost on the first call and moves it on later calls. Most shapes use the
        /// shared offset placement. ZCylinder, Cylinder and Sphere use their own offsets, and
        /// Ground flattens after each move.
        /// </summary>
        void DrawGhostPrimative()
        {
            switch (activeShape)
            {
                case PossibleShapes.Custom:
                    if (ghostPrimative == null)
                    {
                        ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                        SetCommonGhostProperties();
                    }
                    else
                    {
                        UpdateGhostPosition();
                    }
                    break;
                case PossibleShapes.Box:
                    if (ghostPrimative == null)
                    {
                        ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                        SetCommonGhostProperties();
                    }
                    else
                    {
                        UpdateGhostPosition();
                    }
                    break;
                case PossibleShapes.ConstrBuilding:
                    if (ghostPrimative == null)
                    {
                        ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                        SetCommonGhostProperties();
                    }
                    else
                    {
                        UpdateGhostPosition();
                    }
                    break;
                case PossibleShapes.LatticeSection:
                    if (ghostPrimative == null)
                    {
                        ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                        SetCommonGhostProperties();
                    }
                    else
                    {
                        UpdateGhostPosition();
                    }
                    break;
                case PossibleShapes.Beam:
                    if (ghostPrimative == null)
                    {
                        ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                        SetCommonGhostProperties();
                    }
                    else
                    {
                        UpdateGhostPosition();
                    }
                    break;
                case PossibleShapes.TiltUpPanel:
                    if (ghostPrimative == null)
                    {
                        ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                        SetCommonGhostProperties();
                    }
                    else
                    {
                        UpdateGhostPosition();
                    }
                    break;
                case PossibleShapes.ZCylinder:
                    if (ghostPrimative == null)
                    {
                        ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
                        SetCommonGhostProperties();

                        // The ghost gets the same facing-based rotation that DrawPrimative gives
                        // the real ZCylinder.
                        if (CameraDirection.GetFacing() == CameraDirection.Direction.FACE_FRONT || CameraDirection.GetFacing() == CameraDirection.Direction.FACE_BACK)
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
                        Vector3 pos = FindWorldPosition();

                        // Fixed offsets per camera facing. If the facing matches none of the four,
                        // the ghost keeps its last position.
                        if (CameraDirection.GetFacing() == CameraDirection.Direction.FACE_FRONT)
                        {
                            ghostPrimative.transform.position = new Vector3(pos.x - 0.5f, 0.5f, pos.z - 1f);
                        }
                        else if (CameraDirection.GetFacing() == CameraDirection.Direction.FACE_BACK)
                        {
                            ghostPrimative.transform.position = new Vector3(pos.x + 0.5f, 0.5f, pos.z + 1f);
                        }
                        else if (CameraDirection.GetFacing() == CameraDirection.Direction.FACE_LEFT)
                        {
                            ghostPrimative.transform.position = new Vector3(pos.x - 1f, 0.5f, pos.z + 0.5f);
                        }
                        else if (CameraDirection.GetFacing() == CameraDirection.Direction.FACE_RIGHT)
                        {
                            ghostPrimative.transform.position = new Vector3(pos.x + 1f, 0.5f, pos.z - 0.5f);
                        }
                    }
                    break;
                case PossibleShapes.Cylinder:
                    if (ghostPrimative == null)
                    {
                        ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
                        SetCommonGhostProperties();
                    }
                    else
                    {
                        Vector3 pos = FindWorldPosition();
                        // The cylinder ghost is centred on the cursor at height 1 with no facing
                        // offset.
                        ghostPrimative.transform.position = new Vector3(pos.x, 1f, pos.z);
                    }
                    break;
                case PossibleShapes.Sphere:
                    if (ghostPrimative == null)
                    {
                        ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Sphere);
                        SetCommonGhostProperties();
                    }
                    else
                    {
                        Vector3 pos = FindWorldPosition();
                        ghostPrimative.transform.position = new Vector3(pos.x - 0.5f, 1f, pos.z - 0.5f);
                    }
                    break;
                case PossibleShapes.Ground:
                    if (ghostPrimative == null)
                    {
                        ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                        SetCommonGhostProperties();
                    }
                    else
                    {
                        UpdateGhostPosition();
                        // The scale is reset every frame after the move, so the ground ghost stays
                        // a 1 × 0.1 × 1 slab.
                        ghostPrimative.transform.localScale = new Vector3(1, 0.1f, 1);
                    }
                    break;
                case PossibleShapes.Rope:
                    if (ghostPrimative == null)
                    {
                        ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                        SetCommonGhostProperties();
                    }
                    else
                    {
                        UpdateGhostPosition();
                    }
                    break;
                case PossibleShapes.Text:
                    if (ghostPrimative == null)
                    {
                        ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                        SetCommonGhostProperties();
                    }
                    else
                    {
                        UpdateGhostPosition();
                    }
                    break;
                case PossibleShapes.CUSTOM_BY_NAME:
                    if (ghostPrimative == null)
                    {
                        ghostPrimative = GameObject.CreatePrimitive(PrimitiveType.Cube);
                        SetCommonGhostProperties();
                    }
                    else
                    {
                        UpdateGhostPosition();
                    }
                    break;
                // Any shape not listed, including NONE if reached, gets a cube ghost.
                default:
                    if (ghostPrimative == null)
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
        /// Makes the ghost a transparent blue at 30% alpha. On its first frame it is placed at
        /// height 1; UpdateGhostPosition uses 0.5 afterwards.
        /// </summary>
        void SetCommonGhostProperties()
        {
            StandardShaderUtils.ChangeRenderMode(ghostPrimative.GetComponent<MeshRenderer>().material, StandardShaderUtils.BlendMode.Transparent);

            ghostPrimative.GetComponent<MeshRenderer>().material.color = new Color(Color.blue.r, Color.blue.g, Color.blue.b, 0.3f);
            Vector3 pos = FindWorldPosition();
            // Offsets the cursor point by half the ghost's size, so a corner rather than the
            // centre follows the cursor.
            ghostPrimative.transform.position = new Vector3(pos.x + AdjustGhost().x, 1f, pos.z + AdjustGhost().z);
        }

        void UpdateGhostPosition()
        {
            Vector3 pos = FindWorldPosition();
            // A cursor off the terrain returns the 999 point, so the ghost is moved far from the
            // scene.
            ghostPrimative.transform.position = new Vector3(pos.x + AdjustGhost().x, 0.5f, pos.z + AdjustGhost().z);
        }

        /// <summary>
        /// Returns half the ghost's x and z scale, signed by camera facing, with y always 1. For
        /// example, a unit cube with the camera facing front gives (-0.5, 1, -0.5). It returns zero
        /// when there is no ghost or the facing matches none of the four.
        /// </summary>
        public Vector3 AdjustGhost()
        {
            if (ghostPrimative != null)
            {
                Vector3 ghostScale = ghostPrimative.transform.localScale;
                if (CameraDirection.GetFacing() == CameraDirection.Direction.FACE_FRONT)
                {
                    return new Vector3(-ghostScale.x / 2, 1f, -ghostScale.z / 2);
                }
                else if (CameraDirection.GetFacing() == CameraDirection.Direction.FACE_BACK)
                {
                    return new Vector3(ghostScale.x / 2, 1f, ghostScale.z / 2);
                }
                else if (CameraDirection.GetFacing() == CameraDirection.Direction.FACE_LEFT)
                {
                    return new Vector3(-ghostScale.x / 2, 1f, ghostScale.z / 2);
                }
                else if (CameraDirection.GetFacing() == CameraDirection.Direction.FACE_RIGHT)
                {
                    return new Vector3(ghostScale.x / 2, 1f, -ghostScale.z / 2);
                }
            }

            return Vector3.zero;
        }

        /// <summary>
        /// Casts a ray from the cursor through all colliders up to 5000 units and uses the first
        /// hit in the returned array whose object is named BaseTerrain, flattened to y = 0. It also
        /// records the inherited mousePos. With no such hit it returns (999, 999, 999), which
        /// DragSize checks for.
        /// </summary>
        public Vector3 FindWorldPosition()
        {
            if (cam == null)
            {
                // The camera comes from the scene manager singleton and is cached for later calls.
                cam = IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera;
            }

            Ray ray = cam.ScreenPointToRay(Input.mousePosition);
            RaycastHit[] hits = Physics.RaycastAll(ray, 5000);
            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].collider.gameObject.name == "BaseTerrain")
                {
                    mousePos = Input.mousePosition;
                    return new Vector3(hits[i].point.x, 0, hits[i].point.z);
                }
            }
            return new Vector3(999, 999, 999);
        }

        /// <summary>
        /// Returns the world movement since the previous call and advances prevWorldPosition, but
        /// only while an inherited drag-direction test passes. For example, prev (2, 0, 3) and
        /// current (2.5, 0, 2) give (0.5, 0, -1). A terrain miss returns zero and leaves
        /// prevWorldPosition alone, so the next hit measures from the last good point.
        /// </summary>
        public Vector3 DragSize()
        {
            if (IsDragDown() || IsDragUp() || IsDragLeft() || IsDragRight())
            {
                Vector3 currentWorldPosition = FindWorldPosition();
                if (currentWorldPosition == new Vector3(999, 999, 999))
                {
                    return Vector3.zero;
                }
                Vector3 drag = currentWorldPosition - prevWorldPosition;
                prevWorldPosition = currentWorldPosition;
                return drag;
            }

            return Vector3.zero;
        }

        /// <summary>
        /// Toggles Custom mode with no button, so a second call turns it off. Custom shows a ghost,
        /// but DrawPrimative makes nothing for it, so a release adds no object.
        /// </summary>
        public void Send3DCommand()
        {
            SetDrawState(PossibleShapes.Custom, null);
        }

        /// <summary>
        /// This and the three methods below only send a named event through
        /// WebCallsUtil.ExternalCall. None of them changes draw mode or the shape.
        /// </summary>
        public void SendTextObjectCommand()
        {
            WebCallsUtil.ExternalCall("TextObjectAdded");
        }

        public void SendRopeCommand()
        {
            WebCallsUtil.ExternalCall("RopeObjectAdded");
        }

        public void SendImageCommand()
        {
            WebCallsUtil.ExternalCall("GroundImageObjectAdded");
        }

        public void SendSlingCommand()
        {
            WebCallsUtil.ExternalCall("DesignSlingObjectAdded");
        }
    }
}
