/*
 * Shows four lengths in feet/meters float editors (carrier, boom, load and rigging, and hook) and
 * exchanges them with a server through the networked panel base class. Init binds each editor to
 * its property, attaches end-edit listeners, clears the panel and then requests a server update.
 * Values from the server arrive through UpdateMenu, which copies them into the four properties.
 * GetUpdatedParameter packages the current values into a new parameter object going the other way,
 * so the two methods mirror each other field for field.
 */
using Battlehub.Utils;
using UnityEngine;

namespace Battlehub.RTEditor
{
    //This class is responsible for fill data in Inspector and send to server.
    public class _3DLPSearchSetupPg2PanelManager : NetworkedPanelManager
    {
        /// <summary>
        /// Serialized editor set in the Unity Inspector; it must be assigned before Init, because
        /// CreateProperties binds it and SetupInputFieldListeners reads its transform.
        /// </summary>
        [SerializeField]
        private FeetMetersFloatEditor m_Carrier;
        private float carrier;
        /// <summary>
        /// The setter only stores the value, with no unit conversion, validation or change
        /// notification, and the other three properties work the same way.
        /// </summary>
        public float Carrier
        {
            get { return carrier; }
            set
            {
                carrier = value;
            }
        }
        [SerializeField]
        private FeetMetersFloatEditor m_Boom;
        private float boom;
        public float Boom
        {
            get { return boom; }
            set
            {
                boom = value;
            }
        }
        [SerializeField]
        private FeetMetersFloatEditor m_LoadAndRigging;
        private float loadAndRigging;
        public float LoadAndRigging
        {
            get { return loadAndRigging; }
            set
            {
                loadAndRigging = value;
            }
        }
        [SerializeField]
        private FeetMetersFloatEditor m_Hook;
        private float hook;
        public float Hook
        {
            get { return hook; }
            set
            {
                hook = value;
            }
        }

        public override void CreateProperties()
        {
            base.CreateProperties();
            // Each call binds one editor to a property through a PropertyInfo taken from the
            // lambda, and passes a localization key along with the literal label text.
            BHPropertyUtil.CreateProperty(m_Carrier, this, Strong.PropertyInfo((_3DLPSearchSetupPg2PanelManager x) => x.Carrier, null), m_localization, "ID_RTEditor_3DLPSearchSetupPg2PanelManager_Carrier", "Carrier:");
            BHPropertyUtil.CreateProperty(m_Boom, this, Strong.PropertyInfo((_3DLPSearchSetupPg2PanelManager x) => x.Boom, null), m_localization, "ID_RTEditor_3DLPSearchSetupPg2PanelManager_Boom", "Boom:");
            BHPropertyUtil.CreateProperty(m_LoadAndRigging, this, Strong.PropertyInfo((_3DLPSearchSetupPg2PanelManager x) => x.LoadAndRigging, null), m_localization, "ID_RTEditor_3DLPSearchSetupPg2PanelManager_LoadAndRigging", "LoadAndRigging:");
            BHPropertyUtil.CreateProperty(m_Hook, this, Strong.PropertyInfo((_3DLPSearchSetupPg2PanelManager x) => x.Hook, null), m_localization, "ID_RTEditor_3DLPSearchSetupPg2PanelManager_Hook", "Hook:");
        }

        /// <summary>
        /// The order matters: properties are created before listeners are attached to their
        /// editors, and the panel is cleared before the server request is made.
        /// </summary>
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

        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            // The cast throws InvalidCastException for any other parameter type; a null argument
            // passes the cast but fails on the first field read.
            SearchSetupPg2PanelParameter searchSetupPg2PanelParameter = (SearchSetupPg2PanelParameter)_abstractParameter;
            Carrier = searchSetupPg2PanelParameter.carrier;
            Boom = searchSetupPg2PanelParameter.boom;
            LoadAndRigging = searchSetupPg2PanelParameter.loadAndRigging;
            Hook = searchSetupPg2PanelParameter.hook;
        }

        public override string GetURI()
        {
            return URILibrary.SearchSetupPg2();
        }

        public override string GetCommandName()
        {
            return "SearchSetupPg2";
        }

        //Packaging the New selected parameters to send to the server
        public override AbstractParameter GetUpdatedParameter()
        {
            // Copies the four current property values, so a parameter given to UpdateMenu and then
            // read back here carries the same four numbers.
            SearchSetupPg2PanelParameter SearchSetupPg2PanelParameter = new SearchSetupPg2PanelParameter
            {
                carrier = Carrier,
                boom = Boom,
                loadAndRigging = LoadAndRigging,
                hook = Hook,

            };
            return (SearchSetupPg2PanelParameter);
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
            // Registers a callback that runs when editing ends in the input field found under each
            // editor's transform, one callback per editor.
            BHPropertyUtil.OnEndEditListenerToIF(m_Carrier.transform, SetCarrier, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Boom.transform, SetBoom, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_LoadAndRigging.transform, SetLoadAndRigging, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Hook.transform, SetHook, false);
        }

        private void SetCarrier()
        {

        }
        private void SetBoom()
        {

        }
        private void SetLoadAndRigging()
        {

        }
        private void SetHook()
        {

        }
    }
}
