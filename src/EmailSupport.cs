using System;
using Battlehub.UIControls.Dialogs;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class EmailSupport : MonoBehaviour
{
    private SupportEmailParameter parameter;
    /// <summary>
    /// Creates the parameter on first access so field writes never hit null.
    /// </summary>
    SupportEmailParameter Parameter { get => parameter == null ? parameter = new SupportEmailParameter() : parameter; set => parameter = value; }

    [SerializeField] TMP_InputField userName;
    [SerializeField] TMP_InputField email;
    [SerializeField] TMP_InputField description;
    [SerializeField] Toggle unityCommands;
    private string tempDescription;
    private Dialog emailDialog;
    
    private void OnEnable()      
    {
        RequestServerUpdate();
    }
    
    public void SendEmail()
    {
        // Saved before sending so a failed send can be restored by UpdateValues.
        PlayerPrefs.SetString("SupportEmail", description.text); // Just in case something goes wrong, this will save the text so that we can re-enter it later
        // Email, name and description must all be non-empty; otherwise the warning names the first
        // missing field.
        if (!string.IsNullOrEmpty(email.text) && !string.IsNullOrEmpty(userName.text) && !string.IsNullOrEmpty(description.text))
        {
            SendServerUpdates(null);
            // Cleared right after the post is started, without awaiting a result; the callback
            // passed is null.
            PlayerPrefs.SetString("SupportEmail", ""); // We have sent the email successfully, so just clear it
            return;
        }
        DisplayDuplicateNameWarning();
    }

    public void DisplayDuplicateNameWarning()
    {
        string message = ""; // default message should never show
        if (string.IsNullOrEmpty(email.text))
        {
            message = "Please enter an email address.";
        }
        else if (string.IsNullOrEmpty(userName.text))
        {
            message = "Please enter your name in the form.";
        }
        else if (string.IsNullOrEmpty(description.text))
        {
            message = "Please provide a description of the issue you are having.";
        }
        else
        {
            // Reached only if all fields are filled, which SendEmail never does before calling
            // this.
            message = "We were unable to send your email at this time.";
        }

        
        DialogPopUp dialog = DialogPopUp.CreateNew(message, "Warning!");
        
        dialog.AddButton(() =>
            {
                FindObjectOfType<HelpMenuManager>().OnSupportRequestClicked();
            }, 
            "Try Again", 
            true)
            .AddButton(null, 
            "Cancel", 
            true)
            .HideDoNotShow();
    }
    
    public void UpdateValues(SupportEmailParameter parameter)
    {
        Parameter = parameter;
        userName.text = Parameter.userName;
        email.text = Parameter.email;
        // Restores the unsent description kept by SendEmail, or empty if none.
        description.text = PlayerPrefs.GetString("SupportEmail", ""); // load the last submit email that failed (if there was one)
    }

    private SupportEmailParameter GetUpdatedParameter()
    {
        Parameter.userName = userName.text;
        Parameter.email = email.text;
        Parameter.unityCommands = unityCommands.isOn;
        Parameter.description = description.text;
        // Throws if no lift plan is current.
        Parameter.recentCommands = IXTELIXSessionManager.Instance.CurrentLiftPlan.RecentCommands;
        
        Parameter.deviceModel = SystemInfo.deviceModel;
        Parameter.graphicDeviceModel = SystemInfo.graphicsDeviceName;
        Parameter.graphicsDriverVersion = SystemInfo.graphicsDeviceVersion;
        Parameter.graphicsMemorySize = SystemInfo.graphicsMemorySize;
        Parameter.operatingSystem = SystemInfo.operatingSystem;
        Parameter.systemMemory = SystemInfo.systemMemorySize;

        return Parameter;
    }

    /// <summary>
    /// Requests the support email data from the server
    /// </summary>
    public virtual void RequestServerUpdate()
    {
        // Get the Updated SupportEmailParameter from the server
        CommLineOut.Instance.ReceiveDataFromServer(URILibrary.SupportEmail(), "SupportEmailCommand", null);
    }

    /// <summary>
    /// Handles the Web data received from the server
    /// </summary>
    /// <param name="webData"></param>
    protected void ReceiveDataFromServers(string webData)
    {
        Debug.Log(gameObject.name + " Command " + webData);

        // The trailing space and prefix form the command line the scene command parser reads.
        string commandString = "SupportEmailCommand: " + webData + " ";

        IXTELIXSceneManager.Instance.CommandLineIn.ExecuteCommands(commandString);
    }

    /// <summary>
    /// Sends the support email parameter to the server
    /// </summary>
    private void SendServerUpdates(Action callback)
    {
        CommLineOut.Instance.PostMenuToServer(URILibrary.SupportEmail(), GetUpdatedParameter(), callback);
    }
}
