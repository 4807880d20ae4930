using System;
using System.Collections.Generic;
using System.Linq;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using UnityEngine;

/// <summary>
/// State shared by the whole scene: the user mode, the panel that is open, the active crane and
/// the menus; and the switches of the window layout (scene window, overlay content).
/// </summary>
public static class GlobalSettings
{
    public static EUserModes currentUserMode;

    /// <summary>
    /// The panel manager of the menu that is open, set by the menu dialogs.
    /// </summary>
    public static PanelManager ActivePanelManager;

    public static bool showShadows;

    private static string mActiveCraneName;
    private static _3DLPMenusLibrary mMenusLibrary;
    private static readonly List<GameObject> mHiddenDialogs = new List<GameObject>();

    /// <summary>
    /// The crane chosen by SetCurrentCrane.
    /// </summary>
    public static CraneLogic ActiveCrane;

    /// <summary>
    /// The name (ID) of the active crane, such as "C0"; setting it also sets ActiveCraneID.
    /// </summary>
    public static string ActiveCraneName
    {
        get { return mActiveCraneName; }
        set
        {
            mActiveCraneName = value;
            ActiveCraneID = Utilities.GetCraneID(value);
        }
    }

    /// <summary>
    /// The number in the active crane's name: crane "C1" has ID 1.
    /// </summary>
    public static int ActiveCraneID;

    /// <summary>
    /// The crane IDs to go through: one more than the highest crane ID in the scene (0 without
    /// cranes). Callers loop IDs 0..CraneCount-1, and cranes need not be numbered from 0 on
    /// (a lone crane "C5" gives 6).
    /// </summary>
    public static int CraneCount
    {
        get { return UnityEngine.Object.FindObjectsOfType<CraneLogic>().Select(c => Utilities.GetCraneID(c.name) + 1).DefaultIfEmpty(0).Max(); }
    }

    public static bool IsMobile
    {
        get { return Utilities.IsMobile; }
    }

    public static bool IsWindows
    {
        get { return !IsMobile && Environment.OSVersion.Platform == PlatformID.Win32NT; }
    }

    public static _3DLPMenusLibrary MenusLibrary
    {
        get
        {
            if (mMenusLibrary == null)
            {
                mMenusLibrary = UnityEngine.Object.FindObjectOfType<_3DLPMenusLibrary>();
            }
            return mMenusLibrary;
        }
    }

    /// <summary>
    /// The asset listing every menu page, held by the menus library of the scene.
    /// </summary>
    public static NovaEditors.MenuData MenuData
    {
        get { return MenusLibrary != null ? MenusLibrary.MenuData : null; }
    }

    /// <summary>
    /// True when there is at least one crane and every crane has finished loading.
    /// </summary>
    public static bool AllCranesLoaded()
    {
        CraneLogic[] t_Cranes = UnityEngine.Object.FindObjectsOfType<CraneLogic>();
        return t_Cranes.Length > 0 && t_Cranes.All(c => c.IsLoaded);
    }

    /// <summary>
    /// Every component in the scene that implements T.
    /// </summary>
    public static T[] GetAllInterfaces<T>() where T : class
    {
        return UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().OfType<T>().ToArray();
    }

    /// <summary>
    /// Hides or shows the scene window, so a menu can take its place.
    /// </summary>
    public static void HideSceneWindow(bool aHide)
    {
        IXTELIXSceneManager t_SceneManager = UnityEngine.Object.FindObjectOfType<IXTELIXSceneManager>();
        RuntimeWindow t_SceneWindow = t_SceneManager != null ? t_SceneManager.SceneWindow : null;
        if (t_SceneWindow != null)
        {
            t_SceneWindow.gameObject.SetActive(!aHide);
        }
    }

    /// <summary>
    /// The menu takes the whole screen: the scene window is hidden while it is maximized.
    /// </summary>
    public static void MaximizeWindow(bool aMaximize)
    {
        HideSceneWindow(aMaximize);
    }

    /// <summary>
    /// The scene window takes the whole screen (print preview, screenshots): the menu dialogs are
    /// hidden and shown again when it is restored.
    /// </summary>
    public static void MaximizeSceneWindow(bool aMaximize)
    {
        if (aMaximize)
        {
            HideSceneWindow(false);
            foreach (MenuDialogBase t_Dialog in UnityEngine.Object.FindObjectsOfType<MenuDialogBase>())
            {
                if (t_Dialog.gameObject.activeSelf)
                {
                    t_Dialog.gameObject.SetActive(false);
                    mHiddenDialogs.Add(t_Dialog.gameObject);
                }
            }
        }
        else
        {
            foreach (GameObject t_Dialog in mHiddenDialogs)
            {
                if (t_Dialog != null)
                {
                    t_Dialog.SetActive(true);
                }
            }
            mHiddenDialogs.Clear();
        }
    }

    /// <summary>
    /// Shows or hides the overlay content of the menu dialogs, where pickers such as the 3D
    /// object list open over the menu.
    /// </summary>
    public static void SetOverlayContentActive(bool aActive)
    {
        foreach (MenuDialogBase t_Dialog in UnityEngine.Object.FindObjectsOfType<MenuDialogBase>())
        {
            if (t_Dialog.OverlayContent != null)
            {
                t_Dialog.OverlayContent.gameObject.SetActive(aActive);
            }
        }
    }
}
