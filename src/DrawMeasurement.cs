using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Two-click distance tool. The first click fixes the start point, the line then follows the
/// pointer, and the second click removes the preview and sends the segment as a new custom
/// dimension.
/// </summary>
public class DrawMeasurement : DragUtil, IHaveActionButton, ICompleteAction
{
    public enum MeasurementInputState
    {
        NONE = -1,
        DRAWING_LINE
    }

    /// <summary>
    /// Action that is passed to all Custom Dimension Components
    /// </summary>
    public static event Action DimensionComplete;

    Vector3 startPos;
    Vector3 endPos;
    [Header("Objects")]
    GameObject activeDimension;

    [Header("UI")]
    public bool bDrawingDimension;

    MeasurementInputState customDimensionSelection = MeasurementInputState.NONE;
    [Header("Settings")]
    bool initClick;
    public int usedIDCount;
    [SerializeField] GameObject dimensionSphere;
    GameObject startSphere;
    GameObject endSphere;
    CustomDimensionMeasurementDisplay measurementDisplay;

    public Action ActionComplete { get => DimensionComplete; set => DimensionComplete = value; }

    /// <summary>
    /// Sets a 5 pixel drag threshold for this tool.
    /// </summary>
    private void Start() => mouseDragBuffer = 5;

    public void ToggleAction()
    {
        //If the measurement item is not up then set the state and then spawn our helper sphere
        if (customDimensionSelection == MeasurementInputState.NONE)
        {
            customDimensionSelection = MeasurementInputState.DRAWING_LINE;
            startSphere = Instantiate(dimensionSphere);
            //Turn off colliders
            IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = false;
        }
        //If the measurement item is up then in our next input we will turn everything off and destroy object that needs to be destroyed
        else
        {
            customDimensionSelection = MeasurementInputState.NONE;
            Utilities.DestroyObject(activeDimension);
            Utilities.DestroyObject(startSphere);
            Utilities.DestroyObject(endSphere);
            initClick = false;
            bDrawingDimension = false;
            IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = bDrawingDimension;

            //Turn on colliders
            IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = true;
        }
    }

    public void StartAction()
    {
        //If the measurement item is not up then set the state and then spawn our helper sphere
        customDimensionSelection = MeasurementInputState.DRAWING_LINE;
        startSphere = Instantiate(dimensionSphere);
        //Turn off colliders
        IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = false;
    }

    public void CancelAction()
    {
        customDimensionSelection = MeasurementInputState.NONE;
        Utilities.DestroyObject(activeDimension);
        Utilities.DestroyObject(startSphere);
        Utilities.DestroyObject(endSphere);
        bDrawingDimension = false;
        initClick = false;
        IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = bDrawingDimension;
        //Turn on colliders
        IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = true;
        DimensionComplete?.Invoke();
    }

    void Update()
    {
        //Input for dimension measurements. Sphere is placed on hover and then use input to place first point and then 2nd then cancel and spawn a measurement object
        if (customDimensionSelection != MeasurementInputState.NONE)
        {
            // Before the first click the start sphere follows the pointer as a placement preview.
            if (!initClick)
                startSphere.transform.position = FindWorldPosition();

            //Our first click
            if (Input.GetMouseButtonDown(0))
            {
                if (!initClick)
                {
                    initClick = true;                                                            //Set to true to continue this block of code
                    startPos = FindWorldPosition();
                    bDrawingDimension = true;
                    IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = bDrawingDimension;
                    //If this is the first time you clicked store the current world position

                    startPos = FindWorldPosition();

                    //Create a new dimension object
                    activeDimension = Instantiate(Resources.Load("Dimensions/CustomDimensionMeasurementPrefab")) as GameObject;

                    //set our measurementDisplay to the one attached to our created object
                    measurementDisplay = activeDimension.GetComponent<CustomDimensionMeasurementDisplay>();
                    // The line is drawn in world space because its points are raycast hit
                    // positions.
                    measurementDisplay.measurementLine.useWorldSpace = true;

                    //set our first sphere to the startPos
                    startSphere.transform.position = startPos;
                    //Create a sphere for our second point and set a temporary position
                    endSphere = Instantiate(dimensionSphere);
                    // The end sphere is moved to the pointer on the same frame by DrawLine.
                    endSphere.transform.position = new Vector3(0, -5, 0);                       //this is temporary we will move it in our Update loop

                    bDrawingDimension = true;
                    IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = bDrawingDimension;
                    // Returning stops the rest of Update, so no line is drawn until the next
                    // frame.
                    return;
                }

                //If it is the 2nd time clicked store the current world position and create our measurement object
                else
                {
                    initClick = false;
                    endPos = FindWorldPosition();

                    //Destory objects that are in scene
                    Utilities.DestroyObject(activeDimension);
                    Utilities.DestroyObject(startSphere);
                    Utilities.DestroyObject(endSphere);
                    bDrawingDimension = false;
                    customDimensionSelection = MeasurementInputState.NONE;
                    bDrawingDimension = false;
                    IXTELIXSingleton<A1ABHEventController>.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = bDrawingDimension;

                    //Turn on colliders
                    IXTELIXSingleton<A1ABHEventController>.Instance.CanSelect = true;

                    // Z is flipped before the feet conversion, so the saved points use the
                    // opposite z direction from the scene.
                    Vector3 startPos_ = new Vector3(startPos.x, startPos.y, startPos.z * -1).ToFeet();
                    Vector3 endPos_ = new Vector3(endPos.x, endPos.y, endPos.z * -1).ToFeet();

                    // IDs count down from int.MaxValue and skip any that an object in the scene
                    // already uses as its name. For example, with usedIDCount 2, if objects named
                    // MaxValue-2 and MaxValue-3 exist, the ID is MaxValue-4 and the count ends at
                    // 5.
                    int instanceID = int.MaxValue - usedIDCount;

                    GameObject aFoundDim = GameObject.Find(instanceID.ToString());
                    while (aFoundDim != null)
                    {
                        instanceID -= 1;
                        aFoundDim = GameObject.Find(instanceID.ToString());
                        usedIDCount += 1;
                    }

                    //Set count ahead by one id
                    usedIDCount += 1;

                    WebCallsUtil.AddNewCustomDimension(instanceID, startPos_.x, startPos_.y, startPos_.z, endPos_.x, endPos_.y, endPos_.z);

                    DimensionComplete?.Invoke();
                }
            }



            //Main loop we update our 2nd point until we click. Plus need the first click after spawning to make sure we can calculate a proper tan
            if (bDrawingDimension && customDimensionSelection == MeasurementInputState.DRAWING_LINE)
                DrawLine();
        }
    }

    public void DrawLine()
    {
        endPos = FindWorldPosition();

        //Set the Line position and set our sphere to where we are drawing to
        measurementDisplay.SetLinePosition(measurementDisplay.measurementLine, new Vector3[2] { startPos, endPos });

        endSphere.transform.position = endPos;

        //Position our text
        float textOffset = 1;
        Vector3 textPosition = Vector3.Lerp(startPos, endPos, 0.5f);
        measurementDisplay.SetTextPosition(new Vector3(textPosition.x, textPosition.y + textOffset, textPosition.z));

        //Set our distance to our measurement text
        float distance = Vector3.Distance((startPos.ConvertMetrics(true)), (endPos.ConvertMetrics(true)));
        // The format keeps at most one decimal place, so 12.34 shows as "12.3" and 12.0 shows as
        // "12".
        measurementDisplay.measurementText.text = distance.ToString("0.#");
    }

    //Method that finds the world position
    public Vector3 FindWorldPosition()
    {
        if (Physics.Raycast(IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
        {
            return (hit.point);
        }

        // If the ray hits nothing, the point is the world origin, and that position is used as if
        // it were a real hit.
        return Vector3.zero;
    }
}
