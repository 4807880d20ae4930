/*
 * Lets a menu panel be chosen by name in the inspector and loaded at runtime. The dropdown lists
 * MenuData's MenuPanel fields sorted by name, and GetMenuPanel reads the value from the first
 * _3DLPMenusLibrary found, cached in a static field. A name matching no field yields null.
 */
using System.Collections.Generic;
using System.Linq;
using NovaEditors;
using NovaSamples.UIControls;
using Plugins.Outline;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.EventSystems;

[System.Serializable]
public class MenuPanelSelect
{
    [ValueDropdown("GetMenuPanelNames")]
    public string menuPanelFieldName;
    
    [HideInInspector]
    public MenuPanel menuPanel => GetMenuPanel();
    
    private List<string> GetMenuPanelNames()
    {
        return typeof(MenuData).GetFields()
            .Where(f => f.FieldType == typeof(MenuPanel))
            .OrderBy(f => f.Name)
            .Select(f => f.Name)
            .ToList();
    }
    
    public static _3DLPMenusLibrary menuLibrary = null;

    private MenuPanel GetMenuPanel()
    {
        var fields = typeof(MenuData).GetFields()
            .Where(f => f.FieldType == typeof(MenuPanel))
            .OrderBy(f => f.Name)
            .ToArray();

        if (menuLibrary == null)
        {
            menuLibrary = Object.FindObjectOfType<_3DLPMenusLibrary>();
        }

        var menuPanels = fields.Select(f => (MenuPanel) f.GetValue(menuLibrary.MenuData)).ToArray();

        // Indexes line up because names and values use the same filter and name order.
        int index = GetMenuPanelNames().IndexOf(menuPanelFieldName);
        if (index < 0)
        {
            return null;
        }

        if (index >= menuPanels.Length)
        {
            return null;
        }

        return menuPanels[index];
    }

    /// <summary>
    /// menuPanel is resolved again on each access, so this looks it up twice.
    /// </summary>
    public void LoadMenu()
    {
        if (menuPanel != null)
        {
            menuPanel.LoadMenu();
        }
        else
        {
            Debug.LogError("No MenuPanel assigned.");
        }
    }
}
