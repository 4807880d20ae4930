/*
 * Builds one table row by instantiating RowElementPrefab under rowParent for each cell and keeping
 * the instances in entries so ClearEntries can destroy them.
 */
using System.Collections.Generic;
using UnityEngine;
using NovaSamples.UIControls;
using Nova;

[System.Serializable]
public class TableRowVisuals : ItemVisuals
{
    public GameObject RowElementPrefab;
    /// <summary>
    /// Holds every cell created by either AddEntry overload. This list is the only record
    /// ClearEntries uses.
    /// </summary>
    private List<GameObject> entries = new List<GameObject>();
    public UIBlock rowParent;

    public void ClearEntries()
    {
        for (int i = 0; i < entries.Count; i++)
        {
            UnityEngine.Object.Destroy(entries[i]);
        }
        entries.Clear();
    }

    public void AddEntry(string entryData, int rowNumber)
    {

        GameObject ent = UnityEngine.Object.Instantiate(RowElementPrefab, rowParent.transform);
        entries.Add(ent);
        TextBlock tb = ent.GetComponentInChildren<TextBlock>();
        // Both overloads turn "<br />" into "<br>" before the text is assigned.
        entryData = entryData.Replace("<br />", "<br>");
        // Row 0 is drawn in bold, and SetRowColor also gives it the lighter shade.
        if (rowNumber == 0) 
        {
            entryData = "<b>" + entryData + "</b>";
        }

        tb.Text = entryData;
        UIBlock2D background = ent.GetComponent<UIBlock2D>();
        SetRowColor(background, rowNumber);
    }

    /// <summary>
    /// Unlike the overload above, this one leaves the cell's background color unchanged.
    /// </summary>
    public void AddEntry(string entryData, bool useBold=false)
    {
        GameObject ent = UnityEngine.Object.Instantiate(RowElementPrefab, rowParent.transform);
        entries.Add(ent);
        TextBlock tb = ent.GetComponentInChildren<TextBlock>();

        entryData = entryData.Replace("<br />", "<br>");
        if (useBold)
        {
            entryData = "<b>" + entryData + "</b>";
        }

        tb.Text = entryData;
    }


   private void SetRowColor(UIBlock2D background, int row)
    {
        // Even rows get grey 200 and odd rows get grey 160. For example, rows 0, 1 and 2 give
        // light, dark, light. A negative odd row such as -1 yields -1 here, so it also gets the
        // darker shade.
        if (row % 2 == 0)
        {
            background.Color = new Color32(200, 200, 200, 255);
        }
        else
        {
            background.Color = new Color32(160, 160, 160, 255);
        }
    }
}
