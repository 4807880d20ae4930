/*
 * Swaps the dialog's active menu for a fresh instance of a given prefab under m_panel. Both
 * override methods hide the current menu when IsPermanentMenu is true and destroy it otherwise,
 * set the scene window's visibility, then call EstablishMenu. The extended-screen variant hides
 * the scene window and does nothing if the active menu already comes from that prefab, unless
 * forceOverride is set. EstablishMenu runs Init on the new menu's PanelManager and makes it
 * GlobalSettings.ActivePanelManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using System;
using A = Battlehub.RTCommon;
using LitJson;
using System.Linq.Expressions;
using TMPro;
using Nova;
using Battlehub.RTHandles;
using Battlehub.RTCommon;
using Battlehub;
using Sirenix.OdinInspector;

namespace Battlehub.RTEditor
{
    public class _3DLPMenuDialog : MenuDialogBase
    {

        protected override void Start()
        {
            base.Start();
        }

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Overridden with an empty body and no base call, so the base OnEnable and OnDisable logic
        /// does not run for this dialog.
        /// </summary>
        protected override void OnEnable()
        {

        }

        protected override void OnDisable()
        {

        }

        public override void OverrideActiveMenu(GameObject customPrefab)
        {
            if (IsPermanentMenu())
            {
                activeMenu.SetActive(false);//This is just a hide
            }
            else
            {
                Utilities.DestroyObject(activeMenu);
            }

            GlobalSettings.HideSceneWindow(false);
            EstablishMenu(customPrefab);
        }

        public override void OverrideActiveMenuExtendedScreen(GameObject customPrefab,bool forceOverride = false)
        {
            // The check uses Contains because Unity's Instantiate appends "(Clone)" to the prefab
            // name.
            if (activeMenu != null && activeMenu.name.Contains(customPrefab.name) && !forceOverride)
                return;

            if (IsPermanentMenu())
            {
                activeMenu.SetActive(false);//This is just a hide
            }
            else
            {
                Utilities.DestroyObject(activeMenu);
            }

            GlobalSettings.HideSceneWindow(true);
            EstablishMenu(customPrefab);
        }

        private void EstablishMenu(GameObject customPrefab)
        {
            activeMenu = null;
            // Instantiating under m_panel with scale reset to one keeps the menu sized to the
            // dialog panel.
            activeMenu = Instantiate(customPrefab, m_panel);
            if (null != activeMenu)
            {
                activeMenu.transform.localScale = Vector3.one;
                activeMenu.SetActive(true);

                PanelManager newActivePanel = activeMenu.GetComponent<PanelManager>();
                if (newActivePanel != null)
                {
                    newActivePanel.Init();
                    GlobalSettings.ActivePanelManager = newActivePanel;
                }
                Utilities.ApplyColors();
            }
        }


    }
}
