/*
 * Sends three menu buttons to other menu panels and takes no part in the server side of its
 * networked base class. OnEnable attaches each button's Clicked event to a target panel's
 * LoadMenu, and OnDisable clears those listeners, so the next enable adds them afresh. The
 * server-facing overrides return null or do nothing.
 */
using Battlehub.RTEditor;
using UnityEngine;

namespace NovaEditors
{
    public class _3DLPCraneSetupOptionsPanelManager : NetworkedPanelManager
    {
        [HeaderAttribute("Menu Buttons")]
        [SerializeField] private NovaSamples.UIControls.Button SearchNow;
        [SerializeField] private MenuPanelSelect searchNowMenu;
        [SerializeField] private NovaSamples.UIControls.Button ChooseCraneButton;
        [SerializeField] private MenuPanelSelect chooseCraneMenu;
        [SerializeField] private NovaSamples.UIControls.Button BackButton;

        private void OnEnable()
        {
            // Listen for when the buttons are clicked
            SearchNow.Clicked += searchNowMenu.LoadMenu;
            ChooseCraneButton.Clicked += chooseCraneMenu.LoadMenu;
            // PreviousPanel is not declared in this class, so the back target is set through the
            // base class.
            BackButton.Clicked += PreviousPanel.LoadMenu;
        }

        private void OnDisable()
        {
            // Remove all the listeners if the panel is disabled 
            SearchNow.RemoveAllClickListeners();
            ChooseCraneButton.RemoveAllClickListeners();
            BackButton.RemoveAllClickListeners();
        }

        /// <summary>
        /// The parameter is ignored because this panel shows no server data to refresh.
        /// </summary>
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
        }

        public override string GetURI()
        {
            // The panel only chooses the next menu; it has no server endpoint.
            return null;
        }

        public override string GetCommandName()
        {
            // No command name, in keeping with the null URI above.
            return null;
        }

        public override AbstractParameter GetUpdatedParameter()
        {
            return null;
        }
    }
}
