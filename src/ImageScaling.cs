/*
 * Runs a pop-up where the user measures an object's texture to give the object a real-world size
 * and origin. SetObject takes the texture from the object's MeshRenderer and shows it. The user
 * pans by dragging or with the arrow buttons, and zooms with the scroll wheel or the zoom buttons.
 * Starting a horizontal or vertical measurement makes marker 0 follow the pointer; the first click
 * pins it and shows marker 1, and the second click pins that marker and ends the mode. The marker
 * span, as a fraction of the image, plus the typed distance gives a size that goes to a box
 * object, and the origin click sends size and origin through WebCallsUtil.
 */
using System;
using UnityEngine;
using Nova;
using static Nova.Gesture;
using NovaSamples.UIControls;
using UnityEngine.InputSystem;
using NovaEditors;

public partial class ImageScaling : PopUpBase
{
    /// <summary>
    /// Displays the texture being measured. All markers and lines are parented to it, so their
    /// Position.Percent values are fractions of its current size.
    /// </summary>
    [SerializeField]
    private UIBlock2D image;
    [SerializeField]
    private UIBlock imageContainer;
    /// <summary>
    /// Set by SetObject. While it is null, SetObjectSize does nothing.
    /// </summary>
    private BasicObjectLogic objectLogic;
    /// <summary>
    /// Set by the hover and unhover handlers. Update zooms and moves markers only while this is
    /// true, so the wheel and the pointer act only over the image.
    /// </summary>
    private bool isHovering;
    
    [field: Header("Settings")]
    [SerializeField] private float zoomSpeed = 40f;
    [SerializeField] private float moveSpeed = 20f;
    /// <summary>
    /// Applied only to the round origin marker when it is created. SetThickness later resizes that
    /// marker to the thickness value.
    /// </summary>
    [SerializeField] private float markerSize = 10f;
    /// <summary>
    /// Fraction of the half-sum of image and container sizes that the image centre may move away
    /// from its origin; CanMove applies it.
    /// </summary>
    [SerializeField, Range(0.5f, 1f)] private float dragLimit = .85f;

    [field: Header("Buttons")]
    [SerializeField] private Button setHorizontalScale;
    [SerializeField] private Button setVerticalScale;
    [SerializeField] private Button setOrigin;
    [SerializeField] private Button resetPosition;
    [SerializeField] private Button resetScale;
    [SerializeField] private Button doneButton;
    [SerializeField] private Button closeButton;

    [field: Header("Navigation")]
    [SerializeField] private Button up;
    [SerializeField] private Button down;
    [SerializeField] private Button left;
    [SerializeField] private Button right;
    [SerializeField] private Button zoomIn;
    [SerializeField] private Button zoomOut;

    [field: Header("Editors")]
    [SerializeField] private NumberEditor horizontalDistance;
    [SerializeField] private NumberEditor verticalDistance;
    [SerializeField] private ColorEditor color;
    [SerializeField] private NumberEditor thickness;

    /// <summary>
    /// Index 0 is placed by the first click and index 1 by the second. Awake replaces these arrays
    /// and fills them.
    /// </summary>
    private UIBlock2D[] horizontalMarkers = new UIBlock2D[2];
    private UIBlock2D[] verticalMarkers = new UIBlock2D[2];
    /// <summary>
    /// The three mode flags are read each frame by UpdateMarkerPositions, in the order horizontal,
    /// vertical, origin. HandleClickEvent clears them.
    /// </summary>
    private bool settingVertical;
    private bool settingHorizontal;
    private bool settingOrigin;
    private ScreenSpace screenSpace;

    private UIBlock2D originMarker;
    private UIBlock2D horizontalLine;
    private UIBlock2D verticalLine;
    /// <summary>
    /// Counts clicks in the current measurement and selects which marker follows the pointer.
    /// StartHorizontalScale and StartVerticalScale reset it to 0.
    /// </summary>
    private int clicks;

    /// <summary>
    /// Converts screen pixels to reference-resolution units. For example, a reference height of
    /// 1080 on a 2160-pixel screen gives 0.5.
    /// </summary>
    private float screenSpaceScale
    {
        get
        {
            return screenSpace.ReferenceResolution.y / Screen.height;
        }
    }

    /// <summary>
    /// Texture width over height, e.g. 1920x1080 gives about 1.78. It needs a texture already
    /// loaded into image.
    /// </summary>
    private float imageAspectRation
    {
        get
        {
            return ((float) image.Texture.width) / image.Texture.height;
        }
    }

    /// <summary>
    /// Instantiates the prefab from Resources and parents it to the canvas. The local scale is then
    /// reset to one, because SetParent keeps the world transform and could leave a different scale.
    /// </summary>
    public static ImageScaling CreateNew()
    {
        var popup = Instantiate(Resources.Load<ImageScaling>("Dialog/ImageScaling").gameObject);
        popup.gameObject.transform.SetParent(GetCanvas());
        popup.gameObject.transform.localScale = Vector3.one;
        return popup.GetComponent<ImageScaling>();
    }

    /// <summary>
    /// Returns this so calls can be chained after CreateNew. If the object has no Texture2D, it
    /// logs and returns with the image left unchanged.
    /// </summary>
    public ImageScaling SetObject(BasicObjectLogic objectLogic)
    {
        this.objectLogic = objectLogic;
        Texture2D texture = GetTexture(objectLogic);
        if (texture == null)
        {
            Debug.Log("no texture found");
            return this;
        }
        image.Size.Value = new Vector3(texture.width, texture.height, 0);
        LoadTexture(texture);
        ScaleImageToFit(image);
        return this;
    }

    //This is so the user can see beyond the small window
    private void ScaleImageToFit(UIBlock2D image)
    {
        Vector2 sizeOfImage = image.Size.Value;

        // The image is fitted to this fixed 1100x700 frame. For example, 2200x1400 is wider than
        // tall, so it scales by 1100/2200 = 0.5 and becomes 1100x700. An image already smaller on
        // both axes is kept at native size.
        float windowWidth = 1100;
        float windowHeight = 700;

        if (sizeOfImage.x < windowWidth && sizeOfImage.y < windowHeight)
        {
            return;
        }

        float percentage = 0;

        if(sizeOfImage.x > sizeOfImage.y)
        {
            percentage = windowWidth / sizeOfImage.x;
            image.Size.Value *= percentage;
        }
        else
        {
            percentage = windowHeight / sizeOfImage.y;
            image.Size.Value *= percentage;
        }
    }

    /// <summary>
    /// Stored colour and thickness are applied to the editors first, because CreateMarker and
    /// CreateLineObjects read those editors. The defaults are red and 10.
    /// </summary>
    private void Awake()
    {
        Color color = ColorUtil.ColorFromHex(PlayerPrefs.GetString("LineColor", "#FF0000"));
        this.color.SetValue(color, false);
        float thickness = PlayerPrefs.GetFloat("LineThickness", 10);
        this.thickness.SetValue(thickness, false);

        horizontalMarkers = new UIBlock2D[2];
        verticalMarkers = new UIBlock2D[2];

        // Each creation appends a child under image. The resulting child order is the first
        // markers, then both lines, then the second markers, then the origin marker.
        horizontalMarkers[0] = CreateMarker();
        verticalMarkers[0] = CreateMarker();
        CreateLineObjects();
        horizontalMarkers[1] = CreateMarker();
        verticalMarkers[1] = CreateMarker();
        originMarker = CreateMarker(true);

        // Everything stays hidden until a measurement or origin mode makes its markers visible.
        horizontalMarkers[0].gameObject.SetActive(false);
        horizontalMarkers[1].gameObject.SetActive(false);
        horizontalLine.gameObject.SetActive(false);

        verticalMarkers[0].gameObject.SetActive(false);
        verticalMarkers[1].gameObject.SetActive(false);
        verticalLine.gameObject.SetActive(false);

        originMarker.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        image.AddGestureHandler<Gesture.OnDrag, ImageDraggingVisual>(HandleDragEvent);
        image.AddGestureHandler<Gesture.OnHover, ImageDraggingVisual>(HandleHoverEvent);
        image.AddGestureHandler<Gesture.OnUnhover, ImageDraggingVisual>(HandleUnHoverEvent);
        image.AddGestureHandler<Gesture.OnClick, ImageDraggingVisual>(HandleClickEvent);

        // Looked up on each enable. MoveMarkerToCursor and screenSpaceScale depend on it.
        screenSpace = FindFirstObjectByType<ScreenSpace>();
        horizontalDistance.OnValueChanged += SetHorizontalDistance;
        verticalDistance.OnValueChanged += SetVerticalDistance;

        setHorizontalScale.Clicked += StartHorizontalScale;
        setVerticalScale.Clicked += StartVerticalScale;
        setOrigin.Clicked += SetOrigin;

        resetPosition.Clicked += ResetPosition;
        resetScale.Clicked += ResetScale;

        doneButton.Clicked += Done;
        closeButton.Clicked += Close;

        // These handlers are lambdas and cannot be removed with -=. OnDisable therefore clears
        // these buttons with RemoveAllClickListeners.
        up.Clicked += () => Move(Vector3.up);
        down.Clicked += () => Move(Vector3.down);
        left.Clicked += () => Move(Vector3.left);
        right.Clicked += () => Move(Vector3.right);
        zoomIn.Clicked += () => ZoomImage(1);
        zoomOut.Clicked += () => ZoomImage(-1);

        color.OnValueChanged += SetColor;
        thickness.OnValueChanged += SetThickness;
    }

    private void OnDisable()
    {
        image.RemoveGestureHandler<Gesture.OnDrag, ImageDraggingVisual>(HandleDragEvent);
        image.RemoveGestureHandler<Gesture.OnHover, ImageDraggingVisual>(HandleHoverEvent);
        image.RemoveGestureHandler<Gesture.OnUnhover, ImageDraggingVisual>(HandleUnHoverEvent);
        image.RemoveGestureHandler<Gesture.OnClick, ImageDraggingVisual>(HandleClickEvent);

        setHorizontalScale.Clicked -= StartHorizontalScale;
        setVerticalScale.Clicked -= StartVerticalScale;
        setOrigin.Clicked -= SetOrigin;

        resetPosition.Clicked -= ResetPosition;
        resetScale.Clicked -= ResetScale;

        doneButton.Clicked -= Done;
        closeButton.Clicked -= Close;

        up.RemoveAllClickListeners();
        down.RemoveAllClickListeners();
        left.RemoveAllClickListeners();
        right.RemoveAllClickListeners();
        zoomIn.RemoveAllClickListeners();
        zoomOut.RemoveAllClickListeners();

        color.OnValueChanged -= SetColor;
        thickness.OnValueChanged -= SetThickness;

        // ToHtmlStringRGB returns the hex digits without a leading '#'. The '#' is added to match
        // the "#FF0000" form that Awake reads back.
        PlayerPrefs.SetString("LineColor", "#" + ColorUtility.ToHtmlStringRGB(color.GetValue()));
        PlayerPrefs.SetFloat("LineThickness", thickness.GetValue());

        // Restores the cursor in case the popup is disabled while a placement mode has it hidden.
        // Done also disables the popup, which runs this method.
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }

    private void HandleUnHoverEvent(OnUnhover evt, ImageDraggingVisual target)
    {
        isHovering = false;
        
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }

    /// <summary>
    /// The cursor is hidden only in a placement mode, where the marker under the pointer takes its
    /// place.
    /// </summary>
    private void HandleHoverEvent(OnHover evt, ImageDraggingVisual target)
    {
        isHovering = true;
        
        if (settingHorizontal || settingVertical || settingOrigin)
        {
            Cursor.visible = false;
            Cursor.lockState = CursorLockMode.None;
        }
    }

    private void HandleDragEvent(OnDrag evt, ImageDraggingVisual bar)
    {
        // The local drag delta is rotated by the image's rotation before it is added to
        // localPosition. A drag that would pass the CanMove limit is dropped entirely, not
        // clamped.
        var dragDelta = evt.DragDeltaLocalSpace;
        dragDelta = image.transform.rotation * dragDelta;   

        if (CanMove(dragDelta))
        {
            image.transform.localPosition += dragDelta;
        }
    }

    private void HandleClickEvent(OnClick evt, ImageDraggingVisual target)
    {
        // Origin placement ends on a single click and sends the result. It does not change clicks.
        if (settingOrigin)
        {
            settingOrigin = false;
            SetObjectOrigin();
            SetCursorActive(true);
            setOrigin.ShowButtonAsActive(false, default);
            return;
        }

        // Clicks outside a measurement or origin mode only drag or hover the image.
        if (!settingHorizontal && !settingVertical)
        {
            return;
        }

        // On the first click, marker 0 stays where it is, because clicks becomes 1 and
        // UpdateMarkerPositions starts moving marker 1. Showing marker 1 also makes
        // UpdateLineVisibility show the line.
        if(clicks == 0)
        {
            if (settingHorizontal)
            {
                horizontalMarkers[1].gameObject.SetActive(true);
            }
            else if (settingVertical)
            {
                verticalMarkers[1].gameObject.SetActive(true);
            }
        } 
        else if (clicks >= 1)
        {
            // The second click ends the mode. The size is applied right away if a distance is
            // already entered; otherwise editing a distance applies it later.
            if (settingHorizontal)
            {
                setHorizontalScale.ShowButtonAsActive(false, default);
            }
            else if (settingVertical)
            {
                setVerticalScale.ShowButtonAsActive(false, default);
            }
            settingHorizontal = false;
            settingVertical = false;

            SetCursorActive(true);

            if (CanScaleObject())
            {
                SetObjectSize();
            }
        }
        clicks++;

    }

    private void Update()
    {
        // Lines are recomputed every frame whether or not the pointer is over the image, because
        // zooming or panning can move the markers.
        UpdateConnectingLines();
        UpdateLineVisibility();
        if (!isHovering) return;

        ZoomImage();
        UpdateMarkerPositions();
    }

    private void UpdateConnectingLines()
    {
        // Both markers exist after Awake. The line is sized even while hidden, so it is correct
        // when UpdateLineVisibility shows it.
        if (horizontalMarkers[0] != null && horizontalMarkers[1] != null)
        {
            var positionOne = horizontalMarkers[0].transform.position;
            var positionTwo = horizontalMarkers[1].transform.position;
            
            // The line is centred halfway between the two markers in world space.
            var middlePosition = (positionOne + positionTwo) / 2;
            horizontalLine.TrySetWorldPosition(middlePosition);

            // Y-size should be constant regardless of image size
            float ySize = 0.3f * horizontalMarkers[0].Size.Value.y / image.Size.Value.y; 

            // X-size should scale with the difference of the markers
            float xDiff = Mathf.Abs(horizontalMarkers[1].Position.Percent.x - horizontalMarkers[0].Position.Percent.x);

            // Shrink line slightly for aesthetics
            float xMarkerSize = horizontalMarkers[0].Size.Value.x / image.Size.Value.x;
            // For example, markers at x -0.2 and 0.3 give 0.5. With a 10-wide marker on a
            // 1000-wide image, the length becomes 0.49 of the image width.
            xDiff -= xMarkerSize; 

            // The thickness is 0.3 of the marker size in absolute units, e.g. a 10-unit marker
            // gives a 3-unit line at any zoom.
            horizontalLine.Size.Percent = new Vector3(xDiff, ySize, 0);
        }

        if (verticalMarkers[0] != null && verticalMarkers[1] != null)
        {
            var positionOne = verticalMarkers[0].transform.position;
            var positionTwo = verticalMarkers[1].transform.position;
            
            var middlePosition = (positionOne + positionTwo) / 2;
            verticalLine.TrySetWorldPosition(middlePosition);

            // X-size should be constant regardless of image size
            float xSize = 0.3f * verticalMarkers[0].Size.Value.x / image.Size.Value.x; 

            // Y-size should scale with the difference of the markers
            float yDiff = Mathf.Abs(verticalMarkers[1].Position.Percent.y - verticalMarkers[0].Position.Percent.y);

            // Shrink line slightly for aesthetics
            float yMarkerSize = horizontalMarkers[0].Size.Value.y / image.Size.Value.y;
            // Marker sizes stay equal through SetThickness, so the horizontal marker's height
            // gives the same shrink as the vertical marker's.
            yDiff -= yMarkerSize; 

            verticalLine.Size.Percent = new Vector3(xSize, yDiff, 0);
        }
    }

    /// <summary>
    /// A line is shown exactly when its second marker is active, which happens from the first click
    /// of a measurement.
    /// </summary>
    private void UpdateLineVisibility()
    {
        horizontalLine.gameObject.SetActive(horizontalMarkers[1].gameObject.activeInHierarchy);
        verticalLine.gameObject.SetActive(verticalMarkers[1].gameObject.activeInHierarchy);
    }

    private void UpdateMarkerPositions()
    {
        // if we are setting the marker, update the position based off the mouse
        if (settingHorizontal)
        {
            // Here clicks is 0 or 1, because the second click clears the mode before the value
            // could index past the array.
            MoveMarkerToCursor(horizontalMarkers[clicks]);
        } else if (settingVertical)
        {
            MoveMarkerToCursor(verticalMarkers[clicks]);
        } else if (settingOrigin)
        {
            MoveMarkerToCursor(originMarker);
        }
    }

    private void MoveMarkerToCursor(UIBlock2D uiBlock2D)
    {
        // Pointer and image centre are both taken in screen pixels, so their difference is the
        // pointer's offset from the image centre.
        Vector3 mousePosition = Mouse.current.position.ReadValue();
        var centerPosition = screenSpace.TargetCamera.WorldToScreenPoint(image.transform.position);
        centerPosition.z = 0;

        // The offset is converted to reference units, then divided by the image size to give
        // centre-relative fractions. For example, 100 units right of centre on a 1000-wide image
        // gives x = 0.1.
        var difference = (mousePosition - centerPosition) * screenSpaceScale;
        mousePosition.x = difference.x / image.Size.Value.x;
        mousePosition.y = difference.y / image.Size.Value.y;
        
        // When the second marker is placed, one axis is copied from marker 0. This keeps a
        // horizontal span purely along x and a vertical span purely along y.
        if (clicks > 0 && !settingOrigin)
        {
            // lock other values so user only can select whats relevant
            mousePosition.y = settingHorizontal ? horizontalMarkers[0].Position.Percent.y : mousePosition.y;
            mousePosition.x = settingVertical ? verticalMarkers[0].Position.Percent.x : mousePosition.x;
        }

        uiBlock2D.Position.Percent = mousePosition;
    }

    /// <summary>
    /// Centre alignment makes Position.Percent measure from the image centre, matching
    /// MoveMarkerToCursor. The layer is copied so the camera that renders the image also renders
    /// the marker.
    /// </summary>
    private UIBlock2D CreateMarker(bool isRound = false)
    {
        var gameObject = new GameObject("Marker");
        gameObject.transform.SetParent(image.transform);
        gameObject.transform.localScale = Vector3.one;
        gameObject.layer = image.gameObject.layer;

        var uiBlock = gameObject.AddComponent<UIBlock2D>();
        uiBlock.Color = color.GetValue();
        uiBlock.Size.Value = new Vector3(thickness.GetValue(), thickness.GetValue(), 0);

        uiBlock.Shadow.Enabled = true;
        uiBlock.Shadow.Offset = new Vector2(1, -1);

        // The round variant is a circle: markerSize square with full corner radius.
        if (isRound)
        {
            uiBlock.Size.Value = new Vector3(markerSize, markerSize, 0);
            uiBlock.CornerRadius.Percent = 1;
        }

        uiBlock.Alignment.X = HorizontalAlignment.Center;
        uiBlock.Alignment.Y = VerticalAlignment.Center;
        return uiBlock;
    }

    /// <summary>
    /// The lines get no size here. UpdateConnectingLines sizes and places them every frame from the
    /// markers.
    /// </summary>
    private void CreateLineObjects()
    {
        //GENERATE HORIZONTAL LINE
        var gameObject = new GameObject("HorizontalLine");
        gameObject.transform.SetParent(image.transform);
        gameObject.transform.localScale = Vector3.one;
        gameObject.layer = image.gameObject.layer;

        horizontalLine = gameObject.AddComponent<UIBlock2D>();
        horizontalLine.Color = color.GetValue();

        gameObject.transform.SetParent(image.transform);

        horizontalLine.Shadow.Enabled = true;
        horizontalLine.Shadow.Offset = new Vector2(1, -1);

        //GENERATE VERTICAL LINE
        gameObject = new GameObject("VerticalLine");
        gameObject.transform.SetParent(image.transform);
        gameObject.transform.localScale = Vector3.one;
        gameObject.layer = image.gameObject.layer;

        verticalLine = gameObject.AddComponent<UIBlock2D>();
        verticalLine.Color = color.GetValue();

        gameObject.transform.SetParent(image.transform);

        verticalLine.Shadow.Enabled = true;
        verticalLine.Shadow.Offset = new Vector2(1, -1);
    }

    /// <summary>
    /// Starts a new measurement. Marker 0 follows the pointer, and the old second marker and line
    /// are hidden. The cursor hides only at the next hover event.
    /// </summary>
    private void StartVerticalScale()
    {
        settingVertical = true;
        clicks = 0;
        verticalMarkers[0].gameObject.SetActive(true);
        verticalMarkers[1].gameObject.SetActive(false);
        verticalLine.gameObject.SetActive(false);
        setVerticalScale.ShowButtonAsActive(true, default);
    }

    private void StartHorizontalScale()
    {
        settingHorizontal = true;
        clicks = 0;
        horizontalMarkers[0].gameObject.SetActive(true);
        horizontalMarkers[1].gameObject.SetActive(false);
        horizontalLine.gameObject.SetActive(false);
        setHorizontalScale.ShowButtonAsActive(true, default);
    }

    /// <summary>
    /// The value argument is not used. GetObjectSize reads the editors directly.
    /// </summary>
    private void SetVerticalDistance(float obj)
    {
        if (CanScaleObject())
        {
            SetObjectSize();
        }
    }

    private void SetHorizontalDistance(float obj)
    {
        if (CanScaleObject())
        {
            SetObjectSize();
        }
    }

    /// <summary>
    /// Only markers are resized. The lines take their thickness from marker size every frame, so
    /// they follow automatically.
    /// </summary>
    private void SetThickness(float thickness)
    {
        if(horizontalMarkers[0] != null)
        {
            horizontalMarkers[0].Size.Value = new Vector3(thickness, thickness, 0);
        }

        if (horizontalMarkers[1] != null)
        {
            horizontalMarkers[1].Size.Value = new Vector3(thickness, thickness, 0);
        }

        if (verticalMarkers[0] != null)
        {
            verticalMarkers[0].Size.Value = new Vector3(thickness, thickness, 0);
        }

        if (verticalMarkers[1] != null)
        {
            verticalMarkers[1].Size.Value = new Vector3(thickness, thickness, 0);
        }

        if (originMarker != null)
        {
            originMarker.Size.Value = new Vector3(thickness, thickness, 0);
        }
    }

    /// <summary>
    /// Applies the colour editor's value to the measurement markers and both lines.
    /// </summary>
    private void SetColor(Color color)
    {
        if (horizontalMarkers[0] != null)
        {
            horizontalMarkers[0].Color = color;
        }

        if (horizontalMarkers[1] != null)
        {
            horizontalMarkers[1].Color = color;
        }

        if (verticalMarkers[0] != null)
        {
            verticalMarkers[0].Color = color;
        }

        if (verticalMarkers[1] != null)
        {
            verticalMarkers[1].Color = color;
        }

        if (horizontalLine != null)
        {
            horizontalLine.Color = color;
        }

        if (verticalLine != null)
        {
            verticalLine.Color = color;
        }
    }

    /// <summary>
    /// The origin marker follows the pointer until the next click on the image. HandleClickEvent
    /// then sends the origin.
    /// </summary>
    private void SetOrigin()
    {
        settingOrigin = true;
        originMarker.gameObject.SetActive(true);
        setOrigin.ShowButtonAsActive(true, default);
    }

    private void ResetPosition()
    {
        // Resets the layout position, while dragging and the arrow buttons change
        // transform.localPosition.
        image.Position.Value = Vector3.zero;
    }

    private void ResetScale()
    {
        // Returns to native texture pixels, undoing both ScaleImageToFit and any zoom.
        image.Size.Value = new Vector3(image.Texture.width, image.Texture.height, 0);
    }

    private void ZoomImage()
    {
        ZoomImage(Input.mouseScrollDelta.y);
    }

    private void ZoomImage(float amount)
    {
        // For example, with aspect 1.5, amount 1 and zoomSpeed 40, the width grows by 60 and the
        // height by 40. An image already at the texture's ratio keeps that ratio.
        image.Size.Value += new Vector3(imageAspectRation, 1, 0) * amount * zoomSpeed;

        // Sets a minimum size only. Portrait or square images keep a height of at least 250.
        // Landscape images keep a width of at least 750; e.g. aspect 2 shrinking to width 700
        // becomes 750x375.
        if(image.Size.Value.y < 250 && imageAspectRation <= 1)
        {
            image.Size.Value = new Vector3(250 * imageAspectRation, 250, 0);
            return;
        }

        if(image.Size.Value.x < 750 && imageAspectRation > 1)
        {
            image.Size.Value = new Vector3(750, 750 / imageAspectRation, 0);
        }
    }

    private void Move(Vector3 amount)
    {
        // Each arrow press moves the image moveSpeed units, unless the move would pass the drag
        // limit.
        if (CanMove(amount * moveSpeed))
        {
            image.transform.localPosition += amount * moveSpeed;
        }
    }

    /// <summary>
    /// True while the image, moved by delta, keeps its centre within dragLimit of the distance at
    /// which it would leave the container.
    /// </summary>
    private bool CanMove(Vector3 delta)
    {
        Vector3 position = image.transform.localPosition + delta;
        // For example, a 1000x600 image in a 1100x700 container with dragLimit 0.85 gives limits
        // of 892.5 on x and 552.5 on y.
        Vector3 limit = (image.Size.Value + imageContainer.Size.Value) * 0.5f * dragLimit;
        return Mathf.Abs(position.x) <= limit.x && Mathf.Abs(position.y) <= limit.y;
    }

    private void Done()
    {
        // Shows the popup again from the warning dialog, which re-runs OnEnable.
        void TryAgain()
        {
            gameObject.SetActive(true);
        }

        if (!CanScaleObject())
        {
            // While the warning is open, the popup is hidden. OK closes the popup; Try Again
            // brings it back.
            DialogPopUp.CreateNew("Can not scale object. Either horizontal distance or vertical distance must be set.", "Warning").
                AddButton(Close, "OK", true).AddButton(TryAgain, "Try Again", true);
            gameObject.SetActive(false);
        }
        else
        {
            Close();
        }
    }

    private bool CanScaleObject()
    {
        // Either axis is enough, with horizontal checked first. It needs a non-zero marker span
        // and a positive typed distance.
        if(GetHorizontalPercent() > 0 && horizontalDistance.GetValue() > 0)
        {
            return true;
        } else if(GetVerticalPercent() > 0 && verticalDistance.GetValue() > 0)
        {
            return true;
        }

        return false;
    }

    private Vector3 GetObjectSize()
    {
        Vector3 size = Vector3.one;

        float width = 0;
        float height = 0;

        if (GetHorizontalPercent() > 0)
        {
            // Real size equals typed distance over the fraction of the image the span covers. For
            // example, 2 over 0.25 gives 8.
            width = horizontalDistance.GetValue() / GetHorizontalPercent();
        }

        if (GetVerticalPercent() > 0)
        {
            height = verticalDistance.GetValue() / GetVerticalPercent();
        }

        // A missing axis is filled in from the texture's ratio. For example, on a 1000x500
        // texture, height 4 gives width 8. When both axes are measured, each is used as measured.
        if(width == 0 && height > 0)
        {
            width = (height / image.Texture.height) * image.Texture.width; //maintain aspect ratio
        } 
        else if(height == 0 && width > 0)
        {
            height = (width / image.Texture.width) * image.Texture.height; //maintain aspect ratio
        }

        // z stays 1. Width and height are 0 only when neither axis can be derived.
        size.x = width;
        size.y = height;
        return size;
    }

    private void SetObjectSize()
    {
        if (objectLogic == null) return;
        // Only box objects are resized: x becomes "Length" and y becomes "Width". Other object
        // types are left unchanged.
        if (objectLogic is BoxObjectLogic boxLogic) 
        {
            Vector3 size = GetObjectSize();
            boxLogic.EditObject("Length", size.x);
            boxLogic.EditObject("Width", size.y);
        }
    }
    
    private void SetObjectOrigin()
    {
        if(!originMarker.gameObject.activeInHierarchy)
        {
            return;
        }

        // The centre-relative fraction is scaled to object units with x negated. For example,
        // (0.1, -0.2) with size (8, 4) gives (-0.8, -0.8).
        Vector3 point = originMarker.Position.Percent;
        Vector3 size = GetObjectSize();

        point = new Vector3(-point.x * size.x, point.y * size.y);

        WebCallsUtil.ImageScalingFinished(objectLogic.Settings.ID, size.x, size.y, point.x, point.y);
    }

    private float GetHorizontalPercent()
    {
        // Fraction of the image width between the two horizontal markers. It is 0 when they share
        // an x.
        return Mathf.Abs(horizontalMarkers[1].Position.Percent.x - horizontalMarkers[0].Position.Percent.x);
    }

    private float GetVerticalPercent()
    {
        return Mathf.Abs(verticalMarkers[1].Position.Percent.y - verticalMarkers[0].Position.Percent.y);
    }




    public Texture2D GetTexture(BasicObjectLogic objectLogic)
    {
        if (objectLogic == null)
        {
            return null;
        }
        // Takes the main texture of the first MeshRenderer in the object's hierarchy. A texture
        // that is not a Texture2D yields null.
        return objectLogic.GetComponentInChildren<MeshRenderer>().material.mainTexture as Texture2D;
    }

    public void LoadTexture(Texture2D texture)
    {
        // The aspect ratio, ResetScale and GetObjectSize all read image.Texture, so this must run
        // before any of them.
        image.SetImage(texture);
    }

    private void SetCursorActive(bool isOn)
    {
        Cursor.visible = isOn;
        // Only visibility changes. The lock state is always left unlocked.
        Cursor.lockState = CursorLockMode.None;
    }
}
