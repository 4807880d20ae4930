/*
 * Collects a load's weight, height and lift radius for a quick crane setup, then hands off to one
 * of two follow-up screens. InitInspectors looks the editors up by name, CreateProperties binds
 * them to the three properties, UpdateMenu fills them, and GetUpdatedParameter reads them back
 * into a single parameter object. Editing a field schedules nothing here. The values leave the
 * panel when the search or choose-crane button sends updates and posts the parameter, and only
 * then is the next screen loaded as an overlay.
 */
using Battlehub.RTCommon;
using Battlehub.Utils;
using uPLibrary.Networking.M2Mqtt.Utility;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    public class _3DLPQuickCraneSetupPanelManager : NetworkedPanelManager
    {
        /// <summary>
        /// Init adds click listeners to both buttons, so both must be assigned before it runs.
        /// </summary>
        [Header("buttons")]
        [SerializeField]
        private Button searchButton = null;

        [SerializeField]
        private Button choseCraneButton = null;

        /// <summary>
        /// Unlike the two distance editors, this is a pounds/tons editor. InitInspectors may
        /// replace this serialized reference.
        /// </summary>
        [Header("Editors")]
        [SerializeField]
        private LbsTonsFloatEditor m_LoadWeight = null;

        private float loadWeight;
        /// <summary>
        /// Setter applies ExtensionMethods.Trim, as do LoadHeight and LiftRadius.
        /// </summary>
        public float LoadWeight
        {
            get { return loadWeight; }
            set { loadWeight = ExtensionMethods.Trim(value); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_LoadHeight = null;

        private float loadHeight;
        public float LoadHeight
        {
            get { return loadHeight; }
            set { loadHeight = ExtensionMethods.Trim(value); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_LiftRadius = null;

        private float liftRadius;

        public float LiftRadius
        {
            get { return liftRadius; }
            set { liftRadius = ExtensionMethods.Trim(value); }
        }


        /// <summary>
        /// Initialized at declaration, so the buttons can post a parameter even if UpdateMenu never
        /// ran. UpdateMenu swaps in a new instance rather than copying into this one.
        /// </summary>
        private QuickCraneSetupParameter panelParameter = new QuickCraneSetupParameter();

        /// <summary>
        /// Replaces the serialized references with editors found by name. The as cast yields null
        /// when a found editor is of another type, and a null editor then makes
        /// SetupInputFieldListeners throw on .transform.
        /// </summary>
        public override void InitInspectors()
        {
            base.InitInspectors();

            m_LoadWeight = FindPropertyEditor("LoadWeight") as LbsTonsFloatEditor;
            m_LoadHeight = FindPropertyEditor("LoadHeight") as FeetMetersFloatEditor;
            m_LiftRadius = FindPropertyEditor("LiftRadius") as FeetMetersFloatEditor;
        }

        /// <summary>
        /// Binds each editor through a compile-checked PropertyInfo taken from a lambda.
        /// </summary>
        public override void CreateProperties()
        {
            base.CreateProperties();

            BHPropertyUtil.CreateProperty(m_LoadWeight, this, Strong.PropertyInfo((_3DLPQuickCraneSetupPanelManager x) => x.LoadWeight), m_localization, "ID_RTEditor_3DLPQuickCraneSetupPanelManager_3DLPQuickCraneSetupPanelManager", "Load Weight: ");
            BHPropertyUtil.CreateProperty(m_LoadHeight, this, Strong.PropertyInfo((_3DLPQuickCraneSetupPanelManager x) => x.LoadHeight), m_localization, "ID_RTEditor__3DLPQuickCraneSetupPanelManager_3DLPQuickCraneSetupPanelManager", "Load Height: ");
            BHPropertyUtil.CreateProperty(m_LiftRadius, this, Strong.PropertyInfo((_3DLPQuickCraneSetupPanelManager x) => x.LiftRadius), m_localization, "ID_RTEditor_3DLPQuickCraneSetupPanelManager_3DLPQuickCraneSetupPanelManager", "Lift Radius: ");
        }

        public override void Init()
        {
            base.Init();
            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();
            RequestServerUpdate();
            
            // Button listeners are attached after the server update request. Each button first
            // sends updates and then posts the parameter before opening its screen.
            searchButton.onClick.AddListener(OpenSearchSetup);
            choseCraneButton.onClick.AddListener(OpenCraneConfiguration);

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

        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
            // These listeners schedule no send. Edited values go out when a button calls
            // SendServerUpdates and posts GetUpdatedParameter.
            BHPropertyUtil.OnEndEditListenerToIF(m_LoadWeight.transform, OnLoadWeightChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_LoadHeight.transform, OnLoadHeightChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_LiftRadius.transform, OnLiftRadiusChanged);
        }

        private void OnLoadWeightChanged()
        {

        }

        private void OnLoadHeightChanged()
        {

        }

        private void OnLiftRadiusChanged()
        {

        }
        /// <summary>
        /// The direct cast throws InvalidCastException for any other parameter type. The three
        /// values pass through the Trim setters.
        /// </summary>
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {

            // panelParameter starts with default values until this method replaces it with the
            // server's parameter.
            panelParameter = (QuickCraneSetupParameter)_abstractParameter;

            LoadWeight = panelParameter.loadWeight;
            LoadHeight = panelParameter.loadHeight;
            LiftRadius = panelParameter.liftRadius;
        }

        public override string GetURI()
        {
            return URILibrary.QuickCraneSetup();
        }

        public override string GetCommandName()
        {
            return "QuickCraneSetupCommand";
        }

        /// <summary>
        /// Overwrites and returns the held instance, so the object posted by the buttons is the
        /// same one UpdateMenu last assigned.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {

            panelParameter.loadWeight = LoadWeight;
            panelParameter.loadHeight = LoadHeight;
            panelParameter.liftRadius = LiftRadius;

            return panelParameter;
        }

        /// <summary>
        /// Sends pending updates, then posts this page's URI with the current parameter. The
        /// overlay is loaded only inside the callback, so the search screen opens only when
        /// PostMenuToServer invokes it. A missing resource, or one that is not a GameObject, gives
        /// null from the as cast.
        /// </summary>
        private void OpenSearchSetup()
        {
            SendServerUpdates();
            CommLineOut.Instance.PostMenuToServer(GetURI(), GetUpdatedParameter(),
                () =>
                {

                    var overlayScreen = Resources.Load("3DLP/CraneSearch/3DLPSearchSetupPg1Panel") as GameObject;
                    IXTELIXSceneManager.Instance.ActiveDialog.OverrideActiveMenu(overlayScreen, false);

                });
            
        }

        /// <summary>
        /// Same send-then-post sequence as OpenSearchSetup. The loaded screen goes through
        /// OverrideActiveMenuExtendedScreen instead of OverrideActiveMenu.
        /// </summary>
        private void OpenCraneConfiguration()
        {
            SendServerUpdates();
            CommLineOut.Instance.PostMenuToServer(GetURI(), GetUpdatedParameter(),
                () =>
                {

                    var overlayScreen = Resources.Load("3DLP/CraneConfiguration/3DLPCraneConfiguration") as GameObject;
                    IXTELIXSceneManager.Instance.ActiveDialog.OverrideActiveMenuExtendedScreen(overlayScreen, false);

                });

        }
    }
}
