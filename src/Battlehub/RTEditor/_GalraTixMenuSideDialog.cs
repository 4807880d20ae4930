using Battlehub.RTEditor;
using UnityEngine;
#pragma warning disable 1591
namespace Battlehub.RTEditor
{
    public class _GalraTixMenuSideDialog : MenuDialogBase
    {
        public IXTELIXButtonGroup ixteLixButtonGroup;

        public void SetDefaultMenu()
        {
        }

        /// <summary>
        /// Passes the request on to the galratix menu dialog without forcing it, so choosing the
        /// menu that is already open has no effect.
        /// </summary>
        public void OverrideActiveMenu(GameObject customPrefab)
        {
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.LPMenuDialog.OverrideActiveMenu(customPrefab, false);
        }

        public void OverrideActiveMenuExtendedScreen(GameObject customPrefab)
        {
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.LPMenuDialog.OverrideActiveMenuExtendedScreen(customPrefab, false);
        }

        public void FindAndShowMenuSelected(string menu)
        {
            ixteLixButtonGroup.FindAndShowSelected(menu);
        }
    }
}
#pragma warning restore 1591
