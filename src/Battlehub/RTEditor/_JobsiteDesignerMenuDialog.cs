/*
 * Replaces the menu shown inside the dialog's panel with a new instance of a given prefab. Unless
 * the current menu already matches the prefab by name, the old menu is deactivated or destroyed,
 * and a fresh clone is created under m_panel. The clone is activated at unit scale, its
 * PanelManager (if any) is initialized and made the active one, and appearance colors are
 * reapplied. The three entry points share this path and differ only in whether a name match can be
 * bypassed and whether they pass false or true to HideSceneWindow.
 */
using UnityEngine;
using static GlobalSettings;

namespace Battlehub.RTEditor
{
    public class _JobsiteDesignerMenuDialog : MenuDialogBase
    {
        public void OverrideActiveMenu(GameObject customPrefab)
        {
            // Contains is used because Unity names clones with a "(Clone)" suffix, so a prefab
            // "Tools" matches an active "Tools(Clone)"; any other name containing the prefab's
            // name also counts as a match.
            if (activeMenu != null && activeMenu.name.Contains(customPrefab.name))
                return;
            // Menus for which IsPermanentMenu returns true are only deactivated here and stay in
            // the hierarchy; all others are destroyed.
            if (IsPermanentMenu())
            {
                activeMenu.SetActive(false);
            }
            else
            {
                global::Utilities.DestroyObject(activeMenu);
            }
            activeMenu = null;
            activeMenu = Instantiate(customPrefab, m_panel.transform);
            HideSceneWindow(false);
            if (null != activeMenu)
            {
                // Forces unit local scale whatever scale the clone ends up with under the panel.
                activeMenu.transform.localScale = Vector3.one;
                activeMenu.SetActive(true);
                // A menu without a PanelManager leaves the previous ActivePanelManager value
                // untouched.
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
        /// With forceOverride true, a matching menu is still torn down and rebuilt.
        /// </summary>
        public override void OverrideActiveMenu(GameObject customPrefab, bool forceOverride = false)
        {
            if (activeMenu != null && activeMenu.name.Contains(customPrefab.name) && !forceOverride)
            {
                return;
            }

            if (IsPermanentMenu())
            {
                activeMenu.SetActive(false);
            }
            else
            {
                global::Utilities.DestroyObject(activeMenu);
            }

            activeMenu = null;
            activeMenu = Instantiate(customPrefab, m_panel.transform);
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
        /// Same sequence as OverrideActiveMenu, except that it passes true to HideSceneWindow.
        /// </summary>
        public override void OverrideActiveMenuExtendedScreen(GameObject customPrefab, bool forceOverride = false)
        {
            if (activeMenu != null && activeMenu.name.Contains(customPrefab.name) && !forceOverride)
            {
                return;
            }

            if (IsPermanentMenu())
            {
                activeMenu.SetActive(false);
            }
            else
            {
                global::Utilities.DestroyObject(activeMenu);
            }

            activeMenu = null;

            activeMenu = Instantiate(customPrefab, m_panel.transform);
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
    }
}
