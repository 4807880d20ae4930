/*
 * Builds a toolbar of buttons from prefab references and shows the set that fits the active
 * sub-app, hiding the whole bar when no lift plan is loaded. Awake instantiates every button into
 * the container, and from then on sub-app and lift-plan events both go through OnSubAppChanged,
 * which hides all children and then shows that sub-app's set. The public Display/Hide methods
 * switch single buttons on and off. The cancel and undo buttons raise the static Cancel and Undo
 * events when clicked.
 */
using Sirenix.OdinInspector;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ActionBar : MonoBehaviour
{
    /// <summary>
    /// Parent of every instantiated button. Activating or deactivating it shows or hides the whole
    /// bar without touching each child's own active flag.
    /// </summary>
    [SerializeField]
    private GameObject actionBarContainer;
    [SerializeField]
    private float buttonSpacing;
    [SerializeField]
    private float buttonPadding;

    /// <summary>
    /// Static events, so a listener can subscribe without holding a reference to this bar.
    /// </summary>
    public static event Action Cancel;
    public static event Action Undo;

    [Header("Jobsite Designer")]
    [SerializeField] private GameObject GroupSelectionActionButton;
    [SerializeField] private GameObject CombineObjectsActionButton;
    [SerializeField] private GameObject DrawMeshButton;
    [SerializeField] private GameObject CancelActionButton;
    [SerializeField] private GameObject UndoActionButton;
    [SerializeField] private GameObject LaunchAssetViewerActionButton;
    [SerializeField] private GameObject AddBuildingButton;
    [SerializeField] private GameObject BuildingSelectionActionButton;

    [Header("Sketchpad")]
    [SerializeField] private GameObject OverlayMyLocationButton;
    [SerializeField] private GameObject SetCraneCenterPinActionButton;
    [SerializeField] private GameObject SetLoadLocationActionButton;
    [SerializeField] private GameObject CreateCustomDimensionActionButton;
    [SerializeField] private GameObject DrawBoxActionButton;

    #region unity_baseclass


    private void Awake()
    {
        DoNotDestroyData.SubAppSet += OnSubAppChanged;
        LiftPlanManager.LiftPlanLoaded += LiftPlanLoaded;

        // Instantiating with a parent appends each copy as the container's last child, so the
        // order of these calls sets the buttons' sibling order.
        CreateActionBarButton(ref GroupSelectionActionButton);
        CreateActionBarButton(ref DrawMeshButton);
        CreateActionBarButton(ref CancelActionButton);
        CreateActionBarButton(ref UndoActionButton);
        CreateActionBarButton(ref LaunchAssetViewerActionButton);
        CreateActionBarButton(ref AddBuildingButton);
        CreateActionBarButton(ref BuildingSelectionActionButton);
        CreateActionBarButton(ref OverlayMyLocationButton);
        CreateActionBarButton(ref SetCraneCenterPinActionButton);
        CreateActionBarButton(ref SetLoadLocationActionButton);
        CreateActionBarButton(ref CombineObjectsActionButton);
        CreateActionBarButton(ref CreateCustomDimensionActionButton);
        CreateActionBarButton(ref DrawBoxActionButton);

        // Applies the sub-app active at startup to the instantiated buttons, and the event handlers
        // then keep the bar in step afterwards.
        OnSubAppChanged(IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp);
    }

    private void OnEnable()
    {
        // Awake runs before OnEnable, so these listeners attach to the instantiated buttons rather
        // than the prefabs. OnDisable removes them again, so re-enabling the bar does not add a
        // second listener.
        CancelActionButton.GetComponent<Button>().onClick.AddListener(CancelAction);
        UndoActionButton.GetComponent<Button>().onClick.AddListener(UndoAction);
    }
    private void OnDisable()
    {
        CancelActionButton.GetComponent<Button>().onClick.RemoveListener(CancelAction);
        UndoActionButton.GetComponent<Button>().onClick.RemoveListener(UndoAction);
    }

    private void OnDestroy()
    {
        // The events are static and outlive this object, so the handlers must be removed here.
        DoNotDestroyData.SubAppSet -= OnSubAppChanged;
        LiftPlanManager.LiftPlanLoaded -= LiftPlanLoaded;
    }

    #endregion
    #region action_button


    private void CreateActionBarButton(ref GameObject button)
    {
        button = Instantiate(button, actionBarContainer.transform);
        // Requires a Tooltip component on the prefab and a RectTransform on the container;
        // otherwise GetComponent returns null and this line throws.
        button.GetComponent<Battlehub.UIControls.TooltipControl.Tooltip>().Layer = actionBarContainer.GetComponent<RectTransform>();
    }

    private GameObject DisplayButtonInActionBar(GameObject button)
    {
        // A null field returns null, so a caller can test the result of a Display method.
        if (button == null) return null;

        button.SetActive(true);

        return button;
    }

    private void HideButtonInActionBar(GameObject button)
    {
        if (button == null) return;

        button.SetActive(false);
    }

    /// <summary>
    /// Hides every child, including cancel and undo, not only the current sub-app's buttons.
    /// </summary>
    public void HideAllButtons()
    {
        foreach (Transform child in actionBarContainer.transform)
        {
            child.gameObject.SetActive(false);
        }
    }

    #endregion
    #region action_bar


    void LiftPlanLoaded(SubApps subApp)
    {
        OnSubAppChanged(subApp);
    }

    void OnSubAppChanged(SubApps apps)
    {
        // Unity's overloaded equality makes a destroyed component compare equal to null, which
        // stops a handler that still fires from touching destroyed objects.
        if (this == null) return;

        // With no lift plan the bar is hidden whatever the sub-app is; the children keep their
        // current states.
        if (!LiftPlanManager.LiftPlanCurrentlyLoaded)
        {
            actionBarContainer.SetActive(false);
            return;
        }

        actionBarContainer.SetActive(true);

        // Clears all buttons first so that none from the previous sub-app stay visible. For
        // example, switching to JobsiteDesigner leaves only group selection, draw mesh and the
        // asset viewer shown.
        HideAllButtons();

        switch (apps)
        {
            case SubApps.Sketchpad:
                DefaultSketchpadButtons();
                break;

            case SubApps.JobsiteDesigner:
                DefaultJobsiteDesignerButtons();
                LoadMapButtons();
                break;

            case SubApps._RiggingDesigner:
                DefaultRiggingDesignerButtons();
                break;

            // None and any sub-app without its own case hide the whole bar, as the rigging
            // designer case does.
            case SubApps.None:
                Default3DLPButtons();
                break;

            default:
                Default3DLPButtons();
                break;
        }
    }

    void LoadMapButtons()
    {
        bool validMap = FindFirstObjectByType<MapObjectLogic>() != null; //we don't support the map as of 11/30/21 so we don't need this
    }


    private void Default3DLPButtons()
    {
        HideActionBar();
    }

    private void DefaultSketchpadButtons()
    {
        DisplayButtonInActionBar(OverlayMyLocationButton);
        DisplayButtonInActionBar(SetCraneCenterPinActionButton);
        DisplayButtonInActionBar(SetLoadLocationActionButton);
        DisplayButtonInActionBar(CreateCustomDimensionActionButton);
        DisplayButtonInActionBar(DrawBoxActionButton);
        HideButtonInActionBar(OverlayMyLocationButton);
    }

    private void DefaultJobsiteDesignerButtons()
    {
        DisplayButtonInActionBar(GroupSelectionActionButton);
        DisplayButtonInActionBar(DrawMeshButton);
        DisplayButtonInActionBar(LaunchAssetViewerActionButton);
    }
    private void DefaultRiggingDesignerButtons()
    {
        HideActionBar();
    }

    #endregion
    #region button_calls


    /// <summary>
    /// These getters return instances after Awake but prefab references before it.
    /// </summary>
    public GameObject GetObjectCombineButton()
    {
        return CombineObjectsActionButton;
    }
    public GameObject GetGroupSelectButton()
    {
        return GroupSelectionActionButton;
    }

    public GameObject GetBuildingSelectButton()
    {
        return BuildingSelectionActionButton;
    }

    public GameObject GetDrawMeshButton()
    {
        return DrawMeshButton;
    }

    #endregion
    #region cancel_and_undo_button_calls


    /// <summary>
    /// Returns the shown instance, or null if the field is null.
    /// </summary>
    public GameObject DisplayCancelButton()
    {
        return DisplayButtonInActionBar(CancelActionButton);
    }

    public void HideCancelButton()
    {
        HideButtonInActionBar(CancelActionButton);
    }

    public GameObject DisplayUndoButton()
    {
        return DisplayButtonInActionBar(UndoActionButton);
    }

    public void HideUndoButton()
    {
        HideButtonInActionBar(UndoActionButton);
    }

    void UndoAction()
    {
        // Does nothing when no listener is subscribed.
        Undo?.Invoke();
    }

    void CancelAction()
    {
        Cancel?.Invoke();
    }

    #endregion
    #region building_calls


    public GameObject DisplayBuildingSelectButton()
    {
        return DisplayButtonInActionBar(BuildingSelectionActionButton);
    }

    public void HideBuildingSelectButton()
    {
        HideButtonInActionBar(BuildingSelectionActionButton);
    }

    public GameObject DisplayAddBuildingButton()
    {
        return DisplayButtonInActionBar(AddBuildingButton);
    }
    public void HideAddBuildingButton()
    {
        HideButtonInActionBar(AddBuildingButton);
    }

    #endregion
    #region utility

    /// <summary>
    /// Hides only the container and leaves the children's flags as they are, so ShowActionBar can
    /// count them later.
    /// </summary>
    public void HideActionBar()
    {
        actionBarContainer.SetActive(false);
    }
    public void ShowActionBar()
    {
        var activeButtons = 0;
        foreach (Transform child in actionBarContainer.transform)
        {
            // Uses activeSelf because the container may be inactive, and then activeInHierarchy
            // would be false for every child.
            if (child.gameObject.activeSelf)
                activeButtons++;
        }

        // The bar reappears only if at least one button is active and a lift plan is loaded. Right
        // after HideAllButtons, for example, the count is 0 and the bar stays hidden.
        if (activeButtons > 0)
        {
            if(LiftPlanManager.LiftPlanCurrentlyLoaded)
                actionBarContainer.SetActive(true);
        }
    }
    #endregion
}
