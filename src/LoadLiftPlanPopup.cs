/*
 * A dialog listing lift plans for the user to pick, load or delete. Create instantiates it under
 * the canvas, resets its button listeners, wires cancel to Close and raises a static opened event;
 * callers then chain the action setters and SetLiftPlanData, whose list the list view binds row by
 * row through PopulateFileList. Clicking a row records its name for GetFileName and highlights it.
 * The dialog closes when the create-lift-plan dialog opens, and each Close hides it at once and
 * destroys it half a second later.
 */
using System;
using System.Collections.Generic;
using NovaEditors;
using Nova;
using static Nova.Data;
using NovaSamples.UIControls;
using UnityEngine;

public class LoadLiftPlanPopup : PopUpBase
{
    [SerializeField] private Button loadButton;
    [SerializeField] private Button cancelButton;
    [SerializeField] private Button deleteButton;
    [SerializeField] private DropDownEditor fileSort;
    [SerializeField] private ListView fileList;
    [SerializeField] private TextBlock fileName;

    private LiftPlanManager liftPlanManager;
    private Action loadAction;
    private Action deleteAction;

    private List<Button> liftPlanButtons;
    
    [Header("Alternate Row Colors")]
    [SerializeField]
    private Color defaultColor;

    public static event Action LoadLiftPlanOpened;

    private void OnEnable()
    {
        CreateNewLiftPlanPopUp.CreateLiftPlanOpened += Close;
    }

    private void OnDisable()
    {
        CreateNewLiftPlanPopUp.CreateLiftPlanOpened -= Close;
    }

    public static LoadLiftPlanPopup Create()
    {
        var popup =
            Instantiate(Resources.Load<LoadLiftPlanPopup>("Dialog/LoadLiftPlanDialog"),
                GetCanvas());

        // Cleared before wiring so only the handlers added here and by the chained setters remain.
        popup.loadButton.RemoveAllClickListeners();
        popup.cancelButton.RemoveAllClickListeners();
        popup.deleteButton.RemoveAllClickListeners();

        popup.cancelButton.Clicked += popup.Close;

        popup.fileSort.SetOptions(new List<string> { "Recent Files", "All Files" });
        
        popup.fileList.AddDataBinder<LiftPlansDTOModel, LoadLiftPlanVisual>(popup.PopulateFileList);

        _3DLPMenuDialogNova.SetBGColor(popup.GetComponent<UIBlock2D>(), SettingsManager.Instance.CurrentSettings.Ground);
        
        LoadLiftPlanOpened?.Invoke();
        
        return popup;
    }

    /// <summary>
    /// Stored so that double-clicking a row also runs it; set it before rows bind, because
    /// PopulateFileList subscribes whatever value is stored at bind time.
    /// </summary>
    public LoadLiftPlanPopup LoadAction(Action action)
    {
        loadAction = action;
        loadButton.Clicked += action;
        loadButton.Clicked += Close;
        return this;
    }

    public LoadLiftPlanPopup CancelAction(Action action)
    {
        cancelButton.Clicked += action;
        return this;
    }

    public LoadLiftPlanPopup DeleteAction(Action action)
    {
        deleteAction = action;
        deleteButton.Clicked += action;
        loadButton.Clicked += Close;
        return this;
    }

    public LoadLiftPlanPopup FileSortAction(Action<(int, string)> action)
    {
        fileSort.OnValueChanged += action;
        return this;
    }

    public LoadLiftPlanPopup SetLiftPlanData(List<LiftPlansDTOModel> data)
    {
        // The highlight list restarts with each new data set and is filled as rows bind.
        liftPlanButtons = new List<Button>();
        fileList.SetDataSource(data);
        return this;
    }

    private void PopulateFileList(OnBind<LiftPlansDTOModel> evt, LoadLiftPlanVisual target, int index)
    {
        target.filename.Text = evt.UserData.liftPlanName;
        target.description.Text = evt.UserData.description;
        target.customer.Text = evt.UserData.customer;
        
        
        if (liftPlanManager == null)
        {
            liftPlanManager = FindFirstObjectByType<LiftPlanManager>();
        }

        // These handlers are removed before being added again each time the row binds, so a
        // recycled row keeps a single copy.
        target.button.DoubleClicked -= loadAction;
        target.button.DoubleClicked -= Close;
        target.button.DoubleClicked += loadAction;
        target.button.DoubleClicked += Close;

        liftPlanButtons.Add(target.button);
        // Single-click handlers are replaced on each bind; the lambdas capture this bind's data,
        // so a recycled row reports the plan it currently shows.
        target.button.RemoveAllClickListeners();
        target.button.Clicked += () => HighlightButton(target.button);
        target.button.Clicked += () => fileName.Text = evt.UserData.liftPlanName;
        // Odd rows take the alternate color, giving striped rows: index 3 uses defaultColor, index
        // 4 keeps its prefab color.
        if (index % 2 != 0)
        {
            target.button.DefaultColor = defaultColor;
            target.button.GetComponent<ClipMask>().Tint = defaultColor;
        }

        target.button.TransitionType = TransitionType.Color;
    }
    
    public override void Close()
    {
        StartCoroutine(DelayClose());
    }

    private System.Collections.IEnumerator DelayClose()
    {

        // Alpha 0 hides the dialog immediately; the real close follows after 0.5 seconds.
        GetComponent<ClipMask>().Tint = new Color(1, 1, 1, 0);        
        yield return new WaitForSeconds(.5f);
        
        base.Close();
    }


    public string GetFileName()
    {
        return fileName.Text;
    }

    internal DialogSaveOpen.FileSort GetFileSort()
    {
        // The dropdown index is cast directly, so option 0 "Recent Files" and 1 "All Files" map to
        // the enum values 0 and 1.
        return (DialogSaveOpen.FileSort)fileSort.GetValue().Item1;
    }

    private void HighlightButton(Button activeButton)
    {
        // The clicked button loses its color transition; every other button gets it back with a
        // striped tint, white at even list indices and defaultColor at odd ones.
        for (var i = 0; i < liftPlanButtons.Count; i++)
        {
            if (liftPlanButtons[i] == activeButton)
            {
                liftPlanButtons[i].SetTransitionType(TransitionType.None);
                continue;
            }
            
            liftPlanButtons[i].SetTransitionType(TransitionType.Color);
            liftPlanButtons[i].GetComponent<ClipMask>().Tint = i % 2 != 0 ? defaultColor : Color.white;
        }
    }
}
