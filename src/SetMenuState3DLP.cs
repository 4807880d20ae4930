using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using NovaEditors;
using NovaSamples.UIControls;
using Battlehub.RTEditor;
using Battlehub.RTCommon;
using NovaButton = NovaSamples.UIControls.Button;
using TopAndBottomBar = NovaEditors.TopAndBottomBar;

/// <summary>
/// Checks the state for the requirements of the automatic menu link and enables or disables the button.
/// </summary>
public class SetMenuState3DLP : MonoBehaviour
{
    [Header("3DLP Requirements")]
    public bool requiresLoad = false;
    public bool requiresCrane = false;
    public bool requiresRigging = false;
    public bool requiresSearchSetup = false;

    /// <summary>
    /// Gets the parent TopAndBottomBar.
    /// </summary>
    /// <value>
    /// The parent TopAndBottomBar UI component
    /// </value>
    public TopAndBottomBar TopAndBottomBar
    {
        get
        {
            // Cached after the first scene search; a null result is searched again next access.
            if (_topAndBottomBar == null)
                _topAndBottomBar = FindObjectOfType<TopAndBottomBar>();

            return _topAndBottomBar;
        }
    }
    TopAndBottomBar _topAndBottomBar;

    UnityEngine.UI.Button button;
    NovaButton novaButton;
    _3DLPMenusLibrary menuLibrary;
    [HideInInspector]
    public MenuPanel menuPanel;
    public string menuPanelFieldName;

    /// <summary>
    /// Performs initialization of the MenuPanel, Button, and NovaButtons aswell as search for the Menu Library
    /// </summary>
    private void Awake()
    {
        button = GetComponent<UnityEngine.UI.Button>();
        novaButton = GetComponent<NovaButton>();

        if (button != null)
        {
            button.onClick.AddListener(LoadMenu);
        }

        if (novaButton != null)
        {
            novaButton.OnClicked.AddListener(LoadMenu);
        }

        menuLibrary = FindObjectOfType<_3DLPMenusLibrary>();

        // Must run after menuLibrary is found; a missing library leaves menuPanel unchanged.
        ValidateMenuPanel();

        //Get the referenced MenuPanel from the MenuState3DLP.menuLibrary
        if (menuLibrary != null)
            menuPanel = GetMenuPanel(menuPanelFieldName);

        if (menuPanel != null)
        {
            menuPanel.PrintMenuName();
        }

    }

    private void OnEnable()
    {
        // State is checked only on enable, so buttons do not update while staying active.
        CheckMenuState();
    }

    /// <summary>
    /// Validates that the menuPanel is the same as the menuPanelFieldName, and if it isn't then it updates the menuPanel to match.
    /// </summary> 
    void ValidateMenuPanel()
    {
        if (menuLibrary == null)
            return;

        foreach (System.Reflection.FieldInfo field in typeof(_3DLPMenusLibrary).GetFields())
        {
            if (field.FieldType == typeof(MenuPanel) && field.Name == menuPanelFieldName)
            {
                // The match replaces menuPanel, even with null.
                MenuPanel validatedMenuPanel = (MenuPanel)field.GetValue(menuLibrary);

                if (menuPanel == validatedMenuPanel)
                    break;

                menuPanel = validatedMenuPanel;
            }
        }
    }

    /// <summary>
    /// Loads the menu in the menuPanel
    /// </summary>
    public virtual void LoadMenu()
    {
        if (menuPanel == null)
        {
            Debug.LogError("No MenuPanel assigned.");
            return;
        }

        menuPanel.LoadMenu();
    }

    /// <summary>
    /// Gets the state of the 3DLP Requirements and sets the interactable status of the button accordingly.
    /// </summary>
    public void CheckMenuState()
    {
        // Requirements are checked in order; the first unmet one disables the button, and with
        // none set the button stays enabled.
        if (requiresLoad)
        {
            if (!HasLoad())
            {
                SetButtonInteractable(false);

                return;
            }
        }


        if (requiresCrane)
        {
            if (!HasCrane())
            {
                SetButtonInteractable(false);

                return;
            }
        }

        if (requiresRigging)
        {
            if (!HasRigging())
            {
                SetButtonInteractable(false);

                return;
            }
        }

        if (requiresSearchSetup)
        {
            if (!HasSearchSetup())
            {
                SetButtonInteractable(false);

                return;
            }
        }

        SetButtonInteractable(true);
    }

    /// <summary>
    /// Updates the interactable state of the Buttons based on the parameter
    /// </summary>
    /// <param name="interactable"> if true then the MenuToggle will be interactable, otherelse it is not.</param>
    void SetButtonInteractable(bool interactable)
    {
        // Unity's null check also treats destroyed components as absent.
        if (button)
        {
            button.interactable = interactable;
        }

        if (novaButton)
        {
            novaButton.SetInteractive(interactable);
        }
    }

    /// <summary>
    /// Determines the presense of a load or not.
    /// </summary>
    /// <returns> True if the load is found</returns>
    protected bool HasLoad()
    {
        if (GameObject.FindGameObjectWithTag("Load") != null)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Determines the presense of a crane or not.
    /// </summary>
    /// <returns> True if the active crane is loaded.</returns>
    protected bool HasCrane()
    {
        if (GlobalSettings.ActiveCrane == null)
            return false;

        return GlobalSettings.ActiveCrane.IsLoaded;
    }

    /// <summary>
    /// Determines the presense of the Rigging
    /// </summary>
    /// <returns> True if the active cranes rigging is not empty.</returns>
    protected bool HasRigging()
    {
        if (GlobalSettings.ActiveCrane == null)
            return false;

        return GlobalSettings.ActiveCrane.HasRigging();
    }

    /// <summary>
    /// Determines if the search has completed at least once.
    /// </summary>
    /// <returns> True if the searh is complete.</returns>
    protected bool HasSearchSetup()
    {
        // Throws if the settings manager has no instance.
        return SettingsManager.Instance.hasSearchResults;
    }

    List<string> GetMenuPanelNames()
    {
        var menuPanels = typeof(MenuData).GetFields()
                              .Where(f => f.FieldType == typeof(MenuPanel))
                              .OrderBy(f => f.Name)
                              .ToArray();

        return menuPanels.Select(f => f.Name).ToList();
    }

    /// <summary>
    /// Relies on GetMenuPanelNames using the same filter and order so indexes match; ignores
    /// panelName and uses menuPanelFieldName.
    /// </summary>
    MenuPanel GetMenuPanel(string panelName)
    {
        List<MenuPanel> panels = typeof(MenuData).GetFields()
                              .Where(f => f.FieldType == typeof(MenuPanel))
                              .OrderBy(f => f.Name)
                              .Select(f => (MenuPanel)f.GetValue(menuLibrary.MenuData))
                              .ToList();

        int index = GetMenuPanelNames().IndexOf(menuPanelFieldName);

        if (index < 0)
            return null;

        if (index >= panels.Count)
            return null;

        return panels[index];
    }
}
