/*
 * Three paths put a panel on screen. OverrideActiveMenu and OverrideActiveMenuExtendedScreen
 * instantiate a prefab under m_panel, while OpenPermanentMenu reuses a GameObject held in a field.
 * Each path first retires the current activeMenu: deactivated if it is in permanentMenus,
 * destroyed otherwise. It then activates the new panel, calls Init on its PanelManager and
 * reapplies the appearance colours. The two override paths differ only in whether the
 * mouse-coordinate panel is shown and whether the scene window is hidden.
 */
using UnityEngine;
using static GlobalSettings;
#pragma warning disable 1591
namespace Battlehub.RTEditor
{
    /// <summary>
    /// Menu host for galratix. It swaps between panels made from prefabs and permanent panels
    /// that are reused, and it keeps ActivePanelManager pointing at the panel that is shown.
    /// </summary>
    public class _GalraTixMenuDialog : MenuDialogBase
    {
        /// <summary>
        /// Found by a scene search on first use and then cached. A null or destroyed cache triggers
        /// a new search on the next read.
        /// </summary>
        _GalraTixMenuSideDialog lvMenuSideDialog;
        public _GalraTixMenuSideDialog _GalraTixMenuSideDialog
        {
            get
            {
                if (lvMenuSideDialog == null)
                {
                    lvMenuSideDialog = FindObjectOfType<_GalraTixMenuSideDialog>();
                }
                return lvMenuSideDialog;
            }
        }

        /// <summary>
        /// Holds the GameObject of the scene's MouseCoordinateTracker. The getter needs one to
        /// exist, since it reads gameObject from the search result.
        /// </summary>
        GameObject mousePanel;
        GameObject MousePanel
        {
            get
            {
                if (mousePanel == null)
                {
                    mousePanel = FindObjectOfType<MouseCoordinateTracker>().gameObject;
                }
                return mousePanel;
            }
        }

        /// <summary>
        /// OpenPermanentMenu shows these panels' own GameObjects directly instead of making copies.
        /// </summary>
        public ClearancesToWorldPanelManager clearancesToWorldPanelManager;
        public ClearancesToCranePanelManager clearancesToCranePanelManager;
        public MeasuringToolPanelManager measuringToolPanelManager;

        Universal3DLPUpdateButton universal3DLPUpdateButton;
        public Universal3DLPUpdateButton Universal3DLPUpdateButton
        {
            get
            {
                if (universal3DLPUpdateButton == null)
                {
                    universal3DLPUpdateButton = FindObjectOfType<Universal3DLPUpdateButton>();
                }

                return universal3DLPUpdateButton;
            }
        }

        public override void OverrideActiveMenu(GameObject customPrefab, bool forceOverride = false)
        {
            // Does nothing when the shown menu's name contains the prefab's name, unless
            // forceOverride is set. Unity names copies like TiltUpLift(Clone), so reopening the
            // same prefab is ignored.
            if (activeMenu != null && activeMenu.name.Contains(customPrefab.name) && !forceOverride)
            {
                return;
            }

            // Turns the mouse-coordinate panel back on, since the extended-screen path switches it
            // off.
            if (MousePanel.activeSelf == false)
            {
                MousePanel.SetActive(true);
            }

            // Permanent panels are only hidden so they can be shown again later. Anything else is
            // destroyed.
            if (IsPermanentMenu())
            {
                activeMenu.SetActive(false);
            }
            else
            {
                Utilities.DestroyObject(activeMenu);
            }
            activeMenu = null;

            activeMenu = Instantiate(customPrefab, m_panel);
            HideSceneWindow(false);

            if (null != activeMenu)
            {
                // Forces a scale of one whatever the prefab stored, and activates the panel before
                // Init runs on it.
                activeMenu.transform.localScale = Vector3.one;
                activeMenu.SetActive(true);

                // Init runs every time a panel is shown. ActivePanelManager changes only if the
                // new panel has a PanelManager; otherwise it keeps pointing at the previous
                // panel's manager.
                PanelManager panelManager = activeMenu.GetComponent<PanelManager>();
                if (panelManager != null)
                {
                    panelManager.Init();
                    ActivePanelManager = panelManager;
                }

                if (m_RTEAppearance != null)
                {
                    m_RTEAppearance.ApplyColors();
                }
            }
        }

        /// <summary>
        /// Same steps as OverrideActiveMenu, except that it turns the mouse panel off and passes
        /// true to HideSceneWindow.
        /// </summary>
        public override void OverrideActiveMenuExtendedScreen(GameObject customPrefab, bool forceOverride = false)
        {
            if (activeMenu != null && activeMenu.name.Contains(customPrefab.name) && !forceOverride)
            {
                return;
            }

            MousePanel.SetActive(false);

            if (IsPermanentMenu())
            {
                activeMenu.SetActive(false);
            }
            else
            {
                Utilities.DestroyObject(activeMenu);
            }
            activeMenu = null;

            activeMenu = Instantiate(customPrefab, m_panel);
            HideSceneWindow(true);

            if (null != activeMenu)
            {
                activeMenu.transform.localScale = Vector3.one;
                activeMenu.SetActive(true);

                PanelManager panelManager = activeMenu.GetComponent<PanelManager>();
                if (panelManager != null)
                {
                    panelManager.Init();
                    ActivePanelManager = panelManager;
                }

                if (m_RTEAppearance != null)
                {
                    m_RTEAppearance.ApplyColors();
                }
            }
        }

        public override bool IsPermanentMenu()
        {
            // Compares activeMenu by reference against each entry of permanentMenus.
            for (int i = 0; i < permanentMenus.Count; ++i)
            {
                if (activeMenu == permanentMenus[i])
                {
                    return true;
                }
            }

            return false;
        }

        #region Permanent Panel Managers

        public void OpenClearancesToWorldMenu()
        {
            OpenPermanentMenu(clearancesToWorldPanelManager.gameObject);
        }

        public void OpenClearancesToCraneMenu()
        {
            OpenPermanentMenu(clearancesToCranePanelManager.gameObject);
        }

        public void OpenMeasuringToolMenu()
        {
            OpenPermanentMenu(measuringToolPanelManager.gameObject);
        }

        /// <summary>
        /// Has no same-menu check. Opening the permanent menu that is already shown hides it,
        /// reactivates it and calls Init on it again.
        /// </summary>
        public void OpenPermanentMenu(GameObject obj)
        {
            if (IsPermanentMenu())
            {
                activeMenu.SetActive(false);
            }
            else
            {
                Utilities.DestroyObject(activeMenu);
            }
            activeMenu = null;

            activeMenu = obj;
            HideSceneWindow(false);

            if (null != activeMenu)
            {
                activeMenu.transform.localScale = Vector3.one;
                activeMenu.SetActive(true);

                PanelManager panelManager = activeMenu.GetComponent<PanelManager>();
                if (panelManager != null)
                {
                    panelManager.Init();
                    ActivePanelManager = panelManager;
                }

                if (m_RTEAppearance != null)
                {
                    m_RTEAppearance.ApplyColors();
                }
            }
        }

        /// <summary>
        /// Forwards the menu name to the side dialog's button group, which is found through the
        /// lazily cached side dialog.
        /// </summary>
        public void FindAndShowMenuSelected(string menu)
        {
            _GalraTixMenuSideDialog.ixteLixButtonGroup.FindAndShowSelected(menu);
        }

        #endregion
    }
}
#pragma warning restore 1591
