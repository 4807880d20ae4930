/*
 * Drives a networked editor panel for three optional obstructions (rear, left and right), each
 * with a length, width, height and one distance value. UpdateMenu copies an incoming
 * QuickLiftSetupPg4Parameter into local properties and shows or hides each obstruction's
 * container, and GetUpdatedParameter writes those properties back into the same cached parameter
 * object. Init binds each serialized editor to its property, attaches end-of-edit listeners,
 * clears the panel and, once the server update returns, posts the obstruction flags. Toggle edits
 * post only the three flags to a separate URI after the frame ends, while numeric edits go through
 * the inherited SendUpdatesAtEndOfFrame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using Battlehub.Utils;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Battlehub.RTEditor
{
    public class _3DLPQLSOtherObstructionsPanelManager: NetworkedPanelManager
    {
        /// <summary>
        /// Cached parameter shared by the whole panel: UpdateMenu replaces it, and
        /// GetUpdatedParameter and SetObstructionTypes change its fields in place instead of
        /// building a new object.
        /// </summary>
        private QuickLiftSetupPg4Parameter panelParameter;
        private QuickLiftSetupPg4Parameter PanelParameter
        {
            get
            {
                // Lazy creation means a read before UpdateMenu, or after UpdateMenu stored null,
                // yields a fresh default parameter instead of throwing. For example, if
                // GetUpdatedParameter runs first, it fills a new instance from the current
                // property values.
                if (panelParameter == null)
                {
                    panelParameter = new QuickLiftSetupPg4Parameter();
                }
                return this.panelParameter;
            }
            set
            {
                this.panelParameter = value;
            }

        }

        #region Editors
        /// <summary>
        /// Unsuffixed members belong to the rear obstruction, suffix 2 to the left and suffix 3 to
        /// the right, as the field mapping in UpdateMenu and GetUpdatedParameter shows.
        /// </summary>
        [Header("Editors")]
        [SerializeField]
        private BoolEditor m_RearObstruction;
        /// <summary>
        /// The bool backing fields store the flag as given, with no conversion, unlike the float
        /// properties below.
        /// </summary>
        private bool rearObstruction;
        public bool RearObstruction
        {
            get { return this.rearObstruction; }
            set { this.rearObstruction = value; }
        }

        [SerializeField]
        private BoolEditor m_LeftObstruction;
        private bool leftObstruction;
        public bool LeftObstruction
        {
            get { return this.leftObstruction; }
            set { this.leftObstruction = value; }
        }

        [SerializeField]
        private BoolEditor m_RightObstruction;
        private bool rightObstruction;
        public bool RightObstruction
        {
            get { return this.rightObstruction; }
            set { this.rightObstruction = value; }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_Length;
        private float length;
        public float Length
        {
            get { return this.length; }
            // Every float setter in this region passes its value through ExtensionMethods.Trim.
            // Values copied in by UpdateMenu and values written through the property both take
            // that step before being stored.
            set { this.length = ExtensionMethods.Trim(value); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_Width;
        private float width;
        public float Width
        {
            get { return this.width; }
            set { this.width = ExtensionMethods.Trim(value); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_Height;
        private float height;
        public float Height
        {
            get { return this.height; }
            set { this.height = ExtensionMethods.Trim(value); }
        }

        /// <summary>
        /// The rear group's fourth value is measured from the front obstruction, while the left and
        /// right groups measure theirs from the center pin.
        /// </summary>
        [SerializeField]
        private FeetMetersFloatEditor m_DistFromFrontObstruction;
        private float distFromFrontObstruction;
        public float DistFromFrontObstruction
        {
            get { return this.distFromFrontObstruction; }
            set { this.distFromFrontObstruction = ExtensionMethods.Trim(value); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_Length2;
        private float length2;
        public float Length2
        {
            get { return this.length2; }
            set { this.length2 = ExtensionMethods.Trim(value); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_Width2;
        private float width2;
        public float Width2
        {
            get { return this.width2; }
            set { this.width2 = ExtensionMethods.Trim(value); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_Height2;
        private float height2;
        public float Height2
        {
            get { return this.height2; }
            set { this.height2 = ExtensionMethods.Trim(value); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_DistFromCenterPinLeft;
        private float distFromCenterPinLeft;
        public float DistFromCenterPinLeft
        {
            get { return this.distFromCenterPinLeft; }
            set { this.distFromCenterPinLeft = ExtensionMethods.Trim(value); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_Length3;
        private float length3;
        public float Length3
        {
            get { return this.length3; }
            set { this.length3 = ExtensionMethods.Trim(value); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_Width3;
        private float width3;
        public float Width3
        {
            get { return this.width3; }
            set { this.width3 = ExtensionMethods.Trim(value); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_Height3;
        private float height3;
        public float Height3
        {
            get { return this.height3; }
            set { this.height3 = ExtensionMethods.Trim(value); }
        }

        [SerializeField]
        private FeetMetersFloatEditor m_DistFromCenterPinRight;
        private float distFromCenterPinRight;
        public float DistFromCenterPinRight
        {
            get { return this.distFromCenterPinRight; }
            set { this.distFromCenterPinRight = ExtensionMethods.Trim(value); }
        }
        #endregion

        #region ContainerGameObjects
        // Game object containers for each obstruction
        [Header("Section Containers")]
        [SerializeField]
        private GameObject LeftObstructionContainer;
        /// <summary>
        /// UpdateMenu and the toggle handlers call SetActive on all three containers, so each must
        /// be assigned in the inspector or those calls throw a NullReferenceException.
        /// </summary>
        [SerializeField]
        private GameObject RightObstructionContainer;
        [SerializeField]
        private GameObject RearObstructionContainer;
        #endregion

        /// <summary>
        /// Each editor is bound to one property through a lambda, along with the shared
        /// localization, a unique ID and a default label. The three groups reuse the labels Length,
        /// Width and Height, so only the IDs tell their editors apart.
        /// </summary>
        public override void CreateProperties()
        {
            base.CreateProperties();

            m_RearObstruction.CreateProperty(this, x => x.RearObstruction, m_localization: this.m_localization, ID: "ID_RTEditor_3DLPQLSOtherObstructionsPanelManager_RearObstruction", Name: "Rear Obstruction:");
            m_LeftObstruction.CreateProperty(this, x => x.LeftObstruction, m_localization: this.m_localization, ID: "ID_RTEditor_3DLPQLSOtherObstructionsPanelManager_LeftObstruction", Name: "Left Obstruction:");
            m_RightObstruction.CreateProperty(this, x => x.RightObstruction, m_localization: this.m_localization, ID: "ID_RTEditor_3DLPQLSOtherObstructionsPanelManager_RightObstruction", Name: "Right Obstruction:");

            m_Length.CreateProperty(this, x => x.Length, m_localization: this.m_localization, ID: "ID_RTEditor_3DLPQLSOtherObstructionsPanelManager_Length", Name: "Length:");
            m_Width.CreateProperty(this, x => x.Width, m_localization: this.m_localization, ID: "ID_RTEditor_3DLPQLSOtherObstructionsPanelManager_Width", Name: "Width:");
            m_Height.CreateProperty(this, x => x.Height, m_localization: this.m_localization, ID: "ID_RTEditor_3DLPQLSOtherObstructionsPanelManager_Height", Name: "Height:");
            m_DistFromFrontObstruction.CreateProperty(this, x => x.DistFromFrontObstruction, m_localization: this.m_localization, ID: "ID_RTEditor_3DLPQLSOtherObstructionsPanelManager_DistFromFrontObstruction", Name: "Distance From Front Obstruction:");

            m_Length2.CreateProperty(this, x => x.Length2, m_localization: this.m_localization, ID: "ID_RTEditor_3DLPQLSOtherObstructionsPanelManager_Length2", Name: "Length:");
            m_Width2.CreateProperty(this, x => x.Width2, m_localization: this.m_localization, ID: "ID_RTEditor_3DLPQLSOtherObstructionsPanelManager_Width2", Name: "Width:");
            m_Height2.CreateProperty(this, x => x.Height2, m_localization: this.m_localization, ID: "ID_RTEditor_3DLPQLSOtherObstructionsPanelManager_Height2", Name: "Height:");
            m_DistFromCenterPinLeft.CreateProperty(this, x => x.DistFromCenterPinLeft, m_localization: this.m_localization, ID: "ID_RTEditor_3DLPQLSOtherObstructionsPanelManager_DistFromCenterPinLeft", Name: "Distance From Center Pin - Left:");

            m_Length3.CreateProperty(this, x => x.Length3, m_localization: this.m_localization, ID: "ID_RTEditor_3DLPQLSOtherObstructionsPanelManager_Length3", Name: "Length:");
            m_Width3.CreateProperty(this, x => x.Width3, m_localization: this.m_localization, ID: "ID_RTEditor_3DLPQLSOtherObstructionsPanelManager_Width3", Name: "Width:");
            m_Height3.CreateProperty(this, x => x.Height3, m_localization: this.m_localization, ID: "ID_RTEditor_3DLPQLSOtherObstructionsPanelManager_Height3", Name: "Height:");
            m_DistFromCenterPinRight.CreateProperty(this, x => x.DistFromCenterPinRight, m_localization: this.m_localization, ID: "ID_RTEditor_3DLPQLSOtherObstructionsPanelManager_DistFromCenterPinRight", Name: "Distance From Center Pin - Right:");

        }

        public override void Init()
        {
            base.Init();

            // Properties are created before the listeners are attached to the editors' transforms,
            // and the panel is cleared before the server is asked for data.
            this.CreateProperties();
            this.SetupInputFieldListeners();
            this.ClearPanel();

            this.RequestServerUpdate(() =>
            {
                // Runs as the RequestServerUpdate callback and posts whatever the three flag
                // properties hold at that moment.
                this.SetObstructionTypes();
            });
        }

        public override void OnDestroy()
        {
        }

        /// <summary>
        /// This override and the next three only forward to the base class and add nothing of their
        /// own.
        /// </summary>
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

        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            // The cast throws InvalidCastException if a different AbstractParameter subtype
            // arrives. A null argument is stored, and the next read of PanelParameter replaces it
            // with a default instance.
            this.PanelParameter = (QuickLiftSetupPg4Parameter)_abstractParameter;

            //Cache all the values
            // First determine which obstructions will be displayed...
            this.RearObstruction = PanelParameter.rearObstruction;
            this.LeftObstruction = PanelParameter.leftObstruction;
            this.RightObstruction = PanelParameter.rightObstruction;

            // Container visibility follows the parameter's flags directly. Hidden groups still
            // have their values cached below, so GetUpdatedParameter sends them back unchanged.
            // For example, with rearObstruction true and leftObstruction false, the rear container
            // is shown and the left one hidden, yet leftLength through leftDistance are still
            // copied.
            this.RearObstructionContainer.SetActive(this.PanelParameter.rearObstruction);
            this.LeftObstructionContainer.SetActive(this.PanelParameter.leftObstruction);
            this.RightObstructionContainer.SetActive(this.PanelParameter.rightObstruction);

            this.Length = PanelParameter.rearLength;
            this.Width = PanelParameter.rearWidth;
            this.Height = PanelParameter.rearHeight;
            this.DistFromFrontObstruction = PanelParameter.rearDistance;

            this.Length2 = PanelParameter.leftLength;
            this.Width2 = PanelParameter.leftWidth;
            this.Height2 = PanelParameter.leftHeight;
            this.DistFromCenterPinLeft = PanelParameter.leftDistance;

            this.Length3 = PanelParameter.rightLength;
            this.Width3 = PanelParameter.rightWidth;
            this.Height3 = PanelParameter.rightHeight;
            this.DistFromCenterPinRight = PanelParameter.rightDistance;
        }

        /// <summary>
        /// These two identify this panel's page and command. Flag changes from the toggles are
        /// posted to URILibrary.SetObstructionTypes instead of this URI.
        /// </summary>
        public override string GetURI()
        {
            return URILibrary.QuickLiftSetupPg4();
        }

        public override string GetCommandName()
        {
            return "QuickLiftSetupPg4Command";
        }

        public override AbstractParameter GetUpdatedParameter()
        {
            // Every property is written back, including those of hidden groups, and the same
            // cached instance is returned rather than a copy, so the caller and the panel share
            // one object.
            PanelParameter.rearObstruction = this.RearObstruction;
            PanelParameter.leftObstruction = this.LeftObstruction;
            PanelParameter.rightObstruction = this.RightObstruction;

            PanelParameter.rearLength = this.Length;
            PanelParameter.rearWidth = this.Width;
            PanelParameter.rearHeight = this.Height;
            PanelParameter.rearDistance = this.DistFromFrontObstruction;

            PanelParameter.leftLength = this.Length2;
            PanelParameter.leftWidth = this.Width2;
            PanelParameter.leftHeight = this.Height2;
            PanelParameter.leftDistance = this.DistFromCenterPinLeft;

            PanelParameter.rightLength = this.Length3;
            PanelParameter.rightWidth = this.Width3;
            PanelParameter.rightHeight = this.Height3;
            PanelParameter.rightDistance = this.DistFromCenterPinRight;

            return this.PanelParameter;
        }

        #region Custom
        public void SetObstructionTypes()
        {
            // Only the three flags are copied here. The parameter's dimension fields keep whatever
            // they last held from UpdateMenu or GetUpdatedParameter.
            PanelParameter.leftObstruction = this.LeftObstruction;
            PanelParameter.rightObstruction = this.RightObstruction;
            PanelParameter.rearObstruction = this.RearObstruction;
            StartCoroutine(SetObstructionAtEndOfFrame());
        }
        IEnumerator SetObstructionAtEndOfFrame()
        {
            // PanelParameter is read only after this wait, so any later changes to it in the same
            // frame are included in the post. Each SetObstructionTypes call starts its own
            // coroutine, so two toggles in one frame produce two posts.
            yield return new WaitForEndOfFrame();
            IXTELIXSingleton<CommLineOut>.Instance.PostMenuToServer(URILibrary.SetObstructionTypes(), PanelParameter);
        }
        #endregion

        #region Listening & Sending

        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
            // The base listeners are set up first. The three flag editors then use the toggle
            // variant, and the twelve float editors use the input-field variant.
            m_RearObstruction.transform.OnEndEditListenerToToggle(SetRearObstruction);
            m_LeftObstruction.transform.OnEndEditListenerToToggle(SetLeftObstruction);
            m_RightObstruction.transform.OnEndEditListenerToToggle(SetRightObstruction);

            m_Length.transform.OnEndEditListenerToIF(SetLength);
            m_Width.transform.OnEndEditListenerToIF(SetWidth);
            m_Height.transform.OnEndEditListenerToIF(SetHeight);

            m_DistFromFrontObstruction.transform.OnEndEditListenerToIF(SetDistFromFrontObstruction);

            m_Length2.transform.OnEndEditListenerToIF(SetLength2);
            m_Width2.transform.OnEndEditListenerToIF(SetWidth2);
            m_Height2.transform.OnEndEditListenerToIF(SetHeight2);

            m_DistFromCenterPinLeft.transform.OnEndEditListenerToIF(SetDistFromCenterPinLeft);

            m_Length3.transform.OnEndEditListenerToIF(SetLength3);
            m_Width3.transform.OnEndEditListenerToIF(SetWidth3);
            m_Height3.transform.OnEndEditListenerToIF(SetHeight3);

            m_DistFromCenterPinRight.transform.OnEndEditListenerToIF(SetDistFromCenterPinRight);
        }

        private void SetRearObstruction()
        {
            // The container follows the RearObstruction property as it stands when the handler
            // runs, and then the flags are posted. The left and right handlers below do the same
            // for their own groups.
            this.RearObstructionContainer.SetActive(this.RearObstruction);
            this.SetObstructionTypes();
        }
        private void SetLeftObstruction()
        {
            this.LeftObstructionContainer.SetActive(this.LeftObstruction);
            this.SetObstructionTypes();
        }
        private void SetRightObstruction()
        {
            this.RightObstructionContainer.SetActive(this.RightObstruction);
            this.SetObstructionTypes();
        }

        private void SetLength()
        {
            // All twelve numeric handlers make this same single call. Each editor has its own
            // named handler, but none of them does anything field-specific.
            SendUpdatesAtEndOfFrame();
        }
        private void SetWidth()
        {
            SendUpdatesAtEndOfFrame();
        }
        private void SetHeight()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetDistFromFrontObstruction()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetLength2()
        {
            SendUpdatesAtEndOfFrame();
        }
        private void SetWidth2()
        {
            SendUpdatesAtEndOfFrame();
        }
        private void SetHeight2()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetDistFromCenterPinLeft()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetLength3()
        {
            SendUpdatesAtEndOfFrame();
        }
        private void SetWidth3()
        {
            SendUpdatesAtEndOfFrame();
        }
        private void SetHeight3()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetDistFromCenterPinRight()
        {
            SendUpdatesAtEndOfFrame();
        }
        #endregion

        public void LaunchCraneSearchTutorial()
        {
            // Appends a fixed tutorial path to URILibrary.GetRemoteHost and passes the result to
            // Application.OpenURL, which hands it to the platform to open. Nothing in this class
            // calls this public method.
            string craneSearchURL = URILibrary.GetRemoteHost() + @"/Tutorials/tutCraneSearch.aspx";
            Application.OpenURL(craneSearchURL);
        }
    }
}
