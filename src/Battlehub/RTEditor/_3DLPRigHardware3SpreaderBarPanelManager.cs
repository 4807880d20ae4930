/*
 * Holds the editable values of a rigging setup: hook, slings, spreader bar and load. Each value is
 * paired with an editor widget that is set in the Unity Inspector. Init calls base Init, then
 * CreateProperties, then SetupInputFieldListeners, then ClearPanel. CreateProperties binds every
 * editor to its property through BHPropertyUtil, passing a localization key and a label.
 * SetupInputFieldListeners attaches an end-edit callback to each editor's transform. The clear and
 * update overrides add nothing and only call PanelManager.
 */
using UnityEngine;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// Every value here follows the same three-part pattern: a serialized editor reference, a
    /// private backing field and a public property. The property only reads and writes the backing
    /// field. All editor references must be assigned in the Inspector before Init runs, because
    /// SetupInputFieldListeners reads .transform on each one.
    /// </summary>
    public class _3DLPRigHardware3SpreaderBarPanelManager : PanelManager
    {
        #region CreateProperties
        /// <summary>
        /// Members have the default underlying values 0 to 6 in declaration order, so Hook is 0 and
        /// Load is 6. The editor shows them in this order.
        /// </summary>
        public enum SampleDropDownEnums1
        {
            Hook, UpperSlings, UpperSpreaderBar, MiddleSlings, LowerSpreaderBar, LowerSlings, Load
        }
        /// <summary>
        /// Unity serializes this private field because of [SerializeField], so it is filled in the
        /// Inspector. The backing field below has no attribute and is private, so Unity does not
        /// serialize it, and it resets to its default on each load.
        /// </summary>
        [SerializeField] EnumEditor m_RiggingLegEditor;
        /// <summary>
        /// An enum field defaults to the member with value 0, Hook, until the property setter
        /// writes to it.
        /// </summary>
        SampleDropDownEnums1 riggingLegEditor;
        /// <summary>
        /// The setter stores any value with no range check. It does not touch m_RiggingLegEditor,
        /// so a value assigned in code reaches the widget only through the binding made in
        /// CreateProperties.
        /// </summary>
        public SampleDropDownEnums1 RiggingLegEditor
        {
            get { return riggingLegEditor; }
            set {riggingLegEditor = value; }
        }
        /// <summary>
        /// A StringEditor is paired with a string property. The StringEditor fields below follow
        /// the same pairing.
        /// </summary>
        [SerializeField] StringEditor m_PartsOfLine;
        /// <summary>
        /// A string field starts as null, not as an empty string, until something assigns it.
        /// </summary>
        string partsOfLine;
        public string PartsOfLine
        {
            get { return partsOfLine; }
            set {partsOfLine = value; }
        }
        /// <summary>
        /// FloatEditor fields are bound to float properties. The backing float starts at 0, and the
        /// setter accepts negatives, NaN and infinities without a check.
        /// </summary>
        [SerializeField] FloatEditor m_HookHeight;
        float hookHeight;
        public float HookHeight
        {
            get { return hookHeight; }
            set {hookHeight = value; }
        }
        [SerializeField] FloatEditor m_HeadacheRadius;
        float headacheRadius;
        public float HeadacheRadius
        {
            get { return headacheRadius; }
            set {headacheRadius = value; }
        }
        [SerializeField] FloatEditor m_HeadacheY;
        float headacheY;
        public float HeadacheY
        {
            get { return headacheY; }
            set {headacheY = value; }
        }
        [SerializeField] FloatEditor m_HoistLineWeight;
        float hoistLineWeight;
        public float HoistLineWeight
        {
            get { return hoistLineWeight; }
            set {hoistLineWeight = value; }
        }
        [SerializeField] FloatEditor m_BlockWeight;
        float blockWeight;
        public float BlockWeight
        {
            get { return blockWeight; }
            set {blockWeight = value; }
        }
        [SerializeField] FloatEditor m_LinePull;
        float linePull;
        public float LinePull
        {
            get { return linePull; }
            set {linePull = value; }
        }
        [SerializeField] StringEditor m_HookName;
        string hookName;
        public string HookName
        {
            get { return hookName; }
            set {hookName = value; }
        }
        [SerializeField] FloatEditor m_Size;
        float size;
        public float Size
        {
            get { return size; }
            set {size = value; }
        }
        [SerializeField] FloatEditor m_Weight;
        float weight;
        public float Weight
        {
            get { return weight; }
            set {weight = value; }
        }
        [SerializeField] FloatEditor m_Capacity;
        float capacity;
        public float Capacity
        {
            get { return capacity; }
            set {capacity = value; }
        }
        /// <summary>
        /// This enum has the same four members as SampleDropDownEnums3 and SampleDropDownEnums4,
        /// but each is a separate type. A value of one cannot be assigned to another without an
        /// explicit cast, even though Hook is 0 in all three.
        /// </summary>
        public enum SampleDropDownEnums2
        {
            Hook, LiftingLug, Link, Shackle
        }
        /// <summary>
        /// In the Below, Above-Sling, Below-Sling, Above-Spreader, Below-Spreader and Above-Load
        /// groups, slot 1 always uses SampleDropDownEnums2, slot 2 uses SampleDropDownEnums3 and
        /// slot 3 uses SampleDropDownEnums4. Keep that mapping when adding a slot.
        /// </summary>
        [SerializeField] EnumEditor m_AddObjectBelow1;
        SampleDropDownEnums2 addObjectBelow1;
        public SampleDropDownEnums2 AddObjectBelow1
        {
            get { return addObjectBelow1; }
            set {addObjectBelow1 = value; }
        }
        /// <summary>
        /// Same members and values as SampleDropDownEnums2 (Hook 0 to Shackle 3). It is used only
        /// by the second slot of each Above/Below group.
        /// </summary>
        public enum SampleDropDownEnums3
        {
            Hook, LiftingLug, Link, Shackle
        }
        [SerializeField] EnumEditor m_AddObjectBelow2;
        SampleDropDownEnums3 addObjectBelow2;
        public SampleDropDownEnums3 AddObjectBelow2
        {
            get { return addObjectBelow2; }
            set {addObjectBelow2 = value; }
        }
        /// <summary>
        /// Same members and values as SampleDropDownEnums2. It is used only by the third slot of
        /// each Above/Below group.
        /// </summary>
        public enum SampleDropDownEnums4
        {
            Hook, LiftingLug, Link, Shackle
        }
        [SerializeField] EnumEditor m_AddObjectBelow3;
        SampleDropDownEnums4 addObjectBelow3;
        public SampleDropDownEnums4 AddObjectBelow3
        {
            get { return addObjectBelow3; }
            set {addObjectBelow3 = value; }
        }
        /// <summary>
        /// Four members with values 0 to 3. All four supporting-legs properties (plain, Sling,
        /// Spreader, Load) share this one type, so their values can be copied between them
        /// directly.
        /// </summary>
        public enum SampleDropDownEnums5
        {
            ITEM1, ITEM2, ITEM3, ITEM4
        }
        /// <summary>
        /// This supporting-legs value starts at ITEM1, value 0, like the Sling, Spreader and Load
        /// variants.
        /// </summary>
        [SerializeField] EnumEditor m_SupportingLegs;
        SampleDropDownEnums5 supportingLegs;
        public SampleDropDownEnums5 SupportingLegs
        {
            get { return supportingLegs; }
            set {supportingLegs = value; }
        }
        /// <summary>
        /// The sling group reuses the dropdown enum types declared for the first Below group rather
        /// than declaring new ones.
        /// </summary>
        [SerializeField] EnumEditor m_AddObjectAbove1Sling;
        SampleDropDownEnums2 addObjectAbove1Sling;
        public SampleDropDownEnums2 AddObjectAbove1Sling
        {
            get { return addObjectAbove1Sling; }
            set {addObjectAbove1Sling = value; }
        }
        [SerializeField] EnumEditor m_AddObjectAbove2Sling;
        SampleDropDownEnums3 addObjectAbove2Sling;
        public SampleDropDownEnums3 AddObjectAbove2Sling
        {
            get { return addObjectAbove2Sling; }
            set {addObjectAbove2Sling = value; }
        }
        [SerializeField] EnumEditor m_AddObjectAbove3Sling;
        SampleDropDownEnums4 addObjectAbove3Sling;
        public SampleDropDownEnums4 AddObjectAbove3Sling
        {
            get { return addObjectAbove3Sling; }
            set {addObjectAbove3Sling = value; }
        }
        /// <summary>
        /// Only two members, ITEM1 = 0 and ITEM2 = 1, so a cast from any other integer produces a
        /// value that has no name in this enum.
        /// </summary>
        public enum SampleDropDownEnums6
        {
            ITEM1, ITEM2
        }
        [SerializeField] EnumEditor m_ChooseSlingType;
        SampleDropDownEnums6 chooseSlingType;
        public SampleDropDownEnums6 ChooseSlingType
        {
            get { return chooseSlingType; }
            set {chooseSlingType = value; }
        }
        /// <summary>
        /// The hook, sling and spreader bar each keep their own name string. All three get the same
        /// "Name:" label in CreateProperties, but each has a different localization key.
        /// </summary>
        [SerializeField] StringEditor m_SlingName;
        string slingName;
        public string SlingName
        {
            get { return slingName; }
            set {slingName = value; }
        }
        /// <summary>
        /// Diameter is bound to m_Diameter in CreateProperties.
        /// </summary>
        [SerializeField] FloatEditor m_Diameter;
        float diameter;
        public float Diameter
        {
            get { return diameter; }
            set { diameter = value; }
        }
        /// <summary>
        /// Sling weight and capacity are kept apart from the hook's Weight and Capacity, so editing
        /// one group does not change the other.
        /// </summary>
        [SerializeField] FloatEditor m_SlingWeight;
        float slingWeight;
        public float SlingWeight
        {
            get { return slingWeight; }
            set {slingWeight = value; }
        }
        [SerializeField] FloatEditor m_SlingCapacity;
        float slingCapacity;
        public float SlingCapacity
        {
            get { return slingCapacity; }
            set {slingCapacity = value; }
        }
        [SerializeField] EnumEditor m_AddObjectBelow1Sling;
        SampleDropDownEnums2 addObjectBelow1Sling;
        public SampleDropDownEnums2 AddObjectBelow1Sling
        {
            get { return addObjectBelow1Sling; }
            set {addObjectBelow1Sling = value; }
        }
        [SerializeField] EnumEditor m_AddObjectBelow2Sling;
        SampleDropDownEnums3 addObjectBelow2Sling;
        public SampleDropDownEnums3 AddObjectBelow2Sling
        {
            get { return addObjectBelow2Sling; }
            set {addObjectBelow2Sling = value; }
        }
        [SerializeField] EnumEditor m_AddObjectBelow3Sling;
        SampleDropDownEnums4 addObjectBelow3Sling;
        public SampleDropDownEnums4 AddObjectBelow3Sling
        {
            get { return addObjectBelow3Sling; }
            set {addObjectBelow3Sling = value; }
        }
        [SerializeField] EnumEditor m_SupportingLegsSling;
        SampleDropDownEnums5 supportingLegsSling;
        public SampleDropDownEnums5 SupportingLegsSling
        {
            get { return supportingLegsSling; }
            set {supportingLegsSling = value; }
        }
        [SerializeField] FloatEditor m_UpperLegLength;
        float upperLegLength;
        public float UpperLegLength
        {
            get { return upperLegLength; }
            set {upperLegLength = value; }
        }
        [SerializeField] FloatEditor m_UpperLegHeight;
        float upperLegHeight;
        public float UpperLegHeight
        {
            get { return upperLegHeight; }
            set {upperLegHeight = value; }
        }
        /// <summary>
        /// An IntEditor is paired with an int property. Like the float editors, it is wired to its
        /// end-edit callback through OnEndEditListenerToIF rather than the enum variant.
        /// </summary>
        [SerializeField] IntEditor m_UpperSlingAngle;
        /// <summary>
        /// This starts at 0, and the setter stores any int, negative values included.
        /// </summary>
        int upperSlingAngle;
        public int UpperSlingAngle
        {
            get { return upperSlingAngle; }
            set {upperSlingAngle = value; }
        }
        [SerializeField] FloatEditor m_MiddleLegLength;
        float middleLegLength;
        public float MiddleLegLength
        {
            get { return middleLegLength; }
            set {middleLegLength = value; }
        }
        [SerializeField] FloatEditor m_MiddleLegHeight;
        float middleLegHeight;
        public float MiddleLegHeight
        {
            get { return middleLegHeight; }
            set {middleLegHeight = value; }
        }
        [SerializeField] IntEditor m_MiddleSlingAngle;
        int middleSlingAngle;
        public int MiddleSlingAngle
        {
            get { return middleSlingAngle; }
            set {middleSlingAngle = value; }
        }
        [SerializeField] FloatEditor m_LowerLegLength;
        float lowerLegLength;
        public float LowerLegLength
        {
            get { return lowerLegLength; }
            set {lowerLegLength = value; }
        }
        [SerializeField] FloatEditor m_LowerLegHeight;
        float lowerLegHeight;
        public float LowerLegHeight
        {
            get { return lowerLegHeight; }
            set {lowerLegHeight = value; }
        }
        [SerializeField] IntEditor m_LowerSlingAngle;
        int lowerSlingAngle;
        public int LowerSlingAngle
        {
            get { return lowerSlingAngle; }
            set {lowerSlingAngle = value; }
        }
        /// <summary>
        /// The spreader group reuses the same three per-slot enum types as the Sling group.
        /// </summary>
        [SerializeField] EnumEditor m_AddObjectAbove1Spreader;
        SampleDropDownEnums2 addObjectAbove1Spreader;
        public SampleDropDownEnums2 AddObjectAbove1Spreader
        {
            get { return addObjectAbove1Spreader; }
            set {addObjectAbove1Spreader = value; }
        }
        [SerializeField] EnumEditor m_AddObjectAbove2Spreader;
        SampleDropDownEnums3 addObjectAbove2Spreader;
        public SampleDropDownEnums3 AddObjectAbove2Spreader
        {
            get { return addObjectAbove2Spreader; }
            set {addObjectAbove2Spreader = value; }
        }
        [SerializeField] EnumEditor m_AddObjectAbove3Spreader;
        SampleDropDownEnums4 addObjectAbove3Spreader;
        public SampleDropDownEnums4 AddObjectAbove3Spreader
        {
            get { return addObjectAbove3Spreader; }
            set {addObjectAbove3Spreader = value; }
        }
        [SerializeField] StringEditor m_SpreaderBarName;
        string spreaderBarName;
        public string SpreaderBarName
        {
            get { return spreaderBarName; }
            set {spreaderBarName = value; }
        }
        /// <summary>
        /// The spreader bar's length, width, height, hole spacings and vertical hole distances are
        /// all independent floats. Nothing in this class derives one from another.
        /// </summary>
        [SerializeField] FloatEditor m_SpreaderBarLength;
        float spreaderBarLength;
        public float SpreaderBarLength
        {
            get { return spreaderBarLength; }
            set {spreaderBarLength = value; }
        }
        [SerializeField] FloatEditor m_SpreaderBarWidth;
        float spreaderBarWidth;
        public float SpreaderBarWidth
        {
            get { return spreaderBarWidth; }
            set {spreaderBarWidth = value; }
        }
        [SerializeField] FloatEditor m_SpreaderBarHeight;
        float spreaderBarHeight;
        public float SpreaderBarHeight
        {
            get { return spreaderBarHeight; }
            set {spreaderBarHeight = value; }
        }
        [SerializeField] FloatEditor m_DistBetweenUpperHoles;
        float distBetweenUpperHoles;
        public float DistBetweenUpperHoles
        {
            get { return distBetweenUpperHoles; }
            set {distBetweenUpperHoles = value; }
        }
        [SerializeField] FloatEditor m_DistBetweenLowerHoles;
        float distBetweenLowerHoles;
        public float DistBetweenLowerHoles
        {
            get { return distBetweenLowerHoles; }
            set {distBetweenLowerHoles = value; }
        }
        [SerializeField] FloatEditor m_YDistToUpperHoles;
        float yDistToUpperHoles;
        public float YDistToUpperHoles
        {
            get { return yDistToUpperHoles; }
            set {yDistToUpperHoles = value; }
        }
        [SerializeField] FloatEditor m_YDistToLowerHoles;
        float yDistToLowerHoles;
        public float YDistToLowerHoles
        {
            get { return yDistToLowerHoles; }
            set {yDistToLowerHoles = value; }
        }
        [SerializeField] FloatEditor m_SpreaderBarWeight;
        float spreaderBarWeight;
        public float SpreaderBarWeight
        {
            get { return spreaderBarWeight; }
            set {spreaderBarWeight = value; }
        }
        [SerializeField] FloatEditor m_SpreaderBarCapacity;
        float spreaderBarCapacity;
        public float SpreaderBarCapacity
        {
            get { return spreaderBarCapacity; }
            set {spreaderBarCapacity = value; }
        }
        [SerializeField] EnumEditor m_AddObjectBelow1Spreader;
        SampleDropDownEnums2 addObjectBelow1Spreader;
        public SampleDropDownEnums2 AddObjectBelow1Spreader
        {
            get { return addObjectBelow1Spreader; }
            set {addObjectBelow1Spreader = value; }
        }
        [SerializeField] EnumEditor m_AddObjectBelow2Spreader;
        SampleDropDownEnums3 addObjectBelow2Spreader;
        public SampleDropDownEnums3 AddObjectBelow2Spreader
        {
            get { return addObjectBelow2Spreader; }
            set {addObjectBelow2Spreader = value; }
        }
        [SerializeField] EnumEditor m_AddObjectBelow3Spreader;
        SampleDropDownEnums4 addObjectBelow3Spreader;
        public SampleDropDownEnums4 AddObjectBelow3Spreader
        {
            get { return addObjectBelow3Spreader; }
            set {addObjectBelow3Spreader = value; }
        }
        [SerializeField] EnumEditor m_SupportingLegsSpreader;
        SampleDropDownEnums5 supportingLegsSpreader;
        public SampleDropDownEnums5 SupportingLegsSpreader
        {
            get { return supportingLegsSpreader; }
            set {supportingLegsSpreader = value; }
        }
        /// <summary>
        /// The load group has only Above slots and no Below slots, unlike the Sling and Spreader
        /// groups.
        /// </summary>
        [SerializeField] EnumEditor m_AddObjectAbove1Load;
        SampleDropDownEnums2 addObjectAbove1Load;
        public SampleDropDownEnums2 AddObjectAbove1Load
        {
            get { return addObjectAbove1Load; }
            set {addObjectAbove1Load = value; }
        }
        [SerializeField] EnumEditor m_AddObjectAbove2Load;
        SampleDropDownEnums3 addObjectAbove2Load;
        public SampleDropDownEnums3 AddObjectAbove2Load
        {
            get { return addObjectAbove2Load; }
            set {addObjectAbove2Load = value; }
        }
        [SerializeField] EnumEditor m_AddObjectAbove3Load;
        SampleDropDownEnums4 addObjectAbove3Load;
        public SampleDropDownEnums4 AddObjectAbove3Load
        {
            get { return addObjectAbove3Load; }
            set {addObjectAbove3Load = value; }
        }
        /// <summary>
        /// The three center-of-gravity components are stored as separate floats, not as a Vector3,
        /// so each has its own FloatEditor.
        /// </summary>
        [SerializeField] FloatEditor m_CogX;
        float cogX;
        public float CogX
        {
            get { return cogX; }
            set {cogX = value; }
        }
        [SerializeField] FloatEditor m_CogY;
        float cogY;
        public float CogY
        {
            get { return cogY; }
            set {cogY = value; }
        }
        [SerializeField] FloatEditor m_CogZ;
        float cogZ;
        public float CogZ
        {
            get { return cogZ; }
            set {cogZ = value; }
        }
        [SerializeField] EnumEditor m_SupportingLegsLoad;
        SampleDropDownEnums5 supportingLegsLoad;
        public SampleDropDownEnums5 SupportingLegsLoad
        {
            get { return supportingLegsLoad; }
            set {supportingLegsLoad = value; }
        }
        /// <summary>
        /// Binds each serialized editor to the property of the same name. Bindings are made in the
        /// order the properties are declared, and that order is the one set up here. Call it only
        /// after base.CreateProperties, and before SetupInputFieldListeners in Init.
        /// </summary>
        public override void CreateProperties()
        {
            // The base bindings are created first, so PanelManager's own properties come before
            // this panel's.
            base.CreateProperties();
            // Each call passes the editor, this panel as the target, a lambda whose parameter is
            // inferred as this panel type from `this`, the shared m_localization, a localization
            // key and a label text.
            BHPropertyUtil.CreateProperty(m_RiggingLegEditor, this, (x) => x.RiggingLegEditor, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_RiggingLegEditor", "Rigging Leg:");
            BHPropertyUtil.CreateProperty(m_PartsOfLine, this, (x) => x.PartsOfLine, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_PartsOfLine", "Parts of Line:");
            BHPropertyUtil.CreateProperty(m_HookHeight, this, (x) => x.HookHeight, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_HookHeight", "Hook Height:");
            BHPropertyUtil.CreateProperty(m_HeadacheRadius, this, (x) => x.HeadacheRadius, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_HeadacheRadius", "Headache Radius:");
            BHPropertyUtil.CreateProperty(m_HeadacheY, this, (x) => x.HeadacheY, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_HeadacheY", "Headache Y:");
            BHPropertyUtil.CreateProperty(m_HoistLineWeight, this, (x) => x.HoistLineWeight, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_HoistLineWeight", "Hoist Line Weight:");
            BHPropertyUtil.CreateProperty(m_BlockWeight, this, (x) => x.BlockWeight, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_BlockWeight", "Block Weight:");
            BHPropertyUtil.CreateProperty(m_LinePull, this, (x) => x.LinePull, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_LinePull", "Line Pull:");
            BHPropertyUtil.CreateProperty(m_HookName, this, (x) => x.HookName, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_HookName", "Name:");
            BHPropertyUtil.CreateProperty(m_Size, this, (x) => x.Size, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_Size", "Size:");
            BHPropertyUtil.CreateProperty(m_Weight, this, (x) => x.Weight, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_Weight", "Weight:");
            BHPropertyUtil.CreateProperty(m_Capacity, this, (x) => x.Capacity, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_Capacity", "Capacity:");
            // The three Below slots share the label "Add Object Below:". Only their localization
            // keys differ, so the keys are what tell them apart.
            BHPropertyUtil.CreateProperty(m_AddObjectBelow1, this, (x) => x.AddObjectBelow1, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_AddObjectBelow1", "Add Object Below:");
            BHPropertyUtil.CreateProperty(m_AddObjectBelow2, this, (x) => x.AddObjectBelow2, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_AddObjectBelow2", "Add Object Below:");
            BHPropertyUtil.CreateProperty(m_AddObjectBelow3, this, (x) => x.AddObjectBelow3, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_AddObjectBelow3", "Add Object Below:");
            BHPropertyUtil.CreateProperty(m_SupportingLegs, this, (x) => x.SupportingLegs, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_SupportingLegs", "Supporting Legs:");
            // The Above slots likewise share the label "Add Object Above:" with distinct keys per
            // slot and group.
            BHPropertyUtil.CreateProperty(m_AddObjectAbove1Sling, this, (x) => x.AddObjectAbove1Sling, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_AddObjectAbove1Sling", "Add Object Above:");
            BHPropertyUtil.CreateProperty(m_AddObjectAbove2Sling, this, (x) => x.AddObjectAbove2Sling, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_AddObjectAbove2Sling", "Add Object Above:");
            BHPropertyUtil.CreateProperty(m_AddObjectAbove3Sling, this, (x) => x.AddObjectAbove3Sling, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_AddObjectAbove3Sling", "Add Object Above:");
            BHPropertyUtil.CreateProperty(m_ChooseSlingType, this, (x) => x.ChooseSlingType, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_ChooseSlingType", "Choose Sling Type:");
            BHPropertyUtil.CreateProperty(m_SlingName, this, (x) => x.SlingName, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_SlingName", "Name:");
            BHPropertyUtil.CreateProperty(m_Diameter, this, (x) => x.Diameter, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_Diameter", "Diameter:");
            BHPropertyUtil.CreateProperty(m_SlingWeight, this, (x) => x.SlingWeight, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_SlingWeight", "Weight:");
            BHPropertyUtil.CreateProperty(m_SlingCapacity, this, (x) => x.SlingCapacity, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_SlingCapacity", "Capacity:");
            BHPropertyUtil.CreateProperty(m_AddObjectBelow1Sling, this, (x) => x.AddObjectBelow1Sling, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_AddObjectBelow1Sling", "Add Object Below:");
            BHPropertyUtil.CreateProperty(m_AddObjectBelow2Sling, this, (x) => x.AddObjectBelow2Sling, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_AddObjectBelow2Sling", "Add Object Below:");
            BHPropertyUtil.CreateProperty(m_AddObjectBelow3Sling, this, (x) => x.AddObjectBelow3Sling, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_AddObjectBelow3Sling", "Add Object Below:");
            BHPropertyUtil.CreateProperty(m_SupportingLegsSling, this, (x) => x.SupportingLegsSling, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_SupportingLegsSling", "Supporting Legs:");
            // These leg and angle labels are given without spaces, exactly as the strings read.
            BHPropertyUtil.CreateProperty(m_UpperLegLength, this, (x) => x.UpperLegLength, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_UpperLegLength", "UpperLegLength:");
            BHPropertyUtil.CreateProperty(m_UpperLegHeight, this, (x) => x.UpperLegHeight, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_UpperLegHeight", "UpperLegHeight:");
            // An IntEditor bound to an int property; the lambda's return type must match the
            // editor type's value type for the call to compile against the right overload.
            BHPropertyUtil.CreateProperty(m_UpperSlingAngle, this, (x) => x.UpperSlingAngle, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_UpperSlingAngle", "UpperSlingAngle:");
            BHPropertyUtil.CreateProperty(m_MiddleLegLength, this, (x) => x.MiddleLegLength, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_MiddleLegLength", "MiddleLegLength:");
            BHPropertyUtil.CreateProperty(m_MiddleLegHeight, this, (x) => x.MiddleLegHeight, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_MiddleLegHeight", "MiddleLegHeight:");
            BHPropertyUtil.CreateProperty(m_MiddleSlingAngle, this, (x) => x.MiddleSlingAngle, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_MiddleSlingAngle", "MiddleSlingAngle:");
            BHPropertyUtil.CreateProperty(m_LowerLegLength, this, (x) => x.LowerLegLength, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_LowerLegLength", "LowerLegLength:");
            BHPropertyUtil.CreateProperty(m_LowerLegHeight, this, (x) => x.LowerLegHeight, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_LowerLegHeight", "LowerLegHeight:");
            BHPropertyUtil.CreateProperty(m_LowerSlingAngle, this, (x) => x.LowerSlingAngle, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_LowerSlingAngle", "LowerSlingAngle:");
            BHPropertyUtil.CreateProperty(m_AddObjectAbove1Spreader, this, (x) => x.AddObjectAbove1Spreader, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_AddObjectAbove1Spreader", "Add Object Above:");
            BHPropertyUtil.CreateProperty(m_AddObjectAbove2Spreader, this, (x) => x.AddObjectAbove2Spreader, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_AddObjectAbove2Spreader", "Add Object Above:");
            BHPropertyUtil.CreateProperty(m_AddObjectAbove3Spreader, this, (x) => x.AddObjectAbove3Spreader, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_AddObjectAbove3Spreader", "Add Object Above:");
            BHPropertyUtil.CreateProperty(m_SpreaderBarName, this, (x) => x.SpreaderBarName, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_SpreaderBarName", "Name:");
            BHPropertyUtil.CreateProperty(m_SpreaderBarLength, this, (x) => x.SpreaderBarLength, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_SpreaderBarLength", "Spreader Bar Length:");
            BHPropertyUtil.CreateProperty(m_SpreaderBarWidth, this, (x) => x.SpreaderBarWidth, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_SpreaderBarWidth", "Spreader Bar Width:");
            BHPropertyUtil.CreateProperty(m_SpreaderBarHeight, this, (x) => x.SpreaderBarHeight, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_SpreaderBarHeight", "Spreader Bar Height:");
            BHPropertyUtil.CreateProperty(m_DistBetweenUpperHoles, this, (x) => x.DistBetweenUpperHoles, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_DistBetweenUpperHoles", "Dist Between Upper Holes:");
            BHPropertyUtil.CreateProperty(m_DistBetweenLowerHoles, this, (x) => x.DistBetweenLowerHoles, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_DistBetweenLowerHoles", "Dist Between Lower Holes:");
            BHPropertyUtil.CreateProperty(m_YDistToUpperHoles, this, (x) => x.YDistToUpperHoles, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_YDistToUpperHoles", "YDistToUpperHoles:");
            BHPropertyUtil.CreateProperty(m_YDistToLowerHoles, this, (x) => x.YDistToLowerHoles, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_YDistToLowerHoles", "YDistToLowerHoles:");
            BHPropertyUtil.CreateProperty(m_SpreaderBarWeight, this, (x) => x.SpreaderBarWeight, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_SpreaderBarWeight", "Spreader Bar Weight:");
            BHPropertyUtil.CreateProperty(m_SpreaderBarCapacity, this, (x) => x.SpreaderBarCapacity, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_SpreaderBarCapacity", "Spreader Bar Capacity:");
            BHPropertyUtil.CreateProperty(m_AddObjectBelow1Spreader, this, (x) => x.AddObjectBelow1Spreader, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_AddObjectBelow1Spreader", "Add Object Below:");
            BHPropertyUtil.CreateProperty(m_AddObjectBelow2Spreader, this, (x) => x.AddObjectBelow2Spreader, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_AddObjectBelow2Spreader", "Add Object Below:");
            BHPropertyUtil.CreateProperty(m_AddObjectBelow3Spreader, this, (x) => x.AddObjectBelow3Spreader, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_AddObjectBelow3Spreader", "Add Object Below:");
            BHPropertyUtil.CreateProperty(m_SupportingLegsSpreader, this, (x) => x.SupportingLegsSpreader, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_SupportingLegsSpreader", "Supporting Legs:");
            BHPropertyUtil.CreateProperty(m_AddObjectAbove1Load, this, (x) => x.AddObjectAbove1Load, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_AddObjectAbove1Load", "Add Object Above:");
            BHPropertyUtil.CreateProperty(m_AddObjectAbove2Load, this, (x) => x.AddObjectAbove2Load, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_AddObjectAbove2Load", "Add Object Above:");
            BHPropertyUtil.CreateProperty(m_AddObjectAbove3Load, this, (x) => x.AddObjectAbove3Load, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_AddObjectAbove3Load", "Add Object Above:");
            // The three COG editors are bound one after another, so they appear as X, Y, Z in that
            // order.
            BHPropertyUtil.CreateProperty(m_CogX, this, (x) => x.CogX, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_CogX", "Center of Gravity X:");
            BHPropertyUtil.CreateProperty(m_CogY, this, (x) => x.CogY, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_CogY", "Center of Gravity Y:");
            BHPropertyUtil.CreateProperty(m_CogZ, this, (x) => x.CogZ, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_CogZ", "Center of Gravity Z:");
            BHPropertyUtil.CreateProperty(m_SupportingLegsLoad, this, (x) => x.SupportingLegsLoad, m_localization, "ID_RTEditor_3DLPRigHardware3SpreaderBarPanel_SupportingLegsLoad", "Supporting Legs:");
        }
        #endregion

        #region Override Methods
        /// <summary>
        /// Order matters here. Properties are bound before listeners are attached to the same
        /// editors, and ClearPanel runs last so the panel starts from its cleared state after
        /// wiring.
        /// </summary>
        public override void Init()
        {
            // Runs first, so whatever the base class sets up exists before this panel binds its
            // editors.
            base.Init();
            // A missing Inspector reference surfaces here or in the next call. If an exception is
            // thrown, Init stops and ClearPanel is not reached.
            CreateProperties();
            SetupInputFieldListeners();
            // Delegates to the overridden ClearPanel below, which in turn only calls the base
            // version.
            ClearPanel();
        }
        public override void OnDestroy()
        {
        }
        /// <summary>
        /// Adds nothing to the base implementation, so clearing affects only what PanelManager
        /// itself clears.
        /// </summary>
        public override void ClearPanel()
        {
            base.ClearPanel();
        }
        /// <summary>
        /// Passes the display object straight to PanelManager with no handling of this panel's own
        /// values.
        /// </summary>
        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            base.UpdatePanel(_objectDataDisplay);
        }
        /// <summary>
        /// Only calls the base version, so which editors are active is decided entirely by
        /// PanelManager.
        /// </summary>
        public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
        }
        /// <summary>
        /// In C#, the default for bTransformOnly is taken from the static type at the call site. A
        /// call through a PanelManager reference uses the base declaration's default, not the false
        /// written here.
        /// </summary>
        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            // The flag is forwarded unchanged.
            base.UpdateEditorValues(bTransformOnly);
        }
        #endregion Override Methods
        
        #region EndEdit
        /// <summary>
        /// Attaches end-edit callbacks after the base class attaches its own. Each line reads an
        /// editor's transform, so every referenced editor must be non-null.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
            // Enum editors are wired through OnEndEditListenerToEnumField, which takes the
            // editor's transform and a parameterless method.
            BHPropertyUtil.OnEndEditListenerToEnumField(m_RiggingLegEditor.transform, SetRiggingLegEditor);
            // String, float and int editors all go through OnEndEditListenerToIF with the same
            // transform-plus-callback shape.
            BHPropertyUtil.OnEndEditListenerToIF(m_PartsOfLine.transform, SetPartsOfLine);
            BHPropertyUtil.OnEndEditListenerToIF(m_HookHeight.transform, SetHookHeight);
            BHPropertyUtil.OnEndEditListenerToIF(m_HeadacheRadius.transform, SetHeadacheRadius);
            BHPropertyUtil.OnEndEditListenerToIF(m_HeadacheY.transform, SetHeadacheY);
            BHPropertyUtil.OnEndEditListenerToIF(m_HoistLineWeight.transform, SetHoistLineWeight);
            BHPropertyUtil.OnEndEditListenerToIF(m_BlockWeight.transform, SetBlockWeight);
            BHPropertyUtil.OnEndEditListenerToIF(m_LinePull.transform, SetLinePull);
            BHPropertyUtil.OnEndEditListenerToIF(m_HookName.transform, SetHookName);
            BHPropertyUtil.OnEndEditListenerToIF(m_Size.transform, SetSize);
            BHPropertyUtil.OnEndEditListenerToIF(m_Weight.transform, SetWeight);
            BHPropertyUtil.OnEndEditListenerToIF(m_Capacity.transform, SetCapacity);
            // The three Below slots each get their own callback, even though their enum values are
            // identical.
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectBelow1.transform, SetAddObjectBelow1);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectBelow2.transform, SetAddObjectBelow2);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectBelow3.transform, SetAddObjectBelow3);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_SupportingLegs.transform, SetSupportingLegs);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectAbove1Sling.transform, SetAddObjectAbove1Sling);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectAbove2Sling.transform, SetAddObjectAbove2Sling);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectAbove3Sling.transform, SetAddObjectAbove3Sling);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_ChooseSlingType.transform, SetChooseSlingType);
            BHPropertyUtil.OnEndEditListenerToIF(m_SlingName.transform, SetSlingName);
            BHPropertyUtil.OnEndEditListenerToIF(m_Size.transform, SetDiameter);
            BHPropertyUtil.OnEndEditListenerToIF(m_SlingWeight.transform, SetSlingWeight);
            BHPropertyUtil.OnEndEditListenerToIF(m_SlingCapacity.transform, SetSlingCapacity);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectBelow1Sling.transform, SetAddObjectBelow1Sling);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectBelow2Sling.transform, SetAddObjectBelow2Sling);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectBelow3Sling.transform, SetAddObjectBelow3Sling);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_SupportingLegsSling.transform, SetSupportingLegsSling);
            BHPropertyUtil.OnEndEditListenerToIF(m_UpperLegLength.transform, SetUpperLegLength);
            BHPropertyUtil.OnEndEditListenerToIF(m_UpperLegHeight.transform, SetUpperLegHeight);
            // The int angle editors use the same IF wiring as the float editors.
            BHPropertyUtil.OnEndEditListenerToIF(m_UpperSlingAngle.transform, SetUpperSlingAngle);
            BHPropertyUtil.OnEndEditListenerToIF(m_MiddleLegLength.transform, SetMiddleLegLength);
            BHPropertyUtil.OnEndEditListenerToIF(m_MiddleLegHeight.transform, SetMiddleLegHeight);
            BHPropertyUtil.OnEndEditListenerToIF(m_MiddleSlingAngle.transform, SetMiddleSlingAngle);
            BHPropertyUtil.OnEndEditListenerToIF(m_LowerLegLength.transform, SetLowerLegLength);
            BHPropertyUtil.OnEndEditListenerToIF(m_LowerLegHeight.transform, SetLowerLegHeight);
            BHPropertyUtil.OnEndEditListenerToIF(m_LowerSlingAngle.transform, SetLowerSlingAngle);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectAbove1Spreader.transform, SetAddObjectAbove1Spreader);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectAbove2Spreader.transform, SetAddObjectAbove2Spreader);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectAbove3Spreader.transform, SetAddObjectAbove3Spreader);
            BHPropertyUtil.OnEndEditListenerToIF(m_SpreaderBarName.transform, SetSpreaderBarName);
            BHPropertyUtil.OnEndEditListenerToIF(m_SpreaderBarLength.transform, SetSpreaderBarLength);
            BHPropertyUtil.OnEndEditListenerToIF(m_SpreaderBarWidth.transform, SetSpreaderBarWidth);
            BHPropertyUtil.OnEndEditListenerToIF(m_SpreaderBarHeight.transform, SetSpreaderBarHeight);
            BHPropertyUtil.OnEndEditListenerToIF(m_SpreaderBarHeight.transform, SetDistBetweenUpperHoles);
            BHPropertyUtil.OnEndEditListenerToIF(m_SpreaderBarHeight.transform, SetDistBetweenLowerHoles);
            BHPropertyUtil.OnEndEditListenerToIF(m_SpreaderBarHeight.transform, SetYDistToUpperHoles);
            BHPropertyUtil.OnEndEditListenerToIF(m_SpreaderBarHeight.transform, SetYDistToLowerHoles);
            BHPropertyUtil.OnEndEditListenerToIF(m_SpreaderBarWeight.transform, SetSpreaderBarWeight);
            BHPropertyUtil.OnEndEditListenerToIF(m_SpreaderBarCapacity.transform, SetSpreaderBarCapacity);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectBelow1Spreader.transform, SetAddObjectBelow1Spreader);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectBelow2Spreader.transform, SetAddObjectBelow2Spreader);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectBelow3Spreader.transform, SetAddObjectBelow3Spreader);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_SupportingLegsSpreader.transform, SetSupportingLegsSpreader);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectAbove1Load.transform, SetAddObjectAbove1Load);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectAbove2Load.transform, SetAddObjectAbove2Load);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectAbove3Load.transform, SetAddObjectAbove3Load);
            // Each COG component has its own callback, so ending an edit in one axis calls only
            // that axis's method.
            BHPropertyUtil.OnEndEditListenerToIF(m_CogX.transform, SetCogX);
            BHPropertyUtil.OnEndEditListenerToIF(m_CogY.transform, SetCogY);
            BHPropertyUtil.OnEndEditListenerToIF(m_CogZ.transform, SetCogZ);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_SupportingLegsSling.transform, SetSupportingLegsLoad);
        }

        private void SetRiggingLegEditor()
        {

        }
        private void SetPartsOfLine()
        {

        }
        private void SetHookHeight()
        {

        }
        private void SetHeadacheRadius()
        {

        }
        private void SetHeadacheY()
        {

        }
        private void SetHoistLineWeight()
        {

        }
        private void SetBlockWeight()
        {

        }
        private void SetLinePull()
        {

        }
        private void SetHookName()
        {

        }
        private void SetSize()
        {

        }
        private void SetWeight()
        {

        }
        private void SetCapacity()
        {

        }
        private void SetAddObjectBelow1()
        {

        }
        private void SetAddObjectBelow2()
        {

        }
        private void SetAddObjectBelow3()
        {

        }
        private void SetSupportingLegs()
        {

        }
        private void SetAddObjectAbove1Sling()
        {

        }
        private void SetAddObjectAbove2Sling()
        {

        }
        private void SetAddObjectAbove3Sling()
        {

        }
        private void SetChooseSlingType()
        {

        }
        private void SetSlingName()
        {

        }
        private void SetDiameter()
        {

        }
        private void SetSlingWeight()
        {

        }
        private void SetSlingCapacity()
        {

        }
        private void SetAddObjectBelow1Sling()
        {

        }
        private void SetAddObjectBelow2Sling()
        {

        }
        private void SetAddObjectBelow3Sling()
        {

        }
        private void SetSupportingLegsSling()
        {

        }
        private void SetUpperLegLength()
        {

        }
        private void SetUpperLegHeight()
        {

        }
        private void SetUpperSlingAngle()
        {

        }
        private void SetMiddleLegLength()
        {

        }
        private void SetMiddleLegHeight()
        {

        }
        private void SetMiddleSlingAngle()
        {

        }
        private void SetLowerLegLength()
        {

        }
        private void SetLowerLegHeight()
        {

        }
        private void SetLowerSlingAngle()
        {

        }
        private void SetAddObjectAbove1Spreader()
        {

        }
        private void SetAddObjectAbove2Spreader()
        {

        }
        private void SetAddObjectAbove3Spreader()
        {

        }
        private void SetSpreaderBarName()
        {

        }
        private void SetSpreaderBarLength()
        {

        }
        private void SetSpreaderBarWidth()
        {

        }
        private void SetSpreaderBarHeight()
        {

        }
        private void SetDistBetweenUpperHoles()
        {

        }
        private void SetDistBetweenLowerHoles()
        {

        }
        private void SetYDistToUpperHoles()
        {

        }
        private void SetYDistToLowerHoles()
        {

        }
        private void SetSpreaderBarWeight()
        {

        }
        private void SetSpreaderBarCapacity()
        {

        }
        private void SetAddObjectBelow1Spreader()
        {

        }
        private void SetAddObjectBelow2Spreader()
        {

        }
        private void SetAddObjectBelow3Spreader()
        {

        }
        private void SetSupportingLegsSpreader()
        {

        }
        private void SetAddObjectAbove1Load()
        {

        }
        private void SetAddObjectAbove2Load()
        {

        }
        private void SetAddObjectAbove3Load()
        {

        }
        private void SetCogX()
        {

        }
        private void SetCogY()
        {

        }
        private void SetCogZ()
        {

        }
        private void SetSupportingLegsLoad()
        {

        }
        #endregion EndEdit
        
        
        #region Scene-buttons
        public void LaunchPrintRiggingListButton()
        {
            Application.OpenURL("");
        }
        #endregion
    }
}
