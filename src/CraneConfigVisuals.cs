/*
 * Fills one row of a load chart list from a LoadChartModel, shades the row by its position, and
 * wires its select button to open the chart and show a wait dialog. PopulateChartData copies the
 * descriptions into text blocks, then has each field's parent Button check for overflow.
 * AssignButtonOnClick clears earlier listeners before adding the open callback and the dialog
 * handler, so it can be called again each time the row is bound.
 */
using Nova;
using NovaSamples.UIControls;
using System;
using System.Linq;
using UnityEngine;
using static BackendUIModel;

public class CraneConfigVisuals : ItemVisuals
{
    public Button selectButton;
    public TextBlock boom;
    public TextBlock jib;
    public TextBlock baseText;
    public TextBlock counterWeight;
    public TextBlock range;
    public TextBlock capacity;
    public TextBlock chartID;
    public ClipMask clipMask;

    public void PopulateChartData(LoadChartModel chartData)
    {
        boom.Text = chartData.boomDescription;
        jib.Text = chartData.jibDescription;
        baseText.Text = chartData.baseDescription;
        counterWeight.Text = chartData.counterWeightDescription;
        range.Text = chartData.restrictionDescription;
        capacity.Text = chartData.capacityDescription;
        chartID.Text = chartData.chartIDDescription;

        var tooltip = chartID.GetComponentInParent<Button>();
        // The chart ID tooltip is shown only when the description has at least two commas: "A,B,C"
        // shows it, "A,B" does not.
        bool showTip = chartData.chartIDDescription.Count((char f) => f == ',') > 1;
        tooltip.ShowToolTip = showTip;
        tooltip.enabled = showTip;

        // Overflow is checked after every text is set, so each button measures its final text.
        boom.GetComponentInParent<Button>().CheckOverflow();
        jib.GetComponentInParent<Button>().CheckOverflow();
        baseText.GetComponentInParent<Button>().CheckOverflow();
        counterWeight.GetComponentInParent<Button>().CheckOverflow();
        range.GetComponentInParent<Button>().CheckOverflow();
        capacity.GetComponentInParent<Button>().CheckOverflow();
        chartID.GetComponentInParent<Button>().CheckOverflow();

    }

    public void SetRowColor(int index)
    {
        
        // Even indexes get the lighter 250 grey and odd ones the darker 224 grey, giving
        // alternating stripes.
        if (index % 2 == 0)
        {
            clipMask.Tint = new Color32(250, 250, 250, 255);
        }
        else
        {
           
            clipMask.Tint = new Color32(224, 224, 224, 255);
        }
      
    }

    public void AssignButtonOnClick(Action<OpenLoadChartParameter> action, string path, string fileName)
    {
        var panelParameter = new OpenLoadChartParameter();
        panelParameter.path = path;
        panelParameter.fileName = fileName;

        // Clearing listeners first keeps a reused row from firing callbacks meant for an earlier
        // chart.
        selectButton.RemoveAllClickListeners();
        selectButton.Clicked += () =>
        {
            action?.Invoke(panelParameter);
        };

        // Added after the action, so a click runs the open callback before the dialog is created.
        selectButton.Clicked += ShowDialog;
    }

    void ShowDialog()
    {
        // The dialog closes only once the active crane reports loaded and this flag has been
        // cleared again.
        GlobalSettings.ActiveCrane.markForDeletion = true;

        DialogPopUp.CreateNew("Please wait while the crane loads from the server.", "Loading Crane")
            .HideDoNotShow()
            .CloseWhen(() => GlobalSettings.ActiveCrane.IsLoaded && !GlobalSettings.ActiveCrane.markForDeletion);
    }
}
