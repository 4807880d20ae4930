/*
 * Sets the visibility of two Battlehub menu items whenever this object is enabled, using the
 * account's license flag and the active sub-app. It also supplies a validation callback that
 * enables a menu item by license and shows it by platform.
 */
using Battlehub.UIControls.MenuControl;
using System.Linq;
using UnityEngine;

public class LVButtonVisibility : MonoBehaviour
{
    private Menu menu;

    private void OnEnable()
    {
        menu = GetComponent<Battlehub.UIControls.MenuControl.Menu>();
        if (menu == null)
        {
            return;
        }
        // First throws if no item has this exact path, so both paths must exist in the menu's
        // Items. Both items are hidden in Sketchpad whatever the license; outside it, exactly one
        // of the two is shown.
        var loadLVItem = menu.Items.Where(i => i.Path == "Load Galratix").First();
        var buyLVItem = menu.Items.Where(i => i.Path == "Purchase LV License").First();

        loadLVItem.IsVisible = (IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasGalraTixLicense && !(IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps.Sketchpad));
        buyLVItem.IsVisible = (!IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasGalraTixLicense && !(IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp == SubApps.Sketchpad));
    }

    /// <summary>
    /// The item is enabled only with the license and shown only when GlobalSettings.IsWindows is
    /// true.
    /// </summary>
    public void CanOpenGalraTix(MenuItemValidationArgs args)
    {
        args.IsValid = IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasGalraTixLicense;
        args.IsVisible = GlobalSettings.IsWindows;
    }
}
