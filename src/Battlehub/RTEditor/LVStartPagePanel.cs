/*
 * Start-page panel with a single toggle, ShowLoadChartRadius, whose value is read from
 * SettingsManager at Init and sent on through a web call whenever it changes. It also opens the
 * crane-search tutorial page on the remote host. CreateAllProperties creates the property editors,
 * and SetupInputFieldListeners wires the toggle's end-edit listener.
 */
using GalraTix;
using UnityEngine;

namespace Battlehub.RTEditor
{
    public class LVStartPagePanel : PanelManager
    {
        [SerializeField] private BoolEditor m_ShowLoadChartRadius;
        private bool showLoadChartRadius;

        public bool ShowLoadChartRadius { get => showLoadChartRadius; set => showLoadChartRadius = value; }

        public override void CreateProperties()
        {
            base.CreateProperties();
            this.CreateAllProperties();
        }

        public override void Init()
        {
            base.Init();
            CreateProperties();
            SetupInputFieldListeners();

            ShowLoadChartRadius = SettingsManager.Instance.ShowLoadChartRadius;
            // Runs once during Init so the loaded setting is applied and sent through the web call
            // before the user touches the toggle.
            OnShowLoadChartRadiusChanged();

            ClearPanel();
        }

        public void OnDestroy()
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

            m_ShowLoadChartRadius.transform.OnEndEditListenerToToggle(OnShowLoadChartRadiusChanged);
        }
        
        private void OnShowLoadChartRadiusChanged()
        {
            // The chart radius is refreshed only when the option is on; turning it off only sends
            // the web call.
            if(ShowLoadChartRadius)
            ChartRadius.UpdateChartRadius();
            
            WebCallsUtil.GenericCall(CraneDisplaySettingsParameter.MyAPIName, "ShowLoadChartRadius", ShowLoadChartRadius);
        }

        public void LaunchCraneSearchTutorial()
        {
            // Joins the remote host from URILibrary with a fixed path and hands the result to
            // Application.OpenURL.
            Application.OpenURL(URILibrary.GetRemoteHost() + "/Tutorials/tutCraneSearch.aspx");
        }
    }
}
