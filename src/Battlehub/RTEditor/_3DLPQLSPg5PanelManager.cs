/*
 * Edits two distances for a lift-setup page using the same cycle as the other panel managers.
 * CreateProperties binds MinSetupDistance and LoadDistance to feet/meters editors, UpdateMenu
 * fills them from a QuickLiftSetupPg5Parameter, and GetUpdatedParameter writes them back into that
 * same object. Each end of edit schedules SendUpdatesAtEndOfFrame. Init wires the bindings and
 * listeners, clears the panel and requests a server update.
 */
using Battlehub.RTCommon;
using Battlehub.Utils;
using System;
using uPLibrary.Networking.M2Mqtt.Utility;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    public class _3DLPQLSPg5PanelManager : NetworkedPanelManager
    {
        /// <summary>
        /// Assigned in the inspector. SetupInputFieldListeners reads its transform, so a missing
        /// reference throws during Init.
        /// </summary>
        [SerializeField]
        private FeetMetersFloatEditor m_MinSetupDistance = null;

        private float minSetupDistance;
        /// <summary>
        /// The setter runs ExtensionMethods.Trim on every assignment. The value maps to the
        /// parameter's setupDistance field.
        /// </summary>
        public float MinSetupDistance
        {
            get { return minSetupDistance; }
            set { minSetupDistance = ExtensionMethods.Trim(value); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_LoadDistance = null;

        private float loadDistance;
        public float LoadDistance
        {
            get { return loadDistance; }
            set { loadDistance = ExtensionMethods.Trim(value); }
        }

        private QuickLiftSetupPg5Parameter panelParameter;

        /// <summary>
        /// Lazily created, so GetUpdatedParameter works before UpdateMenu has supplied a parameter.
        /// Assigning null makes the next read create a default one.
        /// </summary>
        private QuickLiftSetupPg5Parameter PanelParameter
        {
            get
            {
                if (panelParameter == null)
                {
                    panelParameter = new QuickLiftSetupPg5Parameter();
                }
                return panelParameter;
            }
            set { panelParameter = value; }
        }

        public override void CreateProperties()
        {
            base.CreateProperties();
            BHPropertyUtil.CreateProperty(m_MinSetupDistance, this, Strong.PropertyInfo((_3DLPQLSPg5PanelManager x) => x.MinSetupDistance), m_localization, "ID_RTEditor_3DLPQLSPg5_MinSetupDistance", "Min Setup Distance:");
            BHPropertyUtil.CreateProperty(m_LoadDistance, this, Strong.PropertyInfo((_3DLPQLSPg5PanelManager x) => x.LoadDistance), m_localization, "ID_RTEditor_3DLPQLSPg5_LoadDistance", "Load Distance:");
        }

        public override void Init()
        {
            base.Init();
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
            base.UpdateEditorValues(bTransformOnly);
        }

        /// <summary>
        /// The direct cast throws InvalidCastException for any other parameter type. Both values go
        /// through the Trim setters before they are shown.
        /// </summary>
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            PanelParameter = (QuickLiftSetupPg5Parameter)_abstractParameter;
            MinSetupDistance = PanelParameter.setupDistance;
            LoadDistance = PanelParameter.loadDistance;
        }

        public override string GetURI()
        {
            return URILibrary.QuickLiftSetupPg5();
        }

        public override string GetCommandName()
        {
            return "QuickLiftSetupPg5";
        }

        /// <summary>
        /// Returns the same held instance after overwriting its two distances. No copy is made, so
        /// the caller and this panel share the object.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {
            PanelParameter.setupDistance = MinSetupDistance;
            PanelParameter.loadDistance = LoadDistance;
            return PanelParameter;
        }

        /// <summary>
        /// The handlers pass no value; they only schedule the deferred send, which relies on the
        /// bound properties.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
            BHPropertyUtil.OnEndEditListenerToIF(m_MinSetupDistance.transform, SetMinSetupDistance);
            BHPropertyUtil.OnEndEditListenerToIF(m_LoadDistance.transform, SetLoadDistance);
        }

        private void SetMinSetupDistance()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetLoadDistance()
        {
            SendUpdatesAtEndOfFrame();
        }

        public void LaunchCraneSearchTutorial()
        {
            Application.OpenURL("");
        }
    }
}
