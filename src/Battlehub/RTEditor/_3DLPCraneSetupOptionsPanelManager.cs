/*
 * Crane setup options panel with no editors of its own, where every lifecycle override only
 * forwards to PanelManager. Init runs base setup, then creates properties, registers listeners and
 * clears the panel, in that order. One public method opens the crane search tutorial page.
 */
using UnityEngine;
using UnityEngine.UI;
using Solderen.IXTELIXLibrary;

namespace Battlehub.RTEditor
{
    public class _3DLPCraneSetupOptionsPanelManager : PanelManager
	{
        #region Unity Lifecycle Callbacks
            /// <summary>
            /// Use this to initialize attributes for all editors.
            /// </summary>
            public override void CreateProperties()
            {
                base.CreateProperties();
            }
            /// <summary>
            /// Use this for OnCreate functionality
            /// </summary>
            public override void Init()
            {
                base.Init();
                // Unlike the crane loads panel, Init requests no server update, since this is a
                // plain PanelManager.
                CreateProperties();
                SetupInputFieldListeners();
                ClearPanel();
            }
            
        #endregion

        public override void OnDestroy()
        {
        }

        public override void ClearPanel()
        {
            base.ClearPanel();
        }
        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            base.UpdatePanel(_objectDataDisplay);
        }

        public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
        }

        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);
        }

        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
        }

        

        public void LaunchCraneSearchTutorial()
        {
            // The address is the remote host string with a fixed tutorial path appended, handed to
            // the platform's default URL handler.
            Application.OpenURL(URILibrary.GetRemoteHost() + "/Tutorials/tutCraneSearch.aspx");
        }

    }
}
