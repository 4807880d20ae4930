/*
 * Backs a networked panel of tilt-up lift settings: eight UI editors, each bound to a property of
 * this class, whose values move to and from a TiltUpLiftMenuParameter. Init highlights the
 * Tilt-UpLift entry in the side menu, binds the editors, hooks their end-edit events, clears the
 * panel and then requests a server update. UpdateMenu copies an incoming parameter into the
 * properties. GetUpdatedParameter copies the properties back into the same cached parameter object
 * and returns it. Every finished edit in any of the editors calls SendUpdatesAtEndOfFrame.
 */
using Battlehub.RTEditor;
using Battlehub.Utils;
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 1591
namespace Battlehub.RTEditor
{
    public class _3DLPTiltUpPanelManager : NetworkedPanelManager
    {
        /// <summary>
        /// Holds the parameter last received by UpdateMenu, or a fresh one made on first access.
        /// GetUpdatedParameter writes into this same object rather than a copy.
        /// </summary>
        TiltUpLiftMenuParameter panelParameter;
        TiltUpLiftMenuParameter PanelParameter
        {
            // Creates an empty parameter on demand, so GetUpdatedParameter can run before any
            // server data has arrived. Assigning null makes the next read create a new one.
            get
            {
                if (panelParameter == null)
                {
                    panelParameter = new TiltUpLiftMenuParameter();
                }

                return panelParameter;
            }
            set { panelParameter = value; }
        }

        /// <summary>
        /// Values run from 0 (Center) to 8 (TopBack), and the order matters. UpdateMenu and
        /// GetUpdatedParameter convert between this enum and the parameter's int fixedEdgeOfLoad by
        /// value, so 3 maps to Front. An int outside 0 to 8 is cast without any check and held as
        /// an unnamed enum value.
        /// </summary>
        public enum FixedEdgeLoad
        {
            Center,
            Top,
            TopFront,
            Front,
            BottomFront,
            Bottom,
            BottomBack,
            Back,
            TopBack
        }

        #region Editor Properties

        /// <summary>
        /// Each serialized m_ editor is paired with the plain backing field and public property
        /// below it. CreateProperties binds the editor to that property, and the property is what
        /// UpdateMenu and GetUpdatedParameter read and write.
        /// </summary>
        [SerializeField]
        private BoolEditor m_PerformTiltUpLift;
        private bool performTiltUpLift;
        public bool PerformTiltUpLift
        {
            get { return performTiltUpLift; }
            set { performTiltUpLift = value; }
        }

        [SerializeField]
        private EnumEditor m_FixedEdgeOfLoad;
        private FixedEdgeLoad fixedEdgeOfLoad;
        public FixedEdgeLoad FixedEdgeOfLoad
        {
            get { return fixedEdgeOfLoad; }
            set { fixedEdgeOfLoad = value; }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_LoadLocationX;
        private float loadLocationX;
        public float LoadLocationX
        {
            get { return loadLocationX; }
            set { loadLocationX = value; }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_LoadLocationY;
        private float loadLocationY;
        public float LoadLocationY
        {
            get { return loadLocationY; }
            set { loadLocationY = value; }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_LoadLocationZ;
        private float loadLocationZ;
        public float LoadLocationZ
        {
            get { return loadLocationZ; }
            set { loadLocationZ = value; }
        }

        [SerializeField]
        private AngleFloatEditor m_LoadAngle;
        private float loadAngle;
        public float LoadAngle
        {
            get { return loadAngle; }
            set { loadAngle = value; }
        }

        [SerializeField]
        private AngleFloatEditor m_LoadRotation;
        private float loadRotation;
        public float LoadRotation
        {
            get { return loadRotation; }
            set { loadRotation = value; }
        }

        /// <summary>
        /// The panel labels this Rotates with Boom, but it is copied to and from the parameter's
        /// rotatesWithLoad field.
        /// </summary>
        [SerializeField]
        private BoolEditor m_RotatesWithBoom;
        private bool rotatesWithBoom;
        public bool RotatesWithBoom
        {
            get { return rotatesWithBoom; }
            set { rotatesWithBoom = value; }
        }
        #endregion


        /// <summary>
        /// For each editor, it first registers the editor with m_localization. It then binds the
        /// editor to the matching property through a strongly typed PropertyInfo, together with a
        /// localization key and the label text.
        /// </summary>
        public override void CreateProperties()
        {
            base.CreateProperties();

            m_localization.Editors.Add(m_PerformTiltUpLift);
            BHPropertyUtil.CreateProperty(m_PerformTiltUpLift, this, Strong.PropertyInfo((_3DLPTiltUpPanelManager x) => x.PerformTiltUpLift), m_localization, "ID_RTEditor_3DLPTiltUpPanelManager_PerformTiltUpLift", "Perform a Tilt-Up Lift:");

            m_localization.Editors.Add(m_FixedEdgeOfLoad);
            BHPropertyUtil.CreateProperty(m_FixedEdgeOfLoad, this, Strong.PropertyInfo((_3DLPTiltUpPanelManager x) => x.FixedEdgeOfLoad), m_localization, "ID_RTEditor_3DLPTiltUpPanelManager_FixedEdgeOfLoad", "Fixed Edge of Load:");

            m_localization.Editors.Add(m_LoadLocationX);
            BHPropertyUtil.CreateProperty(m_LoadLocationX, this, Strong.PropertyInfo((_3DLPTiltUpPanelManager x) => x.LoadLocationX), m_localization, "ID_RTEditor_3DLPTiltUpPanelManager_LoadLocationX", "Load Location X:");

            m_localization.Editors.Add(m_LoadLocationY);
            BHPropertyUtil.CreateProperty(m_LoadLocationY, this, Strong.PropertyInfo((_3DLPTiltUpPanelManager x) => x.LoadLocationY), m_localization, "ID_RTEditor_3DLPTiltUpPanelManager_LoadLocationY", "Load Location Y:");

            m_localization.Editors.Add(m_LoadLocationZ);
            BHPropertyUtil.CreateProperty(m_LoadLocationZ, this, Strong.PropertyInfo((_3DLPTiltUpPanelManager x) => x.LoadLocationZ), m_localization, "ID_RTEditor_3DLPTiltUpPanelManager_LoadLocationZ", "Load Location Z:");

            m_localization.Editors.Add(m_LoadAngle);
            BHPropertyUtil.CreateProperty(m_LoadAngle, this, Strong.PropertyInfo((_3DLPTiltUpPanelManager x) => x.LoadAngle), m_localization, "ID_RTEditor_3DLPTiltUpPanelManager_LoadAngle", "Load Angle:");

            m_localization.Editors.Add(m_LoadRotation);
            BHPropertyUtil.CreateProperty(m_LoadRotation, this, Strong.PropertyInfo((_3DLPTiltUpPanelManager x) => x.LoadRotation), m_localization, "ID_RTEditor_3DLPTiltUpPanelManager_LoadRotation", "Load Rotation:");

            m_localization.Editors.Add(m_RotatesWithBoom);
            BHPropertyUtil.CreateProperty(m_RotatesWithBoom, this, Strong.PropertyInfo((_3DLPTiltUpPanelManager x) => x.RotatesWithBoom), m_localization, "ID_RTEditor_3DLPTiltUpPanelManager_RotatesWithBoom", "Rotates with Boom:");
        }

        /// <summary>
        /// The order is: base setup, select the side-menu entry, bind editors, attach end-edit
        /// listeners, clear the panel. The server update is requested last, after the panel has
        /// been cleared.
        /// </summary>
        public override void Init()
        {
            base.Init();

            // Marks the Tilt-UpLift button as selected, so the side menu matches this panel
            // whichever way Init is reached.
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.LPMenuDialog.FindAndShowMenuSelected("Tilt-UpLift");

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
        /// Casting the parameter to TiltUpLiftMenuParameter throws InvalidCastException for any
        /// other type. A null parameter leaves panelParameter null, so the getter makes an empty
        /// one and every property takes that new object's values. The int fixedEdgeOfLoad is cast
        /// to the enum, so 6 becomes BottomBack.
        /// </summary>
        public override void UpdateMenu(AbstractParameter parameters)
        {
            PanelParameter = (TiltUpLiftMenuParameter)parameters;
            PerformTiltUpLift = PanelParameter.performATiltUpLift;
            FixedEdgeOfLoad = ((FixedEdgeLoad)PanelParameter.fixedEdgeOfLoad);
            LoadLocationX = PanelParameter.loadLocationX;
            LoadLocationY = PanelParameter.loadLocationY;
            LoadLocationZ = PanelParameter.loadLocationZ;
            LoadAngle = PanelParameter.loadAngle;
            LoadRotation = PanelParameter.loadRotation;
            RotatesWithBoom = PanelParameter.rotatesWithLoad;
        }
        public override string GetURI()
        {
            return URILibrary.TiltUpLift();
        }

        public override string GetCommandName()
        {
            return "TiltUpLiftMenuCommand";
        }

        /// <summary>
        /// Mirrors UpdateMenu: it writes every property into the cached parameter and returns that
        /// same object, so anything holding the object from the last UpdateMenu sees it change. The
        /// enum goes back as its int, so TopBack is stored as 8.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {

            PanelParameter.performATiltUpLift = PerformTiltUpLift;
            PanelParameter.fixedEdgeOfLoad = (int)FixedEdgeOfLoad;
            PanelParameter.loadLocationX = LoadLocationX;
            PanelParameter.loadLocationY = LoadLocationY;
            PanelParameter.loadLocationZ = LoadLocationZ;
            PanelParameter.loadAngle = LoadAngle;
            PanelParameter.loadRotation = LoadRotation;
            PanelParameter.rotatesWithLoad = RotatesWithBoom;

            return (AbstractParameter)PanelParameter;
        }

        /// <summary>
        /// Hooks the two bool editors through their toggles, the enum editor through its enum field
        /// and the five float editors through their input fields. Labels are refreshed once, after
        /// all hooks are attached.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
            BHPropertyUtil.OnEndEditListenerToToggle(m_PerformTiltUpLift.transform, MyPerformTiltUpLiftChanged);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_FixedEdgeOfLoad.transform, MyFixedEdgeOfLoadChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_LoadLocationX.transform, MyLoadLocationXChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_LoadLocationY.transform, MyLoadLocationYChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_LoadLocationZ.transform, MyLoadLocationZChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_LoadAngle.transform, MyLoadAngleChanged);
            BHPropertyUtil.OnEndEditListenerToIF(m_LoadRotation.transform, MyLoadRotationChanged);
            BHPropertyUtil.OnEndEditListenerToToggle(m_RotatesWithBoom.transform, MyRotatesWithBoomChanged);
            BHPropertyUtil.UpdateLabels();
        }

        #region RTEditor Listener Functions

        /// <summary>
        /// All eight handlers are identical, and none records which field changed.
        /// </summary>
        private void MyPerformTiltUpLiftChanged() { SendUpdatesAtEndOfFrame(); }
        private void MyFixedEdgeOfLoadChanged() { SendUpdatesAtEndOfFrame(); }
        private void MyLoadLocationXChanged() { SendUpdatesAtEndOfFrame(); }
        private void MyLoadLocationYChanged() { SendUpdatesAtEndOfFrame(); }
        private void MyLoadLocationZChanged() { SendUpdatesAtEndOfFrame(); }
        private void MyLoadAngleChanged() { SendUpdatesAtEndOfFrame(); }
        private void MyLoadRotationChanged() { SendUpdatesAtEndOfFrame(); }
        private void MyRotatesWithBoomChanged() { SendUpdatesAtEndOfFrame(); }
        #endregion
    }
}
#pragma warning restore 1591
