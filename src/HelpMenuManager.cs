/*
 * Opens a support request dialog with Send Request and Cancel buttons. Send calls SendEmail on the
 * first EmailSupport found in the scene, and Cancel runs an empty handler.
 */
using Battlehub.RTEditor;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using NovaEditors;
using Nova;

public class HelpMenuManager : MonoBehaviour
{
    public void OnSupportRequestClicked()
    {
        DialogPopUp.CreateNew("Customer Support Request", "")
            .AddButton(() => { OnCustomConfirmAction(); }, "Send Request", true)
            .AddButton(() => { OnCustomConfirmCancelAction(); }, "Cancel", true);
    }

    private void OnCustomConfirmAction()
    {
        FindObjectOfType<EmailSupport>().SendEmail();
    }

    private void OnCustomConfirmCancelAction()
    {
        
    }

}
