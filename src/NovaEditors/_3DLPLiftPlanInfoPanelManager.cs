/*
 * Shows and edits the lift plan's name, description, customer and public flag. Settings arrive
 * through LiftPlanInfoCommand.SettingsChanged and are written into the editors. The public
 * dropdown and its disclaimer are shown only when the server allows it. Each edit schedules
 * SendUpdatesAtEndOfFrame, and GetUpdatedParameter copies the editors back into the cached
 * LiftPlanInfoParameter for posting.
 */
using NovaSamples.UIControls;
using UnityEngine;
using Battlehub.RTEditor;
using NovaEditors;
using Debug = Battlehub.RTCommon.Debug;
using LitJson;

namespace NovaEditors
{
    public class _3DLPLiftPlanInfoPanelManager : NetworkedPanelManager
    {
        TextField[] textFields;

        /// <summary>
        /// Created empty on first read, so GetUpdatedParameter works before the server has sent any
        /// settings.
        /// </summary>
        private LiftPlanInfoParameter panelParameter;
        LiftPlanInfoParameter PanelParameter
        {
            get
            {
                if (panelParameter is null)
                    panelParameter = new LiftPlanInfoParameter();

                return panelParameter;
            }
            set => panelParameter = value;
        }

        #region Header

        [Header("Sample")]
        [SerializeField] StringEditor LPName;
        [SerializeField] StringEditor LPDescription;
        [SerializeField] StringEditor LPCustomer;
        [SerializeField] DropDownEditor LPPublic;
        [SerializeField] GameObject disclaimer;

        /// <summary>
        /// Member order sets the dropdown indexes: No is 0 and Yes is 1.
        /// </summary>
        public enum LPPublicEnums
        {
            No,
            Yes
        }

        #endregion

        void OnEnable()
        {
            // Filled before any UpdateMenu reaches HideFieldVisuals, which loops over this array.
            textFields = GetComponentsInChildren<TextField>(true);
            CommLineOut.PostToServerComplete += RequestServerUpdate;
            LiftPlanInfoCommand.SettingsChanged += UpdateMenu;

            SetupInputFieldListeners();
            RequestServerUpdate();

            TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;

            // The dropdown options follow the declaration order of LPPublicEnums.
            // GetUpdatedParameter reads the Yes index as public, so the order and that mapping must stay
            // together.
            LPPublic.SetOptions<LPPublicEnums>();
        }

        void OnDisable()
        {
            LiftPlanInfoCommand.SettingsChanged -= UpdateMenu;
            RemoveInputFieldListeners();
            CommLineOut.PostToServerComplete -= RequestServerUpdate;

            TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
        }

        #region Setup/Update Menu

        public override void SetupInputFieldListeners()
        {
            LPName.ValueChanged += SendUpdatesAtEndOfFrame;
            LPDescription.ValueChanged += SendUpdatesAtEndOfFrame;
            LPCustomer.ValueChanged += SendUpdatesAtEndOfFrame;
            LPPublic.ValueChanged += SendUpdatesAtEndOfFrame;
        }

        public void RemoveInputFieldListeners()
        {
            // Must match SetupInputFieldListeners, or re-enabling the panel would stack duplicate
            // handlers.
            LPName.ValueChanged -= SendUpdatesAtEndOfFrame;
            LPDescription.ValueChanged -= SendUpdatesAtEndOfFrame;
            LPCustomer.ValueChanged -= SendUpdatesAtEndOfFrame;
            LPPublic.ValueChanged -= SendUpdatesAtEndOfFrame;
        }

        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            PanelParameter = (LiftPlanInfoParameter) _abstractParameter;

            LPName.SetValue(PanelParameter.liftPlanName, false);
            LPDescription.SetValue(PanelParameter.description, false);
            LPCustomer.SetValue(PanelParameter.customer, false);
            // Maps the bool to a dropdown index: isPublic true selects Yes, index 1, and false
            // selects No, index 0.
            LPPublic.SetValue(PanelParameter.isPublic ? (int)LPPublicEnums.Yes : (int)LPPublicEnums.No);

            // When isPublicEnabled is false, both the dropdown and the disclaimer are hidden. The
            // dropdown still holds the server's value, so GetUpdatedParameter sends isPublic back
            // unchanged.
            LPPublic.gameObject.SetActive(PanelParameter.isPublicEnabled);
            disclaimer.gameObject.SetActive(PanelParameter.isPublicEnabled);

            HideFieldVisuals();
        }

        public override string GetURI()
        {
            return URILibrary.LiftPlanInfo();
        }

        public override string GetCommandName()
        {
            return "LiftPlanInfoCommand";
        }

        public override AbstractParameter GetUpdatedParameter()
        {
            PanelParameter.liftPlanName = LPName.GetValue();
            PanelParameter.description = LPDescription.GetValue();
            PanelParameter.customer = LPCustomer.GetValue();
            // Item1 is the selected index. Only index 1, Yes, yields true; any other index posts
            // false.
            PanelParameter.isPublic = LPPublic.GetValue().Item1 == (int)LPPublicEnums.Yes;

            return PanelParameter;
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
    }
}
