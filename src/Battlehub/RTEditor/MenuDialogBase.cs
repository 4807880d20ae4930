/*
 * Hosts the bottom panel into which one menu prefab at a time is instantiated as the active menu.
 * The override methods destroy the current menu and toggle the scene window. They then instantiate
 * the new prefab under m_panel and, if it carries a PanelManager, initialise it and make it the
 * globally active one. activeMenu is the shared state these methods replace, and IsPermanentMenu
 * checks it against permanentMenus.
 */
using System.Collections.Generic;
using TalraRix.Scripts;
using UnityEngine;
using Battlehub.RTCommon;
using Battlehub.UIControls.DockPanels;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{


    public class MenuDialogBase : RuntimeWindow
    {
        public Transform m_panel;

        public bool MenusLockedOverride { get; set; }
        
        public bool MenusLocked{ get; set; }

        public GameObject activeMenu;

        public List<GameObject> permanentMenus = new List<GameObject>();

        public IXTELIXButtonGroup aButtonGroup;

        public ScrollRect scrollRect;

        public RectTransform Content;

        public GameObject overlayImage;
        public Transform BotPanel
        {
            get
            {
                return m_panel;
            }
        }


        [Header("Overlay Content Panel")]
        [Space(20)]
        [SerializeField]
        public RectTransform OverlayContent;

        public Transform OverlayContentPanel;

        public Tab myTab;
        public Tab sceneTab;

        protected override void AwakeOverride()
        {

            // Assigned before the base call, so the custom type is already in place while the base
            // setup runs.
            WindowType = RuntimeWindowType.Custom;
            base.AwakeOverride();
            // Any CanvasGroup on this object is removed at wake-up, so none stays attached once
            // the window runs.
            if (gameObject.GetComponent<CanvasGroup>() != null)
            {
                Destroy(gameObject.GetComponent<CanvasGroup>());
            }
        }

        protected virtual void Start()
        {
            Init();
        }

        public virtual void Init()
        {
            // Only in the _GalraTix sub-app does the dialog press the ViewScene button and reapply
            // colours; other sub-apps do nothing here.
            if ((IXTELIXSingleton<DoNotDestroyData>.Instance).ActiveSubApp == SubApps._GalraTix)
            {
                Utilities.ClickButton("ViewScene");
                Utilities.ApplyColors();
            }
        }
        
        /// <summary>
        /// The galratix and jobsite designer dialogs take the menu with a force flag; the others
        /// ignore it.
        /// </summary>
        public virtual void OverrideActiveMenu(GameObject customPrefab, bool forceOverride)
        {
            OverrideActiveMenu(customPrefab);
        }

        public virtual void OverrideActiveMenu(GameObject customPrefab)
        {
            // This is a substring test on names. Unity names instances "<prefab>(Clone)", so
            // opening prefab "Rigging" while "Rigging(Clone)" is active returns early, and so does
            // any active menu whose name merely contains "Rigging".
            if (activeMenu != null && activeMenu.name.Contains(customPrefab.name))
          return;
            
            Utilities.DestroyObject(activeMenu);
            activeMenu = null;
            // Passing false is what sets this apart from OverrideActiveMenuExtendedScreen, which
            // passes true.
            GlobalSettings.HideSceneWindow(false);

            activeMenu = Instantiate(customPrefab, m_panel);
            if (activeMenu != null)
            {
                // Forces unit scale whatever scale the prefab was stored with.
                activeMenu.transform.localScale = Vector3.one;
                activeMenu.SetActive(true);

                // Only menus carrying a PanelManager become GlobalSettings.ActivePanelManager;
                // otherwise the previous value is left as it was.
                PanelManager pm = activeMenu.GetComponent<PanelManager>();
                if (pm != null)
                {
                    pm.Init();
                    GlobalSettings.ActivePanelManager = pm;
                }

                Utilities.ApplyColors(activeMenu);
            }
        }

        public virtual void OverrideActiveMenuExtendedScreen(GameObject customPrefab, bool forceOverride = false)
        {
            // Here forceOverride is honoured: true rebuilds the menu even when the same prefab is
            // already active.
            if (activeMenu != null && activeMenu.name.Contains(customPrefab.name) && !forceOverride)
                return;

            Utilities.DestroyObject(activeMenu);
            activeMenu = null;
            GlobalSettings.HideSceneWindow(true);

            activeMenu = Instantiate(customPrefab, m_panel);
            if (activeMenu != null)
            {
                activeMenu.transform.localScale = Vector3.one;
                activeMenu.SetActive(true);

                PanelManager pm = activeMenu.GetComponent<PanelManager>();
                if (pm != null)
                {
                    pm.Init();
                    GlobalSettings.ActivePanelManager = pm;
                }

                Utilities.ApplyColors(activeMenu);
            }
        }

        public virtual bool IsPermanentMenu()
        {
            // Compares by reference, so only the exact objects in the list count; an empty list
            // gives false.
            for (int i = 0; i < permanentMenus.Count; i++)
            {
                if (activeMenu == permanentMenus[i])
                {
                    return true;
                }
            }
            return false;
        }
        
        private void LockMenus()
        {
            MenusLocked = !MenusLocked;
        }
        
    }
}
