/*
 * Row view for one crane configuration whose text fields are filled by other code. AssignButton
 * wires its button so that a click first invokes the supplied action with the path and file name.
 * The click then marks the active crane for deletion and opens a loading dialog, which closes once
 * the crane is loaded and its mark has been cleared again.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CraneConfigItemData : MonoBehaviour
{
    public Button openLoadChartButton;
    public TextMeshProUGUI Boom;
    public TextMeshProUGUI Jib;
    public TextMeshProUGUI Base;
    public TextMeshProUGUI Counterweight;
    public TextMeshProUGUI Range;
    public TextMeshProUGUI Capacity;
    public TextMeshProUGUI ChartID;
    public Image bgImage;

    public void AssignButton(System.Action<OpenLoadChartParameter> action, string path, string fileName)
    {
        var param = new OpenLoadChartParameter { path = path, fileName = fileName };
        // Clearing old listeners first keeps a reused row from also firing an earlier crane's
        // action.
        openLoadChartButton.onClick.RemoveAllListeners();
        openLoadChartButton.onClick.AddListener(() => { action?.Invoke(param); });
        openLoadChartButton.onClick.AddListener(ShowDialog);
    }

    void ShowDialog() 
    {
        GlobalSettings.ActiveCrane.markForDeletion = true;
        DialogPopUp.CreateNew("Please wait while the crane loads from the server.", "Loading Crane").HideDoNotShow().CloseWhen(()=> GlobalSettings.ActiveCrane.IsLoaded && !GlobalSettings.ActiveCrane.markForDeletion);
    }
}
