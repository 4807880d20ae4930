using LitJson;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Login on the launcher: the typed name and password go to the account address with Basic
/// authorization. A reply sets the account, starts the single-session check and shows the launch
/// screen, where every app the account has no licence for stays locked. An empty name or password,
/// or a refused login, leaves the login screen up.
/// </summary>
public class CredentialsChecker : MonoBehaviour
{
    public TMP_InputField usernameInputField;
    public TMP_InputField passwordInputField;

    [SerializeField] private Button m_loginButton;
    [SerializeField] private GameObject m_loginScreen;
    [SerializeField] private GameObject m_productLaunchScreen;
    [SerializeField] private ProductLauncherLicenseAccess m_licenseAccess;

    void Start()
    {
        m_loginButton.onClick.AddListener(CheckCredentials);
    }

    public void CheckCredentials()
    {
        string username = usernameInputField.text;
        string password = passwordInputField.text;
        if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
        {
            Debug.Log("Enter your account name and password.");
            return;
        }

        // CommLineOut reads the credentials from here for the Basic authorization header.
        DoNotDestroyData data = IXTELIXSingleton<DoNotDestroyData>.Instance;
        data.username = username;
        data.password = password;
        IXTELIXSingleton<CommLineOut>.Instance.LoadDataFromServerSecure(URILibrary.AccountInfo(), AccountInfoReceived);
    }

    void AccountInfoReceived(string reply)
    {
        DoNotDestroyData data = IXTELIXSingleton<DoNotDestroyData>.Instance;
        if (string.IsNullOrEmpty(reply) || reply == "ConnectionError")
        {
            data.username = "";
            data.password = "";
            Debug.Log("Login refused.");
            return;
        }

        data.Account = JsonMapper.ToObject<AccountInfoDTOModel>(reply);
        data.GetNewSessionID();

        m_loginScreen.SetActive(false);
        m_productLaunchScreen.SetActive(true);
        m_licenseAccess.ValidateLicenses();
    }
}
