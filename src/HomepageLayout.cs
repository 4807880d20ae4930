/*
 * Switches a home page between tab panels, showing one content object or one freshly instantiated
 * page at a time. Awake binds each button to OpenTab with its own tab and then opens the login
 * tab. OpenTab records the tab and routes through SetTabActive, which hides every panel and
 * destroys any instantiated registration or delete-account page before showing the chosen one.
 * Opening login hides the lift planning and delete account buttons, and opening lift planning
 * shows them again, so their visibility follows whichever of those two tabs was opened last.
 */
using NovaSamples.UIControls;
using UnityEngine;

public class HomepageLayout : MonoBehaviour
{
    public enum Tabs
    {
        LOGIN,
        ABOUT,
        SUPPORT,
        NEWS,
        LIFT_PLANNING,
        PROFILE,
        REGISTRATION,
        DELETE_ACCOUNT
    }

    [SerializeField]
    private Tabs ActiveTab;

    [Header("Container"), SerializeField]
    private GameObject parentContainer;

    [Header("Tab Objects"), SerializeField]
    private GameObject Login;

    [SerializeField]
    private GameObject About;

    [SerializeField]
    private GameObject Support;

    [SerializeField]
    private GameObject News;

    [SerializeField]
    private GameObject LiftPlanning;

    [SerializeField]
    private GameObject Profile;

    [Header("Tab Buttons"), SerializeField]
    private Button LoginButton;

    [SerializeField]
    private Button AboutButton;

    [SerializeField]
    private Button SupportButton;

    [SerializeField]
    private Button NewsButton;

    [SerializeField]
    private Button LiftPlanningButton;

    [SerializeField]
    private Button ProfileButton;

    [SerializeField]
    private Button RegistrationButton;

    [SerializeField]
    private Button DeleteAccountButton;

    [Header("Prefabs"), SerializeField]
    private GameObject registrationPrefab;

    /// <summary>
    /// Instance created from registrationPrefab, destroyed by SetTabActive on the next tab change.
    /// </summary>
    private GameObject registrationPage;

    [SerializeField]
    private GameObject deleteAccountPrefab;

    private GameObject deleteAccountPage;

    private void Awake()
    {
        // Each lambda captures its own tab value. These delegates are not stored, so OnDestroy
        // clears them with RemoveAllListeners rather than removing them one by one.
        LoginButton.OnClicked.AddListener(() => OpenTab(Tabs.LOGIN));
        AboutButton.OnClicked.AddListener(() => OpenTab(Tabs.ABOUT));
        SupportButton.OnClicked.AddListener(() => OpenTab(Tabs.SUPPORT));
        NewsButton.OnClicked.AddListener(() => OpenTab(Tabs.NEWS));
        LiftPlanningButton.OnClicked.AddListener(() => OpenTab(Tabs.LIFT_PLANNING));
        ProfileButton.OnClicked.AddListener(() => OpenTab(Tabs.PROFILE));
        RegistrationButton.OnClicked.AddListener(() => OpenTab(Tabs.REGISTRATION));
        DeleteAccountButton.OnClicked.AddListener(() => OpenTab(Tabs.DELETE_ACCOUNT));

        // Opening login here hides the lift planning and delete account buttons from the start.
        OpenTab(Tabs.LOGIN);
    }

    private void OnDestroy()
    {
        LoginButton.OnClicked.RemoveAllListeners();
        AboutButton.OnClicked.RemoveAllListeners();
        SupportButton.OnClicked.RemoveAllListeners();
        NewsButton.OnClicked.RemoveAllListeners();
        LiftPlanningButton.OnClicked.RemoveAllListeners();
        ProfileButton.OnClicked.RemoveAllListeners();
        RegistrationButton.OnClicked.RemoveAllListeners();
        DeleteAccountButton.OnClicked.RemoveAllListeners();
    }

    /// <summary>
    /// Set active tab to this tab (content) and disable all others
    /// </summary>
    /// <param name="tab"></param>
    public void OpenTab(Tabs tab)
    {
        ActiveTab = tab;

        switch (ActiveTab)
        {
            case Tabs.LOGIN:
                SetTabActive(Login);
                LiftPlanningButton.gameObject.SetActive(false);
                DeleteAccountButton.gameObject.SetActive(false);
                break;
            case Tabs.ABOUT:
                SetTabActive(About);
                break;
            case Tabs.SUPPORT:
                SetTabActive(Support);
                break;
            case Tabs.NEWS:
                SetTabActive(News);
                break;
            case Tabs.LIFT_PLANNING:
                SetTabActive(LiftPlanning);
                LiftPlanningButton.gameObject.SetActive(true);
                DeleteAccountButton.gameObject.SetActive(true);
                break;
            case Tabs.PROFILE:
                SetTabActive(Profile);
                break;
            case Tabs.REGISTRATION:
                // Passing null hides all panels and destroys earlier prefab pages without showing
                // anything, so only the new instance is visible. For example, opening registration
                // twice destroys the first instance before creating the second.
                SetTabActive(null);
                registrationPage = Instantiate(registrationPrefab, parentContainer.transform);
                break;
            case Tabs.DELETE_ACCOUNT:
                SetTabActive(null);
                deleteAccountPage = Instantiate(deleteAccountPrefab, parentContainer.transform);
                break;
        }
    }

    private void SetTabActive(GameObject tab)
    {
        Login.SetActive(false);
        About.SetActive(false);
        Support.SetActive(false);
        News.SetActive(false);
        LiftPlanning.SetActive(false);
        Profile.SetActive(false);
        // Both fields may still refer to pages destroyed earlier. Unity's overloaded equality
        // treats those as null, so the editor branch skips them.
        DestoryPrefabMenu(registrationPage);
        DestoryPrefabMenu(deleteAccountPage);

        if (tab != null) tab.SetActive(true);
    }

    private void DestoryPrefabMenu(GameObject menuObj)
    {
        // In the editor, DestroyImmediate removes the page at once. Builds hand it to
        // Utilities.DestroyObject instead.
        if (Application.isEditor)
        {
            if (menuObj != null)
                DestroyImmediate(menuObj);
        }
        else
        {
            Utilities.DestroyObject(menuObj);
        }
    }

    private void SelectActiveTab()
    {
        // Reapplies the stored ActiveTab, rebuilding the visible state from that field alone.
        OpenTab(ActiveTab);
    }
}
