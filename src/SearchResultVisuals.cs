/*
 * Fills one crane search result row from a SearchResultModel, formatting lengths, weights and
 * angles in the user's unit system and number format. The showSearchDetails flag picks the layout.
 * With it, lift radius, tip height, boom angle and load percentage are shown, and the restriction
 * is folded into the base text. Without it, a separate range column is shown. SetRowColor stripes
 * rows by index, and AssignButton binds the select button to the row's result index.
 */
using System;
using NovaSamples.UIControls;
using Nova;
using UnityEngine;


/// <summary>
/// Visual object to display search result post service.
/// </summary>
public class SearchResultVisuals : ItemVisuals
{
	public Button selectButton;
    public TextBlock crane;
    public TextBlock available;
    public TextBlock boomAndJib;
    public TextBlock range;
    public TextBlock Base;
    public TextBlock counterWeight;
    public TextBlock capacity;
    public TextBlock liftRadius;
    public TextBlock tipHeight;
    public TextBlock boomAngle;
    public ClipMask clipMask;

    public void PopulateSearchData(BackendUIModel.SearchResultModel searchResult, SearchResultParameter panelParameter, int index)
    {
        //If we're showing search details we only show range info in lift radius details
        range.transform.parent.gameObject.SetActive(!panelParameter.showSearchDetails.value);
        liftRadius.transform.parent.gameObject.SetActive(panelParameter.showSearchDetails.value);
        tipHeight.transform.parent.gameObject.SetActive(panelParameter.showSearchDetails.value);
        boomAngle.transform.parent.gameObject.SetActive(panelParameter.showSearchDetails.value);

        crane.Text = searchResult.make + " " + searchResult.model;

        // The sponsored list is read at the same index as the row, and a sponsored crane's name is
        // made bold.
        if (panelParameter.craneIsSponsored[index])
        {
            crane.TMP.fontStyle = TMPro.FontStyles.Bold;
        }

        // The availability column is hidden for every result.
        available.transform.parent.gameObject.SetActive(false);

        // The unit system comes from ExtensionMethods.IsMetric, and the number format is the
        // settings value cast directly to CRPPUnits.NumFormat.
        CRPPUnits.Unit CRPPUnit= ExtensionMethods.IsMetric? CRPPUnits.Unit.Metric: CRPPUnits.Unit.US;
        CRPPUnits.NumFormat CRPPFormat = (CRPPUnits.NumFormat)SettingsManager.Instance.CurrentSettings.NumberFormat;;

        string boomStr = CRPPUnits.FormatValue(CRPPUnit, CRPPFormat, 
            CRPPUnits.ConvertLength(CRPPUnit, searchResult.craneConfig.boomLength)) +
            CRPPUnits.strUnitLength(CRPPUnit, false, false);

        // The boom description carries an "XX" placeholder, which is replaced by the converted,
        // formatted boom length followed by its unit label.
        string boomAndJibResult = searchResult.loadChartDescription.boom;
        boomAndJibResult = boomAndJibResult.ToString().Replace("XX", boomStr);
        boomAndJib.Text = boomAndJibResult;


        counterWeight.Text = searchResult.loadChartDescription.counterweight;
        capacity.Text = CRPPUnits.FormatValue(CRPPUnit, CRPPFormat, 
            CRPPUnits.ConvertWeight(CRPPUnit, searchResult.capacity)) +
            CRPPUnits.strUnitWeight(CRPPUnit, false);
        if (panelParameter.showSearchDetails.value)
        {
            // Share of capacity used by the current net load, rounded to the nearest integer: a
            // 12000 load on 40000 capacity gives 30, appended as " (30%)".
            int percent = Mathf.RoundToInt(panelParameter.currentNetLoadWeight / searchResult.capacity * 100);
            capacity.Text += " (" + percent.ToString() + "%)";
        }

        if (panelParameter.showSearchDetails.value)
        {
            // The detail layout hides the range column, so the restriction is prefixed to the base
            // text.
            Base.Text = searchResult.loadChartDescription.restriction + " " + searchResult.loadChartDescription.Base;

            liftRadius.Text = CRPPUnits.FormatValue(CRPPUnit, CRPPFormat, 
                CRPPUnits.ConvertLength(CRPPUnit, searchResult.liftRadius)) +
                CRPPUnits.strUnitLength(CRPPUnit, false, false);

            tipHeight.Text = CRPPUnits.FormatValue(CRPPUnit, CRPPFormat,
                    CRPPUnits.ConvertLength(CRPPUnit, searchResult.tipHeight)) +
                CRPPUnits.strUnitLength(CRPPUnit, false, false);

            // The boom angle is formatted without conversion; only its unit label depends on the
            // unit system.
            boomAngle.Text = CRPPUnits.FormatValue(CRPPUnit, CRPPFormat,
                    searchResult.craneConfig.boomAngle) +
                CRPPUnits.strUnitAngle(CRPPUnit, false);
        }
        else
        {
            range.Text = searchResult.loadChartDescription.restriction;
            Base.Text = searchResult.loadChartDescription.Base;
        }

        // Passing true lets GetComponentInParent find buttons on inactive parents, so hidden
        // columns are checked as well.
        crane.GetComponentInParent<Button>(true).CheckOverflow();
        available.GetComponentInParent<Button>(true).CheckOverflow();
        boomAndJib.GetComponentInParent<Button>(true).CheckOverflow();
        range.GetComponentInParent<Button>(true).CheckOverflow();
        Base.GetComponentInParent<Button>(true).CheckOverflow();
        counterWeight.GetComponentInParent<Button>(true).CheckOverflow();
        capacity.GetComponentInParent<Button>(true).CheckOverflow();
        liftRadius.GetComponentInParent<Button>(true).CheckOverflow();
        tipHeight.GetComponentInParent<Button>(true).CheckOverflow();
        boomAngle.GetComponentInParent<Button>(true).CheckOverflow();
    }

    public void SetRowColor(int index)
    {
      
        // Even rows get the lighter 250 grey and odd rows the darker 224 grey.
        if (index%2 == 0)
        {
            clipMask.Tint = new Color32(250, 250, 250, 255);
        }
        else
        {
            clipMask.Tint = new Color32(224, 224, 224, 255);
        }
       
    }

	public void AssignButton(Action<int> action, int resultIndex)
    {
        // Clearing first makes a reused row report only its current result index.
        selectButton.RemoveAllClickListeners();
        selectButton.Clicked += () =>
        {
            action?.Invoke(resultIndex);
        };
    }
}
