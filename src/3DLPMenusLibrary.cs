/*
 * Describes one menu and loads it. MenuPanel holds serialized prefab choices (a primary prefab,
 * Nova prefabs with a mobile alternative, and an unselected mobile prefab) plus the user mode that
 * goes with the menu. LoadMenu picks a prefab and hands it to one of the scene manager's dialogs.
 * The Nova path keeps the instantiated panel, records the menu in _3DLPMenusLibrary's static
 * ActiveMenu and PreviousMenu, and switches the user mode. _3DLPMenusLibrary holds those shared
 * statics and the serialized MenuData, and wraps bare prefabs so they can be loaded the same way.
 */
using NovaSamples.UIControls;
using System;
using UnityEngine;

[Serializable]
public class MenuPanel
{
    public bool isFullScreenMenu;
    [SerializeField] private GameObject primaryMenu;
    [SerializeField] private GameObject mobileVariant;
    [SerializeField] private GameObject primaryNovaMenu;
    [SerializeField] private GameObject mobileNovaMenuVariant;
    [SerializeField] private EUserModes eUserModes;

    private GameObject menuPanel;


    private string menuName;

    public static event Action<GameObject> FullScreenMenuOpened;
    public static event Action<GameObject> MenuOpened;

    /// <summary>
    /// The name is cached on first read. The fallback text is cached too, because it is a non-empty
    /// string, so a variant assigned later never changes the name.
    /// </summary>
    public string MenuName
    {
        get
        {
            if (string.IsNullOrEmpty(menuName))
            {
                if (GetVariant() != null)
                {
                    menuName = GetVariant().name;
                }
                else
                {
                    menuName = "No Menu Assigned"; // Fallback if no variant is found
                }
            }
            return menuName;
        }
    }

    /// <summary>
    /// On mobile this returns the mobile Nova prefab when one is set and otherwise the primary Nova
    /// prefab. On other platforms it returns the primary Nova prefab. It returns null when
    /// primaryNovaMenu is unassigned.
    /// </summary>
    private GameObject GetVariant()
    {
        if (Utilities.IsMobile)
        {
            if (mobileNovaMenuVariant != null)
            {
                return mobileNovaMenuVariant;
            }
            return primaryNovaMenu;
        }
        return primaryNovaMenu;
    }
    /// <summary>
    /// GalraTix menus use primaryMenu, not the Nova variants.
    /// </summary>
    private GameObject GetLVVariant()
    {
        return primaryMenu;
    }

    /// <summary>
    /// This path sets neither menuPanel nor ActiveMenu, so ResetScrollbar and ToggleActivePanel
    /// have nothing from it to act on.
    /// </summary>
    public void LoadLVMenu()
    {
        if (isFullScreenMenu)
        {
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.LPMenuDialog.OverrideActiveMenuExtendedScreen(GetLVVariant(), false);
        }
        else
        {
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.LPMenuDialog.OverrideActiveMenu(GetLVVariant());
        }
    }

    /// <summary>
    /// In GalraTix, the GalraTix dialog handles the menu. The 3D objects menu opens additively
    /// over the active panel and leaves ActiveMenu and the user mode unchanged.
    /// </summary>
    public void LoadMenu()
    {
        if (IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps._GalraTix)
        {
            LoadLVMenu();
            return;
        }

        var menu = GetVariant();
        // A null here is the normal case for wrappers built by _3DLPMenusLibrary.LoadMenu, which
        // set only primaryMenu.
        if (menu == null)
        {
            menu = primaryMenu;
        }

        // This is a reference comparison, so a wrapper around the same prefab does not take this
        // branch.
        if (this == GlobalSettings.MenuData.DTOObjects3DLP)
        {
            menuPanel = IXTELIXSingleton<IXTELIXSceneManager>.Instance.LPMenuDialogNova.OpenFullScreenMenuAdditive(menu);
        }
        else
        {
            menuPanel = IXTELIXSingleton<IXTELIXSceneManager>.Instance.LPMenuDialogNova.LoadMenuPanel(menu, isFullScreenMenu);
            // The setter moves the old value into PreviousMenu, so this assignment must run only
            // once per load.
            _3DLPMenusLibrary.ActiveMenu = this;

            SetUserMode();
        }

        // Both branches assign menuPanel before this line. The parent's layout offset is reset the
        // same way ResetScrollbar does it.
        menuPanel.GetComponent<Nova.UIBlock>().AutoSize.X = Nova.AutoSize.Expand;
        menuPanel.transform.parent.GetComponent<Nova.UIBlock>().AutoLayout.Offset = 0f;
    }

    /// <summary>
    /// This only works after LoadMenu has taken a Nova branch, because only those branches set
    /// menuPanel.
    /// </summary>
    public void ResetScrollbar() => menuPanel.transform.parent.GetComponent<Nova.UIBlock>().AutoLayout.Offset = 0f;

    public void SetUserMode()
    {
        // Nothing is sent when the mode already matches. Otherwise the web state is updated and a
        // JSON view mode is sent, for example an enum value of 2 gives {"ViewMode":2}.
        if (GlobalSettings.currentUserMode != eUserModes)
        {
            WebCallsUtil.SetMenuState(eUserModes);
            IXTELIXSingleton<CommLineIn>.Instance.SetViewMode("{\"ViewMode\":" + (int)eUserModes + "}");
        }
    }
    public GameObject MenuPanelObj { get { return menuPanel; } }
    public void SetPrimaryMenu(GameObject menu)
    {
        primaryMenu = menu;
    }

    public void PrintMenuName()
    {
        if (primaryMenu != null)
        {
            Debug.Log("Menu Name: " + primaryMenu.name);
        }
        if (mobileVariant != null)
        {
            Debug.Log("Mobile Variant Name: " + mobileVariant.name);
        }
        if (primaryNovaMenu != null)
        {
            Debug.Log("Primary Nova Menu Name: " + primaryNovaMenu.name);
        }
        if (mobileNovaMenuVariant != null)
        {
            Debug.Log("Mobile Nova Menu Variant Name: " + mobileNovaMenuVariant.name);
        }
        // The last message depends only on GetVariant. A wrapper with only primaryMenu set
        // therefore logs both its name and "No Menu Assigned".
        if (GetVariant() == null)
        {
            Debug.Log("Menu Name: No Menu Assigned");
        }
    }
}

public class _3DLPMenusLibrary : MonoBehaviour
{
    private static MenuPanel _activeMenu;

    private static MenuPanel _previousMenu;

    [SerializeField] private NovaEditors.MenuData menuData;

    public static MenuPanel ActiveMenu
    {
        get { return _activeMenu; }
        // Every assignment shifts the previous value, even when the same menu is assigned again.
        // After that, PreviousMenu equals ActiveMenu.
        set
        {
            _previousMenu = _activeMenu;
            _activeMenu = value;
        }
    }

    public static MenuPanel PreviousMenu
    {
        get { return _previousMenu; }
    }

    public NovaEditors.MenuData MenuData
    {
        get { return menuData; }
    }

    public bool IsPanelActive(string name)
    {
        // This compares against the cached MenuName, so it matches the variant's name or the
        // fallback text.
        if (ActiveMenu != null && ActiveMenu.MenuName == name)
            return true;
        return false;
    }

    /// <summary>
    /// Wraps a bare prefab in a temporary MenuPanel. Only primaryMenu is set, so GetVariant returns
    /// null for this wrapper outside GalraTix.
    /// </summary>
    public void LoadMenu(GameObject prefab, bool isFullScreen = false)
    {
        // A new wrapper is built on each call, so reference checks against configured MenuData
        // entries never match it.
        MenuPanel MenuPanel = new MenuPanel
        {
            isFullScreenMenu = isFullScreen
        };
        MenuPanel.SetPrimaryMenu(prefab);
        MenuPanel.LoadMenu();
    }

    private void Start()
    {
        Debug.Log("Menu Library Loaded");
        // MenuData and its StartPage must be assigned, or Start throws.
        MenuData.StartPage.PrintMenuName();
    }
}
