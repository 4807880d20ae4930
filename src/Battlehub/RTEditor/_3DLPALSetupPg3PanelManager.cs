/*
 * A networked panel for choosing a rigging type. On Init it highlights the "Rigging" entry in the
 * scene manager's LPMenuDialog, sets up the panel and calls RequestServerUpdate. Data then arrives
 * in UpdateMenu as an AdvancedLiftSetupPg3Parameter, which drives a warning message. For
 * non-corporate accounts it also locks the basket/choker and snatch block buttons. Picking a
 * rigging type writes into that same parameter object and calls SendThenMoveToNext, while GetURI,
 * GetCommandName and GetUpdatedParameter supply the address, command name and parameter for the
 * networked base class.
 */
using Battlehub.RTEditor;
using Nova;
using System;
using Battlehub.RTCommon;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Battlehub.RTEditor._3DLPALSetupPg3PanelManager;
using System.ComponentModel.Design;
using UnityEngine.Rendering;
using UnityEngine.Networking;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// 3DLPALMenu Panel Manager
    /// </summary>
    public class _3DLPALSetupPg3PanelManager : NetworkedPanelManager
    {

        [SerializeField]
        private Transform basketChokerButtonParent;

        [SerializeField]
        private Transform snatchBlockButtonParent;

        [SerializeField]
        private Transform corporateAccountMessageParent;
        [SerializeField]
        private TextMeshProUGUI riggingWarningText;

        /// <summary>
        /// The parameter is created lazily on first read, so PanelParameter never returns null.
        /// UpdateMenu replaces it with the object it receives.
        /// </summary>
        AdvancedLiftSetupPg3Parameter panelParameter;
        AdvancedLiftSetupPg3Parameter PanelParameter
        {
            get
            {
                if (panelParameter == null)
                {
                    panelParameter = new AdvancedLiftSetupPg3Parameter();
                }
                return panelParameter;
            }
            set
            {
                panelParameter = value;
            }
        }

        [SerializeField]
        private BoolEditor m_replaceJobsiteObjects;
        /// <summary>
        /// This field is not assigned anywhere in this class. It only serves as the default the
        /// getter passes to PlayerPrefsUtil when no saved value exists; the setter writes the pref
        /// alone.
        /// </summary>
        bool replaceJobsiteObjects;
        public bool ReplaceJobsiteObjects
        {
            get { return PlayerPrefsUtil.GetBool("replaceJobsiteObjects", replaceJobsiteObjects); }
            set { PlayerPrefsUtil.SetBool("replaceJobsiteObjects", value); }
        }

        /// <summary>
        /// These arrays are indexed by the Load*Preset methods using 1-based IDs.
        /// </summary>
        public UnityEngine.Object[] bridleHitches;
        public UnityEngine.Object[] basketsAndChokers;
        public UnityEngine.Object[] snatchBlocks;

        public override void CreateProperties()
        {
            base.CreateProperties();

        }

        public override void Init()
        {
            base.Init();
            IXTELIXSceneManager.Instance.LPMenuDialog.FindAndShowMenuSelected("Rigging");
            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();
            RequestServerUpdate();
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

        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            // The cast throws InvalidCastException for any other parameter type. A null argument
            // is replaced by a fresh parameter on the next read of PanelParameter, and that read
            // hides the warning.
            PanelParameter = (AdvancedLiftSetupPg3Parameter)_abstractParameter;

            if (!String.IsNullOrEmpty(PanelParameter.errorMessage))
            {
                // The text is overwritten only when there is a message, so an earlier message
                // stays in the hidden label.
                riggingWarningText.text = PanelParameter.errorMessage;
            }
            // The warning's container, two levels above the label, is shown exactly when the
            // message is non-empty.
            riggingWarningText.transform.parent.parent.gameObject.SetActive(!String.IsNullOrEmpty(PanelParameter.errorMessage));

            //ensure that the corporate only buttons are off
            if (!SettingsManager.Instance.CurrentSettings.IsCorporateAccount)
            {
                // Nothing here re-enables the buttons or hides the notice for corporate accounts;
                // they keep whatever state the scene gives them.
                ToggleOffCorporateOnlyRiggingButtons();
            }
        }

        /// <summary>
        /// Shows the corporate-account notice and disables every direct child of the two button
        /// parents that carries a Button. Children without one are skipped.
        /// </summary>
        private void ToggleOffCorporateOnlyRiggingButtons()
        {
            corporateAccountMessageParent.gameObject.SetActive(true);
            foreach (Transform basketChokerButton in basketChokerButtonParent)
            {
                if (basketChokerButton.TryGetComponent<Button>(out Button button))
                {
                    button.interactable = false;
                }
            }
            foreach (Transform snatchBlockButton in snatchBlockButtonParent)
            {
                if (snatchBlockButton.TryGetComponent<Button>(out Button button))
                {
                    button.interactable = false;
                }
            }
        }

        public override string GetURI()
        {
            return URILibrary.AdvancedLiftSetupPg3();
        }

        public override string GetCommandName()
        {
            return "AdvancedLiftSetupPg3Command";
        }

        public override AbstractParameter GetUpdatedParameter()
        {
            return PanelParameter;
        }

        /// <summary>
        /// The value is stored before SendThenMoveToNext is called. GetUpdatedParameter returns
        /// this same object, so the new rigging type is part of it.
        /// </summary>
        public void SetRiggingType(int riggingType)
        {
            PanelParameter.riggingType = riggingType;
            SendThenMoveToNext();
        }

        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
        }

        public void LaunchImportRiggingDesign()
        {
            Application.OpenURL("https://app.webflow.io/#/dashboard/sites/YOUR_SITE_ID");

        }

        private void LoadPreset(UnityEngine.Object item)
        {
        }

        private void LoadBridleHitchPreset(int presetID)
        {
            // Turns the 1-based presetID into an array index, so 1 selects element 0. An ID of 0,
            // or one above the array length, throws IndexOutOfRangeException.
            presetID--;
            LoadPreset(bridleHitches[presetID]);
        }

        private void LoadBasketsAndChokersPreset(int presetID)
        {
            presetID--;
            LoadPreset(basketsAndChokers[presetID]);
        }

        private void LoadSnatchBlockPreset(int presetID)
        {
            presetID--;
            LoadPreset(snatchBlocks[presetID]);
        }

    }

}
