/*
 * A progress popup with header, message, percentage, stop button and spinner, configured by
 * chaining setters after CreateNew instantiates it under the canvas. It can close itself once
 * every found object reports loaded, or on the next object-created event. Every Close unsubscribes
 * that event and runs the optional close callback before the base close. Disabling the dialog
 * stops its spinner if one was started.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using System;
using NovaEditors;
using Nova;
using NovaSamples.UIControls;

public class ProgressDialog : PopUpBase
{
    [SerializeField] private TextBlock headerText;
    [SerializeField] private UIBlock2D spinBlock;
    [SerializeField] private TextBlock progressText;
    [SerializeField] private TextBlock progressPercent;
    [SerializeField] private Button stopButton;

    private AnimationHandle animationHandle;
    
    private void OnDisable()
    {
        if (animationHandle != null)
        {
            StopSpin();
        }
    }

    public static ProgressDialog CreateNew(string message, string headerText = "")
    {
        var dialog = Instantiate(Resources.Load<ProgressDialog>(@"Dialog/DialogPopupProgress").gameObject);
        dialog.transform.SetParent(GetCanvas());
        dialog.transform.localScale = Vector3.one;

        var progressDialog = dialog.GetComponent<ProgressDialog>();
        progressDialog.SetMessage(message);
        progressDialog.SetHeader(headerText);

        return progressDialog;
    }

    public ProgressDialog SetHeader(string headerText)
    {
        this.headerText.Text = headerText;
        return this;
    }

    public ProgressDialog SetMessage(string message)
    {
        progressText.Text = message;
        return this;
    }

    public ProgressDialog SetProgress(float progress)
    {
        // Progress is a 0 to 1 fraction, truncated: 0.456 shows "45%".
        progressPercent.Text = $"{(int)(progress * 100)}%";
        return this;
    }

    public ProgressDialog SetButtonAction(Action action)
    {
        stopButton.Clicked += action;
        return this;
    }

    public ProgressDialog RemoveButtonAction()
    {
        stopButton.RemoveAllClickListeners();
        return this;
    }

    public ProgressDialog HideStopButton(bool value = true)
    {
        stopButton.gameObject.SetActive(!value);
        return this;
    }

    public ProgressDialog HidePercentText(bool value = true)
    {
        progressPercent.gameObject.SetActive(!value);
        return this;
    }

    public ProgressDialog CloseWhenDoneLoadingAssets()
    {
        StartCoroutine(WaitUntilDoneLoadingAssets());
        return this;
    }

    public ProgressDialog CloseOnObjectAdded()
    {
        // Closes on the next object creation; the private overload unsubscribes itself before
        // closing.
        AddObjectCommand.ObjectCreated += Close;
        return this;
    }

    private System.Action closeAction;
    public ProgressDialog SetCloseAction(System.Action closeAction)
    {
        this.closeAction = closeAction;
        return this;
    }

    private void Close(GameObject gameObject, BaseObjectSettingsParameter parameter)
    {
        AddObjectCommand.ObjectCreated -= Close;
        Close();
    }

    public override void Close()
    {
        AddObjectCommand.ObjectCreated -= Close;
        closeAction?.Invoke();

        base.Close();
    }

    private IEnumerator WaitUntilDoneLoadingAssets()
    {
        SetProgress(0);
        // Waits until at least one object exists; objects created after the list below is taken
        // are not counted.
        yield return new WaitUntil(() => FindObjectsOfType<BasicObjectLogic>().Length != 0);

        var logics = FindObjectsOfType<BasicObjectLogic>().ToList();
        var totalLogics = logics.Count;
        var loadedLogics = 0;
        // loadedLogics is recomputed inside the loop, so the pass that finds nothing unloaded
        // shows 100%, then the loop exits and the dialog closes.
        while (totalLogics != loadedLogics)
        {
            var remainingLogics = logics.Where(x => !x.IsLoaded).ToList();
            // For 4 objects with 1 still loading: 1 - 1/4 = 0.75, shown as "75%".
            SetProgress(1 - (float) remainingLogics.Count / totalLogics);
            loadedLogics = totalLogics - remainingLogics.Count;
            
            yield return null;
        }

        Close();
    }

    public ProgressDialog StartSpin()
    {
        animationHandle = new CircleAnimation{block = spinBlock}.Loop(2);
        return this;
    }

    public ProgressDialog StopSpin()
    {
        // Only usable after StartSpin has set the handle.
        animationHandle.Cancel();
        return this;
    }
    
    private struct CircleAnimation : IAnimation
    {
        public UIBlock2D block;
        
        public void Update(float percent)
        {
            // Over one loop the fill angle goes from 360 at the start, through 0 halfway, to -360
            // at the end.
            block.RadialFill.FillAngle = 360 - (percent * 720);
        }
    }
}
