/*
 * Edits the first page of a crane search setup: the two setup distances, the center pin Z, the
 * crane height and the load location. Init builds the editors and then asks the server for data,
 * and the server's reply goes through UpdateMenu into the backing fields and the lift radius
 * message. When an edit ends, a send is queued, and GetUpdatedParameter packs the current property
 * values into a new parameter for the server. The two setup distances change sign in both
 * directions, so the server's sign survives a round trip.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using AlmostEngine.Screenshot;

namespace Battlehub.RTEditor
{
    public class _3DLPSearchSetupPg1PanelManager : NetworkedPanelManager
    {
        [Header("Editors")]
        [SerializeField]
        FeetMetersFloatEditor m_MinSetupDistance;
        float minSetupDistance;
        public float MinSetupDistance
        {
            get { return minSetupDistance; }
            set { minSetupDistance = value; }
        }

        [SerializeField]
        FeetMetersFloatEditor m_MaxSetupDistance;
        float maxSetupDistance;
        public float MaxSetupDistance
        {
            get { return maxSetupDistance; }
            set { maxSetupDistance = value; }
        }

        [SerializeField]
        FeetMetersFloatEditor m_CenterPinZ;
        float centerPinZ;
        public float CenterPinZ
        {
            get { return centerPinZ; }
            set { centerPinZ = value; }
        }

        [SerializeField]
        FeetMetersFloatEditor m_CraneHeight;
        float craneHeight;
        public float CraneHeight
        {
            get { return craneHeight; }
            set { craneHeight = value; }
        }

        [SerializeField]
        FeetMetersFloatEditor m_LoadX;
        float loadX;
        public float LoadX
        {
            get { return loadX; }
            set { loadX = value; }
        }

        [SerializeField]
        FeetMetersFloatEditor m_LoadY;
        float loadY;
        public float LoadY
        {
            get { return loadY; }
            set { loadY = value; }
        }

        [SerializeField]
        FeetMetersFloatEditor m_LoadZ;
        float loadZ;
        public float LoadZ
        {
            get { return loadZ; }
            set { loadZ = value; }
        }

        /// <summary>
        /// Shows a radius worked out from the server's values in UpdateMenu; editing the fields
        /// does not update it until the next UpdateMenu.
        /// </summary>
        [SerializeField]
        TextMeshProUGUI LiftRadiusMessage;


        /// <summary>
        /// Properties and listeners must exist before ClearPanel and the server request, because
        /// the server reply fills the editors that CreateProperties binds.
        /// </summary>
        public override void Init()
        {
            base.Init();
            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();
            RequestServerUpdate();
        }

        /// <summary>
        /// Each lambda ties an editor to one property, so the editors read and write the backing
        /// fields that UpdateMenu fills and GetUpdatedParameter reads.
        /// </summary>
        public override void CreateProperties()
        {
            base.CreateProperties();
            CreateProperty(m_MinSetupDistance, this, x => x.MinSetupDistance, "ID_RTEditor_3DLPSearchSetupPg1PanelManager_MinSetupDistance", "Min. Setup Distance:");
            CreateProperty(m_MaxSetupDistance, this, x => x.MaxSetupDistance, "ID_RTEditor_3DLPSearchSetupPg1PanelManager_MaxSetupDistance", "Max. Setup Distance:");
            CreateProperty(m_CenterPinZ, this, x => x.CenterPinZ, "ID_RTEditor_3DLPSearchSetupPg1PanelManager_CenterPinZ", "Center Pin Z:");
            CreateProperty(m_CraneHeight, this, x => x.CraneHeight, "ID_RTEditor_3DLPSearchSetupPg1PanelManager_CraneHeight", "Crane Height:");
            CreateProperty(m_LoadX, this, x => x.LoadX, "ID_RTEditor_3DLPSearchSetupPg1PanelManager_LoadX", "X:");
            CreateProperty(m_LoadY, this, x => x.LoadY, "ID_RTEditor_3DLPSearchSetupPg1PanelManager_LoadY", "Y:");
            CreateProperty(m_LoadZ, this, x => x.LoadZ, "ID_RTEditor_3DLPSearchSetupPg1PanelManager_LoadZ", "Z:");

        }

        public override void OnDestroy()
        {

        }

        public  override void UpdateMenu(AbstractParameter _abstractParameter)
        {
           SearchSetupPg1PanelParameter panelParameter = (SearchSetupPg1PanelParameter)_abstractParameter;
            // The negation here must match the one in GetUpdatedParameter: a server value of -20
            // shows as 20 and goes back as -20; changing only one side flips the sign on each
            // round trip.
            MinSetupDistance = -panelParameter.minSetupDistance; // negative for some reason
            MaxSetupDistance = -panelParameter.maxSetupDistance; // negative for some reason
            CenterPinZ = panelParameter.centerPinZ;
            CraneHeight = panelParameter.craneHeight;
            LoadX = panelParameter.loadLocationX;
            LoadY = panelParameter.loadLocationY;
            LoadZ = panelParameter.loadLocationZ;
            // Horizontal distance from the load (X, Z) to the point (raw minSetupDistance,
            // centerPinZ); load Y is not used. Example: loadX 40, minSetupDistance 10, loadZ 45,
            // centerPinZ 5 gives sqrt(30² + 40²) = 50.
            float value = Mathf.Sqrt(Mathf.Pow(panelParameter.loadLocationX-panelParameter.minSetupDistance, 2f) + Mathf.Pow(panelParameter.loadLocationZ-panelParameter.centerPinZ, 2f));
            string units = ExtensionMethods.IsMetric ? "m" : "\'";
            // The value is taken to be in feet and is scaled only for display, so the 50 above
            // shows as 15.24 in metric.
            if(ExtensionMethods.IsMetric){value *= 0.3048f;}
            LiftRadiusMessage.text = string.Format("Minimum Lift Radius {0}{1}", value.Trim(), units);
        }

        public override string GetURI()
        {
            return URILibrary.SearchSetupPg1();
        }

        public override string GetCommandName()
        {
            return "SearchSetupPg1";
        }

        /// <summary>
        /// A new parameter is built from the properties instead of reusing the one UpdateMenu
        /// received, so only these seven values are sent back.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {
            return new SearchSetupPg1PanelParameter()
            {
                minSetupDistance = -MinSetupDistance, //negative for some reason
                maxSetupDistance = -MaxSetupDistance, //negative for some reason
                centerPinZ = CenterPinZ,
                craneHeight = CraneHeight,
                loadLocationX = LoadX,
                loadLocationY = LoadY,
                loadLocationZ = LoadZ,
            };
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
        /// Every editor sends on end of edit rather than on each keystroke; the three load
        /// coordinates share one handler.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
            m_MinSetupDistance.transform.OnEndEditListenerToIF(SetMinSetupDistance);
            m_MaxSetupDistance.transform.OnEndEditListenerToIF(SetMaxSetupDistance);
            m_CenterPinZ.transform.OnEndEditListenerToIF(SetCenterPinZ);
            m_CraneHeight.transform.OnEndEditListenerToIF(SetCraneHeight);
            m_LoadX.transform.OnEndEditListenerToIF(SetLoadLocation);
            m_LoadY.transform.OnEndEditListenerToIF(SetLoadLocation);
            m_LoadZ.transform.OnEndEditListenerToIF(SetLoadLocation);
        }

        /// <summary>
        /// Sends all current values, not just this one; the named handlers keep each field's hook
        /// separate.
        /// </summary>
        void SetMinSetupDistance()
        {
            SendUpdatesAtEndOfFrame();
        }

        void SetMaxSetupDistance()
        {
            SendUpdatesAtEndOfFrame();

        }

        void SetCenterPinZ()
        {
            SendUpdatesAtEndOfFrame();

        }

        void SetCraneHeight()
        {
            SendUpdatesAtEndOfFrame();

        }

        void SetLoadLocation()
        {
            SendUpdatesAtEndOfFrame();

        }
    }
}
