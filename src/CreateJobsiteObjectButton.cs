/*
 * Turns a toolbar button into a jobsite-object creator picked by the serialized shape. A press
 * either acts at once (pen mode, map, rope, or an immediate custom object) or arms
 * CreateJobsiteObjects' draw state with optional size and rotation, listening for a one-shot
 * ObjectCreated event that resets the indicator. The cancel hot key clears the draw state, and for
 * by-name custom shapes the next loaded box object is repointed to fileName. The pen button drops
 * its click handler while pen mode runs and re-adds it once the mouse or Escape is released.
 */
using Battlehub.RTHandles;
using System;
using System.Collections;
using System.Collections.Generic;
using Battlehub.RTCommon;
using NovaEditors;
using NovaSamples.UIControls;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using TalraRix.Utilities;

public class CreateJobsiteObjectButton : MonoBehaviour
{
    #region Custom Dimensions
    [SerializeField]
    string fileName = "";
    #endregion

    #region Member Variables

    #region Drawable Items of Interest
    [SerializeField]
    private PossibleShapes shapeToCreate;
    [SerializeField] bool clickToPlaceCustom = false;
    /// <summary>
    /// Set by a by-name press and cleared once CustomObjectLoaded has used it.
    /// </summary>
    bool createCustomObject = false;
    ColorBlock defaultColors;
    #endregion

    #region Rotate
    [SerializeField]
    private bool setRotation;
    [SerializeField]
    private float rotation;
    #endregion

    #region Size
    [SerializeField]
    private bool setSize;


    [SerializeField]
    private float length = 1;
    [SerializeField]
    private float width = 1;
    [SerializeField]
    private float height = 1;

    [SerializeField]
    private float bottom;
    #endregion



    private CreateJobsiteObjects createJobsiteObjects;

    private CreateJobsiteObjects CreateJobsiteObjects
    {
        get
        {
            if (createJobsiteObjects == null)
            {
                createJobsiteObjects = FindObjectOfType<CreateJobsiteObjects>();
            }

            return createJobsiteObjects;
        }
    }

    private NovaSamples.UIControls.Button buttonNova;
    private ButtonIndicator buttonIndicator;
    private HotKeyInputActions actions;

    #endregion

    private void Awake()
    {
        buttonNova = GetComponent<NovaSamples.UIControls.Button>();
        // Subscribed here rather than in OnEnable, because the pen branch removes this handler and
        // the coroutine re-adds it.
        buttonNova.Clicked += OnButtonPress;

        buttonIndicator = GetComponent<ButtonIndicator>();

        // Created in Awake so the actions already exist when OnEnable binds the cancel action.
        actions = new HotKeyInputActions();
    }

    void Start()
    {
        if (buttonNova != null)
        {
            defaultColors.normalColor = buttonNova.BackgroundColor;
            defaultColors.highlightedColor = buttonNova.HoveredColor;
            defaultColors.pressedColor = buttonNova.PressedColor;
        }
    }

    private void OnEnable()
    {
        AddObjectCommand.CustomObjectCreated += CustomObjectLoaded;

        if (shapeToCreate == PossibleShapes.Pen)
        {
            PenManager.penModeToggled += PenModeToggled;
        }

        actions._3DLP.CancelAction.started += CancelAction;
        actions._3DLP.CancelAction.Enable();
    }

    private void OnDisable()
    {
        AddObjectCommand.CustomObjectCreated -= CustomObjectLoaded;
        // ObjectCreated is subscribed per press rather than in OnEnable, so it is also removed
        // here in case no object was created.
        AddObjectCommand.ObjectCreated -= ObjectCreated;

        if (shapeToCreate == PossibleShapes.Pen)
        {
            PenManager.penModeToggled -= PenModeToggled;
        }

        actions._3DLP.CancelAction.started -= CancelAction;
        actions._3DLP.CancelAction.Disable();
    }

    private void CancelAction(InputAction.CallbackContext context)
    {
        CreateJobsiteObjects.SetDrawState(PossibleShapes.NONE, null);
        if (buttonIndicator != null)
            buttonIndicator.Reset();
    }

    public void OnButtonPress()
    {
        if(shapeToCreate == PossibleShapes.Pen)
        {
            PenManager penManager = FindFirstObjectByType<PenManager>();
            penManager.StartAction();
            // Removing the handler ignores further presses until pen mode ends and
            // WaitUntilMouseUp adds it back.
            buttonNova.Clicked -= OnButtonPress;
            return;
        }

        if (shapeToCreate == PossibleShapes.Map)
        {
            TryCreateMapObject();
            return;
        }

        if (shapeToCreate == PossibleShapes.CUSTOM_BY_NAME || shapeToCreate == PossibleShapes.CUSTOM_BY_NAME_DRAWABLE)
        {
            // No return here: by-name shapes fall through to the draw-state setup below, with the
            // flag marking the next box load for repointing.
            createCustomObject = true;
        }
        else if (shapeToCreate == PossibleShapes.Rope)
        {
            TryCreateRopeObject();
            return;
        }
        else if (shapeToCreate == PossibleShapes.NONE && !clickToPlaceCustom)
        {
            // NONE without click-to-place creates the custom object at once; NONE with
            // clickToPlaceCustom falls through to the draw state like other shapes.
            CreateJobsiteObjects.CreateCustomObject();
            return;
        }

        // Handled once: ObjectCreated unsubscribes itself on the first creation.
        AddObjectCommand.ObjectCreated += ObjectCreated;
        CreateJobsiteObjects.SetDrawState(shapeToCreate, buttonNova);

        if (setSize || setRotation)
        {
            CustomObjectDimensions dimensions = new CustomObjectDimensions
            {
                setRotation = this.setRotation,
                setSize = this.setSize,
                rotation = this.rotation,
                length = this.length,
                width = this.width,
                height = this.height,
                bottom = this.bottom,
            };

            CreateJobsiteObjects.SetCustomDimensions(dimensions);
        }
        else
        {
            // With neither flag set, an all-default CustomObjectDimensions is passed instead of
            // the serialized values.
            CreateJobsiteObjects.SetCustomDimensions(new CustomObjectDimensions { });
        }
    }

    private void TryCreateRopeObject()
    {
        WebCallsUtil.ExternalCall("RopeObjectAdded");
    }

    private void TryCreateMapObject()
    {
        // Only one map is allowed: an existing map is selected and a notice shown instead of
        // creating another; otherwise a default map is placed at y = -0.05.
        if (FindAnyObjectByType<MapObjectLogic>())
        {
            DialogPopUp.CreateNew("Map already exists").AddCloseButton("OK").HideDoNotShow();
            FindObjectOfType<MapObjectLogic>().SendSelectObject();
        }
        else
        {
            WebCallsUtil.CreateDefaultJobsiteObject(PossibleShapes.Map, new Vector3(0, -0.05f, 0));
        }

        return;
    }

    private void CustomObjectLoaded(GameObject customObj, CustomSettingsParameter customSettings)
    {
        // The URL is compared lower-cased, so "/Box." also matches; clearing the flag means only
        // the first matching load after a press is changed.
        if (customSettings.URL.ToLower().Contains("/box.") && createCustomObject)
        {
            WebCallsUtil.ChangeCustomObject(customSettings.ID, URILibrary.GetDTOImageFullURL(fileName));
            WebCallsUtil.ChangeCustomObjectFileName(customSettings.ID, fileName);
            createCustomObject = false;
        }
    }

    private void PenModeToggled(bool inPenMode)
    {
        if (!inPenMode && buttonNova != null)
        {
            // Waiting for the release of the left mouse button or Escape keeps the input that
            // ended pen mode from counting as a new press.
            StartCoroutine(WaitUntilMouseUp());
        }
    }

    IEnumerator WaitUntilMouseUp()
    {
        yield return new WaitUntil(() => { return InputUtils.GetMouseButtonUp(0) || InputUtils.GetKeyUp(Key.Escape); });
        buttonNova.Clicked += OnButtonPress;
    }

    bool ShowFilename()
    {
        return shapeToCreate == PossibleShapes.CUSTOM_BY_NAME || shapeToCreate == PossibleShapes.CUSTOM_BY_NAME_DRAWABLE;
    }

    private void ObjectCreated(GameObject newObject, BaseObjectSettingsParameter parameter)
    {
        AddObjectCommand.ObjectCreated -= ObjectCreated;

        // Image shapes open the upload popup once the object is placed.
        if (shapeToCreate == PossibleShapes.Image)
        {
            UploadImagePopup.CreateNew();
        }
        
        if (buttonIndicator != null)
            buttonIndicator.Reset();
    }

}
