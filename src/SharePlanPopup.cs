/*
 * Pop-up for emailing a sketch plan. CreateNew loads the prefab from Resources, parents it to the
 * overlay canvas and resets its scale and position. OnEnable wires the buttons and dropdown, hides
 * the error and keeps Send disabled until an address validates. Addresses that validate on send
 * are kept in PlayerPrefs as a comma-terminated string under ShareWithEmails, and they fill the
 * dropdown after a placeholder entry. Sending posts the notes and address to the server and clears
 * the address, and OnDisable removes every listener again.
 */
using System;
using System.Linq;
using System.Net.Mail;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SharePlanPopup : PopUpBase
{
    [SerializeField] private TMP_InputField sendToEmail;
    [SerializeField] private TMP_InputField notes;
    [SerializeField] private TextMeshProUGUI errorMessage;
    [SerializeField] private Button closeButton;
    [SerializeField] private Button cancelButton;
    [SerializeField] private Button sendButton;
    [SerializeField] private Button clearEmails;
    [SerializeField] private TMP_Dropdown storedEmails;

    private void OnEnable()
    {
        closeButton?.onClick.AddListener(Close);
        cancelButton?.onClick.AddListener(Close);
        sendButton?.onClick.AddListener(ShareSketchPlan);
        storedEmails?.onValueChanged.AddListener(OnStoredEmailSelected);
        // Validation runs when the address field loses focus and updates the error text and Send's
        // state; its bool result is discarded here.
        sendToEmail.onDeselect.AddListener(x=> { IsValidEmail(x); } );
        clearEmails.onClick.AddListener(ClearStoredEmails);
        errorMessage.gameObject.SetActive(false);
        sendButton.interactable = false;

        LoadEmails();
    }

    private void OnDisable()
    {
        closeButton?.onClick.RemoveAllListeners();
        cancelButton?.onClick.RemoveAllListeners();
        sendButton?.onClick.RemoveAllListeners();
        storedEmails?.onValueChanged.RemoveAllListeners();
        sendToEmail.onDeselect.RemoveAllListeners();
        clearEmails.onClick.RemoveAllListeners();
    }

    private void ShareSketchPlan()
    {
        // Both checks run again because picking from the dropdown can enable Send without the
        // field ever being deselected.
        if (string.IsNullOrEmpty(sendToEmail.text))
        {
            return;
        }

        if (!IsValidEmail(sendToEmail.text))
        {
            return;
        }

        SaveEmail(sendToEmail.text);

        var shareSketchPlanParameter = new ShareSketchPlanParameter()
        {
            Notes = notes.text,
            SendToEmail = sendToEmail.text
        };

        IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.ShareSketchPlan(), shareSketchPlanParameter, null);
        // ResetEmail runs as soon as PostMenuToServer returns.
        ResetEmail();
    }

    private void ResetEmail()
    {
        // If the dropdown was on another option, this fires onValueChanged with 0, which calls
        // ResetEmail once more; that second call changes nothing, so it stops there.
        storedEmails.value = 0;
        sendToEmail.text = "";
        sendButton.interactable = false;
    }

    public void Close()
    {
        Destroy(this.gameObject);
    }

    public static SharePlanPopup CreateNew()
    {
        // The prefab component's GameObject is cloned, so the component is fetched from the clone
        // afterwards.
        var popUpSpawned = GameObject.Instantiate(Resources.Load<SharePlanPopup>("SharePlanPopUp").gameObject);
        // SetParent keeps the world position by default, which is why local scale and position are
        // reset next.
        popUpSpawned.transform.SetParent(GetOverlayCanvas().transform);
        RectTransform rt = popUpSpawned.transform as RectTransform;
        rt.localScale = Vector3.one;
        rt.localPosition = Vector3.zero;
        var popup = popUpSpawned.GetComponent<SharePlanPopup>();
        Utilities.ApplyColors(popUpSpawned);
        return popup;
    }

    private void SaveEmail(string email) 
    {
        var emails = PlayerPrefs.GetString("ShareWithEmails", "");

        // Matching is exact and case-sensitive; for example, stored text "a,b," splits into a, b
        // and an empty trailing entry.
        if (emails.Split(',').Contains(email))
        {
            return;
        }

        if(!IsValidEmail(email))
        {
            return;
        }

        // Each address is appended with a trailing comma, so the stored string ends in one
        // whenever anything is stored.
        emails += email + ",";
        PlayerPrefs.SetString("ShareWithEmails", emails);
    }

    private void LoadEmails()
    {
        var emails = PlayerPrefs.GetString("ShareWithEmails", "");
        var emailsArray = emails.Split(',');
        // Filtering out empty entries drops the one left after the final comma.
        emailsArray = emailsArray.Where(x => !string.IsNullOrEmpty(x)).ToArray();
        // The test uses the raw string, so once ClearStoredEmails empties it, the dropdown holds
        // only the No Emails Stored entry.
        if (emails.Length == 0)
        {
            storedEmails.ClearOptions();
            storedEmails.AddOptions(new System.Collections.Generic.List<string>() { "No Emails Stored" });
            return;
        }

        storedEmails.ClearOptions();
        // Index 0 is always a placeholder, so stored address i appears at option i+1, and
        // OnStoredEmailSelected treats 0 as a reset.
        storedEmails.AddOptions(new System.Collections.Generic.List<string>() { "Select Stored Email" });
        storedEmails.AddOptions(emailsArray.ToList());
    }

    private void OnStoredEmailSelected(int option)
    {
        if(option == 0)
        {
            ResetEmail();
            return;
        }

        // A stored address enables Send without IsValidEmail, since SaveEmail kept it only after
        // it had passed validation.
        sendToEmail.text = storedEmails.options[option].text;
        sendButton.interactable = true;
    }

    private bool IsValidEmail(string email)
    {
        // A blank field counts as invalid, which the deselect handler hits when the user leaves it
        // empty.
        if(string.IsNullOrEmpty(email))
        {
            errorMessage.gameObject.SetActive(true);
            errorMessage.text = "Not a valid email address";
            sendButton.interactable = false;
            return false;
        }
        try
        {
            var addr = new MailAddress(email);
            // MailAddress also accepts forms such as a display name with the address in angle
            // brackets, so requiring Address to equal the input rejects anything but a bare
            // address.
            var isValid = addr.Address == email;
            if (isValid)
            {
                errorMessage.gameObject.SetActive(false);
                sendButton.interactable = true;
                return true;
            }
            else
            {
                Debug.Log("Not a valid email address");
                errorMessage.gameObject.SetActive(true);
                errorMessage.text = "Not a valid email address";
                sendButton.interactable = false;
                return false;
            }
        }
        catch (FormatException)
        {
            // MailAddress throws FormatException on malformed text, and this path is handled the
            // same way as a mismatch.
            Debug.Log("Not a valid email address");
            errorMessage.gameObject.SetActive(true);
            errorMessage.text = "Not a valid email address";
            sendButton.interactable = false;
            return false;
        }
    }

    private void ClearStoredEmails()
    {
        // Writing an empty string and reloading makes the dropdown show only the No Emails Stored
        // entry.
        PlayerPrefs.SetString("ShareWithEmails", "");
        LoadEmails();
    }
}
