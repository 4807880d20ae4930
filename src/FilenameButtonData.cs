/*
 * Fills one row of a file list with the file name and a second line of text, and gives the row's
 * messenger the file name. Rows get alternating background shades: index 0 has alpha 0.15, and
 * index 1 has 0.3.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class FilenameButtonData : MonoBehaviour
{
    public IXTELIXButtonMessenger ixtelixButtonMessenger;
    public Image backgroundObj;
    public TextMeshProUGUI filename;
    public TextMeshProUGUI fileDate;

    public void UpdateData(DialogSaveOpen.files fileData, int index)
    {
        backgroundObj.color = new Color(0, 0, 0, (index % 2 == 0 ? 0.15f : 0.3f));
        ixtelixButtonMessenger.stringValue = fileData.fileName;
        filename.text = fileData.fileName;
        // "g" is the culture's short date plus short time pattern.
        fileDate.text = fileData.dateTime.ToString("g");
    }

    public void UpdateData(string fileName, int index)
    {
        backgroundObj.color = new Color(0, 0, 0, (index % 2 == 0 ? 0.15f : 0.3f));
        ixtelixButtonMessenger.stringValue = fileName;
        filename.text = fileName;
        // This overload puts the row index where the date would go.
        fileDate.text = index.ToString();
    }
}
