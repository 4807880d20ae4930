/*
 * Presents rigging preset options inside a dialog and binds one persisted setting,
 * ReplaceJobsiteObjects, to a BoolEditor. Awake resolves localization first. Init then binds the
 * property and relabels the parent dialog's buttons so that only a localized Close button shows.
 */
using Battlehub.RTCommon;
using Battlehub.UIControls.Dialogs;
using UnityEngine;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    public class RiggingPresetsPanelManager : PanelManager
    {
        [SerializeField]
        private GameObject TitleHeader;

        [SerializeField]
        private BoolEditor m_ReplaceJobsiteObjects;
        /// <summary>
        /// Serves only as a default: the property reads the saved preference with this value as
        /// fallback, and its setter writes the preference, not this field.
        /// </summary>
        private bool replaceJobsiteObjects = true;

        public Object[] bridleHitches;
        public Object[] snatchBlocks;

        public bool ReplaceJobsiteObjects
        {
            get { return PlayerPrefsUtil.GetBool("replaceJobsiteObjects", replaceJobsiteObjects); }
            set 
            { 
                PlayerPrefsUtil.SetBool("replaceJobsiteObjects", value); 
            }
        }

        private void CreateProperties()
        {
            BHPropertyUtil.CreateProperty(m_ReplaceJobsiteObjects, this, p => p.ReplaceJobsiteObjects, m_localization, "ID_RTEditor_RiggingPresetsPanelData_ReplaceJobsiteObjects", "Replace All Rigging In Jobsite:");
        }

        private void Awake()
        {
            // Resolved in Awake because Init uses m_localization both for the property label and
            // for the dialog's Close text.
            m_localization = IOC.Resolve<ILocalization>();
        }

        public void Init()
        {
            CreateProperties();
            SetupInputFieldListeners();

            m_parentDialog = GetComponentInParent<Dialog>();
            // Without an enclosing Dialog, the button setup is skipped.
            if (m_parentDialog != null)
            {
                m_parentDialog.IsOkVisible = false;
                m_parentDialog.IsCancelVisible = true;
                m_parentDialog.CancelText = m_localization.GetString("ID_RTEditor_SettingsDialog_Close", "Close");
            }
        }

        protected void OnDestroy()
        {

        }



        private void SetupInputFieldListeners()
        {
            
        }

        void LoadPreset(UnityEngine.Object item)
        {
        }

        void LoadBridleHitchPreset(int presetID)
        {
            // presetID is 1-based here: presetID 1 reads bridleHitches[0].
            presetID--;
            LoadPreset(bridleHitches[presetID]);
        }

        void LoadSnatchBlockPreset(int presetID)
        {
            // presetID 0 reads snatchBlocks[17], and presetID 1 reads snatchBlocks[18].
            presetID += 17;
            LoadPreset(snatchBlocks[presetID]);
        }
    }
}
