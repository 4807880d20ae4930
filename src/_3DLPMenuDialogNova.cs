/*
 * Owns the Nova menu containers: the side menu, the full-screen overlay and one home page per
 * sub-app. LoadMenuPanel replaces the current panel by destroying the previous ActivePanelManager
 * and the overlay children, then instantiating the prefab. It records the prefab's PanelManager in
 * GlobalSettings and colours the background from the ground setting. OpenFullScreenMenuAdditive
 * shows an overlay over the hidden panel, and CloseFullScreenMenu brings the panel back. The home
 * button toggles the active sub-app's home page and shifts the active menu panel aside. Ground
 * changes recolour the panel and sub-app changes close every home page.
 */
using Nova;
using NovaSamples.UIControls;
using UnityEngine;
using Battlehub.UIControls.Menus;
using UnityEngine.EventSystems;
using TMPro;
using Battlehub.RTEditor;
using UnityEngine.InputSystem;

public class _3DLPMenuDialogNova : MonoBehaviour
{
    [Header("Menus")]
    [SerializeField] private Transform homeMenus;
    [SerializeField] private Transform sideMenuParent;
    [SerializeField] private Transform fullscreenParent;
    [SerializeField] private Transform sketchpadHomeMenus;
    [SerializeField] private Transform jobsiteDesignerHomeMenus;
    [SerializeField] private Transform riggingDesignerHomeMenus;

    [Header("Buttons")]
    [SerializeField] private GameObject homeButton;

    private void Awake()
    {
        // homeButton must carry a Nova sample Button, or Awake throws.
        homeButton.GetComponent<Button>().OnClicked.AddListener(HomeButtonClicked);
    }

    private void OnEnable()
    {
        TerrainHandler.groundChanged += GroundChanged;
        DoNotDestroyData.SubAppSet += SubAppSet;
    }

    private void OnDisable()
    {
        TerrainHandler.groundChanged -= GroundChanged;
        DoNotDestroyData.SubAppSet -= SubAppSet;
    }

    public void SubAppSet(SubApps subApp)
    {
        // Any sub-app change hides all home pages, whatever the new sub-app is.
        CloseHomeMenus();
    }

    #region Home page
    /// <summary>
    /// Picks the home page that belongs to the active sub-app. _RiggingDesigner and _GalraTix
    /// have no home page here.
    /// </summary>
    private void ToggleHomeMenus()
    {
        switch (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp)
        {
            case SubApps.None:
                Toggle3DLPHomePage();
                break;
            case SubApps.Sketchpad:
                ToggleSketchpadHomePage();
                break;
            case SubApps.JobsiteDesigner:
                ToggleJobsiteDesignerHomePage();
                break;
            case SubApps._RiggingDesigner2:
                ToggleRiggingDesignerHomePage();
                break;
            case SubApps._RiggingDesigner:
            case SubApps._GalraTix:
                break;
        }
    }

    public void CloseHomeMenus()
    {
        homeMenus.gameObject.SetActive(false);
        sketchpadHomeMenus.gameObject.SetActive(false);
        jobsiteDesignerHomeMenus.gameObject.SetActive(false);
        riggingDesignerHomeMenus.gameObject.SetActive(false);
    }

    private void Toggle3DLPHomePage()
    {
        // The state is read before flipping and passed to ToggleActivePanel. Opening a hidden home
        // page passes false, which moves the panel to X -500 and expands it. Closing passes true,
        // which restores X 0 and shrink. The other three home pages follow the same pattern.
        bool toggle = homeMenus.gameObject.activeSelf;
        homeMenus.gameObject.SetActive(!toggle);
        ToggleActivePanel(toggle);
    }

    private void ToggleRiggingDesignerHomePage()
    {
        bool toggle = riggingDesignerHomeMenus.gameObject.activeSelf;
        riggingDesignerHomeMenus.gameObject.SetActive(!toggle);
        ToggleActivePanel(toggle);
    }

    private void ToggleSketchpadHomePage()
    {
        bool toggle = sketchpadHomeMenus.gameObject.activeSelf;
        sketchpadHomeMenus.gameObject.SetActive(!toggle);
        ToggleActivePanel(toggle);
    }

    private void ToggleJobsiteDesignerHomePage()
    {
        bool toggle = jobsiteDesignerHomeMenus.gameObject.activeSelf;
        jobsiteDesignerHomeMenus.gameObject.SetActive(!toggle);
        ToggleActivePanel(toggle);
    }
    #endregion

    #region Menus
    public GameObject LoadMenuPanel(GameObject menuPanel, bool isFullscreen)
    {
        CloseHomeMenus();

        if (GlobalSettings.ActivePanelManager != null)
            Utilities.DestroyObject(GlobalSettings.ActivePanelManager.gameObject);

        // Loading any panel also clears the full-screen overlay.
        foreach (Transform child in fullscreenParent)
            Destroy(child.gameObject);

        GameObject activePanel = Instantiate(menuPanel, isFullscreen ? fullscreenParent : sideMenuParent);
        // SetBGColor below reads UIBlock2D from this object, so the prefab needs both a
        // PanelManager and a UIBlock2D.
        GlobalSettings.ActivePanelManager = activePanel.GetComponent<Battlehub.RTEditor.PanelManager>();

        if (!isFullscreen)
            sideMenuParent.GetComponent<UIBlock>().AutoLayout.Offset = 0f;

        // The overlay container's parent is shown only for full-screen panels and hidden
        // otherwise.
        fullscreenParent.transform.parent.gameObject.SetActive(isFullscreen);
        
        SetBGColor(SettingsManager.Instance.CurrentSettings.Ground);

        return activePanel;
    }
    void SetBGColor(int terrainType)
    {
        SetBGColor(GlobalSettings.ActivePanelManager.GetComponent<UIBlock2D>(), terrainType);
    }

    public static void SetBGColor(UIBlock2D uIBlock2D, int terrainType)
    {
        uIBlock2D.Visible = true;
        uIBlock2D.BodyEnabled = true;
        // A terrain type of 0 gives an opaque colour (225, 230, 237). Any other value gives white
        // at 0.8 alpha.
        if (terrainType == 0)
            uIBlock2D.Color = new Color32(225, 230, 237, 255);
        else
            uIBlock2D.Color = new Color(1f, 1f, 1f, 0.8f);
    }

    private void GroundChanged(int terrainTypes)
    {
        // Unity's bool conversion treats a destroyed panel as false, so no recolour happens
        // without a live panel.
        if (GlobalSettings.ActivePanelManager)
            SetBGColor(terrainTypes);
    }

    #region Menus - Overlay
    public GameObject OpenFullScreenMenuAdditive(GameObject menuPanel)
    {
        // Destroy previous child objects
        foreach (Transform child in fullscreenParent)
            Destroy(child.gameObject);

        GameObject menu = Instantiate(menuPanel, fullscreenParent);

        ToggleActivePanel(true);
        if (GlobalSettings.ActivePanelManager)
            GlobalSettings.ActivePanelManager.gameObject.SetActive(false);
        fullscreenParent.transform.parent.gameObject.SetActive(true);
        homeMenus.gameObject.SetActive(false);
        homeMenus.gameObject.SetActive(false);

        return menu;
    }
    public void CloseFullScreenMenu()
    {
        ToggleActivePanel(true);
        if (GlobalSettings.ActivePanelManager)
            GlobalSettings.ActivePanelManager.gameObject.SetActive(true);
        fullscreenParent.transform.parent.gameObject.SetActive(false);
    }

    private void SetPermanentMenuActive(GameObject permanentMenu)
    {
        // ActivePanelManager must be set, or this dereference throws.
        Utilities.DestroyObject(GlobalSettings.ActivePanelManager.gameObject);
        permanentMenu.SetActive(true);
        homeMenus.gameObject.SetActive(false);
        homeMenus.gameObject.SetActive(false);
    }
    #endregion

    #endregion

    #region Events
    private void HomeButtonClicked()
    {
        // The side menu offset is reset before the home page is toggled.
        sideMenuParent.GetComponent<UIBlock>().AutoLayout.Offset = 0f;
        ToggleHomeMenus();
    }
    #endregion

    #region Utilities
    /// <summary>
    /// A true value sets shrink with X at 0, and a false value sets expand with X at -500. When no
    /// ActiveMenu or no menuPanel exists, only a warning is logged.
    /// </summary>
    private void ToggleActivePanel(bool isActive)
    {
        if (_3DLPMenusLibrary.ActiveMenu != null && _3DLPMenusLibrary.ActiveMenu.MenuPanelObj != null)
        {
            GameObject mp = _3DLPMenusLibrary.ActiveMenu.MenuPanelObj;
            UIBlock2D uIBlock = _3DLPMenusLibrary.ActiveMenu.MenuPanelObj.GetComponent<UIBlock2D>();
            uIBlock.AutoSize.Y = isActive ? AutoSize.Shrink : AutoSize.Expand;
            uIBlock.Position.X = isActive ? 0 : -500;
        }
        else
        {
            Debug.LogWarning("ActiveMenu or MenuPanelObj is null.");
        }
    }
    #endregion
}
