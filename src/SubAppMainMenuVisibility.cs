/*
 * Each time the object is enabled, sets the starting visibility of three sub-app items on the Menu
 * attached to the same object. It uses the same license and active sub-app rules as the validation
 * handlers. It also passes a return request to a Sketchpad scene manager when one exists.
 */
using System.Linq;
using Battlehub.UIControls.MenuControl;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SubAppMainMenuVisibility : MonoBehaviour
{
    Menu menu;

    private void OnEnable()
    {
        menu = GetComponent<Menu>();
        if (menu == null)
        {
            return;
        }
        // First throws when no item has this exact path, so the menu must contain all three items;
        // a missing Menu component has already returned above.
        MenuItemInfo sketchpad = menu.Items.Where(i => i.Path == "Load Sketchpad View").First();
        MenuItemInfo sketchpadPurchase = menu.Items.Where(i => i.Path == "Purchase SP License").First();
        MenuItemInfo returnTo3DLP = menu.Items.Where(i => i.Path == "Return to 3DLP View").First();
        sketchpad.IsVisible = !SceneManager.GetSceneByName(Scenes._Sketchpad.ToString()).isLoaded && IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasSketchpadAppLicense;
        sketchpadPurchase.IsVisible = !IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasSketchpadAppLicense;
        returnTo3DLP.IsVisible = IXTELIXSingleton<DoNotDestroyData>.Instance.Account.
        has3dlpAppLicense && IXTELIXSingleton<DoNotDestroyData>.Instance.ActiveSubApp != SubApps.None;
    }

    public void CanOpenSketchpad(MenuItemValidationArgs args)
    {
        args.IsValid = IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasSketchpadAppLicense;
    }
    public void CanReturnTo3DLP(MenuItemValidationArgs args)
    {
        args.IsValid = IXTELIXSingleton<DoNotDestroyData>.Instance.Account.hasSketchpadAppLicense;
    }

    public void ReturnTo3DLPView()
    {
        // Does nothing when there is no Sketchpad scene manager.
        if (FindObjectOfType<Sketchpad.SketchpadSceneManager>() != null)
        {
            FindObjectOfType<Sketchpad.SketchpadSceneManager>().ReturnTo3DLPView();
        }
    }
}
