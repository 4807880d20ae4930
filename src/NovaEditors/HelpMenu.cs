/*
 * A top menu with a support-request entry; clicking it opens the support popup and closes the
 * menu. OnEnable and OnDisable also run TopMenu's wiring.
 */
using NovaSamples.UIControls;
using UnityEngine;

namespace NovaEditors
{
    public class HelpMenu : TopMenu
    {
        [SerializeField] private Button supportRequestButton;

        private void OnEnable()
        {
            base.OnEnable();
            supportRequestButton.Clicked += SupportRequest;
        }

        private void OnDisable()
        {
            base.OnDisable();
            supportRequestButton.RemoveAllClickListeners();
        }

        private void SupportRequest()
        {
            SupportRequestPopup.Create();
            CloseMenu();
        }
    }
}
