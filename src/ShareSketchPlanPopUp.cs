/*
 * Collects a recipient email and notes, checks the address, and posts a share request for the
 * sketch plan to the server. Recipients are remembered in PlayerPrefs under "ShareWithEmails" as a
 * comma-terminated list. LoadEmails turns that list into dropdown options behind a placeholder at
 * index 0, and picking an option copies it into the email editor. Listeners are attached in
 * OnEnable and cleared in OnDisable. A successful send saves the address, clears the form and
 * destroys the popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using A1;
using NovaEditors;
using NovaSamples.UIControls;
using Nova;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using System.Net.Mail;
using TextBlock = Nova.TextBlock;

public class ShareSketchplanPopUp : PopUpBase
{
    [SerializeField] private StringEditor sendToEmail;
    [SerializeField] private StringEditor notes;
    [SerializeField] private TextBlock errorMessage;

    [SerializeField] private NovaSamples.UIControls.Button closeButton;
    [SerializeField] private NovaSamples.UIControls.Button cancelButton;
    [SerializeField] private NovaSamples.UIControls.Button sendButton;
    [SerializeField] private NovaSamples.UIControls.Button clearEmails;
    
    [SerializeField] private DropDownEditor storedEmails;

    public static ShareSketchplanPopUp Create()
    {
        // Parents the new instance directly under the canvas transform as it is instantiated.
        return Instantiate(Resources.Load<ShareSketchplanPopUp>("Dialog/ShareSketchplanPopUp"), GetCanvas().transform);
    }

    private void OnEnable()
    {
        closeButton.OnClicked.AddListener(Close);
        cancelButton.OnClicked.AddListener(Close);
        sendButton.OnClicked.AddListener(ShareSketchPlan);
        storedEmails.ValueChanged += OnStoredEmailSelected;
        clearEmails.OnClicked.AddListener(ClearStoredEmails);
        errorMessage.gameObject.SetActive(false);
        LoadEmails();
    }

    private void OnDisable()
    {
        closeButton.OnClicked.RemoveAllListeners();
        cancelButton.OnClicked.RemoveAllListeners();
        sendButton.OnClicked.RemoveAllListeners();
        storedEmails.ValueChanged -= OnStoredEmailSelected;
        clearEmails.OnClicked.RemoveAllListeners();
    }

    private void ShareSketchPlan()
    {
        // Empty input returns without showing the error text. IsValidEmail sets the message for
        // other invalid input.
        if (string.IsNullOrEmpty(sendToEmail.GetValue())) return;

        if (!IsValidEmail(sendToEmail.GetValue())) return;


        // Saved before posting, so the address joins the stored list on every send that passes
        // validation.
        SaveEmail(sendToEmail.GetValue());

        var param = new ShareSketchPlanParameter()
        {
            Notes = notes.GetValue(),
            SendToEmail = sendToEmail.GetValue()
        };
        IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.ShareSketchPlan(), param);
        ResetEmail();
        Close();
    }

    private void ResetEmail()
    {

        // Index 0 is the placeholder option, so this returns the dropdown to its unselected state.
        storedEmails.SetValue(0);
        sendToEmail.SetValue("", false);
    }

    public void Close()
    {
        Destroy(gameObject);
    }

    public static ShareSketchplanPopUp CreateNew()
    {
        var newPopUp = Instantiate(Resources.Load<ShareSketchplanPopUp>("Dialog/ShareSketchplanPopUp").gameObject);
        // SetParent keeps world position by default, so the next lines reset scale and local
        // position to place the popup at the canvas origin.
        newPopUp.transform.SetParent(GetCanvas());
        var rt = newPopUp.transform as RectTransform;
        rt.localScale = Vector3.one;
        rt.localPosition = Vector3.zero;
        var component = newPopUp.GetComponent<ShareSketchplanPopUp>();
        Utilities.ApplyColors(newPopUp);

        return component;
    }

    private void SaveEmail(string email)
    {
        var oldEmails = PlayerPrefs.GetString("ShareWithEmails", "");

        if (oldEmails.Split(',').Contains(email)) return;

        if (!IsValidEmail(email)) return;
        oldEmails += email + ",";
        PlayerPrefs.SetString("ShareWithEmails", oldEmails);
    }

    private void LoadEmails()
    {
        var emails = PlayerPrefs.GetString("ShareWithEmails", "");
        var storedEmailAddresses = emails.Split(',');
        // The trailing comma leaves an empty last entry, which is removed here.
        storedEmailAddresses = storedEmailAddresses.Where(x => !string.IsNullOrEmpty(x)).ToArray();
        // Tests the raw string, so only a fully empty preference shows the "No Emails Stored"
        // placeholder.
        if (emails.Length == 0)
        {
            storedEmails.SetOptions(new List<string> {"No Emails Stored"});
            return;
        }

        // Stored addresses start at option index 1, matching the index handling in
        // OnStoredEmailSelected.
        storedEmails.SetOptions(new List<string> {"Select Stored Email"});
        storedEmails.AddOptions(storedEmailAddresses.ToList());
    }

    private void OnStoredEmailSelected()
    {
        var selectedIndex = storedEmails.GetValue().Item1;
        if (selectedIndex == 0)
        {
            ResetEmail();
            return;
        }

        sendToEmail.SetValue(storedEmails.GetOptions()[selectedIndex], false);
    }

    private bool IsValidEmail(string email)
    {
        if (string.IsNullOrEmpty(email))
        {
            errorMessage.gameObject.SetActive(true);
            errorMessage.Text = "Not a valid email address";
            return false;
        }
	    
	    try {
	        var addr = new MailAddress(email);
	        if (addr.Address == email)
	        {
		        errorMessage.gameObject.SetActive(false);
	            return true;
	        }

            Debug.Log("Not a valid email address");
            errorMessage.gameObject.SetActive(true);
            errorMessage.Text = "Not a valid email address";
            return false;
	    }
	    catch (FormatException)
	    {
		    Debug.Log("Not a valid email address");
            errorMessage.gameObject.SetActive(true);
            errorMessage.Text = "Not a valid email address";
            return false;
	    }
	}

    private void ClearStoredEmails()
    {
        // An empty preference makes LoadEmails fall back to the single placeholder option.
        PlayerPrefs.SetString("ShareWithEmails", "");
        LoadEmails();
    }
}
