/*
 * Sample PanelManager subclass that pairs each serialized editor (bool, int, float, string, color
 * and enum drop-down) with a public property backed by a private field. CreateProperties binds
 * every editor to its property through Strong.PropertyInfo, passing the localizer, a localization
 * key and a fallback label. SetupInputFieldListeners attaches end-of-edit callbacks to the bool,
 * int and drop-down editors. Each override calls its base version first. All six editor fields
 * must be assigned before CreateProperties runs, since each one is dereferenced without a null
 * check.
 */
using Battlehub.UIControls;
using UnityEngine;
using UnityEngine.UI;
using Battlehub.RTCommon;
using Battlehub.Utils;
using Battlehub.RTEditor;
using NovaEditors;
using NovaSamples.UIControls;
using Button = NovaSamples.UIControls.Button;
using System.Reflection;
using IXTELIXSimObjects;

namespace Battlehub.RTEditor
{
    //this is a control panel inspector for the MyModuleName

    public class PanelManagerTemplate : PanelManager
    {


        #region editor properties and strings

        //editors and their mirror variables and properties
        [SerializeField]
        BoolEditor m_SampleBool;
        /// <summary>
        /// Target property passed to m_SampleBool.CreateProperty; the getter and setter only pass
        /// through to sampleBool.
        /// </summary>
        public bool SampleBool
        {
            get
            {
                return sampleBool;
            }
            set
            {
                sampleBool = value;
            }
        }
        private bool sampleBool;

        [SerializeField]
        IntEditor m_SampleInt;
        /// <summary>
        /// Bound to m_SampleInt the same way; the value lives in sampleInt.
        /// </summary>
        public int SampleInt
        {
            get
            {
                return sampleInt;
            }
            set
            {
                sampleInt = value;
            }
        }
        private int sampleInt;

        [SerializeField]
        FloatEditor m_SampleFloat;
        /// <summary>
        /// Bound to m_SampleFloat; the value lives in sampleFloat.
        /// </summary>
        public float SampleFloat
        {
            get
            {
                return sampleFloat;
            }
            set
            {
                sampleFloat = value;
            }
        }
        private float sampleFloat;

        [SerializeField]
        StringEditor m_SampleString;
        /// <summary>
        /// Bound to m_SampleString; the value lives in sampleString.
        /// </summary>
        public string SampleString
        {
            get
            {
                return sampleString;
            }
            set
            {
                sampleString = value;
            }
        }
        private string sampleString;

        [SerializeField]
        ColorEditor m_SampleColor;
        public Color SampleColor
        {
            get
            {
                return sampleColor;
            }
            set
            {
                // The value is stored before SetMyColor runs, so that method reads the new color.
                sampleColor = value;
                SetMyColor();
            }
        }
        private Color sampleColor;


        /// <summary>
        /// The explicit values 0 to 2 fix the order of the drop-down items shown by the EnumEditor
        /// bound to SampleDropDownList.
        /// </summary>
        public enum SampleDropDownEnums
        {
            ITEM1 = 0,
            ITEM2 = 1,
            ITEM3 = 2,
        }
        [SerializeField]
        EnumEditor m_SampleDropDownList;
        public SampleDropDownEnums SampleDropDownList
        {
            get
            {
                return sampleDropDownList;
            }
            set
            {
                sampleDropDownList = value;
            }
        }
        private SampleDropDownEnums sampleDropDownList;
        #endregion


        public override void InitInspectors()
        {
            base.InitInspectors();
            // Looks up the bool editor by the name of its property, SampleBool, through
            // FindPropertyEditor.
            m_SampleBool = FindPropertyEditor(nameof(SampleBool)) as BoolEditor;

        }

        public override void CreateProperties()
        {
            base.CreateProperties();
            
            // Each call gets this panel as the target, a PropertyInfo built from a lambda so the
            // property name is checked at compile time, the localizer, a key and a fallback label.
            m_SampleBool.CreateProperty(this, Strong.PropertyInfo((PanelManagerTemplate x) => x.SampleBool), m_localization,
                       "ID_RTEditor_MyPanelName_SampleBool", "Display Grid:");

            m_SampleInt.CreateProperty(this, Strong.PropertyInfo((PanelManagerTemplate x) => x.SampleInt), m_localization,
                    "ID_RTEditor_MyPanelName_SampleInt", "SamplePhrase:");


            m_SampleFloat.CreateProperty(this, Strong.PropertyInfo((PanelManagerTemplate x) => x.SampleFloat), m_localization,
                     "ID_RTEditor_MyPanelName_SampleFloat", "SamplePhrase:");


            m_SampleString.CreateProperty(this, Strong.PropertyInfo((PanelManagerTemplate x) => x.SampleString), m_localization,
                    "ID_RTEditor_MyPanelName_SampleString", "SamplePhrase:");


            m_SampleColor.CreateProperty(this, Strong.PropertyInfo((PanelManagerTemplate x) => x.SampleColor), m_localization,
                     "ID_RTEditor_MyPanelName_SampleColor", "SampleColor:");



            m_SampleDropDownList.CreateProperty(this, Strong.PropertyInfo((PanelManagerTemplate x) => x.SampleDropDownList), m_localization,
                  "ID_RTEditor_MyPanelName_SampleDropDownList", "SamplePhrase:");

        }


        public override void Init()
        {
            base.Init();
        }
        public void OnDestroy()
        {
        }


        #region panel initalization functions
        public override void ClearPanel()
        {
            base.ClearPanel();


            
        }

        /// <summary>
        /// Receives the ObjectDataDisplay being shown and passes it to the base version first.
        /// </summary>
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
            // Passing bTransformOnly on keeps the base behaviour, a label refresh while the
            // rigging designer sub-app is active.
            base.UpdateEditorValues(bTransformOnly);
            
        }
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
            //member input listeners
            m_SampleBool.transform.OnEndEditListenerToToggle(MyBoolChanged);
            m_SampleInt.transform.OnEndEditListenerToIF(MyIntChanged);
            m_SampleDropDownList.transform.OnEndEditListenerToEnumField(MyDropdownListSelectionChanged);
            

        }

        #endregion

        #region panel functions


        #region panel interaction functions
        //editor listner callbacks
        private void MyBoolChanged()
        {

        }


        /// <summary>
        /// Target of the listener attached to m_SampleInt in SetupInputFieldListeners.
        /// </summary>
        private void MyIntChanged()
        {

        }


        /// <summary>
        /// Target of the listener attached to m_SampleDropDownList in SetupInputFieldListeners.
        /// </summary>
        void MyDropdownListSelectionChanged()
        {

        }
        #endregion

        #region panel specific functions
        /// <summary>
        /// Called from the SampleColor setter after each assignment.
        /// </summary>
        private void SetMyColor()
        {
           
        }

        public void LaunchCraneSearchTutorial()
        {
            // Builds the page address from URILibrary.GetRemoteHost(false) plus a fixed tutorial
            // path, and passes it to Application.OpenURL.
            Application.OpenURL(URILibrary.GetRemoteHost(false) + "/Tutorials/tutCraneSearch.aspx");
        }

        #endregion
        
        #endregion
    }
}
