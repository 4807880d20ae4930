/*
 * Drives the plan export panel. Settings arrive through ExportPlanCommand.SettingsChanged, and the
 * WRL and DXF download buttons are enabled only when the server reports buttonsEnabled; otherwise
 * the expired-license message is shown. A WRL or DXF click sets convertToDXF on the cached
 * parameter and posts it to the export route. The reply is parsed back into the parameter, and its
 * downloadURL is opened. Every subscription made in OnEnable is undone in OnDisable.
 */
using NovaSamples.UIControls;
using UnityEngine;
using Battlehub.RTEditor;
using Debug = Battlehub.RTCommon.Debug;
using NovaEditors;
using Nova;
using LitJson;

namespace NovaEditors
{
    public class _3DLPExportPanelManager : NetworkedPanelManager
    {
        NovaSamples.UIControls.TextField[] textFields;

        /// <summary>
        /// Backing field that UpdateMenu or ReceiveProgressData fills. The getter creates an empty
        /// ExportPlanParameter on first read, so a click before any server data still posts a
        /// non-null parameter.
        /// </summary>
        private ExportPlanParameter panelParameter;
        ExportPlanParameter PanelParameter
        {
            get
            {
                if (panelParameter is null)
                    panelParameter = new ExportPlanParameter();

                return panelParameter;
            }
            set => panelParameter = value;
        }

        #region Header

        [Header("Menu Sub Sections")]
        [SerializeField]
        GameObject ExpiredLicenseMessage;

        [Header("Menu Buttons")]
        [SerializeField] private Button DownloadLiftPlanWRLButton;
        [SerializeField] private Button DownloadLiftPlanDXFButton;
        [SerializeField] private Button DownloadAccuTransButton;
        #endregion

        void OnEnable()
        {
            // Must be filled before any UpdateMenu runs, since HideFieldVisuals loops over this
            // array and a foreach over a null array throws. The true argument also collects
            // TextFields on inactive children.
            textFields = GetComponentsInChildren<TextField>(true);
            CommLineOut.PostToServerComplete += RequestServerUpdate;
            ExportPlanCommand.SettingsChanged += UpdateMenu;

            SetupInputFieldListeners();
            RequestServerUpdate();

            DownloadLiftPlanWRLButton.Clicked += DownloadLiftPlanWRL;
            DownloadLiftPlanDXFButton.Clicked += DownloadLiftPlanDXF;
            DownloadAccuTransButton.Clicked += DownloadAccuTrans;
            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;
        }

        void OnDisable()
        {
            ExportPlanCommand.SettingsChanged -= UpdateMenu;
            RemoveInputFieldListeners();
            CommLineOut.PostToServerComplete -= RequestServerUpdate;

            DownloadLiftPlanWRLButton.RemoveAllClickListeners();
            DownloadLiftPlanDXFButton.RemoveAllClickListeners();
            DownloadAccuTransButton.RemoveAllClickListeners();
            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
        }

        #region Setup/Update Menu

        public override void SetupInputFieldListeners()
        {

        }

        public void RemoveInputFieldListeners()
        {

        }

        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            PanelParameter = (ExportPlanParameter) _abstractParameter;

            DownloadLiftPlanWRLButton.Interactable = PanelParameter.buttonsEnabled;
            DownloadLiftPlanDXFButton.Interactable = PanelParameter.buttonsEnabled;
            // The message is the inverse of the button state: buttonsEnabled false greys out both
            // plan downloads and shows it. The AccuTrans button is not touched here and stays
            // clickable.
            ExpiredLicenseMessage.SetActive(!PanelParameter.buttonsEnabled);

            HideFieldVisuals();
        }

        public override string GetURI()
        {
            return URILibrary.ExportPlan();
        }

        public override string GetCommandName()
        {
            return "ExportPlanCommand";
        }

        public override AbstractParameter GetUpdatedParameter()
        {
            return PanelParameter;
        }

        public override void SendServerUpdates()
        {
            // Posts the cached parameter, including the convertToDXF flag a button has just set,
            // and hands the raw reply string to ReceiveProgressData.
            CommLineOut.Instance.PostDataToServer(URILibrary.ExportPlan(), GetUpdatedParameter(), ReceiveProgressData);
        }

        public void ReceiveProgressData(string aParams)
        {
            // JsonMapper maps the reply's JSON fields onto a new ExportPlanParameter that replaces
            // the cached one, so downloadURL belongs to this request.
            PanelParameter = JsonMapper.ToObject<ExportPlanParameter>(aParams);
            Application.OpenURL(PanelParameter.downloadURL);
        }

        #endregion
        #region InputFieldVisuals
        void HideFieldVisuals()
        {
            foreach (TextField t in textFields)
            {
                t.HideAllVisuals();
            }
        }
        #endregion

        #region Menu Buttons
        public void DownloadLiftPlanWRL()
        {
            // False asks for the WRL form, and DownloadLiftPlanDXF sets true. The flag stays on
            // the cached parameter until the next click or server update replaces it.
            PanelParameter.convertToDXF = false;
            SendServerUpdates();
        }

        public void DownloadLiftPlanDXF()
        {
            PanelParameter.convertToDXF = true;
            SendServerUpdates();
        }

        public void DownloadAccuTrans()
        {
            // Opens a fixed external download page; nothing is posted to the server.
            Application.OpenURL("http://www.micromouse.ca/downloads.html");
        }
        #endregion
    }
}
