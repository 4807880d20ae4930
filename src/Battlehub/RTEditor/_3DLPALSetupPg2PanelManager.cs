/*
 * A form panel for describing a load: weight, colour, image choice, angle, rotation, whether it
 * rotates with the boom, size, and a load position on three axes. Each serialized editor is paired
 * with a plain backing field exposed as a property. CreateProperties binds each editor to its
 * property together with a localization key and a label. SetupInputFieldListeners then attaches an
 * end-of-edit callback to the same editors' transforms, so Init runs CreateProperties before it.
 * The other overrides defer to PanelManager, and three methods open fixed web addresses.
 */
using Battlehub.RTEditor;
using Nova;
using Battlehub.RTCommon;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Battlehub.RTEditor._3DLPALSetupPg2PanelManager;
using System.ComponentModel.Design;
using UnityEngine.Rendering;
using UnityEngine.Networking;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// 3DLPALMenu Panel Manager
    /// </summary>
    public class _3DLPALSetupPg2PanelManager : PanelManager
    {

        /// <summary>
        /// These are the choices shown by the Image enum editor; ITEM1 is the starting value held
        /// in the image field.
        /// </summary>
        public enum SampleDropDownEnums { ITEM1, ITEM2, ITEM3 }

        /// <summary>
        /// This weight editor is used twice, by the CreateProperties binding and by the
        /// SetLoadWeight listener, so it has to be assigned in the inspector before Init runs.
        /// </summary>
        [SerializeField]
        private LbsTonsFloatEditor m_LoadWeight;
        /// <summary>
        /// Backing store for the bound editor; it starts at 0 and this class changes it only
        /// through the property.
        /// </summary>
        float loadWeight = 0;
        public float LoadWeight
        {
            get { return loadWeight; }
            set { loadWeight = value; }
        }

        [SerializeField]
        private ColorEditor m_Color;
        /// <summary>
        /// Stays at default(Color), with every component zero, until the property is set.
        /// </summary>
        Color color;
        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        [SerializeField]
        private EnumEditor m_Image;
        SampleDropDownEnums image = SampleDropDownEnums.ITEM1;
        public SampleDropDownEnums Image
        {
            get { return image; }
            set { image = value; }
        }

        [SerializeField]
        private AngleFloatEditor m_Angle;
        float angle = 0;
        public float Angle
        {
            get { return angle; }
            set { angle = value; }
        }

        /// <summary>
        /// Angle and Rotation both use AngleFloatEditor but are separate values with their own
        /// fields, keys and listeners.
        /// </summary>
        [SerializeField]
        private AngleFloatEditor m_Rotation;
        float rotation = 0;
        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        /// <summary>
        /// This toggle editor gets its listener through OnEndEditListenerToToggle rather than the
        /// input-field variant used for the numeric editors.
        /// </summary>
        [SerializeField]
        private BoolEditor m_RotatesWithBoom;
        bool rotatesWithBoom = false;
        public bool RotatesWithBoom
        {
            get { return rotatesWithBoom; }
            set { rotatesWithBoom = value; }
        }


        /// <summary>
        /// Length, Width and Height use FeetMetersFloatEditor, as do LoadX, LoadY and LoadZ below.
        /// </summary>
        [SerializeField]
        private FeetMetersFloatEditor m_Length;
        float length = 0;
        public float Length
        {
            get { return length; }
            set { length = value; }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_Width;
        float width = 0;
        public float Width
        {
            get { return width; }
            set { width = value; }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_Height;
        float height = 0;
        public float Height
        {
            get { return height; }
            set { height = value; }
        }

        /// <summary>
        /// The three load position editors each keep their own value but share the parameterless
        /// SetCenterOfGravity listener, so that handler is not told which axis was edited.
        /// </summary>
        [SerializeField]
        private FeetMetersFloatEditor m_LoadX;
        float loadX = 0;
        public float LoadX
        {
            get { return loadX; }
            set { loadX = value; }
        }
        
        [SerializeField]
        private FeetMetersFloatEditor m_LoadY;
        float loadY = 0;
        public float LoadY
        {
            get { return loadY; }
            set { loadY = value; }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_LoadZ;
        float loadZ = 0;
        public float LoadZ
        {
            get { return loadZ; }
            set { loadZ = value; }
        }

        /// <summary>
        /// Each call passes the editor, this panel as the target, a lambda selecting the property,
        /// the localization table, a key, and label text. The calls follow the field order.
        /// </summary>
        public override void CreateProperties()
        {
            base.CreateProperties();

            BHPropertyUtil.CreateProperty(m_LoadWeight, this, (_) => _.LoadWeight, m_localization, "ID_RTEditor_3DLPALSetupPg2PanelManager_LoadWeight", "Load Weight:");

            BHPropertyUtil.CreateProperty(m_Color, this, (_) => _.Color, m_localization, "ID_RTEditor_3DLPALSetupPg2PanelManager_SampleColor", "Color:");
            // Image uses an EnumEditor, so the property it selects is of type SampleDropDownEnums.
            BHPropertyUtil.CreateProperty(m_Image, this, (_) => _.Image, m_localization, "ID_RTEditor_3DLPALSetupPg2PanelManager_Image", "Image:");


            BHPropertyUtil.CreateProperty(m_Angle, this, (_) => _.Angle, m_localization, "ID_RTEditor_3DLPALSetupPg2PanelManager_Angle", "Angle:");

            BHPropertyUtil.CreateProperty(m_Rotation, this, (_) => _.Rotation, m_localization, "ID_RTEditor_3DLPALSetupPg2PanelManager_Rotation", "Rotation:");

            BHPropertyUtil.CreateProperty(m_RotatesWithBoom, this, (_) => _.RotatesWithBoom, m_localization, "ID_RTEditor_3DLPALSetupPg2PanelManager_RotatesWithBoom", "Rotates with Boom:");

            BHPropertyUtil.CreateProperty(m_Length, this, (_) => _.Length, m_localization, "ID_RTEditor_3DLPALSetupPg2PanelManager_Length", "Length:");

            BHPropertyUtil.CreateProperty(m_Width, this, (_) => _.Width, m_localization, "ID_RTEditor_3DLPALSetupPg2PanelManager_Width", "Width:");

            BHPropertyUtil.CreateProperty(m_Height, this, (_) => _.Height, m_localization, "ID_RTEditor_3DLPALSetupPg2PanelManager_Height", "Height:");

            // The axis editors get the single-letter labels X:, Y: and Z:, each with its own key.
            BHPropertyUtil.CreateProperty(m_LoadX, this, (_) => _.LoadX, m_localization, "ID_RTEditor_3DLPALSetupPg2PanelManager_LoadX", "X:");

            BHPropertyUtil.CreateProperty(m_LoadY, this, (_) => _.LoadY, m_localization, "ID_RTEditor_3DLPALSetupPg2PanelManager_LoadY", "Y:");

            BHPropertyUtil.CreateProperty(m_LoadZ, this, (_) => _.LoadZ, m_localization, "ID_RTEditor_3DLPALSetupPg2PanelManager_LoadZ", "Z:");
        }

        public override void Init()
        {
            // Order matters here. Properties are bound before listeners are attached to the same
            // editors, and ClearPanel runs after both.
            base.Init();
            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();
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

        /// <summary>
        /// Registers one parameterless callback per editor through BHPropertyUtil, picking the
        /// helper that matches the control: input field for the numeric and colour editors, enum
        /// field for the image, and toggle for the boolean.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();

            BHPropertyUtil.OnEndEditListenerToIF(m_LoadWeight.transform, SetLoadWeight);
            BHPropertyUtil.OnEndEditListenerToIF(m_Color.transform, SetColor);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_Image.transform, SetImage);
            BHPropertyUtil.OnEndEditListenerToIF(m_Angle.transform, SetAngle);
            BHPropertyUtil.OnEndEditListenerToIF(m_Rotation.transform, SetRotation);
            BHPropertyUtil.OnEndEditListenerToToggle(m_RotatesWithBoom.transform, SetRotatesWithBoom);
            BHPropertyUtil.OnEndEditListenerToIF(m_Length.transform, SetLength);
            BHPropertyUtil.OnEndEditListenerToIF(m_Width.transform, SetWidth);
            BHPropertyUtil.OnEndEditListenerToIF(m_Height.transform, SetHeight);
            BHPropertyUtil.OnEndEditListenerToIF(m_LoadX.transform, SetCenterOfGravity);
            BHPropertyUtil.OnEndEditListenerToIF(m_LoadY.transform, SetCenterOfGravity);
            BHPropertyUtil.OnEndEditListenerToIF(m_LoadZ.transform, SetCenterOfGravity);

        }

        void SetLoadWeight()
        {
        }

        void SetColor()
        {

        }
        void SetImage()
        {

        }
        void SetAngle()
        {

        }
        void SetRotation()
        {

        }
        void SetRotatesWithBoom()
        {

        }
        void SetLength()
        {

        }
        void SetWidth()
        {

        }
        void SetHeight()
        {

        }
        void SetCenterOfGravity()
        {

        }

        /// <summary>
        /// Opens an external page through Application.OpenURL and leaves panel state unchanged.
        /// </summary>
        public void LaunchUploadNewImage()
        {
            Application.OpenURL("https://docs.google.com/presentation/d/YOUR_PRESENTATION_ID/edit");

        }
        /// <summary>
        /// This method and LaunchSelectDiffLoadType open the same address, so both buttons lead to
        /// one page.
        /// </summary>
        public void LaunchRiggingOffsetRotationTutorial()
        {
            Application.OpenURL("https://app.webflow.io/#/dashboard/sites/YOUR_SITE_ID");

        }
        public void LaunchSelectDiffLoadType()
        {
            Application.OpenURL("https://app.webflow.io/#/dashboard/sites/YOUR_SITE_ID");
        }
    }

}
