/*
 * Shows or hides a purchase prompt on a model button depending on its credit cost.
 */
using UnityEngine;

public class DTOModelButton : MonoBehaviour
{

    [SerializeField] TMPro.TextMeshProUGUI label = default;
    [SerializeField] UnityEngine.UI.Button button;
    [SerializeField] TMPro.TextMeshProUGUI buttonText;
    [SerializeField] private UnityEngine.UI.Image image;

    public void SetCost(int credits)
    {
        // A cost of zero or less keeps the button usable and hides the purchase controls. A
        // positive cost, for example 5, disables the button and shows "Credits: 5" with a Purchase
        // button.
        if (credits <= 0)
        {
            GetComponent<UnityEngine.UI.Button>().interactable = true;
            button.gameObject.SetActive(false);
            label.gameObject.SetActive(false);
            return;
        }

        GetComponent<UnityEngine.UI.Button>().interactable = false;

        button.gameObject.SetActive(true);
        label.gameObject.SetActive(true);

        button.onClick.AddListener(() => { Application.OpenURL(URILibrary.GetRemoteHost() + "/Account/PurchaseCredits.aspx"); });
        label.text = $"Credits: {credits}";
        buttonText.text = "Purchase";
    }

    public void SetImageName(string imageName)
    {
        image.gameObject.name = imageName;
    }
}
