/*
 * Drives page four of an advanced lift setup panel: it shows rigging geometry, load offset,
 * weights and sling tensions taken from an AdvancedLiftSetupPg4Parameter, and sends the user's
 * edits back. UpdateMenu stores the parameter in PanelParameter and copies its values into the
 * backing fields behind the editors. The entry names in its riggingInfoList decide which sling,
 * spreader, snatch-block and pick-point sections appear. Each editor's end-edit handler calls
 * SendUpdatesAtEndOfFrame, and GetUpdatedParameter writes the fields back into that same parameter
 * object, with UpdateOtherValues reversing the name mapping of AssignOtherValues. Init binds the
 * editors before it attaches listeners, and it pairs with OnDestroy to toggle the rigging
 * dimensions and move the measuring tool's dimension container in and out of this panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// Overrides the NetworkedPanelManager hooks (CreateProperties, Init, UpdateMenu,
    /// GetUpdatedParameter, GetURI, GetCommandName) so the base class can drive this page. Every
    /// editor and section reference is assigned in the Unity inspector, and nothing here checks
    /// them for null, so a missing reference throws as soon as Init or UpdateMenu first uses it.
    /// </summary>
    public class _3DLPALSetupPg4PanelManager : NetworkedPanelManager
    {
        /// <summary>
        /// Free-text names for the five extra rigging weights. UpdateMenu fills them from
        /// rigWeight1..5.name, and GetUpdatedParameter copies whatever text the user left in them
        /// back into those names, so they make a round trip unchanged unless edited.
        /// </summary>
        [Header("Rigging Weight Names")]
        [SerializeField] private TMP_InputField riggingWeightName1;
        [SerializeField] private TMP_InputField riggingWeightName2;
        [SerializeField] private TMP_InputField riggingWeightName3;
        [SerializeField] private TMP_InputField riggingWeightName4;
        [SerializeField] private TMP_InputField riggingWeightName5;

        /// <summary>
        /// Containers for each group of rigging editors. UpdateSectionVisibility hides all of them
        /// and then shows only those whose entry names appear in riggingInfoList. UpdateMenu then
        /// moves some of them by sibling index, so their order in the hierarchy can differ from the
        /// order in the scene.
        /// </summary>
        [Header("Sections")]
        [SerializeField] private GameObject upperSlingSection;
        [SerializeField] private GameObject middleSlingSection;
        [SerializeField] private GameObject lowerSlingSection;
        [SerializeField] private GameObject upperSnatchSection;
        [SerializeField] private GameObject lowerSnatchSection;
        [SerializeField] private GameObject spreader1Section;
        [SerializeField] private GameObject spreader2Section;
        [SerializeField] private GameObject pickPointsSection;

        /// <summary>
        /// Warning blocks that follow the parameter's showChokerWarning and showBasketWarning
        /// flags, plus the two parents that the wraps editor is moved between, depending on whether
        /// the middle sling section is visible.
        /// </summary>
        [Header("Choker and Baskets")]
        [SerializeField] private GameObject basketSection;
        [SerializeField] private GameObject chokerSection;
        /// <summary>
        /// Receives showChoker.text only while the choker warning is on; when the warning is off
        /// the text is left as it was.
        /// </summary>
        [SerializeField] private TextMeshProUGUI chokerDimesionText;
        [SerializeField] private Transform upperSlingPropertiesParent;
        [SerializeField] private Transform middleSlingPropertiesParent;

        [Header("Other bits")]
        [SerializeField] private GameObject slingTensionMessage;

        /// <summary>
        /// Section headings that UpdateMenu rewrites to match the sections present. For example,
        /// the upper sling heading becomes "Slings" when neither middle nor lower slings are shown,
        /// and the first spreader heading becomes "Spreader Bar" when there is no second spreader.
        /// </summary>
        [SerializeField] private TextMeshProUGUI upperSlingsLabel;
        [SerializeField] private TextMeshProUGUI middleSlingsLabel;
        [SerializeField] private TextMeshProUGUI spreader1Label;
        [SerializeField] private TextMeshProUGUI upperSnatchLabel;

        /// <summary>
        /// Parameter last received in UpdateMenu. GetUpdatedParameter edits this same instance and
        /// returns it, so members this page never edits, such as riggingType, the entry names in
        /// riggingInfoList and the warning flags, go back exactly as they arrived.
        /// </summary>
        private AdvancedLiftSetupPg4Parameter panelParameter;

        /// <summary>
        /// Creates an empty parameter on first access if none has been assigned, so the getter
        /// never yields null, even when GetUpdatedParameter runs before any UpdateMenu.
        /// </summary>
        private AdvancedLiftSetupPg4Parameter PanelParameter
        {
            get
            {
                if (panelParameter == null)
                {
                    panelParameter = new AdvancedLiftSetupPg4Parameter();
                }
                return panelParameter;
            }
            set
            {
                panelParameter = value;
            }
        }

        /// <summary>
        /// Parent that MoveRiggingDimensions places the measuring tool's dimension container under
        /// while this panel is open.
        /// </summary>
        public Transform dimensionsContainer;

        #region INPUT_FIELD_VARIABLES

        #region RIGGING_SETTINGS_VARIABLES

        /// <summary>
        /// Each inspector editor below is paired with a private backing field. CreateProperties
        /// binds each editor to the matching public property, so the editor reads and writes the
        /// field through that property rather than directly.
        /// </summary>
        [Header("Editors")]
        [SerializeField] private DropDownEditor m_PartsOfLine;
        /// <summary>
        /// Zero-based dropdown index, not the count itself. Index 0 is the option "1", so
        /// UpdateMenu subtracts one from the server value and GetUpdatedParameter adds one back.
        /// </summary>
        private int partsOfLine;

        [SerializeField] private FeetMetersFloatEditor m_HeadacheRadius;

        private float headacheRadius;

        [SerializeField] private FeetMetersFloatEditor m_HeadacheY;

        private float headacheY;

        [SerializeField] private FeetMetersFloatEditor m_UpperLegLength;

        private float upperLegLength;

        [SerializeField] private FeetMetersFloatEditor m_UpperLegHeight;

        private float upperLegheight;

        [SerializeField] private AngleFloatEditor m_UpperSlingAngle;

        private float upperSlingAngle;

        [SerializeField] private IntEditor m_SlingWraps;

        private int slingWraps;

        [SerializeField] private AngleFloatEditor m_SlingChokeAngle;

        private float slingChokeAngle;

        /// <summary>
        /// The Upper* spreader fields hold the first spreader (entries named Spreader*), and the
        /// Lower* spreader fields hold the second (entries named Spreader2*). AssignOtherValues and
        /// UpdateOtherValues both keep this pairing.
        /// </summary>
        [SerializeField] private FeetMetersFloatEditor m_UpperLength;

        private float upperLength;

        [SerializeField] private FeetMetersFloatEditor m_UpperWidth;

        private float upperWidth;

        [SerializeField] private FeetMetersFloatEditor m_UpperHeight;

        private float upperHeight;

        [SerializeField] private FeetMetersFloatEditor m_UpperDistBetweenUpperHoles;

        private float upperDistBetweenUpperHoles;

        [SerializeField] private FeetMetersFloatEditor m_UpperDistBetweenLowerHoles;

        private float upperDistBetweenLowerHoles;

        [SerializeField] private FeetMetersFloatEditor m_UpperYDistToUpperHoles;

        private float upperYDistToUpperHoles;

        [SerializeField] private FeetMetersFloatEditor m_UpperYDistToLowerHoles;

        private float upperYDistToLowerHoles;

        /// <summary>
        /// Middle leg values come from Leg2* entries and lower leg values from Leg3* entries. The
        /// upper leg fields above come from Leg1*.
        /// </summary>
        [SerializeField] private FeetMetersFloatEditor m_MiddleLegLength;

        private float middleLegLength;

        [SerializeField] private FeetMetersFloatEditor m_MiddleLegHeight;

        private float middleLegheight;

        [SerializeField] private AngleFloatEditor m_MiddleSlingAngle;

        private float middleSlingAngle;

        [SerializeField] private FeetMetersFloatEditor m_LowerLegLength;

        private float lowerLegLength;

        [SerializeField] private FeetMetersFloatEditor m_LowerLegHeight;

        private float lowerLegheight;

        [SerializeField] private AngleFloatEditor m_LowerSlingAngle;

        private float lowerSlingAngle;

        [SerializeField] private FeetMetersFloatEditor m_LowerLength;

        private float lowerLength;

        [SerializeField] private FeetMetersFloatEditor m_LowerWidth;

        private float lowerWidth;

        [SerializeField] private FeetMetersFloatEditor m_LowerHeight;

        private float lowerHeight;

        [SerializeField] private FeetMetersFloatEditor m_LowerDistBetweenUpperHoles;

        private float lowerDistBetweenUpperHoles;

        [SerializeField] private FeetMetersFloatEditor m_LowerDistBetweenLowerHoles;

        private float lowerDistBetweenLowerHoles;

        [SerializeField] private FeetMetersFloatEditor m_LowerYDistToUpperHoles;

        private float lowerYDistToUpperHoles;

        [SerializeField] private FeetMetersFloatEditor m_LowerYDistToLowerHoles;

        private float lowerYDistToLowerHoles;

        /// <summary>
        /// The three pick-point values here and the three pick-point distances below are filled
        /// from the same riggingInfo entries. When the page is sent, which copy goes back depends
        /// on which editor is active in the hierarchy.
        /// </summary>
        [SerializeField] private FeetMetersFloatEditor m_PickPoint1;

        private float pickPoint1;

        [SerializeField] private FeetMetersFloatEditor m_PickPoint2;

        private float pickPoint2;

        [SerializeField] private FeetMetersFloatEditor m_PickPoint3;

        private float pickPoint3;

        /// <summary>
        /// Snatch block size and diameter. For rigging type 28 the first and second snatch block
        /// entries are swapped between the Upper and Lower fields, in both directions.
        /// </summary>
        [SerializeField] private FeetMetersFloatEditor m_UpperSize;

        private float upperSize;

        [SerializeField] private FeetMetersFloatEditor m_UpperDiameter;

        private float upperDiameter;

        [SerializeField] private FeetMetersFloatEditor m_LowerSize;

        private float lowerSize;

        [SerializeField] private FeetMetersFloatEditor m_LowerDiameter;

        private float lowerDiameter;

        [SerializeField] private FeetMetersFloatEditor m_DistBetweenInnerPickPoints;

        private float distBetweenInnerPickPoints;

        [SerializeField] private FeetMetersFloatEditor m_DistToOuterPickPoints;

        private float distToOuterPickPoints;

        [SerializeField] private FeetMetersFloatEditor m_ZDistBetweenPickPoints;

        private float zDistBetweenPickPoints;

        //Offset


        public enum RiggingOffsetLocation
        {
            /// <summary>
            /// Not_Set is 0 and the others follow in declaration order, so GetUpdatedParameter
            /// sends Top_Center as 1 through Bottom_Left as 10.
            /// </summary>
            Not_Set = 0,
            Top_Center,
            Top_Front,
            Top_Back,
            Top_Right,
            Top_Left,
            Bottom_Center,
            Bottom_Front,
            Bottom_Back,
            Bottom_Right,
            Bottom_Left
        }


        [SerializeField] private EnumEditor m_SetTo;

        /// <summary>
        /// Chosen offset preset. Manual edits to X, Y or Z reset it to Not_Set unless loadingOffset
        /// is set.
        /// </summary>
        private RiggingOffsetLocation setTo;

        [SerializeField] private FeetMetersFloatEditor m_LoadX;

        private float loadX;

        [SerializeField] private FeetMetersFloatEditor m_LoadY;

        private float loadY;

        [SerializeField] private FeetMetersFloatEditor m_LoadZ;

        private float loadZ;

        [SerializeField] private AngleFloatEditor m_Rotation;

        private float rotation;

        /// <summary>
        /// Set in SetSetTo when a real preset is picked, and cleared in UpdateMenu right after the
        /// server's offsets are written into LoadX, LoadY and LoadZ. While it is true, X, Y and Z
        /// edits do not clear the preset.
        /// </summary>
        private bool loadingOffset;

        //Weight
        [SerializeField] private LbsTonsFloatEditor m_LoadLine;

        /// <summary>
        /// Weight fields. LoadLine, Block, Hook and Rigging map to their own parameter members.
        /// Rigging1..5 map to rigWeight1..5, whose display names live in the rigging weight name
        /// inputs at the top.
        /// </summary>
        private float loadLine;

        [SerializeField] private LbsTonsFloatEditor m_Block;

        private float block;

        [SerializeField] private LbsTonsFloatEditor m_Hook;

        private float hook;

        [SerializeField] private LbsTonsFloatEditor m_Rigging;

        private float rigging;

        [SerializeField] private LbsTonsFloatEditor m_Rigging1;

        private float rigging1;

        [SerializeField] private LbsTonsFloatEditor m_Rigging2;

        private float rigging2;

        [SerializeField] private LbsTonsFloatEditor m_Rigging3;

        private float rigging3;

        [SerializeField] private LbsTonsFloatEditor m_Rigging4;

        private float rigging4;

        [SerializeField] private LbsTonsFloatEditor m_Rigging5;

        private float rigging5;

        [SerializeField] private DropDownEditor m_SupportedLegs;

        /// <summary>
        /// Index into supportLegsList.listValues, written back as selectedIndex.
        /// </summary>
        private int supportedLegs;

        [SerializeField] private LbsTonsFloatEditor m_UpperSlingTension;

        /// <summary>
        /// The upper, middle and lower tensions map to tension1, tension2 and tension3 of the
        /// parameter.
        /// </summary>
        private float upperSlingTension;

        [SerializeField] private LbsTonsFloatEditor m_MiddleSlingTension;

        private float middleSlingTension;

        [SerializeField] private LbsTonsFloatEditor m_LowerSlingTension;

        private float lowerSlingTension;

        #endregion

        //Miscellaneous
        #region MISCELLANEOUS_VARIABLES

        [SerializeField] private ColorEditor m_RiggingLineColor;

        public enum SampleDropDownEnums3
        {
            ITEM1 = 1
        }

        /// <summary>
        /// Held here and reported to the app settings by the RiggingLineColor and RiggingTextColor
        /// setters.
        /// </summary>
        private Color riggingLineColor;

        [SerializeField] private ColorEditor m_RiggingTextColor;

        private Color riggingTextColor;

        /// <summary>
        /// Line width and text size dropdowns. They are not bound through CreateProperties; their
        /// onValueChanged listeners report each change straight to the settings.
        /// </summary>
        public DropDownEditor riggingLineWidth;

        public DropDownEditor riggingTextSize;

        #endregion

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Dropdown index for parts of line; see the minus-one and plus-one conversions in
        /// UpdateMenu and GetUpdatedParameter.
        /// </summary>
        public int PartsOfLine
        {
            get { return partsOfLine; }
            set { partsOfLine = value; }
        }

        /// <summary>
        /// Every float property below passes the assigned value through the Trim extension before
        /// storing it. This applies equally to values from the editors and to values assigned in
        /// UpdateMenu and AssignOtherValues.
        /// </summary>
        public float HeadacheRadius
        {
            get { return headacheRadius; }
            set { headacheRadius = value.Trim(); }
        }

        public float HeadacheY
        {
            get { return headacheY; }
            set { headacheY = value.Trim(); }
        }

        public float UpperLegLength
        {
            get { return upperLegLength; }
            set { upperLegLength = value.Trim(); }
        }

        public float UpperLegHeight
        {
            get { return upperLegheight; }
            set { upperLegheight = value.Trim(); }
        }

        public float UpperSlingAngle
        {
            get { return upperSlingAngle; }
            set { upperSlingAngle = value.Trim(); }
        }

        /// <summary>
        /// Stored as given, with no Trim. The server sends wraps as a float and AssignOtherValues
        /// truncates it with an int cast, so 2.7 wraps becomes 2.
        /// </summary>
        public int SlingWraps
        {
            get { return slingWraps; }
            set { slingWraps = value; }
        }

        public float ChokeAngle
        {
            get { return slingChokeAngle; }
            set { slingChokeAngle = value.Trim(); }
        }

        public float UpperLength
        {
            get { return upperLength; }
            set { upperLength = value.Trim(); }
        }

        public float UpperWidth
        {
            get { return upperWidth; }
            set { upperWidth = value.Trim(); }
        }

        public float UpperHeight
        {
            get { return upperHeight; }
            set { upperHeight = value.Trim(); }
        }

        public float UpperDistBetweenUpperHoles
        {
            get { return upperDistBetweenUpperHoles; }
            set { upperDistBetweenUpperHoles = value.Trim(); }
        }

        public float UpperDistBetweenLowerHoles
        {
            get { return upperDistBetweenLowerHoles; }
            set { upperDistBetweenLowerHoles = value.Trim(); }
        }

        public float UpperYDistToUpperHoles
        {
            get { return upperYDistToUpperHoles; }
            set { upperYDistToUpperHoles = value.Trim(); }
        }

        public float UpperYDistToLowerHoles
        {
            get { return upperYDistToLowerHoles; }
            set { upperYDistToLowerHoles = value.Trim(); }
        }

        public float MiddleLegLength
        {
            get { return middleLegLength; }
            set { middleLegLength = value.Trim(); }
        }

        public float MiddleLegHeight
        {
            get { return middleLegheight; }
            set { middleLegheight = value.Trim(); }
        }

        public float MiddleSlingAngle
        {
            get { return middleSlingAngle; }
            set { middleSlingAngle = value.Trim(); }
        }

        public float LowerLegLength
        {
            get { return lowerLegLength; }
            set { lowerLegLength = value.Trim(); }
        }

        public float LowerLegHeight
        {
            get { return lowerLegheight; }
            set { lowerLegheight = value.Trim(); }
        }

        public float LowerSlingAngle
        {
            get { return lowerSlingAngle; }
            set { lowerSlingAngle = value.Trim(); }
        }

        public float LowerLength
        {
            get { return lowerLength; }
            set { lowerLength = value.Trim(); }
        }

        public float LowerWidth
        {
            get { return lowerWidth; }
            set { lowerWidth = value.Trim(); }
        }

        public float LowerHeight
        {
            get { return lowerHeight; }
            set { lowerHeight = value.Trim(); }
        }

        public float LowerDistBetweenUpperHoles
        {
            get { return lowerDistBetweenUpperHoles; }
            set { lowerDistBetweenUpperHoles = value.Trim(); }
        }

        public float LowerDistBetweenLowerHoles
        {
            get { return lowerDistBetweenLowerHoles; }
            set { lowerDistBetweenLowerHoles = value.Trim(); }
        }

        public float LowerYDistToUpperHoles
        {
            get { return lowerYDistToUpperHoles; }
            set { lowerYDistToUpperHoles = value.Trim(); }
        }

        public float LowerYDistToLowerHoles
        {
            get { return lowerYDistToLowerHoles; }
            set { lowerYDistToLowerHoles = value.Trim(); }
        }

        /// <summary>
        /// Shares its backing field with DistBetweenInnerPickPoints, so writing either property
        /// changes both.
        /// </summary>
        public float DistanceBetweenInnerPickPoints
        {
            get { return distBetweenInnerPickPoints; }
            set { distBetweenInnerPickPoints = value.Trim(); }
        }

        public float PickPoint1
        {
            get { return pickPoint1; }
            set { pickPoint1 = value.Trim(); }
        }

        public float PickPoint2
        {
            get { return pickPoint2; }
            set { pickPoint2 = value.Trim(); }
        }

        public float PickPoint3
        {
            get { return pickPoint3; }
            set { pickPoint3 = value.Trim(); }
        }


        public float UpperSize
        {
            get { return upperSize; }
            set { upperSize = value.Trim(); }
        }

        public float UpperDiameter
        {
            get { return upperDiameter; }
            set { upperDiameter = value.Trim(); }
        }

        public float LowerSize
        {
            get { return lowerSize; }
            set { lowerSize = value.Trim(); }
        }

        public float LowerDiameter
        {
            get { return lowerDiameter; }
            set { lowerDiameter = value.Trim(); }
        }

        public float DistBetweenInnerPickPoints
        {
            get { return distBetweenInnerPickPoints; }
            set { distBetweenInnerPickPoints = value.Trim(); }
        }

        public float DistToOuterPickPoints
        {
            get { return distToOuterPickPoints; }
            set { distToOuterPickPoints = value.Trim(); }
        }

        public float ZDistBetweenPickPoints
        {
            get { return zDistBetweenPickPoints; }
            set { zDistBetweenPickPoints = value.Trim(); }
        }

        public RiggingOffsetLocation SetTo
        {
            get { return setTo; }
            set { setTo = value; }
        }

        public float LoadX
        {
            get { return loadX; }
            set { loadX = value.Trim(); }
        }

        public float LoadY
        {
            get { return loadY; }
            set { loadY = value.Trim(); }
        }

        public float LoadZ
        {
            get { return loadZ; }
            set { loadZ = value.Trim(); }
        }

        public float Rotation
        {
            get { return rotation; }
            set { rotation = value.Trim(); }
        }

        public float LoadLine
        {
            get { return loadLine; }
            set { loadLine = value.Trim(); }
        }

        public float Block
        {
            get { return block; }
            set { block = value.Trim(); }
        }

        public float Hook
        {
            get { return hook; }
            set { hook = value.Trim(); }
        }

        public float Rigging
        {
            get { return rigging; }
            set { rigging = value.Trim(); }
        }

        public float Rigging1
        {
            get { return rigging1; }
            set { rigging1 = value.Trim(); }
        }

        public float Rigging2
        {
            get { return rigging2; }
            set { rigging2 = value.Trim(); }
        }

        public float Rigging3
        {
            get { return rigging3; }
            set { rigging3 = value.Trim(); }
        }

        public float Rigging4
        {
            get { return rigging4; }
            set { rigging4 = value.Trim(); }
        }

        public float Rigging5
        {
            get { return rigging5; }
            set { rigging5 = value.Trim(); }
        }

        public int SupportedLegs
        {
            get { return supportedLegs; }
            set { supportedLegs = value; }
        }

        public float UpperSlingTension
        {
            get { return upperSlingTension; }
            set { upperSlingTension = value.Trim(); }
        }

        public float MiddleSlingTension
        {
            get { return middleSlingTension; }
            set { middleSlingTension = value.Trim(); }
        }

        public float LowerSlingTension
        {
            get { return lowerSlingTension; }
            set { lowerSlingTension = value.Trim(); }
        }

        /// <summary>
        /// Any assignment, including the one in UpdateEditorValues, immediately calls
        /// SetRiggingLineColor, which may report the color to the settings.
        /// </summary>
        public Color RiggingLineColor
        {
            get { return riggingLineColor; }
            set
            {
                riggingLineColor = value;
                SetRiggingLineColor();
            }
        }

        /// <summary>
        /// Same pattern as RiggingLineColor: storing the value also calls SetRiggingTextColor.
        /// </summary>
        public Color RiggingTextColor
        {
            get { return riggingTextColor; }
            set
            {
                riggingTextColor = value;
                SetRiggingTextColor();
            }
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Gives each editor its property accessor, a localization key and an English fallback
        /// label. Init calls this before the dropdown options, listeners and first
        /// UpdateEditorValues are set up.
        /// </summary>
        public override void CreateProperties()
        {
            base.CreateProperties();

            // Only the binding is made here; the 24 parts-of-line options are filled later by
            // UpdateMenu through GetPartsOfLine.
            m_PartsOfLine.CreateProperty(this, x => x.PartsOfLine, m_localization, "ID_RTEditor_3DLPALSetupPg4PanelManager_PartsOfLine", "Parts of Line:");

            
            //Rigging Lift Setup
            m_HeadacheRadius.CreateProperty(this, x => x.HeadacheRadius, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_HeadacheRadius","Headache Radius:");
            m_HeadacheY.CreateProperty(this, x => x.HeadacheY, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_HeadacheY","Headache Y:");

            // The upper, middle and lower groups reuse the same fallback labels ("Leg Length:",
            // "Sling Angle:"), because the section headings tell them apart. Their localization
            // keys differ.
            m_UpperLegLength.CreateProperty(this, x => x.UpperLegLength, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_UpperLegLength","Leg Length:");
            m_UpperLegHeight.CreateProperty(this, x => x.UpperLegHeight, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_UpperLegHeight","Leg Height:");
            m_UpperSlingAngle.CreateProperty(this, x => x.UpperSlingAngle, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_UpperSlingAngle","Sling Angle:");
            m_SlingWraps.CreateProperty(this, x => x.SlingWraps, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_UpperSlingWraps","Wraps:");
            m_SlingChokeAngle.CreateProperty(this, x => x.ChokeAngle, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_UpperSlingChokeAngle","Choke Angle:");
            m_UpperLength.CreateProperty(this, x => x.UpperLength, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_UpperLength","Length:");
            m_UpperWidth.CreateProperty(this, x => x.UpperWidth, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_UpperWidth","Width:");
            m_UpperHeight.CreateProperty(this, x => x.UpperHeight, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_UpperHeight","Height:");
            m_UpperDistBetweenUpperHoles.CreateProperty(this, x => x.UpperDistBetweenUpperHoles, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_UpperDistBetweenUpperHoles","Distance between Upper Holes:");
            m_UpperDistBetweenLowerHoles.CreateProperty(this, x => x.UpperDistBetweenLowerHoles, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_UpperDistBetweenLowerHoles","Distance between Lower Holes:");
            m_UpperYDistToUpperHoles.CreateProperty(this, x => x.UpperYDistToUpperHoles, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_UpperYDistToUpperHoles","Y-Distance to Upper Holes:");
            m_UpperYDistToLowerHoles.CreateProperty(this, x => x.UpperYDistToLowerHoles, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_UpperYDistToLowerHoles","Y-Distance to Lower Holes:");

            m_MiddleLegLength.CreateProperty(this, x => x.MiddleLegLength, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_MiddleLegLength","Leg Length:");
            m_MiddleLegHeight.CreateProperty(this, x => x.MiddleLegHeight, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_MiddleLegHeight","Leg Height:");
            m_MiddleSlingAngle.CreateProperty(this, x => x.MiddleSlingAngle, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_MiddleSlingAngle","Sling Angle:");

            m_LowerLegLength.CreateProperty(this, x => x.LowerLegLength, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_LowerLegLength","Leg Length:");
            m_LowerLegHeight.CreateProperty(this, x => x.LowerLegHeight, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_LowerLegHeight","Leg Height:");
            m_LowerSlingAngle.CreateProperty(this, x => x.LowerSlingAngle, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_LowerSlingAngle","Sling Angle:");
            m_LowerLength.CreateProperty(this, x => x.LowerLength, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_LowerLength","Length:");
            m_LowerWidth.CreateProperty(this, x => x.LowerWidth, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_LowerWidth","Width:");
            m_LowerHeight.CreateProperty(this, x => x.LowerHeight, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_LowerHeight","Height:");
            m_LowerDistBetweenUpperHoles.CreateProperty(this, x => x.LowerDistBetweenUpperHoles, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_LowerDistBetweenUpperHoles","Distance between Upper Holes:");
            m_LowerDistBetweenLowerHoles.CreateProperty(this, x => x.LowerDistBetweenLowerHoles, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_LowerDistBetweenLowerHoles","Distance between Lower Holes:");
            m_LowerYDistToUpperHoles.CreateProperty(this, x => x.LowerYDistToUpperHoles, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_LowerYDistToUpperHoles","Y-Distance to Upper Holes:");
            m_LowerYDistToLowerHoles.CreateProperty(this, x => x.LowerYDistToLowerHoles, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_LowerYDistToLowerHoles","Y-Distance to Lower Holes:");

            // These fallback labels only last until AssignOtherValues replaces them with the
            // description of the matching riggingInfo entry.
            m_PickPoint1.CreateProperty(this, x => x.PickPoint1, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_PickPoint1","X Distance between Pick Points:");
            m_PickPoint2.CreateProperty(this, x => x.PickPoint2, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_PickPoint2","Z Distance between Pick Points:");
            m_PickPoint3.CreateProperty(this, x => x.PickPoint3, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_PickPoint3","Z Distance between Pick Points:");

            m_UpperSize.CreateProperty(this, x => x.UpperSize, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_UpperSize","Size:");
            m_UpperDiameter.CreateProperty(this, x => x.UpperDiameter, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_UpperDiameter","Diameter:");
            m_LowerSize.CreateProperty(this, x => x.LowerSize, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_LowerSize","Size:");
            m_LowerDiameter.CreateProperty(this, x => x.LowerDiameter, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_LowerDiameter","Diameter:");

            m_DistBetweenInnerPickPoints.CreateProperty(this, x => x.DistBetweenInnerPickPoints, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_DistBetweenInnerPickPoints","Distance between Inner Pick Points:");
            m_DistToOuterPickPoints.CreateProperty(this, x => x.DistToOuterPickPoints, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_DistToOuterPickPoints","Distance to Outer Pick Points:");
            m_ZDistBetweenPickPoints.CreateProperty(this, x => x.ZDistBetweenPickPoints, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_ZDistBetweenPickPoints","Z-Distance between Pick Points:");

            // The offset preset and X, Y, Z and rotation editors; their end-edit handlers contain
            // the loadingOffset rules.
            m_SetTo.CreateProperty(this, x => x.SetTo, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_SetTo","Set to...:");
            m_LoadX.CreateProperty(this, x => x.LoadX, m_localization, "ID_RTEditor_3DLPALSetupPg4PanelManager_LoadX", "X:");
            m_LoadY.CreateProperty(this, x => x.LoadY, m_localization, "ID_RTEditor_3DLPALSetupPg4PanelManager_LoadY", "Y:");
            m_LoadZ.CreateProperty(this, x => x.LoadZ, m_localization, "ID_RTEditor_3DLPALSetupPg4PanelManager_LoadZ", "Z:");
            m_Rotation.CreateProperty(this, x => x.Rotation, m_localization, "ID_RTEditor_3DLPALSetupPg4PanelManager_Rotation", "Rotation:");

            // Weight editors, followed by supported legs and the three tensions, are bound in the
            // same order in which UpdateMenu fills them.
            m_LoadLine.CreateProperty(this, x => x.LoadLine, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_LoadLine","Load Line:");
            m_Block.CreateProperty(this, x => x.Block, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_Block","Block:");
            m_Hook.CreateProperty(this, x => x.Hook, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_Hook","Hook:");
            m_Rigging.CreateProperty(this, x => x.Rigging, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_Rigging","Rigging:");
            m_Rigging1.CreateProperty(this, x => x.Rigging1, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_Rigging1","Rigging:");
            m_Rigging2.CreateProperty(this, x => x.Rigging2, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_Rigging2","Rigging:");
            m_Rigging3.CreateProperty(this, x => x.Rigging3, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_Rigging3","Rigging:");
            m_Rigging4.CreateProperty(this, x => x.Rigging4, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_Rigging4","Rigging:");
            m_Rigging5.CreateProperty(this, x => x.Rigging5, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_Rigging5","Rigging:");
            m_SupportedLegs.CreateProperty(this, x => x.SupportedLegs, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_SupportedLegs","Supported Legs:");
            m_UpperSlingTension.CreateProperty(this, x => x.UpperSlingTension, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_UpperSlingTension","Upper Sling Tension:");
            m_MiddleSlingTension.CreateProperty(this, x => x.MiddleSlingTension, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_MiddleSlingTension","Middle Sling Tension:");
            m_LowerSlingTension.CreateProperty(this, x => x.LowerSlingTension, m_localization,"ID_RTEditor_3DLPALSetupPg4PanelManager_LowerSlingTension","Lower Sling Tension:");

            //Miscellaneous
            m_RiggingLineColor.CreateProperty(this, x => x.RiggingLineColor, m_localization, "ID_RTEditor_3DLPALSetupPg4PanelManager_RiggingLineColor", "Rigging Line Color: ");
            m_RiggingTextColor.CreateProperty(this, x => x.RiggingTextColor, m_localization, "ID_RTEditor_3DLPALSetupPg4PanelManager_RiggingTextColor", "Rigging Text Color: ");
        }

        /// <summary>
        /// Order matters: the base class initialises first, the editors are bound, the dropdowns
        /// get options and stored values, listeners are attached, and only then is fresh data
        /// requested.
        /// </summary>
        public override void Init()
        {
            base.Init();
            CreateProperties();

            // Fills the text-size dropdown with "1" to "10" and a default index, then TrySetValue
            // applies the saved app setting over that default.
            SetDropDownTextSizeOptions(riggingTextSize);
            riggingTextSize.TrySetValue(SettingsManager.Instance.CurrentAppSettings.appRiggingTextSize);
            SetDropDownLineWidthOptions(riggingLineWidth);
            riggingLineWidth.TrySetValue(SettingsManager.Instance.CurrentAppSettings.appRiggingLineWidth);

            // Listeners are attached after the two dropdowns receive their starting values, so
            // those assignments are not reported back to the settings as edits.
            SetupInputFieldListeners();
            ClearPanel();
            // Loads the saved rigging colors; their setters only report to the settings if an
            // object named "selectcolor" is found.
            UpdateEditorValues();

            // Asks for this page's data. Until UpdateMenu applies a parameter, the editors show
            // the cleared panel.
            RequestServerUpdate();
            // Sends the toggle request once on open. OnDestroy sends it once more on close, so the
            // two calls stay paired.
            ToggleRiggingDimensions();
            // Moves the measuring tool's dimension container under this panel's
            // dimensionsContainer.
            MoveRiggingDimensions(false);
        }

        public override void OnDestroy()
        {
            // During application quit nothing is moved and no request is sent.
            if (Utilities.appIsQuitting) return;
            // Returns the container to the measuring tool panel before sending the matching toggle
            // request.
            MoveRiggingDimensions(true);
            ToggleRiggingDimensions();
        }

        /// <summary>
        /// These three overrides only call the base implementation.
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

        /// <summary>
        /// Runs the base refresh, then reapplies the saved rigging colors from their hex strings in
        /// the app settings. Each assignment goes through a setter that may report the color back.
        /// </summary>
        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);
            RiggingTextColor = ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentAppSettings.appRiggingTextColor);
            RiggingLineColor = ColorUtil.ColorFromHex(SettingsManager.Instance.CurrentAppSettings.appRiggingLineColor);
        }

        /// <summary>
        /// Applies a server parameter. The cast throws InvalidCastException for any other
        /// AbstractParameter type. Values flow in through the property setters, and then
        /// visibility, headings and section order are recomputed from the result.
        /// </summary>
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            PanelParameter = (AdvancedLiftSetupPg4Parameter) _abstractParameter;

            // Rebuilds the 24 options and selects index value minus one. For example, 4 parts of
            // line selects index 3, which is shown as "4". A value of 0 would give index -1, and
            // how that is handled is left to LinkedSetInputField.
            m_PartsOfLine.UpdateOptions(GetPartsOfLine());
            m_PartsOfLine.LinkedSetInputField(PanelParameter.partsOfLine.value - 1);

            HeadacheRadius = PanelParameter.headacheR.value;
            HeadacheY = PanelParameter.headacheY.value;

            // The offsets are written before loadingOffset is cleared, so a preset chosen in
            // SetSetTo is still selected when its offsets arrive. Assigning the properties does
            // not run the end-edit handlers, so this step does not reset SetTo.
            LoadX = PanelParameter.offsetX.value;
            LoadY = PanelParameter.offsetY.value;
            LoadZ = PanelParameter.offsetZ.value;
            Rotation = PanelParameter.rotation.value;
            loadingOffset = false;

            // Weights are copied one-to-one; the five extra rigging weights also carry names,
            // which are copied next.
            LoadLine = PanelParameter.loadLineWeight.value;
            Block = PanelParameter.blockWeight.value;
            Hook = PanelParameter.hookWeight.value;
            Rigging = PanelParameter.riggingWeight.value;
            Rigging1 = PanelParameter.rigWeight1.value;
            Rigging2 = PanelParameter.rigWeight2.value;
            Rigging3 = PanelParameter.rigWeight3.value;
            Rigging4 = PanelParameter.rigWeight4.value;
            Rigging5 = PanelParameter.rigWeight5.value;

            riggingWeightName1.text = PanelParameter.rigWeight1.name;
            riggingWeightName2.text = PanelParameter.rigWeight2.name;
            riggingWeightName3.text = PanelParameter.rigWeight3.name;
            riggingWeightName4.text = PanelParameter.rigWeight4.name;
            riggingWeightName5.text = PanelParameter.rigWeight5.name;

            // Options come from the parameter's own list, and the stored selectedIndex is cast to
            // int for the dropdown.
            m_SupportedLegs.UpdateOptions(PanelParameter.supportLegsList.listValues);
            m_SupportedLegs.LinkedSetInputField((int)this.PanelParameter.supportLegsList.selectedIndex);

            // The upper tension editor is always visible and takes its label from tension1.name
            // plus a colon. The middle and lower editors follow tension2.visible and
            // tension3.visible. Only the middle one also takes its label from the parameter.
            UpperSlingTension = PanelParameter.tension1.value;
            m_UpperSlingTension.Label.text = PanelParameter.tension1.name + ":";
            m_MiddleSlingTension.gameObject.SetActive(PanelParameter.tension2.visible);
            MiddleSlingTension = PanelParameter.tension2.value;
            m_MiddleSlingTension.Label.text = PanelParameter.tension2.name + ":";
            m_LowerSlingTension.gameObject.SetActive(PanelParameter.tension3.visible);
            LowerSlingTension = PanelParameter.tension3.value;

            // The choker text is copied only when the warning is shown.
            chokerSection.gameObject.SetActive(PanelParameter.showChokerWarning);
            if (PanelParameter.showChokerWarning)
            {
                chokerDimesionText.text = PanelParameter.showChoker.text;
            }
            basketSection.gameObject.SetActive(PanelParameter.showBasketWarning);

            // Sections must be shown or hidden before AssignOtherValues runs, because its Wraps
            // and ChokeAngle cases check middleSlingSection.activeInHierarchy to decide where to
            // re-parent the wraps editor.
            UpdateSectionVisibility();
            AssignOtherValues(PanelParameter);

            // When LowerSlingAngle, LowerLegHeight and LowerLegLength are all exactly 0, the
            // middle heading reads "Lower Slings"; if any of them is nonzero it reads "Middle
            // Slings".
            if (LowerSlingAngle == 0 && LowerLegHeight == 0 && LowerLegLength == 0)
            {
                middleSlingsLabel.text = "Lower Slings";
            }
            else
            {
                middleSlingsLabel.text = "Middle Slings";
            }

            // activeInHierarchy is false if the section or any of its parents is inactive, so
            // these checks also read false while the panel itself is hidden.
            if (!middleSlingSection.activeInHierarchy && !lowerSlingSection.activeInHierarchy)
            {
                upperSlingsLabel.text = "Slings";
            }

            // Without a second spreader, the first spreader is headed "Spreader Bar", and the
            // upper snatch block moves to the sibling index one past the middle slings, if those
            // are shown.
            if (!spreader2Section.activeInHierarchy)
            {
                spreader1Label.text = "Spreader Bar";
                if (middleSlingSection.activeInHierarchy)
                {
                    upperSnatchSection.transform.SetSiblingIndex(middleSlingSection.transform.GetSiblingIndex() + 1);
                }
            }
            else
            {
                // With a second spreader, the upper snatch block goes to the sibling index one
                // past that spreader. For example, with the spreader at index 5 it is moved to
                // index 6.
                upperSnatchSection.transform.SetSiblingIndex(spreader2Section.transform.GetSiblingIndex() + 1);
            }

            // Pick points are moved to one past the lowest sling level that is shown: lower slings
            // if present, otherwise middle slings. If neither is shown, the position is left
            // alone.
            if (lowerSlingSection.activeInHierarchy)
            {
                pickPointsSection.transform.SetSiblingIndex(lowerSlingSection.transform.GetSiblingIndex() + 1);
            }
            else if (!lowerSlingSection.activeInHierarchy && middleSlingSection.activeInHierarchy)
            {
                pickPointsSection.transform.SetSiblingIndex(middleSlingSection.transform.GetSiblingIndex() + 1);
            }

            // When the pick-point section is hidden, the three plain distance editors are shown
            // instead. For rigging type 28 the outer-distance editor's state is left as it is.
            if (!pickPointsSection.activeInHierarchy)
            {
                m_DistBetweenInnerPickPoints.gameObject.SetActive(true);
                m_ZDistBetweenPickPoints.gameObject.SetActive(true);
                if (PanelParameter.riggingType != 28)
                {
                    m_DistToOuterPickPoints.gameObject.SetActive(true);
                }
            }

            // With no second snatch block, the remaining one is headed just "Snatch Block".
            if (!lowerSnatchSection.activeInHierarchy)
            {
                upperSnatchLabel.text = "Snatch Block";
            }

            // Any nonzero tension hides the message, even a tension whose editor is hidden.
            slingTensionMessage.SetActive(PanelParameter.tension1.value == 0 &&
                                            PanelParameter.tension2.value == 0 &&
                                            PanelParameter.tension3.value == 0);
        }

        /// <summary>
        /// Walks riggingInfoList once, rounds each entry in place with Round(2), and routes it by
        /// name into the matching property; names not listed are ignored. Within this method
        /// editors are only ever turned on, never off. If a name appears twice, the later entry
        /// wins.
        /// </summary>
        private void AssignOtherValues(AdvancedLiftSetupPg4Parameter parameter)
        {
            foreach (var riggingInfo in parameter.riggingInfoList)
            {
                // The rounding is written back into the parameter itself, so the rounded value is
                // also what UpdateOtherValues starts from for entries it does not overwrite.
                riggingInfo.value = riggingInfo.value.Round(2);
                switch (riggingInfo.name)
                {
                    // Leg1 entries fill the upper sling. The length editor's visibility is left as
                    // the scene has it, while the height and angle editors are switched on only
                    // when their entries exist.
                    case ("Leg1Length"):
                        UpperLegLength = riggingInfo.value;
                        break;
                    case ("Leg1Height"):
                        m_UpperLegHeight.gameObject.SetActive(true);
                        UpperLegHeight = riggingInfo.value;
                        break;
                    case ("Leg1Angle"):
                        m_UpperSlingAngle.gameObject.SetActive(true);
                        UpperSlingAngle = riggingInfo.value;
                        break;
                    // Spreader* entries fill the Upper* spreader properties. The four hole editors
                    // are switched on on demand; length, width and depth are not.
                    case ("SpreaderLength"):
                        UpperLength = riggingInfo.value;
                        break;
                    case ("SpreaderWidth"):
                        UpperWidth = riggingInfo.value;
                        break;
                    case ("SpreaderDepth"):
                        UpperHeight = riggingInfo.value;
                        break;
                    case ("SpreaderUpperHoleSpacing"):
                        m_UpperDistBetweenUpperHoles.gameObject.SetActive(true);
                        UpperDistBetweenUpperHoles = riggingInfo.value;
                        break;
                    case ("SpreaderLowerHoleSpacing"):
                        m_UpperDistBetweenLowerHoles.gameObject.SetActive(true);
                        UpperDistBetweenLowerHoles = riggingInfo.value;
                        break;
                    case ("SpreaderUpperHoleY"):
                        m_UpperYDistToUpperHoles.gameObject.SetActive(true);
                        UpperYDistToUpperHoles = riggingInfo.value;
                        break;
                    case ("SpreaderLowerHoleY"):
                        m_UpperYDistToLowerHoles.gameObject.SetActive(true);
                        UpperYDistToLowerHoles = riggingInfo.value;
                        break;

                    // Leg2 entries fill the middle sling, using the same on-demand rule as Leg1.
                    case ("Leg2Length"):
                        MiddleLegLength = riggingInfo.value;
                        break;
                    case ("Leg2Height"):
                        m_MiddleLegHeight.gameObject.SetActive(true);
                        MiddleLegHeight = riggingInfo.value;
                        break;
                    case ("Leg2Angle"):
                        m_MiddleSlingAngle.gameObject.SetActive(true);
                        MiddleSlingAngle = riggingInfo.value;
                        break;
                    // Spreader2* entries fill the Lower* spreader properties, mirroring the first
                    // spreader.
                    case ("Spreader2Length"):
                        LowerLength = riggingInfo.value;
                        break;
                    case ("Spreader2Width"):
                        LowerWidth = riggingInfo.value;
                        break;
                    case ("Spreader2Depth"):
                        LowerHeight = riggingInfo.value;
                        break;
                    case ("Spreader2UpperHoleSpacing"):
                        m_LowerDistBetweenUpperHoles.gameObject.SetActive(true);
                        LowerDistBetweenUpperHoles = riggingInfo.value;
                        break;
                    case ("Spreader2LowerHoleSpacing"):
                        m_LowerDistBetweenLowerHoles.gameObject.SetActive(true);
                        LowerDistBetweenLowerHoles = riggingInfo.value;
                        break;
                    case ("Spreader2UpperHoleY"):
                        m_LowerYDistToUpperHoles.gameObject.SetActive(true);
                        LowerYDistToUpperHoles = riggingInfo.value;
                        break;
                    case ("Spreader2LowerHoleY"):
                        m_LowerYDistToLowerHoles.gameObject.SetActive(true);
                        LowerYDistToLowerHoles = riggingInfo.value;
                        break;

                    // Leg3 entries fill the lower sling. Their values also drive the middle
                    // heading choice made after this method returns.
                    case ("Leg3Length"):
                        LowerLegLength = riggingInfo.value;
                        break;
                    case ("Leg3Height"):
                        m_LowerLegHeight.gameObject.SetActive(true);
                        LowerLegHeight = riggingInfo.value;
                        break;
                    case ("Leg3Angle"):
                        m_LowerSlingAngle.gameObject.SetActive(true);
                        LowerSlingAngle = riggingInfo.value;
                        break;

                    case ("Wraps"):
                        // The cast truncates toward zero, so 2.7 becomes 2. The editor is then
                        // placed under the middle sling properties when that section is visible,
                        // and under the upper ones otherwise.
                        SlingWraps = (int) riggingInfo.value;
                        m_SlingWraps.gameObject.SetActive(true);
                        if (middleSlingSection.activeInHierarchy)
                        {
                            m_SlingWraps.transform.SetParent(middleSlingPropertiesParent);
                        }
                        else
                        {
                            m_SlingWraps.transform.SetParent(upperSlingPropertiesParent);
                        }
                        break;
                    case ("ChokeAngle"):
                        ChokeAngle = riggingInfo.value;
                        m_SlingChokeAngle.gameObject.SetActive(true);
                        if (middleSlingSection.activeInHierarchy)
                        {
                            m_SlingWraps.transform.SetParent(middleSlingPropertiesParent);
                        }
                        else
                        {
                            m_SlingWraps.transform.SetParent(upperSlingPropertiesParent);
                        }
                        break;

                    // PickPointX and PickPointZ2 share one branch. The value goes to both
                    // PickPoint1 and the inner pick-point distance, and the entry's description
                    // becomes both labels, with "<br/>" turned into "<br>", the line-break tag
                    // TextMeshPro recognises.
                    case ("PickPointX"):
                    case ("PickPointZ2"):
                        m_PickPoint1.gameObject.SetActive(true);
                        PickPoint1 = riggingInfo.value;
                        m_PickPoint1.Label.text = riggingInfo.description.Replace("<br/>", "<br>");
                        m_DistBetweenInnerPickPoints.gameObject.SetActive(true);
                        DistanceBetweenInnerPickPoints = riggingInfo.value;
                        m_DistBetweenInnerPickPoints.Label.text = riggingInfo.description.Replace("<br/>", "<br>");
                        break;
                    // PickPointX2 feeds PickPoint2 and the outer distance, with the same label
                    // handling.
                    case ("PickPointX2"):
                        m_PickPoint2.gameObject.SetActive(true);
                        PickPoint2 = riggingInfo.value;
                        m_PickPoint2.Label.text = riggingInfo.description.Replace("<br/>", "<br>");
                        m_DistToOuterPickPoints.gameObject.SetActive(true);
                        DistToOuterPickPoints = riggingInfo.value;
                        m_DistToOuterPickPoints.Label.text = riggingInfo.description.Replace("<br/>", "<br>");
                        break;
                    // PickPointZ feeds PickPoint3 and the Z distance, with the same label
                    // handling.
                    case ("PickPointZ"):
                        m_PickPoint3.gameObject.SetActive(true);
                        PickPoint3 = riggingInfo.value;
                        m_PickPoint3.Label.text = riggingInfo.description.Replace("<br/>", "<br>");
                        m_ZDistBetweenPickPoints.gameObject.SetActive(true);
                        ZDistBetweenPickPoints = riggingInfo.value;
                        m_ZDistBetweenPickPoints.Label.text = riggingInfo.description.Replace("<br/>", "<br>");
                        break;

                    // For rigging type 28 the first snatch block goes into the Lower fields and
                    // the second into the Upper fields; every other type keeps them straight. For
                    // example, type 28 with SnatchBlockSize 10 sets LowerSize to 10.
                    // UpdateOtherValues applies the same swap, so each value returns to the entry
                    // it came from.
                    case ("SnatchBlockSize"):
                        if (parameter.riggingType == 28)
                        {
                            LowerSize = riggingInfo.value;
                        }
                        else
                        {
                            UpperSize = riggingInfo.value;
                        }
                        break;
                    case ("SnatchBlockDiameter"):
                        if (parameter.riggingType == 28)
                        {
                            LowerDiameter = riggingInfo.value;
                        }
                        else
                        {
                            UpperDiameter = riggingInfo.value;
                        }
                        break;
                    case ("SnatchBlock2Size"):
                        if (parameter.riggingType == 28)
                        {
                            UpperSize = riggingInfo.value;
                        }
                        else
                        {
                            LowerSize = riggingInfo.value;
                        }
                        break;
                    case ("SnatchBlock2Diameter"):
                        if (parameter.riggingType == 28)
                        {
                            UpperDiameter = riggingInfo.value;
                        }
                        else
                        {
                            LowerDiameter = riggingInfo.value;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Starts with all eight sections hidden, so a section left over from an earlier rig type
        /// disappears once its names no longer appear in riggingInfoList. Any single matching name
        /// is enough to show a section again.
        /// </summary>
        private void UpdateSectionVisibility()
        {
            upperSlingSection.SetActive(false);
            middleSlingSection.SetActive(false);
            lowerSlingSection.SetActive(false);
            upperSnatchSection.SetActive(false);
            lowerSnatchSection.SetActive(false);
            spreader1Section.SetActive(false);
            spreader2Section.SetActive(false);
            pickPointsSection.SetActive(false);

            foreach(var riggingInfo in PanelParameter.riggingInfoList)
            {
                switch(riggingInfo.name)
                {
                    // Any Leg1 entry shows the upper sling section, even if only the angle is
                    // present.
                    case "Leg1Length":
                    case "Leg1Height":
                    case "Leg1Angle":
                        upperSlingSection.SetActive(true);
                        break;
                    case "SpreaderLength":
                    case "SpreaderWidth":
                    case "SpreaderDepth":
                    case "SpreaderUpperHoleSpacing":
                    case "SpreaderLowerHoleSpacing":
                    case "SpreaderUpperHoleY":
                    case "SpreaderLowerHoleY":
                        spreader1Section.SetActive(true);
                        break;
                    case "Leg2Length":
                    case "Leg2Height":
                    case "Leg2Angle":
                        middleSlingSection.SetActive(true);
                        break;
                    case "Spreader2Length":
                    case "Spreader2Width":
                    case "Spreader2Depth":
                    case "Spreader2UpperHoleSpacing":
                    case "Spreader2LowerHoleSpacing":
                    case "Spreader2UpperHoleY":
                    case "Spreader2LowerHoleY":
                        spreader2Section.SetActive(true);
                        break;
                    case "Leg3Length":
                    case "Leg3Height":
                    case "Leg3Angle":
                        lowerSlingSection.SetActive(true);
                        break;
                    // All four pick-point names share one section; whether it stays visible also
                    // depends on the rigging type check below.
                    case "PickPointX":
                    case "PickPointZ2":
                    case "PickPointX2":
                    case "PickPointZ":
                        pickPointsSection.SetActive(true);
                        break;
                    // The first snatch block section is chosen by entry name only; the type 28
                    // value swap happens in AssignOtherValues and UpdateOtherValues.
                    case "SnatchBlockSize":
                    case "SnatchBlockDiameter":
                        upperSnatchSection.SetActive(true);
                        break;
                    case "SnatchBlock2Size":
                    case "SnatchBlock2Diameter":
                        lowerSnatchSection.SetActive(true);
                        break;
                }
            }

            //Remove Pick Points if selected
            if(PanelParameter.riggingType == 33 ||
                        PanelParameter.riggingType == 28  ||
                        PanelParameter.riggingType == 32 ||
                        PanelParameter.riggingType == 34 )
            {
                // Rigging types 33, 28, 32 and 34 never show the pick-point section, even when
                // pick-point entries are present.
                pickPointsSection.SetActive(false);
            }
            // activeSelf reads the section's own flag just set above, regardless of its parents.
            // When the section is on, the three separate distance editors are switched off here.
            if(pickPointsSection.gameObject.activeSelf) {
                m_DistBetweenInnerPickPoints.gameObject.SetActive(false);
                m_DistToOuterPickPoints.gameObject.SetActive(false); 
                m_ZDistBetweenPickPoints.gameObject.SetActive(false);             
            }
        }

        /// <summary>
        /// Returns "1" through "24", because the loop stops before 25. Dropdown index i therefore
        /// stands for i plus one parts of line.
        /// </summary>
        private List<string> GetPartsOfLine()
        {
            List<string> options = new List<string>();
            for (int i = 1; i < 25; i++)
            {
                options.Add(i.ToString());
            }
            return options;
        }

        /// <summary>
        /// URI for this page, taken from URILibrary.
        /// </summary>
        public override string GetURI()
        {
            return URILibrary.AdvancedLiftSetupPg4();
        }

        /// <summary>
        /// Command name for this page; ToggleRiggingDimensions also sends it with its request.
        /// </summary>
        public override string GetCommandName()
        {
            return "AdvancedLiftSetupPg4Command";
        }

        /// <summary>
        /// Copies every field back into the parameter received by UpdateMenu, or into the lazily
        /// created empty one, and returns that same instance, so repeated calls keep changing one
        /// object.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {
            // Converts the dropdown index back to a count: index 3 sends 4.
            PanelParameter.partsOfLine.value = PartsOfLine + 1;
            PanelParameter.headacheR.value = HeadacheRadius;
            PanelParameter.headacheY.value = HeadacheY;

            // The preset is sent as the enum's integer value, so Not_Set goes out as 0.
            PanelParameter.riggingOffset = (int) SetTo;
            PanelParameter.offsetX.value = LoadX;
            PanelParameter.offsetY.value = LoadY;
            PanelParameter.offsetZ.value = LoadZ;
            PanelParameter.rotation.value = Rotation;
            PanelParameter.loadLineWeight.value = LoadLine;
            PanelParameter.blockWeight.value = Block;
            PanelParameter.hookWeight.value = Hook;
            PanelParameter.riggingWeight.value = Rigging;
            PanelParameter.rigWeight1.value = Rigging1;
            PanelParameter.rigWeight2.value = Rigging2;
            PanelParameter.rigWeight3.value = Rigging3;
            PanelParameter.rigWeight4.value = Rigging4;
            PanelParameter.rigWeight5.value = Rigging5;

            // Whatever text is in the name inputs, including an empty string, replaces the rigging
            // weight names.
            PanelParameter.rigWeight1.name = riggingWeightName1.text;
            PanelParameter.rigWeight2.name = riggingWeightName2.text;
            PanelParameter.rigWeight3.name = riggingWeightName3.text;
            PanelParameter.rigWeight4.name = riggingWeightName4.text;
            PanelParameter.rigWeight5.name = riggingWeightName5.text;

            // Sends back the dropdown index as chosen, with no offset, unlike parts of line.
            PanelParameter.supportLegsList.selectedIndex = SupportedLegs;

            PanelParameter.tension1.value = UpperSlingTension;
            PanelParameter.tension2.value = MiddleSlingTension;
            PanelParameter.tension3.value = LowerSlingTension;
            // Geometry values return by entry name through riggingInfoList, mirroring
            // AssignOtherValues.
            UpdateOtherValues(PanelParameter);

            return PanelParameter;
        }

        /// <summary>
        /// Walks the same list as AssignOtherValues and overwrites each known entry from its
        /// property. An entry with an unknown name keeps its value, rounded once more by Round(2).
        /// </summary>
        private void UpdateOtherValues(AdvancedLiftSetupPg4Parameter parameter)
        {
            foreach (var riggingInfo in parameter.riggingInfoList)
            {
                riggingInfo.value = riggingInfo.value.Round(2);
                switch (riggingInfo.name)
                {
                    // Each case is the exact reverse of the matching case in AssignOtherValues, so
                    // values that the user did not edit come back as they were loaded (after Trim
                    // and rounding).
                    case ("Leg1Length"):
                        riggingInfo.value = (float) UpperLegLength;
                        break;
                    case ("Leg1Height"):
                        riggingInfo.value = (float) UpperLegHeight;
                        break;
                    case ("Leg1Angle"):
                        riggingInfo.value = (float) UpperSlingAngle;
                        break;
                    case ("SpreaderLength"):
                        riggingInfo.value = (float) UpperLength;
                        break;
                    case ("SpreaderWidth"):
                        riggingInfo.value = (float) UpperWidth;
                        break;
                    case ("SpreaderDepth"):
                        riggingInfo.value = (float) UpperHeight;
                        break;
                    case ("SpreaderUpperHoleSpacing"):
                        riggingInfo.value = (float) UpperDistBetweenUpperHoles;
                        break;
                    case ("SpreaderLowerHoleSpacing"):
                        riggingInfo.value = (float) UpperDistBetweenLowerHoles;
                        break;
                    case ("SpreaderUpperHoleY"):
                        riggingInfo.value = (float) UpperYDistToUpperHoles;
                        break;
                    case ("SpreaderLowerHoleY"):
                        riggingInfo.value = (float) UpperYDistToLowerHoles;
                        break;

                    case ("Leg2Length"):
                        riggingInfo.value = (float) MiddleLegLength;
                        break;
                    case ("Leg2Height"):
                        riggingInfo.value = (float) MiddleLegHeight;
                        break;
                    case ("Leg2Angle"):
                        riggingInfo.value = (float) MiddleSlingAngle;
                        break;
                    case ("Spreader2Length"):
                        riggingInfo.value = (float) LowerLength;
                        break;
                    case ("Spreader2Width"):
                        riggingInfo.value = (float) LowerWidth;
                        break;
                    case ("Spreader2Depth"):
                        riggingInfo.value = (float) LowerHeight;
                        break;
                    case ("Spreader2UpperHoleSpacing"):
                        riggingInfo.value = (float) LowerDistBetweenUpperHoles;
                        break;
                    case ("Spreader2LowerHoleSpacing"):
                        riggingInfo.value = (float) LowerDistBetweenLowerHoles;
                        break;
                    case ("Spreader2UpperHoleY"):
                        riggingInfo.value = (float) LowerYDistToUpperHoles;
                        break;
                    case ("Spreader2LowerHoleY"):
                        riggingInfo.value = (float) LowerYDistToLowerHoles;
                        break;

                    case ("Leg3Length"):
                        riggingInfo.value = (float) LowerLegLength;
                        break;
                    case ("Leg3Height"):
                        riggingInfo.value = (float) LowerLegHeight;
                        break;
                    case ("Leg3Angle"):
                        riggingInfo.value = (float) LowerSlingAngle;
                        break;

                    // Wraps goes back as a float of the integer count, so a received 2.7 is sent
                    // back as 2.
                    case ("Wraps"):
                        riggingInfo.value = (float) SlingWraps;
                        break;
                    case ("ChokeAngle"):
                        riggingInfo.value = (float) ChokeAngle;
                        break;

                    // Both visibility checks run in turn, so when both editors are active the
                    // distance editor's value wins. When neither is active, the entry keeps its
                    // rounded incoming value. For example, PickPoint1 at 3 and the inner distance
                    // at 5 with both shown sends 5.
                    case ("PickPointX"):
                    case ("PickPointZ2"):
                        if (m_PickPoint1.gameObject.activeInHierarchy)
                        {
                            riggingInfo.value = (float)PickPoint1;
                        }
                        if (m_DistBetweenInnerPickPoints.gameObject.activeInHierarchy)
                        {
                            riggingInfo.value = (float)DistanceBetweenInnerPickPoints;
                        }
                        break;
                    // Same rule: the Z distance overrides PickPoint3 when both are active.
                    case ("PickPointZ"):
                        if (m_PickPoint3.gameObject.activeInHierarchy)
                        {
                            riggingInfo.value = (float)PickPoint3;
                        }
                        if (m_ZDistBetweenPickPoints.gameObject.activeInHierarchy)
                        {
                            riggingInfo.value = (float)ZDistBetweenPickPoints;
                        }
                        break;
                    // Same rule: the outer distance overrides PickPoint2 when both are active.
                    case ("PickPointX2"):
                        if (m_PickPoint2.gameObject.activeInHierarchy)
                        {
                            riggingInfo.value = (float)PickPoint2;
                        }
                        if (m_DistToOuterPickPoints.gameObject.activeInHierarchy)
                        {
                            riggingInfo.value = (float)DistToOuterPickPoints;
                        }
                        break;

                    // Reverses the type 28 swap from AssignOtherValues: for that type,
                    // SnatchBlockSize is read from LowerSize and SnatchBlock2Size from UpperSize.
                    case ("SnatchBlockSize"):
                        if (parameter.riggingType == 28)
                        {
                            riggingInfo.value = (float)LowerSize;
                        }
                        else
                        {
                            riggingInfo.value = (float)UpperSize;
                        }
                        break;
                    case ("SnatchBlockDiameter"):
                        if (parameter.riggingType == 28)
                        {
                            riggingInfo.value = (float)LowerDiameter;
                        }
                        else
                        {
                            riggingInfo.value = (float)UpperDiameter;
                        }
                        break;
                    case ("SnatchBlock2Size"):
                        if (parameter.riggingType == 28)
                        {
                            riggingInfo.value = (float)UpperSize;
                        }
                        else
                        {
                            riggingInfo.value = (float)LowerSize;
                        }
                        break;
                    case ("SnatchBlock2Diameter"):
                        if (parameter.riggingType == 28)
                        {
                            riggingInfo.value = (float)UpperDiameter;
                        }
                        else
                        {
                            riggingInfo.value = (float)LowerDiameter;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Sends the toggle request through CommLineOut with this page's command name and no
        /// payload. Init and OnDestroy each call it once.
        /// </summary>
        private void ToggleRiggingDimensions()
        {
            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.ToggleShowRiggingDimensions(), GetCommandName(), null);
        }
        #region INPUT_FIELD_LISTENERS

        /// <summary>
        /// Registers end-edit handlers: text editors through OnEndEditListenerToIF and dropdown or
        /// enum editors through OnEndEditListenerToEnumField. The handlers take no arguments and
        /// read no editor themselves.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();

            m_PartsOfLine.transform.OnEndEditListenerToEnumField(SetPartsOfLine);
            m_HeadacheRadius.transform.OnEndEditListenerToIF(SetHeadacheRadius);
            m_HeadacheY.transform.OnEndEditListenerToIF(SetHeadacheY);

            m_UpperLegLength.transform.OnEndEditListenerToIF(SetUpperLegLength);
            m_UpperLegHeight.transform.OnEndEditListenerToIF(SetUpperLegHeight);
            m_UpperSlingAngle.transform.OnEndEditListenerToIF(SetUpperSlingAngle);
            m_SlingWraps.transform.OnEndEditListenerToIF(SetSlingWraps);
            m_SlingChokeAngle.transform.OnEndEditListenerToIF(SetSlingChokeAngle);
            m_UpperLength.transform.OnEndEditListenerToIF(SetUpperLength);
            m_UpperWidth.transform.OnEndEditListenerToIF(SetUpperWidth);
            m_UpperHeight.transform.OnEndEditListenerToIF(SetUpperHeight);
            m_UpperDistBetweenUpperHoles.transform.OnEndEditListenerToIF(SetUpperDistBetweenUpperHoles);
            m_UpperDistBetweenLowerHoles.transform.OnEndEditListenerToIF(SetUpperDistBetweenLowerHoles);
            m_UpperYDistToUpperHoles.transform.OnEndEditListenerToIF(SetUpperYDistToUpperHoles);
            m_UpperYDistToLowerHoles.transform.OnEndEditListenerToIF(SetUpperYDistToLowerHoles);

            m_MiddleLegLength.transform.OnEndEditListenerToIF(SetMiddleLegLength);
            m_MiddleLegHeight.transform.OnEndEditListenerToIF(SetMiddleLegHeight);
            m_MiddleSlingAngle.transform.OnEndEditListenerToIF(SetMiddleSlingAngle);
            m_LowerLegLength.transform.OnEndEditListenerToIF(SetLowerLegLength);
            m_LowerLegHeight.transform.OnEndEditListenerToIF(SetLowerLegLength);
            m_LowerSlingAngle.transform.OnEndEditListenerToIF(SetLowerLegLength);
            m_LowerLength.transform.OnEndEditListenerToIF(SetLowerLength);
            m_LowerWidth.transform.OnEndEditListenerToIF(SetLowerWidth);
            m_LowerHeight.transform.OnEndEditListenerToIF(SetLowerHeight);
            m_LowerDistBetweenUpperHoles.transform.OnEndEditListenerToIF(SetLowerDistBetweenUpperHoles);
            m_LowerDistBetweenLowerHoles.transform.OnEndEditListenerToIF(SetLowerDistBetweenLowerHoles);
            m_LowerYDistToUpperHoles.transform.OnEndEditListenerToIF(SetLowerYDistToUpperHoles);
            m_LowerYDistToLowerHoles.transform.OnEndEditListenerToIF(SetLowerYDistToLowerHoles);

            m_PickPoint1.transform.OnEndEditListenerToIF(SetPickPoint1);
            m_PickPoint2.transform.OnEndEditListenerToIF(SetPickPoint2);
            m_PickPoint3.transform.OnEndEditListenerToIF(SetPickPoint3);

            m_UpperSize.transform.OnEndEditListenerToIF(SetUpperSize);
            m_UpperDiameter.transform.OnEndEditListenerToIF(SetUpperDiameter);
            m_LowerSize.transform.OnEndEditListenerToIF(SetLowerSize);
            m_LowerDiameter.transform.OnEndEditListenerToIF(SetLowerDiameter);

            m_DistBetweenInnerPickPoints.transform.OnEndEditListenerToIF(SetDistBetweenInnerPickPoints);
            m_DistToOuterPickPoints.transform.OnEndEditListenerToIF(SetDistToOuterPickPoints);
            m_ZDistBetweenPickPoints.transform.OnEndEditListenerToIF(SetZDistBetweenPickPoints);

            m_SetTo.transform.OnEndEditListenerToEnumField(SetSetTo);
            m_LoadX.transform.OnEndEditListenerToIF(SetLoadX);
            m_LoadY.transform.OnEndEditListenerToIF(SetLoadY);
            m_LoadZ.transform.OnEndEditListenerToIF(SetLoadZ);
            m_Rotation.transform.OnEndEditListenerToIF(SetRotation);

            m_LoadLine.transform.OnEndEditListenerToIF(SetLoadLine);
            m_Block.transform.OnEndEditListenerToIF(SetBlock);
            m_Hook.transform.OnEndEditListenerToIF(SetHook);
            m_Rigging.transform.OnEndEditListenerToIF(SetRigging);
            m_Rigging1.transform.OnEndEditListenerToIF(SetRigging1);
            m_Rigging2.transform.OnEndEditListenerToIF(SetRigging2);
            m_Rigging3.transform.OnEndEditListenerToIF(SetRigging3);
            m_Rigging4.transform.OnEndEditListenerToIF(SetRigging4);
            m_Rigging5.transform.OnEndEditListenerToIF(SetRigging5);
            m_SupportedLegs.transform.OnEndEditListenerToEnumField(SetSupportedLegs);
            m_UpperSlingTension.transform.OnEndEditListenerToIF(SetUpperSlingTension);
            m_MiddleSlingTension.transform.OnEndEditListenerToIF(SetMiddleSlingTension);
            m_LowerSlingTension.transform.OnEndEditListenerToIF(SetLowerSlingTension);

            //Miscellaneous
            riggingLineWidth.m_input.onValueChanged.AddListener(delegate (int val) { OnRiggingLineWidthChanged(); });
            riggingTextSize.m_input.onValueChanged.AddListener(delegate (int val) { OnRiggingTextSizeChanged(); });
        }

        /// <summary>
        /// Each end-edit handler from here on, except the offset ones, only calls
        /// SendUpdatesAtEndOfFrame from the base class.
        /// </summary>
        private void SetPartsOfLine()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetHeadacheRadius()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetHeadacheY()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetUpperLegLength()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetUpperLegHeight()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetUpperSlingAngle()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetSlingWraps()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetSlingChokeAngle()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetUpperLength()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetUpperWidth()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetUpperHeight()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetUpperDistBetweenUpperHoles()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetUpperDistBetweenLowerHoles()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetUpperYDistToUpperHoles()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetUpperYDistToLowerHoles()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetMiddleLegLength()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetMiddleLegHeight()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetMiddleSlingAngle()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetLowerLegLength()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetLowerLength()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetLowerWidth()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetLowerHeight()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetLowerDistBetweenUpperHoles()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetLowerDistBetweenLowerHoles()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetLowerYDistToUpperHoles()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetLowerYDistToLowerHoles()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetDistanceBetweenInnerPickPoints()
        {
        }

        private void SetDistanceBetweenOuterPickPoints()
        {
        }

        private void SetPickPoint1()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetPickPoint2()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetPickPoint3()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetUpperSize()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetUpperDiameter()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetLowerSize()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetLowerDiameter()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetDistBetweenInnerPickPoints()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetDistToOuterPickPoints()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetZDistBetweenPickPoints()
        {
            SendUpdatesAtEndOfFrame();
        }

        /// <summary>
        /// Picking a real preset sets loadingOffset, so the preset is kept until the server's
        /// offsets arrive in UpdateMenu. Picking Not_Set leaves the flag unchanged.
        /// </summary>
        private void SetSetTo()
        {
            if (SetTo != RiggingOffsetLocation.Not_Set)
            {
                loadingOffset = true;
            }
            SendUpdatesAtEndOfFrame();
        }

        /// <summary>
        /// A typed X while no preset load is pending means the offset no longer matches a preset.
        /// SetTo drops to Not_Set and is sent as 0. Assigning the property does not run SetSetTo,
        /// so loadingOffset stays as it is.
        /// </summary>
        private void SetLoadX()
        {
            if (!loadingOffset)
            {
                SetTo = RiggingOffsetLocation.Not_Set;
            }
            SendUpdatesAtEndOfFrame();
        }

        /// <summary>
        /// Same preset rule as SetLoadX, applied to Y.
        /// </summary>
        private void SetLoadY()
        {
            if (!loadingOffset)
            {
                SetTo = RiggingOffsetLocation.Not_Set;
            }
            SendUpdatesAtEndOfFrame();
        }

        /// <summary>
        /// Same preset rule as SetLoadX, applied to Z.
        /// </summary>
        private void SetLoadZ()
        {
            if (!loadingOffset)
            {
                SetTo = RiggingOffsetLocation.Not_Set;
            }
            SendUpdatesAtEndOfFrame();
        }

        /// <summary>
        /// Rotation does not affect the preset, unlike X, Y and Z.
        /// </summary>
        private void SetRotation()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetLoadLine()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetBlock()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetHook()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetRigging()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetRigging1()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetRigging2()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetRigging3()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetRigging4()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetRigging5()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetSupportedLegs()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetUpperSlingTension()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetMiddleSlingTension()
        {
            SendUpdatesAtEndOfFrame();
        }

        private void SetLowerSlingTension()
        {
            SendUpdatesAtEndOfFrame();
        }

        #endregion

        #region RIGGING_NOTES
        /// <summary>
        /// Opens the rigging-offset help page with Application.OpenURL.
        /// </summary>
        public void LaunchRiggingOffsetTutorial()
        {
            Application.OpenURL("https://docs.example/Help-ES-Desktop-App/LiftPlanning/Setup/riggingOffset.html");
        }

        /// <summary>
        /// Opens the rigging type help page with Application.OpenURL.
        /// </summary>
        public void LaunchSelectDiffRiggingType()
        {
            Application.OpenURL("https://docs.example/Help-ES-Desktop-App/LiftPlanning/Setup/rigging.html");
        }

        /// <summary>
        /// Opens the custom rigging help page with Application.OpenURL.
        /// </summary>
        public void LaunchCustomRigging()
        {
            Application.OpenURL("https://docs.example/Help-ES-Desktop-App/LiftPlanning/Setup/customRigging.html");
        }


        #endregion

        #region Miscellaneous

        /// <summary>
        /// Moves the measuring tool's dimension container between its own panel (when remove is
        /// true) and this panel's dimensionsContainer. SetParent with one argument keeps the world
        /// position.
        /// </summary>
        private void MoveRiggingDimensions(bool remove)
        {
            var measuringToolMenu = IXTELIXSceneManager.Instance.LPMenuDialog.measuringToolPanelManager;
            if(remove)
            {
                measuringToolMenu.measuringToolDimensionsContainer.transform.SetParent(measuringToolMenu.transform);
                return;
            }

            measuringToolMenu.measuringToolDimensionsContainer.transform.SetParent(dimensionsContainer);
        }

        /// <summary>
        /// Reports the current line width option, converted with ToString, under the
        /// RiggingLineWidth key.
        /// </summary>
        private void OnRiggingLineWidthChanged()
        {
            WebCallsUtil.SettingsEdited("RiggingLineWidth", riggingLineWidth.GetCurrentOption().ToString());
        }

        /// <summary>
        /// Reports the current text size option, converted with ToString, under the RiggingTextSize
        /// key.
        /// </summary>
        private void OnRiggingTextSizeChanged()
        {
            WebCallsUtil.SettingsEdited("RiggingTextSize", riggingTextSize.GetCurrentOption().ToString());
        }
        public void SetRiggingLineColor()
        {
            // GameObject.Find only returns active objects, so if no active object named
            // "selectcolor" exists, nothing is reported.
            if (UnityEngine.GameObject.Find("selectcolor") == null) { return; }

            // ToHtmlStringRGB drops alpha and gives six hex digits, so pure red becomes "#FF0000".
            string colorString = "#" + UnityEngine.ColorUtility.ToHtmlStringRGB(RiggingLineColor);

            WebCallsUtil.SettingsEdited("RiggingLineColor", colorString.ToString());
        }

        public void SetRiggingTextColor()
        {
            // Same gate as SetRiggingLineColor: without an active "selectcolor" object nothing is
            // sent.
            if (UnityEngine.GameObject.Find("selectcolor") == null) { return; }
            string colorString = "#" + UnityEngine.ColorUtility.ToHtmlStringRGB(RiggingTextColor);

            WebCallsUtil.SettingsEdited("RiggingTextColor", colorString.ToString());
        }

        /// <summary>
        /// Ten options, "1" to "10". Index 6 preselects "7" until Init's TrySetValue applies the
        /// saved size.
        /// </summary>
        private void SetDropDownTextSizeOptions(DropDownEditor dropdownEditor)
        {
            List<string> items = new List<string> {"1","2","3","4","5","6","7","8","9","10"};

            dropdownEditor.UpdateOptions(items);
            dropdownEditor.LinkedSetInputField(6);
        }

        /// <summary>
        /// Ten widths, "0.1" to "1.0". Index 2 preselects "0.3" until Init's TrySetValue applies
        /// the saved width.
        /// </summary>
        private void SetDropDownLineWidthOptions(DropDownEditor dropdownEditor)
        {
            List<string> items = new List<string> {"0.1","0.2","0.3","0.4","0.5","0.6","0.7","0.8","0.9","1.0"};

            dropdownEditor.UpdateOptions(items);
            dropdownEditor.LinkedSetInputField(2);
        }

        #endregion
        #endregion
    }
}
