/*
 * Wires the login button to Login and keeps this object alive across scene loads, holding the
 * canvas, input fields and screen references for the login flow.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using static Utilities;

public class ProductLogin : MonoBehaviour
{
    [SerializeField] private GameObject m_mainCanvas;
    [SerializeField] private TMP_InputField m_accountNameInput;
    [SerializeField] private TMP_InputField m_accountPasswordInput;
    [SerializeField] private Button m_loginButton;
    [SerializeField] private Transform m_loginScreen;
    [SerializeField] private Transform m_productLaunchScreen;

    bool m_bRememberMe = false;

    // Start is called before the first frame update
    void Start()
    {
        // When no button is assigned in the inspector, no listener is added.
        if (null != m_loginButton)
        {
            m_loginButton.onClick.AddListener(Login);
        }

        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update() { }

    void Login(){}
}
