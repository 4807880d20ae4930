/*
 * Builds a property panel for a rigging setup with one sling, made of a rigging-leg selector plus
 * hook, sling and load groups of text, number and dropdown fields. Each field is a plain C#
 * property paired with a serialized editor widget. Init runs the flow: it binds each widget to its
 * property in CreateProperties, attaches end-of-edit listeners to the widgets' transforms, then
 * clears the panel. The serialized editor references are the state these steps share, so they must
 * all be assigned in the Unity Inspector before Init runs. Clearing, updating and editor refresh
 * calls go straight to PanelManager.
 */
using System.Runtime;
using UnityEngine;
using UnityEngine.UI;
using Battlehub.RTCommon;
using Battlehub.RTEditor.Models;
using Battlehub.Utils;
using System;


namespace Battlehub.RTEditor
{
    /// <summary>
    /// Overrides the PanelManager lifecycle hooks. m_localization is not declared in this class, so
    /// it is inherited, and each CreateProperty call passes it along.
    /// </summary>
    public class _3DLPRiggingHardwareOneSlingPanelManager : PanelManager
    {
        #region Properties
        /// <summary>
        /// The attribute makes Unity serialize this private reference so it can be set in the
        /// Inspector. The null initializer means an unassigned slot stays empty, and Init would
        /// then fail when CreateProperties or SetupInputFieldListeners reaches this editor.
        /// </summary>
        [SerializeField]
        private EnumEditor m_RiggingLegEditor = null;
        /// <summary>
        /// Backed by int, so Hook is 0, Sling is 1 and Load is 2 in declared order. Reordering or
        /// inserting members changes the number each name stands for.
        /// </summary>
        public enum SampleDropDownEnums1 : int
        {
            Hook,
            Sling,
            Load

        }
        /// <summary>
        /// Nothing initializes this field, so it starts at the zero member, Hook.
        /// </summary>
        private SampleDropDownEnums1 riggingLegEditor;
        /// <summary>
        /// The getter and setter only read and write the backing field and raise no change
        /// notification. The lambda in CreateProperties selects this property by expression, so
        /// renaming it is checked by the compiler instead of by a string.
        /// </summary>
        public SampleDropDownEnums1 RiggingLegEditor
        {
            get { return riggingLegEditor; }
            set { riggingLegEditor = value; }
        }

        /// <summary>
        /// Same three-part pattern as the rigging leg: a serialized editor, a private backing value
        /// and a public property that CreateProperties binds the editor to. Every field below
        /// follows it.
        /// </summary>
        [SerializeField]
        private StringEditor m_PartsOfLine = null;
        /// <summary>
        /// Starts as null, not as an empty string, because nothing assigns it before the editor or
        /// other code does.
        /// </summary>
        private string partsOfLine;
        public string PartsOfLine
        {
            get { return partsOfLine; }
            set { partsOfLine = value; }
        }

        /// <summary>
        /// Float fields start at 0f. The setter stores any float as given, including negative
        /// values, NaN or infinity, because it does no range check.
        /// </summary>
        [SerializeField]
        private FloatEditor m_HookHeight = null;
        private float hookHeight;
        public float HookHeight
        {
            get { return hookHeight; }
            set { hookHeight = value; }
        }

        /// <summary>
        /// Set independently of HeadacheY below. Nothing in this class ties the two values
        /// together.
        /// </summary>
        [SerializeField]
        private FloatEditor m_HeadacheRadius = null;
        private float headacheRadius;
        public float HeadacheRadius
        {
            get { return headacheRadius; }
            set { headacheRadius = value; }
        }

        [SerializeField]
        private FloatEditor m_HeadacheY = null;
        private float headacheY;
        public float HeadacheY
        {
            get { return headacheY; }
            set { headacheY = value; }
        }

        /// <summary>
        /// Hoist line weight, block weight and line pull are three separate floats. Nothing here
        /// sums or compares them.
        /// </summary>
        [SerializeField]
        private FloatEditor m_HoistLineWeight = null;
        private float hoistLineWeight;
        public float HoistLineWeight
        {
            get { return hoistLineWeight; }
            set { hoistLineWeight = value; }
        }

        [SerializeField]
        private FloatEditor m_BlockWeight = null;
        private float blockWeight;
        public float BlockWeight
        {
            get { return blockWeight; }
            set { blockWeight = value; }
        }

        [SerializeField]
        private FloatEditor m_LinePull = null;
        private float linePull;
        public float LinePull
        {
            get { return linePull; }
            set { linePull = value; }
        }

        /// <summary>
        /// Hook name string. Like every string field here, it is null until set.
        /// </summary>
        [SerializeField]
        private StringEditor m_HookName = null;
        private string hookName;
        public string HookName
        {
            get { return hookName; }
            set { hookName = value; }
        }

        /// <summary>
        /// Size, Weight and Capacity belong to the hook group. The sling group has its own
        /// Diameter, SlingWeight and SlingCapacity, stored in separate fields even though two of
        /// the labels match.
        /// </summary>
        [SerializeField]
        private FloatEditor m_Size = null;
        private float size;
        public float Size
        {
            get { return size; }
            set { size = value; }
        }

        [SerializeField]
        private FloatEditor m_Weight = null;
        private float weight;
        public float Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        [SerializeField]
        private FloatEditor m_Capacity = null;
        private float capacity;
        public float Capacity
        {
            get { return capacity; }
            set { capacity = value; }
        }

        /// <summary>
        /// First of three Add Object Below slots in the hook group. Each slot position has its own
        /// enum type.
        /// </summary>
        [SerializeField]
        private EnumEditor m_AddObjectBelow1 = null;
        /// <summary>
        /// Hook is 0, LiftingLug 1, Link 2 and Shackle 3. SampleDropDownEnums3 and
        /// SampleDropDownEnums4 list the same names in the same order but are distinct types.
        /// Copying between slots therefore needs a cast: (SampleDropDownEnums3)AddObjectBelow1
        /// turns Shackle (3) into Shackle (3) of the other type.
        /// </summary>
        public enum SampleDropDownEnums2 : int
        {
            Hook,
            LiftingLug,
            Link,
            Shackle

        }
        /// <summary>
        /// Defaults to Hook, the zero member.
        /// </summary>
        private SampleDropDownEnums2 addObjectBelow1;
        public SampleDropDownEnums2 AddObjectBelow1
        {
            get { return addObjectBelow1; }
            set { addObjectBelow1 = value; }
        }

        [SerializeField]
        private EnumEditor m_AddObjectBelow2 = null;
        /// <summary>
        /// Same members and values as SampleDropDownEnums2. It is the type of every second slot:
        /// AddObjectBelow2, AddObjectAbove2Sling, AddObjectBelow2Sling and AddObjectAbove2Load.
        /// </summary>
        public enum SampleDropDownEnums3 : int
        {
            Hook,
            LiftingLug,
            Link,
            Shackle

        }
        private SampleDropDownEnums3 addObjectBelow2;
        public SampleDropDownEnums3 AddObjectBelow2
        {
            get { return addObjectBelow2; }
            set { addObjectBelow2 = value; }
        }

        [SerializeField]
        private EnumEditor m_AddObjectBelow3 = null;
        /// <summary>
        /// Third-slot type, shared in the same way by AddObjectBelow3 and by the third above and
        /// below slots of the sling and load groups.
        /// </summary>
        public enum SampleDropDownEnums4 : int
        {
            Hook,
            LiftingLug,
            Link,
            Shackle

        }
        private SampleDropDownEnums4 addObjectBelow3;
        public SampleDropDownEnums4 AddObjectBelow3
        {
            get { return addObjectBelow3; }
            set { addObjectBelow3 = value; }
        }

        /// <summary>
        /// Supporting Legs selector for the hook group.
        /// </summary>
        [SerializeField]
        private EnumEditor m_SupportingLegs = null;
        /// <summary>
        /// ITEM1 through ITEM4 carry 0 through 3. SupportingLegs, SupportingLegsSling and
        /// SupportingLegsLoad all use this type, so the three share one set of choices.
        /// </summary>
        public enum SampleDropDownEnums5 : int
        {
            ITEM1,
            ITEM2,
            ITEM3,
            ITEM4

        }
        private SampleDropDownEnums5 supportingLegs;
        public SampleDropDownEnums5 SupportingLegs
        {
            get { return supportingLegs; }
            set { supportingLegs = value; }
        }

        /// <summary>
        /// The sling group reuses the slot enums declared above instead of declaring new ones. Slot
        /// 1 is SampleDropDownEnums2, slot 2 is SampleDropDownEnums3 and slot 3 is
        /// SampleDropDownEnums4.
        /// </summary>
        [SerializeField]
        private EnumEditor m_AddObjectAbove1Sling = null;
        private SampleDropDownEnums2 addObjectAbove1Sling;
        public SampleDropDownEnums2 AddObjectAbove1Sling
        {
            get { return addObjectAbove1Sling; }
            set { addObjectAbove1Sling = value; }
        }

        [SerializeField]
        private EnumEditor m_AddObjectAbove2Sling = null;
        private SampleDropDownEnums3 addObjectAbove2Sling;
        public SampleDropDownEnums3 AddObjectAbove2Sling
        {
            get { return addObjectAbove2Sling; }
            set { addObjectAbove2Sling = value; }
        }

        [SerializeField]
        private EnumEditor m_AddObjectAbove3Sling = null;
        private SampleDropDownEnums4 addObjectAbove3Sling;
        public SampleDropDownEnums4 AddObjectAbove3Sling
        {
            get { return addObjectAbove3Sling; }
            set { addObjectAbove3Sling = value; }
        }

        /// <summary>
        /// Sling type selector.
        /// </summary>
        [SerializeField]
        private EnumEditor m_ChooseSlingType = null;
        /// <summary>
        /// Two members, ITEM1 = 0 and ITEM2 = 1. ChooseSlingType is the only property of this type.
        /// </summary>
        public enum SampleDropDownEnums6 : int
        {
            ITEM1,
            ITEM2

        }
        /// <summary>
        /// Starts at ITEM1 until assigned.
        /// </summary>
        private SampleDropDownEnums6 chooseSlingType;
        public SampleDropDownEnums6 ChooseSlingType
        {
            get { return chooseSlingType; }
            set { chooseSlingType = value; }
        }

        /// <summary>
        /// Sling name, kept apart from HookName although both fields carry the label Name:.
        /// </summary>
        [SerializeField]
        private StringEditor m_SlingName = null;
        private string slingName;
        public string SlingName
        {
            get { return slingName; }
            set { slingName = value; }
        }

        /// <summary>
        /// Sling diameter as a plain float, starting at 0f.
        /// </summary>
        [SerializeField]
        private FloatEditor m_Diameter = null;
        private float diameter;
        public float Diameter
        {
            get { return diameter; }
            set { diameter = value; }
        }

        [SerializeField]
        private FloatEditor m_SlingWeight = null;
        private float slingWeight;
        public float SlingWeight
        {
            get { return slingWeight; }
            set { slingWeight = value; }
        }

        [SerializeField]
        private FloatEditor m_SlingCapacity = null;
        private float slingCapacity;
        public float SlingCapacity
        {
            get { return slingCapacity; }
            set { slingCapacity = value; }
        }

        /// <summary>
        /// The sling's below-slots match the hook's below-slots in type but keep their own values.
        /// </summary>
        [SerializeField]
        private EnumEditor m_AddObjectBelow1Sling = null;
        private SampleDropDownEnums2 addObjectBelow1Sling;
        public SampleDropDownEnums2 AddObjectBelow1Sling
        {
            get { return addObjectBelow1Sling; }
            set { addObjectBelow1Sling = value; }
        }

        [SerializeField]
        private EnumEditor m_AddObjectBelow2Sling = null;
        private SampleDropDownEnums3 addObjectBelow2Sling;
        public SampleDropDownEnums3 AddObjectBelow2Sling
        {
            get { return addObjectBelow2Sling; }
            set { addObjectBelow2Sling = value; }
        }

        [SerializeField]
        private EnumEditor m_AddObjectBelow3Sling = null;
        private SampleDropDownEnums4 addObjectBelow3Sling;
        public SampleDropDownEnums4 AddObjectBelow3Sling
        {
            get { return addObjectBelow3Sling; }
            set { addObjectBelow3Sling = value; }
        }

        /// <summary>
        /// Leg length for the sling group. It is bound in CreateProperties after
        /// SupportingLegsSling even though its field is declared before it.
        /// </summary>
        [SerializeField]
        private FloatEditor m_LegLength = null;
        private float legLength;
        public float LegLength
        {
            get { return legLength; }
            set { legLength = value; }
        }

        [SerializeField]
        private EnumEditor m_SupportingLegsSling = null;
        private SampleDropDownEnums5 supportingLegsSling;
        public SampleDropDownEnums5 SupportingLegsSling
        {
            get { return supportingLegsSling; }
            set { supportingLegsSling = value; }
        }

        /// <summary>
        /// The load group repeats the slot layout of the sling group: three above-slots typed
        /// SampleDropDownEnums2, 3 and 4.
        /// </summary>
        [SerializeField]
        private EnumEditor m_AddObjectAbove1Load = null;
        private SampleDropDownEnums2 addObjectAbove1Load;
        public SampleDropDownEnums2 AddObjectAbove1Load
        {
            get { return addObjectAbove1Load; }
            set { addObjectAbove1Load = value; }
        }

        [SerializeField]
        private EnumEditor m_AddObjectAbove2Load = null;
        private SampleDropDownEnums3 addObjectAbove2Load;
        public SampleDropDownEnums3 AddObjectAbove2Load
        {
            get { return addObjectAbove2Load; }
            set { addObjectAbove2Load = value; }
        }

        [SerializeField]
        private EnumEditor m_AddObjectAbove3Load = null;
        private SampleDropDownEnums4 addObjectAbove3Load;
        public SampleDropDownEnums4 AddObjectAbove3Load
        {
            get { return addObjectAbove3Load; }
            set { addObjectAbove3Load = value; }
        }

        /// <summary>
        /// CogX, CogY and CogZ are three separate floats rather than a Vector3, so each axis has
        /// its own FloatEditor and its own listener.
        /// </summary>
        [SerializeField]
        private FloatEditor m_CogX = null;
        private float cogX;
        public float CogX
        {
            get { return cogX; }
            set { cogX = value; }
        }

        [SerializeField]
        private FloatEditor m_CogY = null;
        private float cogY;
        public float CogY
        {
            get { return cogY; }
            set { cogY = value; }
        }

        [SerializeField]
        private FloatEditor m_CogZ = null;
        private float cogZ;
        public float CogZ
        {
            get { return cogZ; }
            set { cogZ = value; }
        }

        /// <summary>
        /// Supporting Legs selector for the load group, using the shared SampleDropDownEnums5
        /// choices.
        /// </summary>
        [SerializeField]
        private EnumEditor m_SupportingLegsLoad = null;
        private SampleDropDownEnums5 supportingLegsLoad;
        public SampleDropDownEnums5 SupportingLegsLoad
        {
            get { return supportingLegsLoad; }
            set { supportingLegsLoad = value; }
        }

        #endregion

        /// <summary>
        /// Binds each serialized editor to its property. Every call passes this panel as the
        /// target, a PropertyInfo picked out by a lambda through Strong.PropertyInfo, null, the
        /// inherited m_localization, a key of the form
        /// ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_ followed by the property name, and a label
        /// string.
        /// </summary>
        public override void CreateProperties()
        {
            // The base binding runs before this panel's own editors are bound.
            base.CreateProperties();
            // The lambda only names the property, so it must point at the property
            // (RiggingLegEditor), not at the serialized field m_RiggingLegEditor of the same stem.
            m_RiggingLegEditor.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.RiggingLegEditor, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_RiggingLegEditor", "Rigging Leg:");
            m_PartsOfLine.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.PartsOfLine, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_PartsOfLine", "Parts of Line:");
            m_HookHeight.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.HookHeight, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_HookHeight", "Hook Height:");
            m_HeadacheRadius.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.HeadacheRadius, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_HeadacheRadius", "Headache Radius:");
            m_HeadacheY.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.HeadacheY, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_HeadacheY", "Headache Y:");
            m_HoistLineWeight.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.HoistLineWeight, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_HoistLineWeight", "Hoist Line Weight:");
            m_BlockWeight.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.BlockWeight, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_BlockWeight", "Block Weight:");
            m_LinePull.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.LinePull, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_LinePull", "Line Pull:");
            // HookName and SlingName both use the label Name:, and the hook and sling weights both
            // use Weight:, so only the localization key distinguishes them.
            m_HookName.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.HookName, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_HookName", "Name:");
            m_Size.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.Size, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_Size", "Size:");
            m_Weight.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.Weight, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_Weight", "Weight:");
            m_Capacity.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.Capacity, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_Capacity", "Capacity:");
            // The three below-slots share the label Add Object Below: and differ only by the key
            // suffix 1, 2 or 3.
            m_AddObjectBelow1.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.AddObjectBelow1, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_AddObjectBelow1", "Add Object Below:");
            m_AddObjectBelow2.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.AddObjectBelow2, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_AddObjectBelow2", "Add Object Below:");
            m_AddObjectBelow3.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.AddObjectBelow3, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_AddObjectBelow3", "Add Object Below:");
            m_SupportingLegs.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.SupportingLegs, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_SupportingLegs", "Supporting Legs:");
            m_AddObjectAbove1Sling.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.AddObjectAbove1Sling, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_AddObjectAbove1Sling", "Add Object Above:");
            m_AddObjectAbove2Sling.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.AddObjectAbove2Sling, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_AddObjectAbove2Sling", "Add Object Above:");
            m_AddObjectAbove3Sling.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.AddObjectAbove3Sling, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_AddObjectAbove3Sling", "Add Object Above:");
            // Sling group bindings start here. Their keys end in Sling or carry the sling property
            // name, which keeps them distinct from the hook group's keys.
            m_ChooseSlingType.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.ChooseSlingType, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_ChooseSlingType", "Choose Sling Type:");
            m_SlingName.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.SlingName, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_SlingName", "Name:");
            m_Diameter.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.Diameter, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_Diameter", "Diameter:");
            m_SlingWeight.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.SlingWeight, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_SlingWeight", "Weight:");
            m_SlingCapacity.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.SlingCapacity, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_SlingCapacity", "Capacity:");
            m_AddObjectBelow1Sling.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.AddObjectBelow1Sling, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_AddObjectBelow1Sling", "Add Object Below:");
            m_AddObjectBelow2Sling.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.AddObjectBelow2Sling, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_AddObjectBelow2Sling", "Add Object Below:");
            m_AddObjectBelow3Sling.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.AddObjectBelow3Sling, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_AddObjectBelow3Sling", "Add Object Below:");
            m_SupportingLegsSling.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.SupportingLegsSling, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_SupportingLegsSling", "Supporting Legs:");
            m_LegLength.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.LegLength, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_LegLength", "LegLength:");
            // Load group bindings. Their keys end in Load where the label repeats one used by
            // another group.
            m_AddObjectAbove1Load.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.AddObjectAbove1Load, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_AddObjectAbove1Load", "Add Object Above:");
            m_AddObjectAbove2Load.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.AddObjectAbove2Load, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_AddObjectAbove2Load", "Add Object Above:");
            m_AddObjectAbove3Load.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.AddObjectAbove3Load, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_AddObjectAbove3Load", "Add Object Above:");
            // The labels spell the three axes out as Center of Gravity X, Y and Z.
            m_CogX.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.CogX, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_CogX", "Center of Gravity X:");
            m_CogY.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.CogY, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_CogY", "Center of Gravity Y:");
            m_CogZ.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.CogZ, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_CogZ", "Center of Gravity Z:");
            m_SupportingLegsLoad.CreateProperty(this, Strong.PropertyInfo((_3DLPRiggingHardwareOneSlingPanelManager x) => x.SupportingLegsLoad, null), m_localization, "ID_RTEditor_3DLPRiggingHardwareOneSlingPanel_SupportingLegsLoad", "Supporting Legs:");
        }

        /// <summary>
        /// Sets the panel up in a fixed order: base setup, property binding, listener wiring, then
        /// clearing.
        /// </summary>
        public override void Init()
        {
            base.Init();
            // Binding comes before listener wiring. Both steps reach into the same serialized
            // editors, so all of those references must be assigned by this point.
            CreateProperties();
            SetupInputFieldListeners();
            // ClearPanel runs last, so whatever it resets takes place after binding and wiring are
            // complete.
            ClearPanel();
        }

        public override void OnDestroy()
        {
        }

        /// <summary>
        /// Adds nothing to the base clear. Any panel-specific reset belongs after the base call.
        /// </summary>
        public override void ClearPanel()
        {
            base.ClearPanel();
        }
        /// <summary>
        /// Passes the ObjectDataDisplay straight to PanelManager. This class reads nothing from it.
        /// </summary>
        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            base.UpdatePanel(_objectDataDisplay);
        }
        /// <summary>
        /// Forwards to PanelManager unchanged.
        /// </summary>
        public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
        }
        /// <summary>
        /// Forwards bTransformOnly as received, so a call with no argument passes false to the
        /// base.
        /// </summary>
        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);
        }
        /// <summary>
        /// Registers end-of-edit callbacks through BHPropertyUtil. Enum editors use
        /// OnEndEditListenerToEnumField, while string and float editors use OnEndEditListenerToIF,
        /// and every call passes false as its third argument.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            // The base listeners are registered before this panel's own.
            base.SetupInputFieldListeners();

            // Each call gets an editor's transform and a parameterless Set method as the callback.
            // The handler therefore receives no field value as an argument.
            BHPropertyUtil.OnEndEditListenerToEnumField(m_RiggingLegEditor.transform, SetRiggingLegEditor, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_PartsOfLine.transform, SetPartsOfLine, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_HookHeight.transform, SetHookHeight, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_HeadacheRadius.transform, SetHeadacheRadius, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_HeadacheY.transform, SetHeadacheY, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_HoistLineWeight.transform, SetHoistLineWeight, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_BlockWeight.transform, SetBlockWeight, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_LinePull.transform, SetLinePull, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_HookName.transform, SetHookName, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Size.transform, SetSize, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Weight.transform, SetWeight, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Capacity.transform, SetCapacity, false);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectBelow1.transform, SetAddObjectBelow1, false);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectBelow2.transform, SetAddObjectBelow2, false);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectBelow3.transform, SetAddObjectBelow3, false);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_SupportingLegs.transform, SetSupportingLegs, false);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectAbove1Sling.transform, SetAddObjectAbove1Sling, false);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectAbove2Sling.transform, SetAddObjectAbove2Sling, false);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectAbove3Sling.transform, SetAddObjectAbove3Sling, false);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_ChooseSlingType.transform, SetChooseSlingType, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_SlingName.transform, SetSlingName, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_Size.transform, SetDiameter, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_SlingWeight.transform, SetSlingWeight, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_SlingCapacity.transform, SetSlingCapacity, false);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectBelow1Sling.transform, SetAddObjectBelow1Sling, false);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectBelow2Sling.transform, SetAddObjectBelow2Sling, false);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectBelow3Sling.transform, SetAddObjectBelow3Sling, false);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_SupportingLegsSling.transform, SetSupportingLegsSling, false);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectAbove1Load.transform, SetAddObjectAbove1Load, false);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectAbove2Load.transform, SetAddObjectAbove2Load, false);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_AddObjectAbove3Load.transform, SetAddObjectAbove3Load, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_CogX.transform, SetCogX, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_CogY.transform, SetCogY, false);
            BHPropertyUtil.OnEndEditListenerToIF(m_CogZ.transform, SetCogZ, false);
            BHPropertyUtil.OnEndEditListenerToEnumField(m_SupportingLegsSling.transform, SetSupportingLegsLoad, false);
        }

        #region Set Properties
        /// <summary>
        /// Takes no parameters, which matches the method groups passed to the BHPropertyUtil
        /// helpers in SetupInputFieldListeners.
        /// </summary>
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
        private void SetLegLength()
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

        /// <summary>
        /// Public and parameterless, so it can be assigned to a UI Button's click event in the
        /// Inspector. It passes a URL string to Application.OpenURL, which hands it to the platform
        /// to open.
        /// </summary>
        public void LaunchPrintRiggingListButton()
        {
            Application.OpenURL("");
        }

        #endregion
    }
}
