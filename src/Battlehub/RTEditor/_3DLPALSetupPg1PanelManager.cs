/*
 * A panel manager that adds no editors of its own: each lifecycle and update override calls
 * straight through to PanelManager. Its one extra action opens a fixed web address from a button.
 */
using Battlehub.RTEditor;
using Nova;
using Battlehub.RTCommon;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Battlehub.RTEditor._3DLPALSetupPg1PanelManager;
using System.ComponentModel.Design;
using UnityEngine.Rendering;
using UnityEngine.Networking;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// 3DLPALMenu Panel Manager
    /// </summary>
    public class _3DLPALSetupPg1PanelManager : PanelManager
    {
        public override void CreateProperties()
        {
            base.CreateProperties();
        }

        public override void Init()
        {
            // Base setup runs first, then the three overrides in order. Each override only calls
            // its base, so the net effect is the base behaviour with ClearPanel run last.
            base.Init();
            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();
        }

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
            base.UpdateEditorValues  (bTransformOnly);
        }

        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
        }

        public void LaunchImportRiggingDesign()
        {
            // Application.OpenURL hands the address to the platform, and nothing in the panel
            // changes.
            Application.OpenURL("https://app.webflow.io/#/dashboard/sites/YOUR_SITE_ID");

        }

    }

}
