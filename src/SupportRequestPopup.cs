/*
 * Presents a support request form and posts it, together with device and graphics details, to the
 * server. Create instantiates the popup, asks the server for support email settings, restores a
 * draft description from PlayerPrefs under "SupportEmail" and binds the buttons. While the popup
 * is enabled, SupportEmailCommand.SettingsChanged fills in the name and email. Sending waits one
 * frame and keeps the description as a draft. It then either warns about the first empty field or
 * posts the request and clears the draft, closing the popup in both cases.
 */
using System.Collections;
using A1;
using NovaSamples.UIControls;
using Nova;
using UnityEngine;

public class SupportRequestPopup : PopUpBase
{
    private SupportEmailParameter parameter;

    private SupportEmailParameter Parameter
    {
        // Created on first access, so GetUpdatedParameter has an object to fill even if no server
        // settings have arrived.
        get { return parameter ?? (parameter = new SupportEmailParameter()); }
        set => parameter = value;
    }

    [SerializeField]
    private NovaEditors.StringEditor userName;

    [SerializeField]
    private NovaEditors.StringEditor email;

    [SerializeField]
    private NovaEditors.StringEditor description;

    [SerializeField]
    private NovaEditors.BoolEditor graphicsProblem;

    [SerializeField]
    private Button sendButton;

    [SerializeField]
    private Button cancelButton;

    [SerializeField]
    private Button closeButton;

    /// <summary>
    ///     Create new request popup
    /// </summary>
    public static SupportRequestPopup Create()
    {
        var popup = Instantiate(Resources.Load<SupportRequestPopup>("Dialog/SupportRequestPopup"), GetCanvas().transform);
        // Passes the SupportEmailCommand name with the request. UpdateValues listens on
        // SupportEmailCommand.SettingsChanged while the popup is enabled.
        popup.RequestServerUpdate();
        popup.description.SetValue(PlayerPrefs.GetString("SupportEmail", ""), false);
        popup.sendButton.RemoveAllClickListeners();
        popup.sendButton.Clicked += popup.SendEmail;
        popup.cancelButton.RemoveAllClickListeners();
        popup.cancelButton.Clicked += popup.Close;
        popup.closeButton.RemoveAllClickListeners();
        popup.closeButton.Clicked += popup.Close;
        return popup;
    }

    private void OnEnable()
    {
        SupportEmailCommand.SettingsChanged += UpdateValues;
    }

    private void OnDisable()
    {
        SupportEmailCommand.SettingsChanged -= UpdateValues;
    }

    /// <summary>
    ///     Send an email to support
    /// </summary>
    public void SendEmail()
    {
        StartCoroutine(DelaySendEmail());
    }

    // work around Android issue where keyboard not closed when play button pressed.  When keyboard is not closed,
    // the description text is blank.
    private IEnumerator DelaySendEmail()
    {
        yield return null;

        // Saving before validation keeps the typed description even when the form is rejected, so
        // the Try Again popup opens with it restored.
        PlayerPrefs.SetString("SupportEmail", description.GetValue());

        if (string.IsNullOrEmpty(email.GetValue()) || string.IsNullOrEmpty(userName.GetValue()) || string.IsNullOrEmpty(description.GetValue()))
        {
            // This popup closes right after the warning appears. Try Again builds a new popup
            // through Create instead of reopening this one.
            DisplayDuplicateNameWarning();
            Close();
            yield break;
        }

        SendServerUpdates();

        // The draft is cleared only after a post is issued, so the next form starts empty.
        PlayerPrefs.SetString("SupportEmail", "");

        Close();
    }

    public void DisplayDuplicateNameWarning()
    {
        string warning = "";

        // Checks run in the order email, name, description, so only the first empty field is
        // reported. For example, an empty email and name gives the email message.
        if (string.IsNullOrEmpty(email.GetValue()))
        {
            warning = "Please enter an email address.";
        }
        else if (string.IsNullOrEmpty(userName.GetValue()))
        {
            warning = "Please enter your name in the form.";
        }
        else if (string.IsNullOrEmpty(description.GetValue()))
        {
            warning = "Please provide a description of the issue you are having.";
        }
        else
        {
            // Reached only when every field is filled. DelaySendEmail calls this method only when
            // a field is empty.
            warning = "We were unable to send your email at this time.";
        }


        DialogPopUp.CreateNew(warning, "Warning!")
            .AddButton(() =>
                       {
                           Create();
                       }, "Try Again")
            .AddCloseButton("Cancel")
            .HideDoNotShow();
    }

    /// <summary>
    ///     Change editors to match the new parameter
    /// </summary>
    public void UpdateValues(SupportEmailParameter parameter)
    {
        Parameter = parameter;
        // Name and email come from the server parameter, but the description always comes from the
        // local draft.
        userName.SetValue(Parameter.userName, false);
        email.SetValue(Parameter.email, false);
        description.SetValue(PlayerPrefs.GetString("SupportEmail", ""), false);
    }

    /// <summary>
    ///     Update all values in the parameter to match the editors
    /// </summary>
    private SupportEmailParameter GetUpdatedParameter()
    {
        Parameter.userName = userName.GetValue();
        Parameter.email = email.GetValue();
        // The graphics-problem toggle value is stored in unityCommands.
        Parameter.unityCommands = graphicsProblem.GetValue();
        Parameter.description = description.GetValue();
        // Reads the recent commands of the session manager's current lift plan, so a lift plan
        // needs to be loaded when sending.
        Parameter.recentCommands = IXTELIXSingleton<IXTELIXSessionManager>.Instance.CurrentLiftPlan.RecentCommands;
        Parameter.deviceModel = SystemInfo.deviceModel;
        Parameter.graphicDeviceModel = SystemInfo.graphicsDeviceName;
        Parameter.graphicsDriverVersion = SystemInfo.graphicsDeviceVersion;
        Parameter.graphicsMemorySize = SystemInfo.graphicsMemorySize;
        Parameter.operatingSystem = SystemInfo.operatingSystem;
        Parameter.systemMemory = SystemInfo.systemMemorySize;
        return Parameter;
    }

    public virtual void RequestServerUpdate() => IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.SupportEmail(), nameof(SupportEmailCommand));

    private void SendServerUpdates(System.Action callback = null)
    {
        // DelaySendEmail calls this without a callback and closes the popup right after issuing
        // the post.
        IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.SupportEmail(), GetUpdatedParameter(), callback);
    }
}
