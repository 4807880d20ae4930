/*
 * Holds ten crane part colors, each as a public Color property with a private backing field and a
 * serialized ColorEditor assigned in the Inspector. CreateProperties binds each editor to its
 * property through BHPropertyUtil, with a localization key and a label. SetupInputFieldListeners
 * then hooks each editor's end-edit event to the Set method of the same name. Init runs these in a
 * fixed order: base setup, bindings, listeners, and finally ClearPanel. The remaining overrides
 * only pass through to PanelManager.
 */
using Battlehub.RTCommon;
using Battlehub.UIControls;
using Battlehub.Utils;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// The controller class for the Corporate Colors Feature tab within Customize within the quick actions panel.
    /// </summary>
    public class _3DLPCraneColorsPanelManager : PanelManager
    {
        /// <summary>
        /// Dropdown enums
        /// </summary>
        public enum SampleDropDownEnums
        {
            ITEM1,
            ITEM2,
            ITEM3,
        }

        /// <summary>
        /// Each serialized ColorEditor is paired with the private Color field below it and is bound
        /// to the matching public property in CreateProperties; if an editor is left unassigned,
        /// SetupInputFieldListeners throws when it reads that editor's transform.
        /// </summary>
        [SerializeField] private ColorEditor m_Crane;
        /// <summary>
        /// Backing store returned by the Crane getter; in the code shown, it is written only
        /// through the Crane setter.
        /// </summary>
        private Color crane;

        [SerializeField] private ColorEditor m_CraneTrimColor;
        private Color craneTrimColor;

        [SerializeField] private ColorEditor m_Upperworks;
        private Color upperworks;

        [SerializeField] private ColorEditor m_UpperworksTrim;
        private Color upperworksTrim;

        [SerializeField] private ColorEditor m_Counterweight;
        private Color counterweight;

        [SerializeField] private ColorEditor m_Carrier;
        private Color carrier;

        [SerializeField] private ColorEditor m_Outriggers;
        private Color outriggers;

        [SerializeField] private ColorEditor m_BoomSections;
        private Color boomSections;

        [SerializeField] private ColorEditor m_Lattice;
        private Color lattice;

        /// <summary>
        /// The default color editor follows the same editor and backing-field pairing as the nine
        /// part-specific colors above it.
        /// </summary>
        [SerializeField] private ColorEditor m_DefaultColor;
        private Color defaultColor;

        /// <summary>
        /// The setter stores the value first and then calls SetCrane, so the field already holds
        /// the new color when SetCrane runs; the nine properties below repeat this store-then-call
        /// pattern with their own fields and Set methods.
        /// </summary>
        public Color Crane
        {
            get { return crane; }
            set
            {
                crane = value;
                SetCrane();
            }
        }
        public Color CraneTrimColor
        {
            get { return craneTrimColor; }
            set
            {
                craneTrimColor = value;
                SetCraneTrimColor();
            }
        }
        public Color Upperworks
        {
            get { return upperworks; }
            set
            {
                upperworks = value;
                SetUpperworks();
            }
        }
        public Color UpperworksTrim
        {
            get { return upperworksTrim; }
            set
            {
                upperworksTrim = value;
                SetUpperworksTrim();
            }
        }
        public Color Counterweight
        {
            get { return counterweight; }
            set
            {
                counterweight = value;
                SetCounterweight();
            }
        }
        public Color Carrier
        {
            get { return carrier; }
            set
            {
                carrier = value;
                SetCarrier();
            }
        }
        public Color Outriggers
        {
            get { return outriggers; }
            set
            {
                outriggers = value;
                SetOutriggers();
            }
        }
        public Color BoomSections
        {
            get { return boomSections; }
            set
            {
                boomSections = value;
                SetBoomSections();
            }
        }
        public Color Lattice
        {
            get { return lattice; }
            set
            {
                lattice = value;
                SetLattice();
            }
        }
        /// <summary>
        /// DefaultColor is bound and listened to exactly like the part colors, so it goes through
        /// the same setter path.
        /// </summary>
        public Color DefaultColor
        {
            get { return defaultColor; }
            set
            {
                defaultColor = value;
                SetDefaultColor();
            }
        }

        /// <summary>
        /// Creates properties based on information available in this class.
        /// Overrides the parent class method.
        /// </summary>
        public override void CreateProperties()
        {
            // The base call runs before the ten bindings, so whatever the parent class creates
            // exists before this panel adds its color properties.
            base.CreateProperties();
            // Each call passes an editor, this instance as the target, the property selected
            // through a Strong.PropertyInfo lambda, the localization object, an ID key and a
            // display label; for example, m_Crane is bound to Crane with key
            // "ID_RTEditor_3DLPCraneColorsPanelManager_Crane" and label "Crane:". Adding an
            // eleventh color means adding an editor field, a backing field, a property, a line
            // here and a listener line in SetupInputFieldListeners.
            BHPropertyUtil.CreateProperty(m_Crane, this, Strong.PropertyInfo((_3DLPCraneColorsPanelManager x) => x.Crane, null), m_localization, "ID_RTEditor_3DLPCraneColorsPanelManager_Crane", "Crane:");
            BHPropertyUtil.CreateProperty(m_CraneTrimColor, this, Strong.PropertyInfo((_3DLPCraneColorsPanelManager x) => x.CraneTrimColor, null), m_localization, "ID_RTEditor_3DLPCraneColorsPanelManager_CraneTrimColor", "Crane Trim Color:");
            BHPropertyUtil.CreateProperty(m_Upperworks, this, Strong.PropertyInfo((_3DLPCraneColorsPanelManager x) => x.Upperworks, null), m_localization, "ID_RTEditor_3DLPCraneColorsPanelManager_Upperworks", "Upperworks:");
            BHPropertyUtil.CreateProperty(m_UpperworksTrim, this, Strong.PropertyInfo((_3DLPCraneColorsPanelManager x) => x.UpperworksTrim, null), m_localization, "ID_RTEditor_3DLPCraneColorsPanelManager_UpperworksTrim", "Upperworks Trim:");
            BHPropertyUtil.CreateProperty(m_Counterweight, this, Strong.PropertyInfo((_3DLPCraneColorsPanelManager x) => x.Counterweight, null), m_localization, "ID_RTEditor_3DLPCraneColorsPanelManager_Counterweight", "Counterweight:");
            BHPropertyUtil.CreateProperty(m_Carrier, this, Strong.PropertyInfo((_3DLPCraneColorsPanelManager x) => x.Carrier, null), m_localization, "ID_RTEditor_3DLPCraneColorsPanelManager_Carrier", "Carrier:");
            BHPropertyUtil.CreateProperty(m_Outriggers, this, Strong.PropertyInfo((_3DLPCraneColorsPanelManager x) => x.Outriggers, null), m_localization, "ID_RTEditor_3DLPCraneColorsPanelManager_Outriggers", "Outriggers:");
            BHPropertyUtil.CreateProperty(m_BoomSections, this, Strong.PropertyInfo((_3DLPCraneColorsPanelManager x) => x.BoomSections, null), m_localization, "ID_RTEditor_3DLPCraneColorsPanelManager_BoomSections", "Boom Sections:");
            BHPropertyUtil.CreateProperty(m_Lattice, this, Strong.PropertyInfo((_3DLPCraneColorsPanelManager x) => x.Lattice, null), m_localization, "ID_RTEditor_3DLPCraneColorsPanelManager_Lattice", "Lattice:");
            BHPropertyUtil.CreateProperty(m_DefaultColor, this, Strong.PropertyInfo((_3DLPCraneColorsPanelManager x) => x.DefaultColor, null), m_localization, "ID_RTEditor_3DLPCraneColorsPanelManager_DefaultColor", "Default Color:");
        }
        /// <summary>
        /// Initial setup method.  Called to get things setup before running.
        /// Overrides parent class method.
        /// </summary>
        public override void Init()
        {
            // The order is base setup, then property bindings, then listeners, and ClearPanel
            // last, so the panel starts cleared once its editors are bound and wired.
            base.Init();
            CreateProperties();
            SetupInputFieldListeners();
            // ClearPanel is the final step, so any clearing the base class does applies after the
            // editors are bound and wired.
            ClearPanel();
        }

        /// <summary>
        /// To be executed when panel or scene is destroyed.
        /// Overrides the parent class method.
        /// </summary>
        public override void OnDestroy()
        {
        }

        /// <summary>
        /// Clears the panel of all data to be shown.
        /// Overrides the parent class method.
        /// </summary>
        public override void ClearPanel()
        {
            // Only the base clearing runs; nothing here resets the ten color fields.
            base.ClearPanel();
        }

        /// <summary>
        /// Updates the panel based on the object passed in.  This represents the selected object.
        /// Overrides the parent class method.
        /// </summary>
        /// <param name="_objectDataDisplay"></param>
        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            // Passes the selected object's data to PanelManager; nothing here reads it into the
            // color properties.
            base.UpdatePanel(_objectDataDisplay);
        }

        /// <summary>
        /// Updates editors which are currently active.
        /// Overrides the parent class UpdateActiveEditors method.
        /// </summary>
        public override void UpdateActiveEditors()
        {
            // Delegates entirely to the parent implementation.
            base.UpdateActiveEditors();
        }

        /// <summary>
        /// Updates the editor values based on the selected object
        /// Overrides the parent class UpdateEditorValues method.
        /// </summary>
        /// <param name="bTransformOnly">OPTIONAL: bool = False</param>
        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            // bTransformOnly is forwarded unchanged, so its default of false also applies when
            // callers omit it.
            base.UpdateEditorValues(bTransformOnly);
        }

        /// <summary>
        /// Sets up the input field listeners
        /// Overrides the parent class method.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            // Base listeners are registered first, then one end-edit callback per color editor;
            // each callback is a parameterless Set method, so the handler is not given the edited
            // value.
            base.SetupInputFieldListeners();
            // OnEndEditListenerToIF is applied to the editor's transform and given the method that
            // matches the property the editor is bound to, so Crane's editor calls SetCrane.
            m_Crane.transform.OnEndEditListenerToIF(SetCrane);
            m_CraneTrimColor.transform.OnEndEditListenerToIF(SetCraneTrimColor);
            m_Upperworks.transform.OnEndEditListenerToIF(SetUpperworks);
            m_UpperworksTrim.transform.OnEndEditListenerToIF(SetUpperworksTrim);
            m_Counterweight.transform.OnEndEditListenerToIF(SetCounterweight);
            m_Carrier.transform.OnEndEditListenerToIF(SetCarrier);
            m_Outriggers.transform.OnEndEditListenerToIF(SetOutriggers);
            m_BoomSections.transform.OnEndEditListenerToIF(SetBoomSections);
            m_Lattice.transform.OnEndEditListenerToIF(SetLattice);
            // The default color editor is wired last, in the same order as the field declarations.
            m_DefaultColor.transform.OnEndEditListenerToIF(SetDefaultColor);
        }

        /// <summary>
        /// SetCrane is reached from two places: the Crane setter after it stores the value, and the
        /// end-edit listener on m_Crane registered in SetupInputFieldListeners.
        /// </summary>
        private void SetCrane()
        {

        }
        private void SetCraneTrimColor()
        {

        }
        private void SetUpperworks()
        {

        }
        private void SetUpperworksTrim()
        {

        }
        private void SetCounterweight()
        {

        }
        private void SetCarrier()
        {

        }
        private void SetOutriggers()
        {

        }
        private void SetBoomSections()
        {

        }
        private void SetLattice()
        {

        }
        /// <summary>
        /// Like the other Set methods, SetDefaultColor is called both from the DefaultColor setter
        /// and from m_DefaultColor's end-edit listener.
        /// </summary>
        private void SetDefaultColor()
        {

        }
    }
}
