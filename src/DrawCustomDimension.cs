/*
 * Runs a two-click tool for measuring a straight line in the scene. OnCustomDimensionClick arms or
 * cancels it; while armed, Update moves a start sphere under the cursor, the first click fixes the
 * start and spawns a preview line and end sphere, DrawLine stretches the preview each frame, and
 * the second click removes the previews and sends both endpoints to
 * WebCallsUtil.AddNewCustomDimension under a fresh ID. Scene input is blocked and selection
 * disabled meanwhile, and both are restored on finish or cancel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DrawCustomDimension : DragUtil
{
    #region VARIABLES

    [Header("Objects")]
    public Transform jobsite;
    public Material material;

    private Vector3 startPos;
    private Vector3 endPos;


    private GameObject activeDimension;
    /// <summary>
    /// bDrawingDimension is true between the first and second click, and Update only calls DrawLine
    /// while it is set.
    /// </summary>
    [Header("UI")]
    public bool bDrawingDimension = false;
    private bool bMouseOverUI = false;

    /// <summary>
    /// initClick is false while the start point still follows the cursor and true once it is fixed.
    /// </summary>
    [Header("Settings")]
    private bool initClick = false;
    /// <summary>
    /// Count of IDs taken from the top of the int range; it keeps growing across dimensions so each
    /// search starts below the earlier ones.
    /// </summary>
    public int usedIDCount = 0;

    [Header("Selection")]
    public customDimension customDimensionSelection = customDimension.NONE;

    private GameObject startSphere;
    private GameObject endSphere;

    private CustomDimensionMeasurementDisplay measurementDisplay;

    public enum customDimension
    {
        NONE = -1,
        LINE = 0,
    }


    #endregion

    #region Unity Functions 
    void Start()
    {

        mouseDragBuffer = 5;
    }

    /// <summary>
    /// Update ignores clicks while this is true, so clicking the tool's own UI doesn't place a
    /// point.
    /// </summary>
    public void IsMouseOverUI(bool value)
    {
        // Bool that is acquired from the Event Trigger component from every UI element that should start the Dimension button off.
        bMouseOverUI = value;
    }

    public void OnCustomDimensionClick()
    {

        // Start new Dimension
        if (customDimensionSelection == customDimension.NONE)
        {
            customDimensionSelection = customDimension.LINE;

            // The start sphere exists from arming on, so Update can move it before the first
            // click.
            startSphere = Instantiate(CustomDimensionsManager.Instance.dimensionSphere);

            // Selection stays disabled until the line is finished or cancelled.
            A1ABHEventController.Instance.CanSelect = false;
        }
        // Cancel Current Dimension 
        else
        {
            customDimensionSelection = customDimension.NONE;
            // Cancelling mid-line also removes activeDimension and endSphere, and resets initClick.
            Utilities.DestroyObject(startSphere);
            if (activeDimension != null)
                Utilities.DestroyObject(activeDimension);
            if (endSphere != null)
                Utilities.DestroyObject(endSphere);
            initClick = false;
            bDrawingDimension = false;
            A1ABHEventController.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = bDrawingDimension;
            A1ABHEventController.Instance.CanSelect = true;
        }

        SetButtonState();
    }
    
    void SetButtonState()
    {
        // Without a MeasuringToolPanelManager in the scene there is no button to recolour.
        if (FindObjectOfType<Battlehub.RTEditor.MeasuringToolPanelManager>() == null)
            return;

        Button customDimensionButton = FindObjectOfType<Battlehub.RTEditor.MeasuringToolPanelManager>().customDimensionButton;
        ColorBlock colors;
        // Armed: normal, highlighted and selected colours turn red; otherwise normal and
        // highlighted go back to grey (186, 186, 186).
        if (customDimensionSelection != customDimension.NONE)
        {

            colors = customDimensionButton.colors;
            colors.normalColor = Color.red;
            colors.highlightedColor = Color.red;
            colors.selectedColor = Color.red;

            customDimensionButton.colors = colors;
            return;
        }

        colors = customDimensionButton.colors;
        colors.normalColor = new Color32(186, 186, 186, 255);
        colors.highlightedColor = new Color32(186, 186, 186, 255);

        customDimensionButton.colors = colors;
    }

    #endregion

    #region Custom Dimensions

    void Update()
    {
        if (customDimensionSelection != customDimension.NONE)
        {
            // Display transparent sphere at mouse position before the dimension line gets initiated
            if (!initClick)
                startSphere.transform.position = FindWorldPosition();

            if (Input.GetMouseButtonDown(0) && !bMouseOverUI)
            {
                if (!initClick)
                {
                    initClick = true;
                    startPos = FindWorldPosition();
                    bDrawingDimension = true;
                    A1ABHEventController.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = bDrawingDimension;

                    startPos = FindWorldPosition();
                    // The preview prefab is loaded from Resources each time a first click lands.
                    activeDimension = Instantiate(Resources.Load<GameObject>("Dimensions/CustomDimensionMeasurementPrefab")) as GameObject;

                    measurementDisplay = activeDimension.GetComponent<CustomDimensionMeasurementDisplay>();
                    measurementDisplay.measurementLine.useWorldSpace = true;

                    startSphere.transform.position = startPos;
                    endSphere = Instantiate(CustomDimensionsManager.Instance.dimensionSphere);
                    bDrawingDimension = true;
                    A1ABHEventController.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = bDrawingDimension;
                }
                else
                {
                    initClick = false;

                    endPos = FindWorldPosition();

                    // Only the two stored points outlive the previews, which are destroyed before
                    // the result is sent.
                    Utilities.DestroyObject(activeDimension);
                    Utilities.DestroyObject(startSphere);
                    Utilities.DestroyObject(endSphere);

                    bDrawingDimension = false;

                    customDimensionSelection = customDimension.NONE;
                    SetButtonState();

                    bDrawingDimension = false;
                    A1ABHEventController.Instance.RuntimeSceneComponent.RuntimeSceneInput.BlockRuntimeSceneInput = bDrawingDimension;


                    A1ABHEventController.Instance.CanSelect = true;

                    // Z is negated to mirror into a right-handed frame before ToFeet, so (2, 0, 3)
                    // becomes (2, 0, -3).
                    Vector3 rightHandStart = new Vector3(startPos.x, startPos.y, startPos.z * -1).ToFeet();
                    Vector3 rightHandEnd = new Vector3(endPos.x, endPos.y, endPos.z * -1).ToFeet();

                    // Get unused ID for custom dimension
                    int currID = Int32.MaxValue - usedIDCount;

                    // The search walks down from Int32.MaxValue - usedIDCount past names already
                    // in use, adding one to usedIDCount per step and one for the ID taken: from 0
                    // with "2147483647" in use, currID ends at 2147483646 and usedIDCount at 2.
                    GameObject foundObject = GameObject.Find("" + currID);
                    while (foundObject != null)
                    {
                        currID = currID - 1;
                        foundObject = GameObject.Find("" + currID);
                        usedIDCount++;
                    }
                    usedIDCount++;


                    WebCallsUtil.AddNewCustomDimension(currID, rightHandStart.x, rightHandStart.y, rightHandStart.z, rightHandEnd.x, rightHandEnd.y, rightHandEnd.z);


                }
            }
            else if (bDrawingDimension)
            {
                // Between the clicks only the preview is updated; LINE is the only drawable kind.
                switch (customDimensionSelection)
                {
                    case customDimension.LINE:


                        DrawLine();

                        break;

                }
            }
        }
    }

    #endregion

    #region Line Drawing
    /// <summary>
    /// Draws a line in 3D space.
    /// </summary>
    public void DrawLine()
    {
        // Get the mouse end position and call the function to set visual properties.
        endPos = FindWorldPosition();

        measurementDisplay.SetLinePosition(measurementDisplay.measurementLine, new Vector3[] { startPos, endPos });

        endSphere.transform.position = endPos;

        // The label sits 1 unit above the midpoint: start (0,0,0) and end (4,0,0) put it at
        // (2,1,0).
        float yOffset = 1;
        Vector3 midPoint = Vector3.Lerp(startPos, endPos, 0.5f);

        measurementDisplay.SetTextPosition(new Vector3(midPoint.x, midPoint.y + yOffset, midPoint.z));


        // Distance is taken after ConvertMetrics on both ends and shown with at most one decimal,
        // so 12.34 reads "12.3" and 12.0 reads "12".
        float distance = Vector3.Distance(startPos.ConvertMetrics(true), endPos.ConvertMetrics(true));
        measurementDisplay.measurementText.text = distance.ToString("0.#");

    }
    #endregion

    #region Mouse Input
    public Vector3 FindWorldPosition()
    {
        Ray ray = IXTELIXSceneManager.Instance.SceneCamera.ScreenPointToRay(Input.mousePosition);
        // Any collider hit by the camera ray counts; a miss returns Vector3.zero, so points land
        // on the origin when nothing is under the cursor.
        if (Physics.Raycast(ray, out RaycastHit hit))
        {
            return hit.point;
        }
        else
        {
            return Vector3.zero;
        }

    }
    #endregion

}
