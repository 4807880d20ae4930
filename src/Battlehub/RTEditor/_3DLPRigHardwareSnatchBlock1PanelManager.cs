/*
 * Drives an inspector-style panel for a rigging setup built from a hook, a sling, a snatch block
 * and a load, where each section exposes typed values through Battlehub editor widgets. Every
 * value follows one shape: a serialized editor reference assigned in the Inspector, a private
 * backing field, and a public property that the editor is tied to. Init runs the base setup, then
 * CreateProperties ties each editor to its property with a localization key and a default label,
 * then SetupInputFieldListeners attaches an end-edit callback per editor, and then ClearPanel
 * runs. The refresh methods pass straight through to PanelManager, and one public method opens an
 * external address in the browser.
 */
namespace Battlehub.RTEditor
{
    using Battlehub.UIControls;
    using UnityEngine;
    using UnityEngine.UI;
    using ProjectNameSpace;
    using Battlehub.Utils;
    using Battlehub.RTCommon;
    using TMPro;


    /// <summary>
    /// Subclasses PanelManager and overrides its lifecycle hooks. Fields are declared section by
    /// section (hook, then sling, then snatch block, then load) in the same order as the calls in
    /// CreateProperties, so a new value is easiest to follow if it is added at matching positions
    /// in the fields, CreateProperties and SetupInputFieldListeners.
    /// </summary>
    public class _3DLPRigHardwareSnatchBlock1PanelManager : PanelManager
    {
        /// <summary>
        /// Editor reference assigned in the Inspector. It is used twice during Init: it is passed
        /// to CreateProperties and its transform is read in SetupInputFieldListeners. If it is left
        /// unassigned, the .transform access throws during Init.
        /// </summary>
        [SerializeField] private EnumEditor m_RiggingLegEditor;
        /// <summary>
        /// Members have explicit values, so the underlying int of each one stays fixed even if
        /// members are reordered. A field of this type that is never assigned reads as Hook,
        /// because Hook is 0.
        /// </summary>
        public enum SampleDropDownEnums1
        {
            Hook = 0,
            Sling = 1,
            Load = 2
        };

        /// <summary>
        /// Backing field for the enum-typed property named RiggingLegEditor. It holds Hook until a
        /// setter call replaces it.
        /// </summary>
        private SampleDropDownEnums1 riggingLegEditor;
        public SampleDropDownEnums1 RiggingLegEditor { get { return riggingLegEditor; } set { riggingLegEditor = value; } }
        /// <summary>
        /// PartsOfLine is held as text rather than as a number, so any code that needs it as a
        /// count has to parse it. Like every string backing field here, it starts as null, not as
        /// an empty string.
        /// </summary>
        [SerializeField] private StringEditor m_PartsOfLine;
        private string partsOfLine;
        public string PartsOfLine { get { return partsOfLine; } set { partsOfLine = value; } }

        /// <summary>
        /// Float values pair a FloatEditor with a float backing field that starts at 0. The
        /// property setters assign the value with no range, sign or NaN check, so a value such as
        /// -3.5 is stored exactly as given.
        /// </summary>
        [SerializeField] private FloatEditor m_HookHeight;
        private float hookHeight;
        public float HookHeight { get { return hookHeight; } set { hookHeight = value; } }

        /// <summary>
        /// Backing field and property follow the same get/set pattern as HookHeight. The property
        /// is the target that CreateProperties points m_HeadacheRadius at.
        /// </summary>
        [SerializeField] private FloatEditor m_HeadacheRadius;
        private float headacheRadius;
        public float HeadacheRadius { get { return headacheRadius; } set { headacheRadius = value; } }

        [SerializeField] private FloatEditor m_HeadacheY;
        private float headacheY;
        public float HeadacheY { get { return headacheY; } set { headacheY = value; } }

        /// <summary>
        /// Three weight-like floats sit in the hook section: HoistLineWeight, BlockWeight and,
        /// further down, Weight. Each has its own editor and localization key, so they never share
        /// storage.
        /// </summary>
        [SerializeField] private FloatEditor m_HoistLineWeight;
        private float hoistLineWeight;
        public float HoistLineWeight { get { return hoistLineWeight; } set { hoistLineWeight = value; } }

        [SerializeField] private FloatEditor m_BlockWeight;
        private float blockWeight;
        public float BlockWeight { get { return blockWeight; } set { blockWeight = value; } }

        [SerializeField] private FloatEditor m_LinePull;
        private float linePull;
        public float LinePull { get { return linePull; } set { linePull = value; } }

        /// <summary>
        /// HookName is labelled only "Name:" in CreateProperties, the same label used for SlingName
        /// and SBName. Its localization key is the only thing that tells the three apart.
        /// </summary>
        [SerializeField] private StringEditor m_HookName;
        private string hookName;
        public string HookName { get { return hookName; } set { hookName = value; } }

        /// <summary>
        /// Size, Weight and Capacity belong to the hook section. The sling and snatch block
        /// sections have their own copies, with a Sling or SB prefix, backed by separate fields.
        /// </summary>
        [SerializeField] private FloatEditor m_Size;
        private float size;
        public float Size { get { return size; } set { size = value; } }

        [SerializeField] private FloatEditor m_Weight;
        private float weight;
        public float Weight { get { return weight; } set { weight = value; } }

        [SerializeField] private FloatEditor m_Capacity;
        private float capacity;
        public float Capacity { get { return capacity; } set { capacity = value; } }

        /// <summary>
        /// This is the first of three Add Object Below slots in the hook section. Each slot has its
        /// own editor and its own enum type.
        /// </summary>
        [SerializeField] private EnumEditor m_AddObjectBelow1;
        /// <summary>
        /// SampleDropDownEnums2, 3 and 4 have identical members and values but are separate types,
        /// so a value of one cannot be assigned to another without a cast. Slot 1 of every Add
        /// Object group uses type 2, slot 2 uses type 3 and slot 3 uses type 4; for example,
        /// AddObjectAbove2Load is a SampleDropDownEnums3.
        /// </summary>
        public enum SampleDropDownEnums2
        {
            Hook = 0,
            LiftingLug = 1,
            Link = 2,
            Shackle = 3
        };

        /// <summary>
        /// Starts as Hook (0) until it is set, like every enum field on this panel.
        /// </summary>
        private SampleDropDownEnums2 addObjectBelow1;
        public SampleDropDownEnums2 AddObjectBelow1 { get { return addObjectBelow1; } set { addObjectBelow1 = value; } }

        [SerializeField] private EnumEditor m_AddObjectBelow2;
        public enum SampleDropDownEnums3
        {
            Hook = 0,
            LiftingLug = 1,
            Link = 2,
            Shackle = 3
        };

        private SampleDropDownEnums3 addObjectBelow2;
        public SampleDropDownEnums3 AddObjectBelow2 { get { return addObjectBelow2; } set { addObjectBelow2 = value; } }

        /// <summary>
        /// The third slot's enum repeats the same four members. A change to the members of one of
        /// these enums does not carry over to the other two.
        /// </summary>
        [SerializeField] private EnumEditor m_AddObjectBelow3;
        public enum SampleDropDownEnums4
        {
            Hook = 0,
            LiftingLug = 1,
            Link = 2,
            Shackle = 3
        };

        private SampleDropDownEnums4 addObjectBelow3;
        public SampleDropDownEnums4 AddObjectBelow3 { get { return addObjectBelow3; } set { addObjectBelow3 = value; } }

        [SerializeField] private EnumEditor m_SupportingLegs;
        /// <summary>
        /// Members are named ITEM1 to ITEM4, with values 0 to 3. This single type backs the
        /// Supporting Legs value in all four sections: SupportingLegs, SupportingLegsSling,
        /// SupportingLegsSB and SupportingLegsLoad.
        /// </summary>
        public enum SampleDropDownEnums5
        {
            ITEM1 = 0,
            ITEM2 = 1,
            ITEM3 = 2,
            ITEM4 = 3
        };

        /// <summary>
        /// Hook-section Supporting Legs value. It starts as ITEM1.
        /// </summary>
        private SampleDropDownEnums5 supportingLegs;
        public SampleDropDownEnums5 SupportingLegs { get { return supportingLegs; } set { supportingLegs = value; } }

        /// <summary>
        /// Sling-section fields start here. Each one mirrors a hook-section value with a Sling
        /// suffix and reuses the enum type that matches its slot number.
        /// </summary>
        [SerializeField] private EnumEditor m_AddObjectAbove1Sling;
        private SampleDropDownEnums2 addObjectAbove1Sling;
        public SampleDropDownEnums2 AddObjectAbove1Sling { get { return addObjectAbove1Sling; } set { addObjectAbove1Sling = value; } }

        [SerializeField] private EnumEditor m_AddObjectAbove2Sling;
        private SampleDropDownEnums3 addObjectAbove2Sling;
        public SampleDropDownEnums3 AddObjectAbove2Sling { get { return addObjectAbove2Sling; } set { addObjectAbove2Sling = value; } }

        [SerializeField] private EnumEditor m_AddObjectAbove3Sling;
        private SampleDropDownEnums4 addObjectAbove3Sling;
        public SampleDropDownEnums4 AddObjectAbove3Sling { get { return addObjectAbove3Sling; } set { addObjectAbove3Sling = value; } }

        [SerializeField] private EnumEditor m_ChooseSlingType;
        /// <summary>
        /// Two-member dropdown used only by ChooseSlingType. Unset, it reads ITEM1, which is 0.
        /// </summary>
        public enum SampleDropDownEnums6
        {
            ITEM1 = 0,
            ITEM2 = 1
        };

        private SampleDropDownEnums6 chooseSlingType;
        public SampleDropDownEnums6 ChooseSlingType { get { return chooseSlingType; } set { chooseSlingType = value; } }

        /// <summary>
        /// Sling name text. Its backing field starts as null.
        /// </summary>
        [SerializeField] private StringEditor m_SlingName;
        private string slingName;
        public string SlingName { get { return slingName; } set { slingName = value; } }

        /// <summary>
        /// Diameter has no Sling suffix even though it sits among the sling values. The snatch
        /// block has its own value, SBDiameter.
        /// </summary>
        [SerializeField] private FloatEditor m_Diameter;
        private float diameter;
        public float Diameter { get { return diameter; } set { diameter = value; } }

        /// <summary>
        /// SlingWeight and SlingCapacity shadow Weight and Capacity from the hook section, and
        /// their labels repeat those in CreateProperties.
        /// </summary>
        [SerializeField] private FloatEditor m_SlingWeight;
        private float slingWeight;
        public float SlingWeight { get { return slingWeight; } set { slingWeight = value; } }

        [SerializeField] private FloatEditor m_SlingCapacity;
        private float slingCapacity;
        public float SlingCapacity { get { return slingCapacity; } set { slingCapacity = value; } }

        /// <summary>
        /// Add Object Below slots for the sling. The types go 2, 3, 4 by slot, as in the hook
        /// section.
        /// </summary>
        [SerializeField] private EnumEditor m_AddObjectBelow1Sling;
        private SampleDropDownEnums2 addObjectBelow1Sling;
        public SampleDropDownEnums2 AddObjectBelow1Sling { get { return addObjectBelow1Sling; } set { addObjectBelow1Sling = value; } }

        [SerializeField] private EnumEditor m_AddObjectBelow2Sling;
        private SampleDropDownEnums3 addObjectBelow2Sling;
        public SampleDropDownEnums3 AddObjectBelow2Sling { get { return addObjectBelow2Sling; } set { addObjectBelow2Sling = value; } }

        [SerializeField] private EnumEditor m_AddObjectBelow3Sling;
        private SampleDropDownEnums4 addObjectBelow3Sling;
        public SampleDropDownEnums4 AddObjectBelow3Sling { get { return addObjectBelow3Sling; } set { addObjectBelow3Sling = value; } }

        [SerializeField] private EnumEditor m_SupportingLegsSling;
        private SampleDropDownEnums5 supportingLegsSling;
        public SampleDropDownEnums5 SupportingLegsSling { get { return supportingLegsSling; } set { supportingLegsSling = value; } }

        /// <summary>
        /// Leg geometry for the sling: three float values followed by one integer angle. All of
        /// them start at 0.
        /// </summary>
        [SerializeField] private FloatEditor m_UpperLegLength;
        private float upperLegLength;
        public float UpperLegLength { get { return upperLegLength; } set { upperLegLength = value; } }

        [SerializeField] private FloatEditor m_LowerLegLength;
        private float lowerLegLength;
        public float LowerLegLength { get { return lowerLegLength; } set { lowerLegLength = value; } }

        [SerializeField] private FloatEditor m_LowerLegHeight;
        private float lowerLegHeight;
        public float LowerLegHeight { get { return lowerLegHeight; } set { lowerLegHeight = value; } }

        /// <summary>
        /// LowerSlingAngle is the only int-typed value on the panel, and it is edited through an
        /// IntEditor, so it can hold only whole numbers.
        /// </summary>
        [SerializeField] private IntEditor m_LowerSlingAngle;
        private int lowerSlingAngle;
        public int LowerSlingAngle { get { return lowerSlingAngle; } set { lowerSlingAngle = value; } }

        /// <summary>
        /// Snatch block section. Editors and properties carry an SB suffix or prefix, while backing
        /// fields start with a lowercase sB.
        /// </summary>
        [SerializeField] private EnumEditor m_AddObjectAbove1SB;
        private SampleDropDownEnums2 addObjectAbove1SB;
        public SampleDropDownEnums2 AddObjectAbove1SB { get { return addObjectAbove1SB; } set { addObjectAbove1SB = value; } }

        [SerializeField] private EnumEditor m_AddObjectAbove2SB;
        private SampleDropDownEnums3 addObjectAbove2SB;
        public SampleDropDownEnums3 AddObjectAbove2SB { get { return addObjectAbove2SB; } set { addObjectAbove2SB = value; } }

        [SerializeField] private EnumEditor m_AddObjectAbove3SB;
        private SampleDropDownEnums4 addObjectAbove3SB;
        public SampleDropDownEnums4 AddObjectAbove3SB { get { return addObjectAbove3SB; } set { addObjectAbove3SB = value; } }

        /// <summary>
        /// Snatch block name text. It starts as null, like the other name fields.
        /// </summary>
        [SerializeField] private StringEditor m_SBName;
        private string sBName;
        public string SBName { get { return sBName; } set { sBName = value; } }

        /// <summary>
        /// Size, diameter, weight and capacity of the snatch block are each stored apart from the
        /// matching hook and sling values.
        /// </summary>
        [SerializeField] private FloatEditor m_SBSize;
        private float sBSize;
        public float SBSize { get { return sBSize; } set { sBSize = value; } }

        [SerializeField] private FloatEditor m_SBDiameter;
        private float sBDiameter;
        public float SBDiameter { get { return sBDiameter; } set { sBDiameter = value; } }

        [SerializeField] private FloatEditor m_SBWeight;
        private float sBWeight;
        public float SBWeight { get { return sBWeight; } set { sBWeight = value; } }

        [SerializeField] private FloatEditor m_SBCapacity;
        private float sBCapacity;
        public float SBCapacity { get { return sBCapacity; } set { sBCapacity = value; } }

        /// <summary>
        /// Supporting Legs for the snatch block, using the shared SampleDropDownEnums5 type.
        /// </summary>
        [SerializeField] private EnumEditor m_SupportingLegsSB;
        private SampleDropDownEnums5 supportingLegsSB;
        public SampleDropDownEnums5 SupportingLegsSB { get { return supportingLegsSB; } set { supportingLegsSB = value; } }

        /// <summary>
        /// Load section. It has three Add Object Above slots but no Add Object Below slots, a name
        /// or a weight.
        /// </summary>
        [SerializeField] private EnumEditor m_AddObjectAbove1Load;
        private SampleDropDownEnums2 addObjectAbove1Load;
        public SampleDropDownEnums2 AddObjectAbove1Load { get { return addObjectAbove1Load; } set { addObjectAbove1Load = value; } }

        [SerializeField] private EnumEditor m_AddObjectAbove2Load;
        private SampleDropDownEnums3 addObjectAbove2Load;
        public SampleDropDownEnums3 AddObjectAbove2Load { get { return addObjectAbove2Load; } set { addObjectAbove2Load = value; } }

        [SerializeField] private EnumEditor m_AddObjectAbove3Load;
        private SampleDropDownEnums4 addObjectAbove3Load;
        public SampleDropDownEnums4 AddObjectAbove3Load { get { return addObjectAbove3Load; } set { addObjectAbove3Load = value; } }

        /// <summary>
        /// The center of gravity is split into one float per axis, each with its own FloatEditor.
        /// An untouched load reads (0, 0, 0).
        /// </summary>
        [SerializeField] private FloatEditor m_CogX;
        private float cogX;
        public float CogX { get { return cogX; } set { cogX = value; } }

        [SerializeField] private FloatEditor m_CogY;
        private float cogY;
        public float CogY { get { return cogY; } set { cogY = value; } }

        [SerializeField] private FloatEditor m_CogZ;
        private float cogZ;
        public float CogZ { get { return cogZ; } set { cogZ = value; } }

        /// <summary>
        /// Supporting Legs for the load. Its editor reference is separate from
        /// m_SupportingLegsSling.
        /// </summary>
        [SerializeField] private EnumEditor m_SupportingLegsLoad;
        private SampleDropDownEnums5 supportingLegsLoad;
        public SampleDropDownEnums5 SupportingLegsLoad { get { return supportingLegsLoad; } set { supportingLegsLoad = value; } }

        /// <summary>
        /// Calls the base method first, then makes one BHPropertyUtil.CreateProperty call per
        /// editor. Each call passes the editor, this panel as the owner, the PropertyInfo of the
        /// target property, the shared m_localization, a key made from
        /// ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_ followed by the property name, and a
        /// default label string.
        /// </summary>
        public override void CreateProperties()
        {
            base.CreateProperties();
            // Strong.PropertyInfo takes an expression lambda, so the property is named in code
            // rather than in a string. If the property is renamed without updating this lambda,
            // the code fails to compile instead of failing at run time.
            BHPropertyUtil.CreateProperty(m_RiggingLegEditor, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.RiggingLegEditor), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_RiggingLegEditor", "Rigging Leg:");
            // The editor type has to suit the property type. Here a StringEditor is paired with
            // the string PartsOfLine, while the float values use FloatEditor instances.
            BHPropertyUtil.CreateProperty(m_PartsOfLine, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.PartsOfLine), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_PartsOfLine", "Parts of Line:");
            BHPropertyUtil.CreateProperty(m_HookHeight, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.HookHeight), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_HookHeight", "Hook Height:");
            BHPropertyUtil.CreateProperty(m_HeadacheRadius, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.HeadacheRadius), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_HeadacheRadius", "Headache Radius:");
            BHPropertyUtil.CreateProperty(m_HeadacheY, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.HeadacheY), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_HeadacheY", "Headache Y:");
            BHPropertyUtil.CreateProperty(m_HoistLineWeight, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.HoistLineWeight), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_HoistLineWeight", "Hoist Line Weight:");
            BHPropertyUtil.CreateProperty(m_BlockWeight, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.BlockWeight), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_BlockWeight", "Block Weight:");
            BHPropertyUtil.CreateProperty(m_LinePull, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.LinePull), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_LinePull", "Line Pull:");
            // Labels repeat across sections: "Name:" is used for HookName, SlingName and SBName,
            // and "Weight:" and "Capacity:" repeat likewise. Because of this, each localization
            // key must stay unique.
            BHPropertyUtil.CreateProperty(m_HookName, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.HookName), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_HookName", "Name:");
            BHPropertyUtil.CreateProperty(m_Size, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.Size), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_Size", "Size:");
            BHPropertyUtil.CreateProperty(m_Weight, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.Weight), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_Weight", "Weight:");
            BHPropertyUtil.CreateProperty(m_Capacity, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.Capacity), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_Capacity", "Capacity:");
            // The three Add Object Below entries share one label, so on screen they differ only by
            // their position in the panel.
            BHPropertyUtil.CreateProperty(m_AddObjectBelow1, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.AddObjectBelow1), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_AddObjectBelow1", "Add Object Below:");
            BHPropertyUtil.CreateProperty(m_AddObjectBelow2, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.AddObjectBelow2), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_AddObjectBelow2", "Add Object Below:");
            BHPropertyUtil.CreateProperty(m_AddObjectBelow3, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.AddObjectBelow3), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_AddObjectBelow3", "Add Object Below:");
            BHPropertyUtil.CreateProperty(m_SupportingLegs, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.SupportingLegs), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_SupportingLegs", "Supporting Legs:");
            // "Add Object Above:" appears in the sling, snatch block and load sections. The key
            // suffix (Sling, SB or Load) is what separates the entries.
            BHPropertyUtil.CreateProperty(m_AddObjectAbove1Sling, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.AddObjectAbove1Sling), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_AddObjectAbove1Sling", "Add Object Above:");
            BHPropertyUtil.CreateProperty(m_AddObjectAbove2Sling, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.AddObjectAbove2Sling), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_AddObjectAbove2Sling", "Add Object Above:");
            BHPropertyUtil.CreateProperty(m_AddObjectAbove3Sling, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.AddObjectAbove3Sling), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_AddObjectAbove3Sling", "Add Object Above:");
            BHPropertyUtil.CreateProperty(m_ChooseSlingType, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.ChooseSlingType), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_ChooseSlingType", "Choose Sling Type:");
            BHPropertyUtil.CreateProperty(m_SlingName, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.SlingName), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_SlingName", "Name:");
            BHPropertyUtil.CreateProperty(m_Diameter, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.Diameter), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_Diameter", "Diameter:");
            BHPropertyUtil.CreateProperty(m_SlingWeight, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.SlingWeight), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_SlingWeight", "Weight:");
            BHPropertyUtil.CreateProperty(m_SlingCapacity, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.SlingCapacity), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_SlingCapacity", "Capacity:");
            BHPropertyUtil.CreateProperty(m_AddObjectBelow1Sling, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.AddObjectBelow1Sling), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_AddObjectBelow1Sling", "Add Object Below:");
            BHPropertyUtil.CreateProperty(m_AddObjectBelow2Sling, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.AddObjectBelow2Sling), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_AddObjectBelow2Sling", "Add Object Below:");
            BHPropertyUtil.CreateProperty(m_AddObjectBelow3Sling, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.AddObjectBelow3Sling), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_AddObjectBelow3Sling", "Add Object Below:");
            BHPropertyUtil.CreateProperty(m_SupportingLegsSling, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.SupportingLegsSling), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_SupportingLegsSling", "Supporting Legs:");
            // These four default labels are written as the bare property names with no spaces,
            // unlike the spaced labels used elsewhere on the panel.
            BHPropertyUtil.CreateProperty(m_UpperLegLength, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.UpperLegLength), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_UpperLegLength", "UpperLegLength:");
            BHPropertyUtil.CreateProperty(m_LowerLegLength, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.LowerLegLength), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_LowerLegLength", "LowerLegLength:");
            BHPropertyUtil.CreateProperty(m_LowerLegHeight, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.LowerLegHeight), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_LowerLegHeight", "LowerLegHeight:");
            // The int property is passed through the same call as the float and string ones; only
            // the editor type differs.
            BHPropertyUtil.CreateProperty(m_LowerSlingAngle, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.LowerSlingAngle), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_LowerSlingAngle", "LowerSlingAngle:");
            BHPropertyUtil.CreateProperty(m_AddObjectAbove1SB, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.AddObjectAbove1SB), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_AddObjectAbove1SB", "Add Object Above:");
            BHPropertyUtil.CreateProperty(m_AddObjectAbove2SB, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.AddObjectAbove2SB), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_AddObjectAbove2SB", "Add Object Above:");
            BHPropertyUtil.CreateProperty(m_AddObjectAbove3SB, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.AddObjectAbove3SB), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_AddObjectAbove3SB", "Add Object Above:");
            // The snatch block entries reuse the labels "Name:", "Size:", "Diameter:", "Weight:"
            // and "Capacity:" from the earlier sections.
            BHPropertyUtil.CreateProperty(m_SBName, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.SBName), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_SBName", "Name:");
            BHPropertyUtil.CreateProperty(m_SBSize, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.SBSize), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_SBSize", "Size:");
            BHPropertyUtil.CreateProperty(m_SBDiameter, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.SBDiameter), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_SBDiameter", "Diameter:");
            BHPropertyUtil.CreateProperty(m_SBWeight, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.SBWeight), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_SBWeight", "Weight:");
            BHPropertyUtil.CreateProperty(m_SBCapacity, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.SBCapacity), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_SBCapacity", "Capacity:");
            BHPropertyUtil.CreateProperty(m_SupportingLegsSB, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.SupportingLegsSB), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_SupportingLegsSB", "Supporting Legs:");
            BHPropertyUtil.CreateProperty(m_AddObjectAbove1Load, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.AddObjectAbove1Load), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_AddObjectAbove1Load", "Add Object Above:");
            BHPropertyUtil.CreateProperty(m_AddObjectAbove2Load, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.AddObjectAbove2Load), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_AddObjectAbove2Load", "Add Object Above:");
            BHPropertyUtil.CreateProperty(m_AddObjectAbove3Load, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.AddObjectAbove3Load), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_AddObjectAbove3Load", "Add Object Above:");
            // The axis labels spell out "Center of Gravity", while the property names use the
            // shorter Cog.
            BHPropertyUtil.CreateProperty(m_CogX, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.CogX), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_CogX", "Center of Gravity X:");
            BHPropertyUtil.CreateProperty(m_CogY, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.CogY), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_CogY", "Center of Gravity Y:");
            BHPropertyUtil.CreateProperty(m_CogZ, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.CogZ), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_CogZ", "Center of Gravity Z:");
            // This is the last property created, so it appears after the center-of-gravity values
            // in the panel's creation order.
            BHPropertyUtil.CreateProperty(m_SupportingLegsLoad, this, Strong.PropertyInfo((_3DLPRigHardwareSnatchBlock1PanelManager x) => x.SupportingLegsLoad), m_localization, "ID_RTEditor_3DLPRigHardwareSnatchBlock1Panel_SupportingLegsLoad", "Supporting Legs:");
        }

        /// <summary>
        /// Order matters here. The base setup runs first, then the editors are passed to
        /// CreateProperties, then end-edit callbacks are attached to the same editors' transforms,
        /// and ClearPanel runs last. If any serialized editor is unassigned, Init stops partway at
        /// the step that first touches it.
        /// </summary>
        public override void Init()
        {
            base.Init();

            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();

        }

        /// <summary>
        /// The override has an empty body and does not call base.OnDestroy, so no teardown from
        /// this panel or from PanelManager's OnDestroy runs through this method.
        /// </summary>
        public override void OnDestroy()
        {

        }

        /// <summary>
        /// Defers entirely to PanelManager. None of this panel's backing fields are reset here, so
        /// they keep whatever values they had.
        /// </summary>
        public override void ClearPanel()
        {
            base.ClearPanel();
        }

        /// <summary>
        /// Hands the ObjectDataDisplay to PanelManager unchanged. No property of this panel is read
        /// from it or written to it here.
        /// </summary>
        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            base.UpdatePanel(_objectDataDisplay);
        }

        /// <summary>
        /// Pass-through to the base class. Which editors are active is decided there.
        /// </summary>
        public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
        }

        /// <summary>
        /// Forwards bTransformOnly unchanged. The default of false is used when a caller omits the
        /// argument.
        /// </summary>
        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);
        }

        /// <summary>
        /// Calls the base method first, then attaches one end-edit callback per editor by its
        /// transform. OnEndEditListenerToIF is used for text, float and int editors, and
        /// OnEndEditListenerToEnumField for enum editors. Every target is a parameterless method,
        /// so no callback receives the edited value.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();

            // An unassigned editor reference makes its .transform access throw here, and every
            // registration after it is then skipped.
            BHPropertyUtil.OnEndEditListenerToEnumField(m_RiggingLegEditor.transform, SetRiggingLegEditor);
            // Text and number editors go through the IF variant. Choosing the wrong variant for an
            // editor's kind would attach the callback to the wrong control type.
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
            // The three hook-section Add Object Below dropdowns each get a separate callback,
            // matching their separate enum types.
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectBelow1.transform, SetAddObjectBelow1);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectBelow2.transform, SetAddObjectBelow2);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectBelow3.transform, SetAddObjectBelow3);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_SupportingLegs.transform, SetSupportingLegs);
            //Sling
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectAbove1Sling.transform, SetAddObjectAbove1Sling);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectAbove2Sling.transform, SetAddObjectAbove2Sling);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectAbove3Sling.transform, SetAddObjectAbove3Sling);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_ChooseSlingType.transform, SetChooseSlingType);

            // The sling text and number fields follow, each passing a method named Set plus its
            // property name.
            BHPropertyUtil.OnEndEditListenerToIF(m_SlingName.transform, SetSlingName);
            BHPropertyUtil.OnEndEditListenerToIF(m_Size.transform, SetDiameter);
            BHPropertyUtil.OnEndEditListenerToIF(m_SlingWeight.transform, SetSlingWeight);
            BHPropertyUtil.OnEndEditListenerToIF(m_SlingCapacity.transform, SetSlingCapacity);
            // The sling Add Object Below dropdowns use the EnumField variant, like their
            // hook-section counterparts.
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectBelow1Sling.transform, SetAddObjectBelow1Sling);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectBelow2Sling.transform, SetAddObjectBelow2Sling);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectBelow3Sling.transform, SetAddObjectBelow3Sling);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_SupportingLegsSling.transform, SetSupportingLegsSling);
            // The leg geometry editors come last in the sling group.
            BHPropertyUtil.OnEndEditListenerToIF(m_UpperLegLength.transform, SetUpperLegLength);
            BHPropertyUtil.OnEndEditListenerToIF(m_LowerLegLength.transform, SetLowerLegLength);
            BHPropertyUtil.OnEndEditListenerToIF(m_LowerLegLength.transform, SetLowerLegHeight);
            BHPropertyUtil.OnEndEditListenerToIF(m_LowerLegLength.transform, SetLowerSlingAngle);

            //Snatch block
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectAbove1SB.transform, SetAddObjectAbove1SB);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectAbove2SB.transform, SetAddObjectAbove2SB);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectAbove3SB.transform, SetAddObjectAbove3SB);

            // Snatch block text and number fields. There is one callback per editor, and each
            // callback is named after its property.
            BHPropertyUtil.OnEndEditListenerToIF(m_SBName.transform, SetSBName);
            BHPropertyUtil.OnEndEditListenerToIF(m_SBSize.transform, SetSBSize);
            BHPropertyUtil.OnEndEditListenerToIF(m_SBDiameter.transform, SetSBDiameter);
            BHPropertyUtil.OnEndEditListenerToIF(m_SBWeight.transform, SetSBWeight);
            BHPropertyUtil.OnEndEditListenerToIF(m_SBCapacity.transform, SetSBCapacity);
            // The snatch block's Supporting Legs dropdown uses the enum variant.
            BHPropertyUtil.OnEndEditListenerToEnumField(m_SupportingLegsSB.transform, SetSupportingLegsSB);

            //Load
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectAbove1Load.transform, SetAddObjectAbove1Load);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectAbove2Load.transform, SetAddObjectAbove2Load);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectAbove3Load.transform, SetAddObjectAbove3Load);

            // Each axis of the center of gravity gets its own callback, so an edit to one axis is
            // reported separately from the others.
            BHPropertyUtil.OnEndEditListenerToIF(m_CogX.transform, SetCogX);
            BHPropertyUtil.OnEndEditListenerToIF(m_CogY.transform, SetCogY);
            BHPropertyUtil.OnEndEditListenerToIF(m_CogZ.transform, SetCogZ);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_SupportingLegsSling.transform, SetSupportingLegsLoad);
        }

        /// <summary>
        /// First of the parameterless callback targets passed as method groups in
        /// SetupInputFieldListeners. Adding a parameter to any of them would also require changing
        /// the matching registration call.
        /// </summary>
        private void SetRiggingLegEditor()
        {
        }
        /// <summary>
        /// These one-line targets follow the same order as the registrations above, and each name
        /// is Set plus the property it belongs to.
        /// </summary>
        private void SetPartsOfLine() { }
        private void SetHookHeight() { }
        private void SetHeadacheRadius() { }
        private void SetHeadacheY() { }
        private void SetHoistLineWeight() { }
        private void SetBlockWeight() { }
        private void SetLinePull() { }
        private void SetHookName() { }
        private void SetSize() { }
        private void SetWeight() { }
        private void SetCapacity() { }
        private void SetAddObjectBelow1() { }
        private void SetAddObjectBelow2() { }
        private void SetAddObjectBelow3() { }
        private void SetSupportingLegs() { }
        /// <summary>
        /// Sling-section callback targets begin here.
        /// </summary>
        private void SetAddObjectAbove1Sling() { }
        private void SetAddObjectAbove2Sling() { }
        private void SetAddObjectAbove3Sling() { }
        private void SetChooseSlingType() { }
        private void SetSlingName() { }
        private void SetDiameter() { }
        private void SetSlingWeight() { }
        private void SetSlingCapacity() { }
        private void SetAddObjectBelow1Sling() { }
        private void SetAddObjectBelow2Sling() { }
        private void SetAddObjectBelow3Sling() { }
        private void SetSupportingLegsSling() { }
        private void SetUpperLegLength() { }
        private void SetLowerLegLength() { }
        private void SetLowerLegHeight() { }
        private void SetLowerSlingAngle() { }
        /// <summary>
        /// Snatch block callback targets begin here.
        /// </summary>
        private void SetAddObjectAbove1SB() { }
        private void SetAddObjectAbove2SB() { }
        private void SetAddObjectAbove3SB() { }
        private void SetSBName() { }
        private void SetSBSize() { }
        private void SetSBDiameter() { }
        private void SetSBWeight() { }
        private void SetSBCapacity() { }
        private void SetSupportingLegsSB() { }
        /// <summary>
        /// Load-section callback targets begin here, ending with SetSupportingLegsLoad.
        /// </summary>
        private void SetAddObjectAbove1Load() { }
        private void SetAddObjectAbove2Load() { }
        private void SetAddObjectAbove3Load() { }
        private void SetCogX() { }
        private void SetCogY() { }
        private void SetCogZ() { }
        private void SetSupportingLegsLoad() { }

        /// <summary>
        /// Public, parameterless and void, so it has the shape a Unity UI Button's onClick list
        /// accepts from the Inspector. It reads no panel state.
        /// </summary>
        public void LaunchPrintRiggingListButton()
        {           
            // Application.OpenURL hands a fixed address to the platform, which opens it outside
            // the application. None of the panel's values are added to that address.
            Application.OpenURL("https://docs.google.com/spreadsheets/d/14YH_7Vshp4Qp-eU61JfjI4xYz_fUtrA872w_-f5atFc/edit#gid=1972816642");
        }

        
    }
}
