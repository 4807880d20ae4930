/*
 * Binds one crane's print options to a name label and four toggles, copying a PrintOptionsModel
 * into the widgets and reading their current state back into a new model.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CranePrintInfo3DLP : MonoBehaviour
{
    #region Member Variables

    [SerializeField]
    TextMeshProUGUI craneName;

    [SerializeField]
    Toggle showCraneInformation;

    [SerializeField]
    Toggle showLoadInformation;

    [SerializeField]
    Toggle showRiggingInformation;

    [SerializeField]
    Toggle showSlingTensionInformation;

    #endregion

    #region Member Functions

    public void SetCraneInfo(BackendUIModel.PrintOptionsModel printInfo)
    {
        craneName.text = printInfo.name;
        showCraneInformation.isOn = printInfo.showCraneInformation;
        showLoadInformation.isOn = printInfo.showLoadInformation;
        // The model's rigging and sling-tension flags go to the toggles named
        // showRiggingInformation and showSlingTensionInformation.
        showRiggingInformation.isOn = printInfo.showRiggingDetails;
        showSlingTensionInformation.isOn = printInfo.showSlingTension;
    }

    public BackendUIModel.PrintOptionsModel GetCraneInfo()
    {
        // A fresh model is built on each call, with the name read back from the label text.
        BackendUIModel.PrintOptionsModel printOptionsModel = new BackendUIModel.PrintOptionsModel
        {
            name = craneName.text,
            showCraneInformation = showCraneInformation.isOn,
            showLoadInformation = showLoadInformation.isOn,
            showRiggingDetails = showRiggingInformation.isOn,
            showSlingTension = showSlingTensionInformation.isOn
        };

        return printOptionsModel;
    }

    #endregion
}
