/*
 * Lets the user calibrate an image on a UI panel by drawing a horizontal and/or vertical dimension
 * line over it, typing the real length of each, and clicking an origin point. On Done, these
 * measurements become a length, width and origin offset for the image object. The panel buttons
 * pick an ActiveButton tool, pointer presses move an InputState machine from NONE to DRAWING_LINE
 * to END_DRAW, and Update acts on that pair each frame: it drags the image, stretches a line or
 * moves the origin marker. SubmitLength stores each typed value in a label and sets the per-axis
 * flag that OnDoneButtonPress checks together with originSet. Scroll zoom and the Move methods
 * change the panel transform, and ResetPanel clears every measurement.
 */
using Battlehub.RTEditor;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ImageInputControl : DragUtil
{
    /// <summary>
    /// Tool chosen with the panel buttons; with NONE, a press-and-drag moves the image itself
    /// instead of drawing.
    /// </summary>
    private ActiveButton activeButton;
    /// <summary>
    /// Phase of the current gesture: OnPointerDown moves NONE to DRAWING_LINE and DRAWING_LINE to
    /// END_DRAW, and Update turns END_DRAW back into NONE in the same frame it handles it.
    /// </summary>
    private InputState inputState;

    /// <summary>
    /// Multiplier applied to this frame's mouse axis motion in GetSpeedX and GetSpeedY.
    /// </summary>
    [Header("Cameras")]
    float speed = 100;

    private EventTrigger trigger;
    private Color activeLineColor = Color.white;
    /// <summary>
    /// Height of both line rects and their four end markers, held between 1 and 8 by
    /// UpdateLineThickness.
    /// </summary>
    private float lineThickness = 5;
    /// <summary>
    /// Height of the origin marker, held between 32 and 100 by UpdateOriginThickness.
    /// </summary>
    private float originThickness = 100;

    [Header("Objects")]
    public GameObject startCircle;

    /// <summary>
    /// Child 0 is the start marker and child 1 the end marker; drawing, thickness and colour code
    /// all rely on this child order, and the same holds for the vertical container.
    /// </summary>
    public GameObject horizontalLineContainer;
    public Transform horizontalLine;
    public GameObject horizontalTextObj;

    public GameObject verticalLineContainer;
    public Transform verticalLine;
    public GameObject verticalTextObj;

    public GameObject origin;

    public GameObject doneButtonObj;

    public GameObject warningBoxObj;

    /// <summary>
    /// Screen point where the current line begins; while no line is being drawn, it tracks the
    /// cursor so the start circle can preview it.
    /// </summary>
    private Vector3 startPos;
    private Vector3 endPos;

    /// <summary>
    /// Drawn line lengths after ExtensionMethods.ConvertMetrics; CalculateLengthWidthOrigin divides
    /// by these.
    /// </summary>
    private float horizontalLineDistance;
    private float verticalLineDistance;

    [Header("Input")]
    public GameObject submitLengthContainer;

    public InputField lengthIF;

    [Header("UI")] public Button drawHorizontalButton;

    public Button drawVerticalButton;
    public Button drawOriginButton;

    public Button acknowledgeButton;

    [Header("Text")] public TextMeshProUGUI warningText;

    /// <summary>
    /// Pixel size of the loaded texture, set by ImageScaleModeUIController.SetActiveImage;
    /// ResetScale reads it, so it must be set before Init or ResetScale runs.
    /// </summary>
    public Vector2 trueSize = Vector2.one;
    /// <summary>
    /// Origin offsets and sizes computed by CalculateLengthWidthOrigin and written to the object
    /// settings on Done.
    /// </summary>
    private float parentX = 0;
    private float parentZ = 0;
    private float verticalSize = 0;
    private float horizontalSize = 0;
    /// <summary>
    /// Per-measurement flags; OnDoneButtonPress needs originSet plus at least one size flag.
    /// </summary>
    private bool vertSizeSet = false, horizSizeSet = false, originSet = false;
    /// <summary>
    /// True only while the default warning is shown, so acknowledging it also cancels the current
    /// tool.
    /// </summary>
    private bool resetState = false;
    private string warningMessageStr = defWarningMessage;
    /// <summary>
    /// Offset from the image to the pointer at press time, so a drag keeps the grabbed point under
    /// the cursor instead of snapping the image to it.
    /// </summary>
    private Vector3 dragOffset = Vector3.zero;

    public enum ActiveButton
    {
        NONE = 0,
        DRAW_HORIZONTAL = 1,
        DRAW_VERTICAL = 2,
        DRAW_ORIGIN = 3,
    }

    public enum InputState
    {
        NONE = 0,
        DRAWING_LINE = 1,
        END_DRAW = 2,
    }

    /// <summary>
    /// Colours every marker, adds an EventTrigger if none exists, and routes pointer-down and
    /// scroll events into the state machine below.
    /// </summary>
    private void Start()
    {
        SetLineColor(Color.blue);
        mouseDragBuffer = 1;

        trigger = gameObject.GetComponent<EventTrigger>();
        if (trigger == null)
            trigger = gameObject.AddComponent<EventTrigger>();

        Utilities.AddListener(trigger, EventTriggerType.PointerDown, OnPointerDown);
        Utilities.AddListener(trigger, EventTriggerType.Scroll, OnPointerScroll);

        // onEndEdit also fires when the field loses focus; SubmitLengthFromKeyboard then submits
        // only if Return or keypad Enter was pressed this frame.
        lengthIF.onEndEdit.AddListener((string a) => { SubmitLengthFromKeyboard();});
    }

    public void Init()
    {
        ResetScale();
    }

    /// <summary>
    /// Fits the image so its shorter side lands near 800 units. Because the branch test picks the
    /// smaller side either way, an image with any side at or below 800 grows, for example 600x400
    /// uses 400: (800-400)/20*0.04 = 0.8, so the scale is 1.8. Only when both sides exceed 800 does
    /// it shrink.
    /// </summary>
    public void ResetScale()
    {
        if (trueSize.x > 800 && trueSize.y > 800)
        {
            float scaleAmount = 1; ;
            if (trueSize.x < trueSize.y)
            {
                // Example: 1500x2000 uses 1500, SizeIncrement gives 30, (1500-800)/30*0.04 ≈
                // 0.933, so the scale is about 0.067.
                scaleAmount = (trueSize.x - 800) / SizeIncrement(trueSize.x) * 0.04f;

            }
            else
            {
                scaleAmount = (trueSize.y - 800) / SizeIncrement(trueSize.y) * 0.04f;
            }

            // With a large enough scaleAmount, 1 - scaleAmount would reach zero or go negative, so
            // the shorter side is then fitted to 800 instead.
            if (scaleAmount >= 1f)
            {
                // Example: a shorter side of 5000 first gives (4200/78)*0.04 ≈ 2.15; the fallback
                // gives 1-800/5000 = 0.84, a scale of 0.16, and 5000*0.16 = 800.
                scaleAmount = 1f - 800f / Mathf.Min(trueSize.x, trueSize.y);
            }
            transform.localScale = new Vector3(1f - scaleAmount, 1f - scaleAmount, 1f);
        }
        else
        {
            float scaleAmount = 1;
            if (trueSize.x < trueSize.y)
            {
                scaleAmount = (800 - trueSize.x) / 20f * 0.04f;
            }
            else
            {
                scaleAmount = (800 - trueSize.y) / 20f * 0.04f;

            }

            transform.localScale = new Vector3(1f + scaleAmount, 1f + scaleAmount, 1f);
        }
    }

    /// <summary>
    /// Returns the step divisor for a size band: 20 up to 1000, 30 strictly between 1000 and 2000,
    /// and 40 strictly between 3000 and 4000. Every other size, including exactly 2000, the
    /// 2000-3000 range, exactly 3000 and 4000 and above, gets 78.
    /// </summary>
    private float SizeIncrement(float size)
    {
        if (size > 3000 && size < 4000)
        {
            return 40;
        }
        else if (size > 1000 && size < 2000)
        {
            return 30;
        }
        else if (size <= 1000)
        {
            return 20;
        }
        else
        {
            return 78;
        }
    }

    /// <summary>
    /// In NONE, the line tools make the start circle follow the cursor. DRAWING_LINE redraws
    /// whatever the active tool controls. END_DRAW lasts a single frame: it opens length entry for
    /// lines or locks in the origin, then re-evaluates the Done button.
    /// </summary>
    void Update()
    {
        switch (inputState)
        {
            case InputState.NONE:
                switch (activeButton)
                {
                    case ActiveButton.DRAW_HORIZONTAL:
                    case ActiveButton.DRAW_VERTICAL:
                        startPos = Input.mousePosition;
                        startCircle.transform.position = new Vector3(startPos.x, startPos.y, 0);
                        break;

                    case ActiveButton.DRAW_ORIGIN:
                        // The origin tool skips waiting for a press, so the marker follows the
                        // pointer at once; the next press moves the state to END_DRAW and fixes it
                        // in place.
                        inputState = InputState.DRAWING_LINE;
                        break;
                }
                break;

            case InputState.DRAWING_LINE:
                switch (activeButton)
                {
                    case ActiveButton.NONE:
                        transform.position = FindOffSetCursorPosition();
                        break;

                    case ActiveButton.DRAW_HORIZONTAL:
                        DrawHorizontalDimension();
                        break;

                    case ActiveButton.DRAW_VERTICAL:
                        DrawVerticalDimension();
                        break;

                    case ActiveButton.DRAW_ORIGIN:
                        DrawOrigin();
                        break;
                }
                break;

            case InputState.END_DRAW:
                switch (activeButton)
                {
                    case ActiveButton.DRAW_HORIZONTAL:
                        // The line stays as drawn while the length box is open; the start circle
                        // resumes following the cursor for the next line.
                        submitLengthContainer.SetActive(true);
                        UpdateColors();

                        startPos = Input.mousePosition;
                        startCircle.transform.position = new Vector3(startPos.x, startPos.y, 0);

                        break;

                    case ActiveButton.DRAW_VERTICAL:
                        submitLengthContainer.SetActive(true);
                        UpdateColors();
                        startPos = Input.mousePosition;
                        startCircle.transform.position = new Vector3(startPos.x, startPos.y, 0);
                        break;

                    case ActiveButton.DRAW_ORIGIN:
                        // DeactivateButtons clears the tool and state again; originSet stays true
                        // until ResetPanel.
                        activeButton = ActiveButton.NONE;
                        originSet = true;
                        DeactivateButtons();
                        break;

                    case ActiveButton.NONE:
                        break;
                }

                // Runs while the length box is open for lines, so Done stays hidden until
                // SubmitLength, which calls SetDoneActive again.
                SetDoneActive();
                inputState = InputState.NONE;
                break;
        }
    }

    private void OnPointerDown(BaseEventData data)
    {
        // Only a left-button press advances the gesture. A press arriving during END_DRAW does
        // nothing, because Update leaves that state within the frame.
        if (!Input.GetMouseButtonDown(0))
            return;

        switch (inputState)
        {
            case InputState.NONE:
                startCircle.SetActive(false);
                inputState = InputState.DRAWING_LINE;

                mousePos = Input.mousePosition;
                startPos = Input.mousePosition;

                Vector3 currentPosition = transform.position;
                // Example: press at (500,300) with the image at (400,250) gives an offset of
                // (100,50), so moving the cursor to (600,300) puts the image at (500,250).
                dragOffset = startPos - currentPosition;

                switch (activeButton)
                {
                    case ActiveButton.NONE:
                        transform.position = FindOffSetCursorPosition();
                        break;

                    case ActiveButton.DRAW_HORIZONTAL:
                        horizontalLine.GetChild(0).gameObject.SetActive(false);
                        break;

                    case ActiveButton.DRAW_VERTICAL:
                        verticalLine.GetChild(0).gameObject.SetActive(false);
                        break;

                    case ActiveButton.DRAW_ORIGIN:
                        // Puts the origin marker at the press point right away, before Update
                        // starts tracking it.
                        DrawOrigin();
                        break;
                }
                break;

            case InputState.DRAWING_LINE:
                inputState = InputState.END_DRAW;
                break;
        }
    }

    private void OnPointerScroll(BaseEventData data)
    {
        // Each scroll event zooms one fixed step in its direction, whatever the wheel amount; a
        // zero axis value changes nothing.
        float mouseWheelRotation = Input.GetAxis("Mouse ScrollWheel");
        if (mouseWheelRotation > 0)
        {
            ZoomIn();
        }
        else if (mouseWheelRotation < 0)
        {
            ZoomOut();
        }
    }

    //Update Image Position
    public void MoveUp()
    {
        // Distance scales with this frame's mouse motion, or is 15 units when the mouse is still;
        // the same applies to the other three Move methods.
        transform.Translate(Vector2.up * GetSpeedY());
    }

    public void MoveDown()
    {
        transform.Translate(Vector2.down * GetSpeedY());
    }

    public void MoveLeft()
    {
        transform.Translate(Vector2.left * GetSpeedX());
    }

    public void MoveRight()
    {
        transform.Translate(Vector2.right * GetSpeedX());
    }

    public float GetSpeedX()
    {
        // Example: a Mouse X axis of 0.3 with speed 100 gives 30 units; any nonzero reading
        // overrides the 15-unit default.
        if (Mathf.Abs(Input.GetAxis("Mouse X")) != 0)
        {
            return Mathf.Abs(Input.GetAxis("Mouse X")) * speed;
        }

        return 15f;
    }

    public float GetSpeedY()
    {
        if (Mathf.Abs(Input.GetAxis("Mouse Y")) != 0)
        {
            return Mathf.Abs(Input.GetAxis("Mouse Y")) * speed;
        }

        return 15f;
    }

    public Vector3 FindOffSetCursorPosition()
    {
        // Keeps the grabbed point under the pointer by subtracting the offset captured in
        // OnPointerDown.
        return Input.mousePosition - dragOffset;
    }

    //Update Image Size
    public void ZoomIn()
    {
        // Each step adds 0.025 to all three scale axes and lowers the origin marker height by 2.6,
        // within UpdateOriginThickness limits.
        float zoomVelocity = 0.025f;

        Vector3 currentScale = transform.localScale;
        transform.localScale = new Vector3(currentScale.x + zoomVelocity, currentScale.y + zoomVelocity, currentScale.z + zoomVelocity);

        UpdateOriginThickness(-2.6f);
    }

    public void ZoomOut()
    {
        float zoomVelocity = 0.025f;
        Vector3 currentScale = transform.localScale;
        transform.localScale = new Vector3(currentScale.x - zoomVelocity, currentScale.y - zoomVelocity, currentScale.z - zoomVelocity);
        // Scale never drops below 0.15; reaching that floor pushes the origin marker height to its
        // 100 maximum.
        if (transform.localScale.x < 0.15f)
        {
            transform.localScale = new Vector3(0.15f, 0.15f, 0.15f);

            UpdateOriginThickness(100f);
        }
        else
        {
            UpdateOriginThickness(2.6f);
        }
    }

    public void UpdateOriginThickness(float zoomAmount)
    {
        // Above a scale of 3.4, the marker height is left unchanged.
        if (transform.localScale.x > 3.4f)
        {
            return;
        }
        // Adds zoomAmount and clamps the result to 32-100, so passing 100 always yields 100.
        // Examples: 40 - 2.6 = 37.4, and 33 - 2.6 clamps to 32.
        if (originThickness + zoomAmount > 100)
        {
            originThickness = 100;
        }
        else if (originThickness + zoomAmount < 32)
        {
            originThickness = 32;
        }
        else
        {
            originThickness += zoomAmount;
        }

        RectTransform originRect = origin.GetComponent<RectTransform>();
        originRect.sizeDelta = new Vector2(originRect.sizeDelta.x, originThickness);
    }

    public void IncrementLineThickness()
    {
        UpdateLineThickness(.5f);
    }

    public void DecrementLineThickness()
    {
        UpdateLineThickness(-.5f);
    }

    /// <summary>
    /// Adds zoomAmount rather than setting it, clamped to 1-8, and applies the result to both lines
    /// and all four end markers. Callers passing 5 therefore raise the thickness, for example from
    /// 5 to 8. Above a scale of 3.4, nothing changes.
    /// </summary>
    public void UpdateLineThickness(float zoomAmount)
    {
        if (transform.localScale.x > 3.4f)
        {
            return;
        }
        if (lineThickness + zoomAmount > 8)
        {
            lineThickness = 8;
        }
        else if (lineThickness + zoomAmount < 1)
        {
            lineThickness = 1;
        }
        else
        {
            lineThickness += zoomAmount;
        }

        RectTransform horizontalLineRect = horizontalLine.GetComponent<RectTransform>();
        RectTransform horizontalRightBound = horizontalLineContainer.transform.GetChild(0).gameObject.GetComponent<RectTransform>();
        RectTransform horizontalLeftBound = horizontalLineContainer.transform.GetChild(1).gameObject.GetComponent<RectTransform>();

        horizontalLineRect.sizeDelta = new Vector2(horizontalLineRect.sizeDelta.x, lineThickness);
        horizontalRightBound.sizeDelta = new Vector2(horizontalRightBound.sizeDelta.x, lineThickness);
        horizontalLeftBound.sizeDelta = new Vector2(horizontalLeftBound.sizeDelta.x, lineThickness);

        RectTransform verticalLineRect = verticalLine.GetComponent<RectTransform>();
        RectTransform verticalRightBound = verticalLineContainer.transform.GetChild(0).gameObject.GetComponent<RectTransform>();
        RectTransform verticalLeftBound = verticalLineContainer.transform.GetChild(1).gameObject.GetComponent<RectTransform>();

        verticalLineRect.sizeDelta = new Vector2(verticalLineRect.sizeDelta.x, lineThickness);
        verticalRightBound.sizeDelta = new Vector2(verticalRightBound.sizeDelta.x, lineThickness);
        verticalLeftBound.sizeDelta = new Vector2(verticalLeftBound.sizeDelta.x, lineThickness);
    }

    //Draw Horizontal Dimension
    public void DrawStartLineHorizontalDimension()
    {
        // Shows the container and pins its start marker (child 0) to startPos with z zeroed.
        horizontalLineContainer.SetActive(true);
        startPos.z = 0f;
        horizontalLineContainer.transform.GetChild(0).position = new Vector3(startPos.x, startPos.y, 0);
    }

    /// <summary>
    /// Called every frame while drawing. The end point takes the start's y so the line stays
    /// horizontal, the markers are placed in screen space, and the length comes from their local x
    /// gap. The line rect is then centred between them.
    /// </summary>
    public void DrawHorizontalDimension()
    {
        endPos = Input.mousePosition;

        horizontalLineContainer.SetActive(true);

        bool reversed = false;
        if (endPos.x < startPos.x)
        {
            reversed = true;
        }

        endPos.y = startPos.y;
        startPos.z = endPos.z = 0;

        RectTransform lineRect = horizontalLine.GetComponent<RectTransform>();
        Transform rightBound = horizontalLineContainer.transform.GetChild(0); //Right
        Transform leftBound = horizontalLineContainer.transform.GetChild(1); //Left

        rightBound.position = new Vector3(startPos.x, startPos.y, 0f);
        leftBound.position = new Vector3(endPos.x, endPos.y, 0f);

        float lineLength = Mathf.Abs(rightBound.localPosition.x - leftBound.localPosition.x);
        // Example: start local x 100 and end 300 give length 200 and centre 200. With end at -100,
        // the centre first lands at 200, and the reversed shift below moves it to 0, the midpoint.
        lineRect.localPosition = new Vector3(rightBound.localPosition.x + lineLength / 2, rightBound.localPosition.y, lineRect.localPosition.z);
        lineRect.sizeDelta = new Vector2(lineLength, lineRect.sizeDelta.y);

        if (reversed)
        {
            lineRect.localPosition = new Vector3(lineRect.localPosition.x - lineRect.sizeDelta.x, lineRect.localPosition.y, lineRect.localPosition.z);
        }

        // Stored for CalculateLengthWidthOrigin, which divides the image height or width by this
        // drawn distance.
        horizontalLineDistance = ExtensionMethods.ConvertMetrics(lineRect.sizeDelta.x, false);
    }

    //Draw Vertical Dimension
    public void DrawStartLineVerticalDimension()
    {
        verticalLineContainer.SetActive(true);
        startPos.z = 0;
        verticalLineContainer.transform.GetChild(0).position = new Vector3(startPos.x, startPos.y, 0);
    }

    /// <summary>
    /// Vertical twin of DrawHorizontalDimension: x snaps to the start, the length comes from the
    /// local y gap, and the length goes into sizeDelta.x while UpdateLineThickness sets
    /// sizeDelta.y.
    /// </summary>
    public void DrawVerticalDimension()
    {
        endPos = Input.mousePosition;

        verticalLineContainer.SetActive(true);

        bool reversed = false;
        if (endPos.y > startPos.y)
        {
            reversed = true;
        }

        endPos.x = startPos.x;
        startPos.z = endPos.z = 0;

        RectTransform lineRect = verticalLine.GetComponent<RectTransform>();
        Transform topBound = verticalLineContainer.transform.GetChild(0);
        Transform bottomBound = verticalLineContainer.transform.GetChild(1);

        topBound.position = new Vector3(startPos.x, startPos.y, 0f);
        bottomBound.position = new Vector3(endPos.x, endPos.y, 0f);

        float lineLength = Mathf.Abs(topBound.localPosition.y - bottomBound.localPosition.y);
        // Example: start y 400 and end y 100 give length 300 and centre 250. With end at 700, the
        // first centre is 850, and the reversed shift subtracts 300 to reach 550, the midpoint.
        lineRect.localPosition = new Vector3(bottomBound.localPosition.x, bottomBound.localPosition.y + lineLength / 2, lineRect.localPosition.z);
        lineRect.sizeDelta = new Vector2(lineLength, lineRect.sizeDelta.y);

        if (reversed)
        {
            lineRect.localPosition = new Vector3(lineRect.localPosition.x, lineRect.localPosition.y - lineRect.sizeDelta.x, lineRect.localPosition.z);
        }

        verticalLineDistance = ExtensionMethods.ConvertMetrics(lineRect.sizeDelta.x, false);
    }

    public void DrawOrigin()
    {
        origin.SetActive(true);
        origin.transform.position = Input.mousePosition;
    }

    /// <summary>
    /// If the length box is still open, the current tool's unconfirmed line is hidden. SubmitLength
    /// closes that box before calling here, so a submitted line stays visible. Everything else
    /// returns to idle: tool, state, circle, button highlights, length box and typed text.
    /// </summary>
    private void DeactivateButtons()
    {
        if (submitLengthContainer.activeSelf)
        {
            switch (activeButton)
            {
                case ActiveButton.DRAW_HORIZONTAL:
                    horizontalLineContainer.SetActive(false);
                    break;

                case ActiveButton.DRAW_VERTICAL:
                    verticalLineContainer.SetActive(false);
                    break;
            }
        }

        activeButton = ActiveButton.NONE;
        inputState = InputState.NONE;

        startCircle.SetActive(false);

        SetButtonState(drawHorizontalButton, false);
        SetButtonState(drawVerticalButton, false);
        SetButtonState(drawOriginButton, false);

        submitLengthContainer.SetActive(false);

        lengthIF.text = "";
    }

    /// <summary>
    /// Works as a toggle: choosing a different tool first cancels the current one, and pressing the
    /// active tool again cancels it. The vertical and origin buttons behave the same way.
    /// </summary>
    public void OnHorizontalButtonPress()
    {
        if (activeButton != ActiveButton.DRAW_HORIZONTAL)
        {
            DeactivateButtons();
            activeButton = ActiveButton.DRAW_HORIZONTAL;

            SetButtonState(drawHorizontalButton, true);

            startCircle.SetActive(true);
        }
        else
        {
            DeactivateButtons();
        }
    }

    public void OnVerticalButtonPress()
    {
        if (activeButton != ActiveButton.DRAW_VERTICAL)
        {
            DeactivateButtons();
            activeButton = ActiveButton.DRAW_VERTICAL;

            SetButtonState(drawVerticalButton, true);

            startCircle.SetActive(true);
        }
        else
        {
            DeactivateButtons();
        }
    }

    public void OnOriginButtonPress()
    {
        if (activeButton != ActiveButton.DRAW_ORIGIN)
        {
            DeactivateButtons();
            activeButton = ActiveButton.DRAW_ORIGIN;

            SetButtonState(drawOriginButton, true);

            startCircle.SetActive(true);
        }
        else
        {
            // Turning the origin tool off also hides the marker, which makes SetDoneActive hide
            // Done next time it runs.
            origin.SetActive(false);
            DeactivateButtons();
        }
    }

    public void OnDoneButtonPress()
    {
        // When this test fails, the default warning appears instead, and acknowledging it cancels
        // the current tool.
        if (originSet && (horizSizeSet || vertSizeSet))
        {
            activeButton = ActiveButton.NONE;
            inputState = InputState.NONE;

            // Must run first: it fills parentX, parentZ, horizontalSize and verticalSize, which
            // are copied into the settings below.
            CalculateLengthWidthOrigin();

            BaseObjectSettingsParameter parent = IXTELIXSingleton<ImageScaleModeManager>.Instance.mImageObject.gameObject.GetComponent<GroundObjectLogic>().Settings;
            parent.X = parentX;
            parent.Z = parentZ;

            BoxSettingsParameter imageChildParams = (BoxSettingsParameter)(object)IXTELIXSingleton<ImageScaleModeManager>.Instance.mImageObject.Settings;
            if (imageChildParams == null)
            {
                Debug.LogError("ChildParams is null");
            }

            imageChildParams.Length = horizontalSize;
            imageChildParams.Width = verticalSize;
            UserModeHandler.Instance.ChangeMode(EUserModes.Edit);

            if (parent != null)
            {
                // The final values go to WebCallsUtil.ImageScalingFinished, then the panel is
                // destroyed.
                WebCallsUtil.ImageScalingFinished(parent.ID, imageChildParams.Length, imageChildParams.Width, parent.X, parent.Z);
            }
            IXTELIXSingleton<ImageScaleModeManager>.Instance.DestroyPanel();
        }
        else
        {
            ShowAcknowledgeBox();
        }
    }

    /// <summary>
    /// An empty message means the default missing-measurement warning, which also sets resetState;
    /// a custom message leaves resetState false.
    /// </summary>
    private void ShowAcknowledgeBox(string optMessage = "")
    {
        warningMessageStr = optMessage;
        resetState = false;
        if (string.IsNullOrEmpty(optMessage))
        {
            warningMessageStr = defWarningMessage;
            resetState = true;
        }

        warningText.text = warningMessageStr;
        warningBoxObj.SetActive(true);
    }

    private const string defWarningMessage = "Warning!\nOrigin and either vertical or horizontal length must be measured before finishing.";

    public void OnAcknowledgeButtonPress()
    {
        // Done is always hidden here. The tool is cleared only after the default warning, so after
        // an invalid-number warning the length box stays open for retyping.
        warningBoxObj.SetActive(false);
        doneButtonObj.SetActive(false);
        if (resetState)
        {
            activeButton = ActiveButton.NONE;
            inputState = InputState.NONE;
        }

        SetButtonState(acknowledgeButton, false);
    }

    /// <summary>
    /// Scales the image rect by typed length over drawn distance, per axis, and scales the origin
    /// marker's local position by the same factor. Example: height 1000, vertical distance 200 and
    /// typed 5 give verticalSize 25; with origin local y 300, the factor 0.025 gives parentZ 7.5.
    /// </summary>
    private void CalculateLengthWidthOrigin()
    {
        // These texts hold the last submitted entries, or "0" after ResetPanel. An axis that was
        // never measured, or whose text is not a number, reads 0 and is replaced by the other axis here.
        float.TryParse(horizontalTextObj.GetComponent<TextMeshProUGUI>().text, out float horizLength);
        float.TryParse(verticalTextObj.gameObject.GetComponent<TextMeshProUGUI>().text, out float vertLength);

        if (horizLength == 0)
        {
            horizLength = vertLength;
            horizontalLineDistance = verticalLineDistance;
        }
        else if (vertLength == 0)
        {
            vertLength = horizLength;
            verticalLineDistance = horizontalLineDistance;
        }

        Rect imageRect = gameObject.GetComponent<RectTransform>().rect;
        float immageWidth = gameObject.GetComponent<RectTransform>().rect.width;
        float imageHeight = gameObject.GetComponent<RectTransform>().rect.height;

        var oldImageWidth = gameObject.GetComponent<Image>().sprite.texture.width;
        var oldImageHeight = gameObject.GetComponent<Image>().sprite.texture.height;

        float oldLength = imageHeight;
        float verticalDim = verticalLineDistance;
        float verticalTextFieldDim = vertLength;
        float newLength = oldLength / verticalDim * verticalTextFieldDim;
        verticalSize = newLength;

        RectTransform chosenOrigin = origin.GetComponent<RectTransform>();
        float originY = chosenOrigin.localPosition.y;
        float multiplier = newLength / oldLength;
        float originZ = multiplier * originY;
        parentZ = originZ;

        float oldWidth = immageWidth;
        float horizontalDim = horizontalLineDistance;
        float horizTextFieldDim = horizLength;
        float newWidth = oldWidth / horizontalDim * horizTextFieldDim;
        horizontalSize = newWidth;

        float originX = chosenOrigin.localPosition.x;
        float multiplier2 = newWidth / oldWidth;
        float originXAdjust = multiplier2 * originX;

        // Only the X offset has its sign flipped; Z keeps the sign of the origin's local y.
        parentX = -(originXAdjust);
    }

    /// <summary>
    /// Selected buttons are red in every state and others white. ColorBlock is a struct, so the
    /// changed copy has to be written back to button.colors.
    /// </summary>
    private void SetButtonState(Button button, bool bSelected)
    {
        if (bSelected)
        {
            ColorBlock blockOn = button.colors;
            blockOn.normalColor = Color.red;
            blockOn.highlightedColor = Color.red;
            blockOn.pressedColor = Color.red;
            blockOn.selectedColor = Color.red;
            button.colors = blockOn;
        }
        else
        {
            ColorBlock blockOff = button.colors;
            blockOff.normalColor = new Color32(255, 255, 255, 255);
            blockOff.highlightedColor = new Color32(255, 255, 255, 255);
            blockOff.pressedColor = new Color32(255, 255, 255, 255);
            blockOff.selectedColor = new Color32(255, 255, 255, 255);
            button.colors = blockOff;
        }
    }

    public void SubmitLengthFromKeyboard()
    {
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            SubmitLength();
        }
    }

    /// <summary>
    /// Copies the typed text into the active axis label even when it fails to parse. On failure, it
    /// shows a warning and reopens the length box while keeping the tool, so the user can retype.
    /// On success, it sets the axis flag and returns to idle. With no line tool active, no length
    /// or flag is recorded.
    /// </summary>
    public void SubmitLength()
    {
        submitLengthContainer.SetActive(false);
        switch (activeButton)
        {
            case ActiveButton.DRAW_HORIZONTAL:
                horizontalTextObj.SetActive(true);
                horizontalTextObj.GetComponent<TextMeshProUGUI>().text = lengthIF.text;
                if (float.TryParse(lengthIF.text, out _))
                {
                    horizSizeSet = true;
                }
                else
                {
                    ShowAcknowledgeBox("Warning!\nLength must be a valid number.");
                    submitLengthContainer.SetActive(true);
                    return;
                }
                lengthIF.text = "";
                SetButtonState(drawHorizontalButton, false);
                break;
            case ActiveButton.DRAW_VERTICAL:
                verticalTextObj.SetActive(true);
                verticalTextObj.GetComponent<TextMeshProUGUI>().text = lengthIF.text;
                if (float.TryParse(lengthIF.text, out _))
                {
                    vertSizeSet = true;
                }
                else
                {
                    ShowAcknowledgeBox("Warning!\nLength must be a valid number.");
                    submitLengthContainer.SetActive(true);
                    return;
                }
                lengthIF.text = "";
                SetButtonState(drawVerticalButton, false);
                break;
        }

        activeButton = ActiveButton.NONE;
        inputState = InputState.NONE;

        // Called after the length box is hidden, so DeactivateButtons keeps the drawn line
        // visible.
        DeactivateButtons();

        SetDoneActive();
    }

    private void SetDoneActive()
    {
        // Done is shown only when at least one line container and the origin marker are visible
        // and no length entry is pending.
        if ((horizontalLineContainer.activeSelf || verticalLineContainer.activeSelf) && origin.activeSelf)
        {
            if (!submitLengthContainer.activeSelf)
            {
                doneButtonObj.SetActive(true);
                UpdateColors();
                return;
            }
        }

        doneButtonObj.SetActive(false);
    }

    /// <summary>
    /// Applies one colour to both lines, their end markers, the origin, both labels and the start
    /// circle.
    /// </summary>
    public void SetLineColor(Color color)
    {
        activeLineColor = color;

        horizontalLine.GetComponent<Image>().color = activeLineColor;
        horizontalLineContainer.transform.GetChild(0).GetComponent<Image>().color = activeLineColor;
        horizontalLineContainer.transform.GetChild(1).GetComponent<Image>().color = activeLineColor;

        verticalLine.GetComponent<Image>().color = activeLineColor;
        verticalLineContainer.transform.GetChild(0).GetComponent<Image>().color = activeLineColor;
        verticalLineContainer.transform.GetChild(1).GetComponent<Image>().color = activeLineColor;

        origin.GetComponent<Image>().color = activeLineColor;

        horizontalTextObj.GetComponent<TextMeshProUGUI>().color = color;
        verticalTextObj.GetComponent<TextMeshProUGUI>().color = color;

        startCircle.GetComponent<Image>().color = activeLineColor;
    }

    public void ResetPanel()
    {
        // These add to the current values and clamp, so the thickness rises toward the maxima
        // unless the scale is above 3.4.
        UpdateLineThickness(5);
        UpdateOriginThickness(100);
        horizontalLineContainer.SetActive(false);
        horizontalTextObj.SetActive(false);
        // A "0" label reads as unmeasured in CalculateLengthWidthOrigin.
        horizontalTextObj.GetComponent<TextMeshProUGUI>().text = "0";
        verticalLineContainer.SetActive(false);
        verticalTextObj.SetActive(false);
        verticalTextObj.GetComponent<TextMeshProUGUI>().text = "0";
        origin.SetActive(false);
        DeactivateButtons();
        vertSizeSet = false; horizSizeSet = false; originSet = false;
        resetState = false;
    }

    void UpdateColors()
    {
        // Looks up the appearance component and UI controller on every call, then reapplies
        // appearance colours to the controller and to this panel.
        FindObjectOfType<RTEAppearance>().ApplyColors(FindObjectOfType<ImageScaleModeUIController>().gameObject);
        FindObjectOfType<RTEAppearance>().ApplyColors(gameObject);
    }
    private void CloseWindow()
    {
        IXTELIXSingleton<ImageScaleModeManager>.Instance.DestroyPanel();
    }
}
