/*
 * Shows and hides action bar panels to match the current user mode and active sub-app, and toggles
 * a camera panel from a button. While enabled it listens to static events for user mode changes,
 * sub-app changes and lift plan loads. The sub-app and lift plan handlers read the active sub-app
 * from the shared data instance, not from their argument. The button properties expose the
 * serialized jobsite buttons to other code.
 */
using NovaSamples.UIControls;
using UnityEngine;

public class ActionBarsManager : MonoBehaviour
{
    [SerializeField] private GameObject jobsiteActionBar;
    [SerializeField] private GameObject jobsiteDesignerActionBar;

    [SerializeField] private GameObject riggerDesignerActionBar;

    [SerializeField] private GameObject cameraPanel;

    [SerializeField] private Button cameraPanelToggleButton;
    [SerializeField] private GameObject sketchpadActionBar;

    [Header("Jobsite Buttons")] 
    [SerializeField] private Button groupSelectionButton;

    public Button GroupSelectionButton => groupSelectionButton;
    [SerializeField] private Button drawMeshButton;

    public Button DrawMeshButton => drawMeshButton;
    [SerializeField] private Button fbxImportButton;

    public Button FBXImportButton => fbxImportButton;
    [SerializeField] private Button measurementButton;

    public Button MeasurementButton => measurementButton;

    private void OnEnable()
    {
        ChangeUserModeCommand.userModeChanged += OnUserModeChanged;
        DoNotDestroyData.SubAppSet += OnSubAppChanged;
        
        cameraPanelToggleButton.Clicked += ShowHideCameraPanel;

        LiftPlanManager.LiftPlanLoaded += LiftPlanLoaded;
    }

    private void OnDisable()
    {
        ChangeUserModeCommand.userModeChanged -= OnUserModeChanged;
        DoNotDestroyData.SubAppSet -= OnSubAppChanged;
        
        cameraPanelToggleButton.Clicked -= ShowHideCameraPanel;

        LiftPlanManager.LiftPlanLoaded -= LiftPlanLoaded;
    }

    private void OnUserModeChanged()
    {
        // The jobsite bar is visible only in the EditJobsite user mode; any other mode hides it.
        jobsiteActionBar.SetActive(GlobalSettings.currentUserMode == EUserModes.EditJobsite);
    }

    private void OnSubAppChanged(SubApps apps)
    {
        // Each bar is shown only when the stored active sub-app matches it, so at most one of the
        // three bars is active; both rigging designer values share one bar.
        jobsiteDesignerActionBar.SetActive(DoNotDestroyData.Instance.ActiveSubApp == SubApps.JobsiteDesigner);
        sketchpadActionBar.SetActive(DoNotDestroyData.Instance.ActiveSubApp == SubApps.Sketchpad);
        riggerDesignerActionBar.SetActive(DoNotDestroyData.Instance.ActiveSubApp == SubApps._RiggingDesigner || DoNotDestroyData.Instance.ActiveSubApp == SubApps._RiggingDesigner2);
    }
    
    /// <summary>
    /// Public, and subscribed to the lift plan load event; it applies the same visibility rule as
    /// the sub-app handler.
    /// </summary>
    public void LiftPlanLoaded(SubApps subApp)
    {
        jobsiteDesignerActionBar.SetActive(DoNotDestroyData.Instance.ActiveSubApp == SubApps.JobsiteDesigner);
        sketchpadActionBar.SetActive(DoNotDestroyData.Instance.ActiveSubApp == SubApps.Sketchpad);
        riggerDesignerActionBar.SetActive(DoNotDestroyData.Instance.ActiveSubApp == SubApps._RiggingDesigner || DoNotDestroyData.Instance.ActiveSubApp == SubApps._RiggingDesigner2);
    }
    
    /// <summary>
    /// Flips the panel's own active flag on each click.
    /// </summary>
    private void ShowHideCameraPanel() => cameraPanel.SetActive(!cameraPanel.activeSelf);
}
