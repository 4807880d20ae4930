/*
 * Drives the second page of a quick lift setup panel. It binds numeric editors to float
 * properties, shows the editor sections that match the chosen rigging type, and exchanges a
 * QuickLiftSetupPg2Parameter with a server through members inherited from NetworkedPanelManager.
 * Init binds the editors, hooks their end-edit events, clears the panel and asks for a server
 * update. UpdateMenu copies incoming parameter fields into the properties according to
 * riggingType, and GetUpdatedParameter copies them back into the same parameter object.
 * SetRiggingType posts a new type, then refreshes the sections and the next button at once.
 */
using System;
using UnityEngine;
using Battlehub.Utils;
using Battlehub.RTCommon;
using Battlehub.RTHandles;
using System.Linq.Expressions;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// Each bound value follows one pattern: a serialized editor assigned in the inspector, a
    /// private float, and a public property. CreateProperties hands the property, not the field, to
    /// the editor, so any rule in a setter applies to what the editor writes.
    /// </summary>
    public class _3DLPQLSPg2PanelManager : NetworkedPanelManager
    {

        #region Parameters

        #region 1D
        /// <summary>
        /// Made interactable only when riggingType is zero or greater, both in UpdateMenu and in
        /// SetRiggingType. Both places dereference it without a check, so it must be assigned in
        /// the inspector.
        /// </summary>
        [SerializeField]
        private Button nextButton;
        /// <summary>
        /// Backing store for PanelParameter. It stays null until the first read, or until
        /// UpdateMenu stores a received parameter.
        /// </summary>
        private QuickLiftSetupPg2Parameter panelParameter;
        /// <summary>
        /// The new modifier hides an inherited member of the same name: code in this class sees
        /// this typed parameter, while inherited code keeps its own member. The lazy getter lets
        /// GetUpdatedParameter and SetRiggingType run before any server data has arrived without a
        /// null check.
        /// </summary>
        private new QuickLiftSetupPg2Parameter PanelParameter
        {
            get 
            {
                // This also covers a null assigned through the setter: the next read replaces it
                // with a fresh instance, so the getter never returns null.
                if (panelParameter == null) 
                    panelParameter = new QuickLiftSetupPg2Parameter();
                return panelParameter; 
            }
            // No validation here; the value is stored as given, including null.
            set { panelParameter = value; }
        }
        
        #region 1 Sling
        /// <summary>
        /// One-sling group. LegLength maps to leg1Length in UpdateMenu and GetUpdatedParameter only
        /// for one_sling; the two-, three- and four-sling types use LegLength2 for that same
        /// parameter field.
        /// </summary>
        [Header("One Sling")]
        [SerializeField]
        private FeetMetersFloatEditor m_LegLength;
        private float legLength;
        /// <summary>
        /// Each length-style setter passes the value through ExtensionMethods.Trim before storing
        /// it, so a read may not return exactly what was written. The angle setters skip this step.
        /// </summary>
        public float LegLength { get { return legLength; } set { legLength = ExtensionMethods.Trim(value); } }
        #endregion

        #region 2 Sling
        /// <summary>
        /// Two-sling group. DistBetweenPickPoints is filled from and written back to pickPointZ,
        /// the same parameter field that the four-sling Z distance uses.
        /// </summary>
        [Header("Two Sling")]
        [SerializeField]
        private FeetMetersFloatEditor m_DistBetweenPickPoints;
        private float distBetweenPickPoints;
        public float DistBetweenPickPoints { get { return distBetweenPickPoints; } set { distBetweenPickPoints = ExtensionMethods.Trim(value); } }

        #endregion

        #region 3 Sling
        /// <summary>
        /// Three-sling group. This distance maps to pickPointX, which is shared with the four-sling
        /// X distance. Which property reads or writes that field depends only on riggingType.
        /// </summary>
        [Header("Three Sling")]
        [SerializeField]
        private FeetMetersFloatEditor m_DistFromLoadCenterPickPoints;
        private float distFromLoadCenterPickPoints;
        public float DistFromLoadCenterPickPoints { get { return distFromLoadCenterPickPoints; } set { distFromLoadCenterPickPoints = ExtensionMethods.Trim(value); } }

        #endregion

        #region 4 Sling
        /// <summary>
        /// Four-sling group. The X and Z distances map to pickPointX and pickPointZ respectively.
        /// </summary>
        [Header("Four Sling")]
        [SerializeField]
        private FeetMetersFloatEditor m_XDistBetweenPickPoints;
        private float xDistBetweenPickPoints;
        public float XDistBetweenPickPoints { get { return xDistBetweenPickPoints; } set { xDistBetweenPickPoints = ExtensionMethods.Trim(value); } }

        /// <summary>
        /// Z counterpart of the X distance above, with the same trimming setter.
        /// </summary>
        [SerializeField]
        private FeetMetersFloatEditor m_ZDistBetweenPickPoints;
        private float zDistBetweenPickPoints;
        public float ZDistBetweenPickPoints { get { return zDistBetweenPickPoints; } set { zDistBetweenPickPoints = ExtensionMethods.Trim(value); } }

        #endregion
        #endregion

        #region 1 Spreader Bar, 2 Sling
        #region UpperSling

        /// <summary>
        /// Upper-sling editors of the first spreader-bar setup. They are bound in CreateProperties
        /// and get end-edit listeners like every other editor.
        /// </summary>
        [Header("One Spreader Bar - Upper Slings")]
        [SerializeField]
        private FeetMetersFloatEditor m_UpperLegLength;
        private float upperLegLength;
        public float UpperLegLength { get { return upperLegLength; } set { upperLegLength = ExtensionMethods.Trim(value); } }

        [SerializeField]
        private FeetMetersFloatEditor m_UpperLegHeight;
        private float upperLegHeight;
        public float UpperLegHeight { get { return upperLegHeight; } set { upperLegHeight = ExtensionMethods.Trim(value); } }

        /// <summary>
        /// Angles use AngleFloatEditor rather than FeetMetersFloatEditor.
        /// </summary>
        [SerializeField]
        private AngleFloatEditor m_UpperSlingAngle;
        private float upperSlingAngle;
        /// <summary>
        /// Unlike the length properties, the angle setters store the value untouched.
        /// </summary>
        public float UpperSlingAngle { get { return upperSlingAngle; } set { upperSlingAngle = value; } }

        #endregion
        #region SpreaderBar

        /// <summary>
        /// Spreader-bar dimensions: seven editors, from Length through YDistToLowerHoles, each with
        /// its own trimmed property.
        /// </summary>
        [Header("One Spreader Bar")]
        [SerializeField]
        private FeetMetersFloatEditor m_Length;
        private float length;
        public float Length { get { return length; } set { length = ExtensionMethods.Trim(value); } }

        [SerializeField]
        private FeetMetersFloatEditor m_Width;
        private float width;
        public float Width { get { return width; } set { width = ExtensionMethods.Trim(value); } }

        [SerializeField]
        private FeetMetersFloatEditor m_Height;
        private float height;
        public float Height { get { return height; } set { height = ExtensionMethods.Trim(value); } }

        [SerializeField]
        private FeetMetersFloatEditor m_DistBetweenUpperHoles;
        private float distBetweenUpperHoles;
        public float DistBetweenUpperHoles { get { return distBetweenUpperHoles; } set { distBetweenUpperHoles = ExtensionMethods.Trim(value); } }

        [SerializeField]
        private FeetMetersFloatEditor m_DistBetweenLowerHoles;
        private float distBetweenLowerHoles;
        public float DistBetweenLowerHoles { get { return distBetweenLowerHoles; } set { distBetweenLowerHoles = ExtensionMethods.Trim(value); } }

        [SerializeField]
        private FeetMetersFloatEditor m_YDistToUpperHoles;
        private float yDistToUpperHoles;
        public float YDistToUpperHoles { get { return yDistToUpperHoles; } set { yDistToUpperHoles = ExtensionMethods.Trim(value); } }

        [SerializeField]
        private FeetMetersFloatEditor m_YDistToLowerHoles;
        private float yDistToLowerHoles;
        public float YDistToLowerHoles { get { return yDistToLowerHoles; } set { yDistToLowerHoles = ExtensionMethods.Trim(value); } }

        #endregion
        #region Lower Slings

        /// <summary>
        /// Lower-sling editors of the first spreader-bar setup, laid out like the upper slings:
        /// length, height, then angle.
        /// </summary>
        [Header("One Spreader Bar - Lower Slings")]
        [SerializeField]
        private FeetMetersFloatEditor m_LowerLegLength;
        private float lowerLegLength;
        public float LowerLegLength { get { return lowerLegLength; } set { lowerLegLength = ExtensionMethods.Trim(value); } }

        [SerializeField]
        private FeetMetersFloatEditor m_LowerLegHeight;
        private float lowerLegHeight;
        public float LowerLegHeight { get { return lowerLegHeight; } set { lowerLegHeight = ExtensionMethods.Trim(value); } }

        [SerializeField]
        private AngleFloatEditor m_LowerSlingAngle;
        private float lowerSlingAngle;
        public float LowerSlingAngle { get { return lowerSlingAngle; } set { lowerSlingAngle = value; } }
        #endregion
        #region Pick Points

        /// <summary>
        /// Single pick-point distance for the first spreader-bar setup.
        /// </summary>
        [Header("One Spreader Bar - Pick Points")]
        [SerializeField]
        private FeetMetersFloatEditor m_SpreaderBarDistBetweenPickPoints;
        private float spreaderBarDistBetweenPickPoints;
        public float SpreaderBarDistBetweenPickPoints { get { return spreaderBarDistBetweenPickPoints; } set { spreaderBarDistBetweenPickPoints = ExtensionMethods.Trim(value); } }
        #endregion
        #endregion

        #region 1 Spreader Bar, 4 Sling
        #region Upper Sling
        /// <summary>
        /// Second spreader-bar setup. Every name carries a trailing 2 and has its own backing
        /// float, so its values are independent of the first set.
        /// </summary>
        [Header("One Spreader Bar 2 - Upper Slings")]
        [SerializeField]
        private FeetMetersFloatEditor m_UpperLegLength2;
        private float upperLegLength2;
        public float UpperLegLength2 { get { return upperLegLength2; } set { upperLegLength2 = ExtensionMethods.Trim(value); } }

        [SerializeField]
        private FeetMetersFloatEditor m_UpperLegHeight2;
        private float upperLegHeight2;
        public float UpperLegHeight2 { get { return upperLegHeight2; } set { upperLegHeight2 = ExtensionMethods.Trim(value); } }

        [SerializeField]
        private AngleFloatEditor m_UpperSlingAngle2;
        private float upperSlingAngle2;
        public float UpperSlingAngle2 { get { return upperSlingAngle2; } set { upperSlingAngle2 = value; } }
        #endregion
        #region SpreaderBar

        [Header("One Spreader Bar 2")]
        [SerializeField]
        private FeetMetersFloatEditor m_Length2;
        private float length2;
        public float Length2 { get { return length2; } set { length2 = ExtensionMethods.Trim(value); } }

        [SerializeField]
        private FeetMetersFloatEditor m_Width2;
        private float width2;
        public float Width2 { get { return width2; } set { width2 = ExtensionMethods.Trim(value); } }

        [SerializeField]
        private FeetMetersFloatEditor m_Height2;
        private float height2;
        public float Height2 { get { return height2; } set { height2 = ExtensionMethods.Trim(value); } }

        [SerializeField]
        private FeetMetersFloatEditor m_DistBetweenUpperHoles2;
        private float distBetweenUpperHoles2;
        public float DistBetweenUpperHoles2 { get { return distBetweenUpperHoles2; } set { distBetweenUpperHoles2 = ExtensionMethods.Trim(value); } }

        [SerializeField]
        private FeetMetersFloatEditor m_DistBetweenLowerHoles2;
        private float distBetweenLowerHoles2;
        public float DistBetweenLowerHoles2 { get { return distBetweenLowerHoles2; } set { distBetweenLowerHoles2 = ExtensionMethods.Trim(value); } }

        [SerializeField]
        private FeetMetersFloatEditor m_YDistToUpperHoles2;
        private float yDistToUpperHoles2;
        public float YDistToUpperHoles2 { get { return yDistToUpperHoles2; } set { yDistToUpperHoles2 = ExtensionMethods.Trim(value); } }

        [SerializeField]
        private FeetMetersFloatEditor m_YDistToLowerHoles2;
        private float yDistToLowerHoles2;
        public float YDistToLowerHoles2 { get { return yDistToLowerHoles2; } set { yDistToLowerHoles2 = ExtensionMethods.Trim(value); } }
        #endregion
        #region Lower Slings

        [Header("One Spreader Bar 2 - Lower Slings")]
        [SerializeField]
        private FeetMetersFloatEditor m_LowerLegLength2;
        private float lowerLegLength2;
        public float LowerLegLength2 { get { return lowerLegLength2; } set { lowerLegLength2 = ExtensionMethods.Trim(value); } }

        [SerializeField]
        private FeetMetersFloatEditor m_LowerLegHeight2;
        private float lowerLegHeight2;
        public float LowerLegHeight2 { get { return lowerLegHeight2; } set { lowerLegHeight2 = ExtensionMethods.Trim(value); } }

        [SerializeField]
        private AngleFloatEditor m_LowerSlingAngle2;
        private float lowerSlingAngle2;
        public float LowerSlingAngle2 { get { return lowerSlingAngle2; } set { lowerSlingAngle2 = value; } }
        #endregion
        #region Pick Points

        /// <summary>
        /// The second setup splits the pick-point distance into X and Z, where the first setup has
        /// one value.
        /// </summary>
        [Header("One Spreader Bar 2 - Pick Points")]
        [SerializeField]
        private FeetMetersFloatEditor m_SpreaderBarXDistBetweenPickPoints;
        private float spreaderBarXDistBetweenPickPoints;
        public float SpreaderBarXDistBetweenPickPoints { get { return spreaderBarXDistBetweenPickPoints; } set { spreaderBarXDistBetweenPickPoints = ExtensionMethods.Trim(value); } }

        [SerializeField]
        private FeetMetersFloatEditor m_SpreaderBarZDistBetweenPickPoints;
        private float spreaderBarZDistBetweenPickPoints;
        public float SpreaderBarZDistBetweenPickPoints { get { return spreaderBarZDistBetweenPickPoints; } set { spreaderBarZDistBetweenPickPoints = ExtensionMethods.Trim(value); } }

        #endregion
        #endregion

        #region 1D, 2Sling
        #region One-Dimensional

        /// <summary>
        /// Shared leg group for the two-, three- and four-sling types. UpdateMenu and
        /// GetUpdatedParameter map LegLength2, LegHeight2 and SlingAngle2 to leg1Length, leg1Height
        /// and leg1Angle for all three types. ToggleSections shows oneDimensionSection alongside
        /// each of their sections.
        /// </summary>
        [Header("Enter One Dim")]
        [SerializeField]
        private FeetMetersFloatEditor m_LegLength2;
        private float legLength2;
        public float LegLength2 { get { return legLength2; } set { legLength2 = ExtensionMethods.Trim(value); } }

        [SerializeField]
        private FeetMetersFloatEditor m_LegHeight2;
        private float legHeight2;
        public float LegHeight2 { get { return legHeight2; } set { legHeight2 = ExtensionMethods.Trim(value); } }

        [SerializeField]
        private AngleFloatEditor m_SlingAngle2;
        private float slingAngle2;
        /// <summary>
        /// SlingAngle2 is trimmed only on the way in, in UpdateMenu. GetUpdatedParameter writes
        /// back whatever value the property holds.
        /// </summary>
        public float SlingAngle2 { get { return slingAngle2; } set { slingAngle2 = value; } }
        #endregion
        #endregion

        #endregion


        /// <summary>
        /// Section roots switched by ToggleSections. Every toggle first deactivates all five, so
        /// their active state in the scene is overwritten by the first toggle.
        /// </summary>
        [Header("Sections")]
        [SerializeField]
        private GameObject oneDimensionSection;
        [SerializeField]
        private GameObject oneSlingSection;
        [SerializeField]
        private GameObject twoSlingSection;
        [SerializeField]
        private GameObject threeSlingSection;
        [SerializeField]
        private GameObject fourSlingSection;


        #region Create Properties

        /// <summary>
        /// Binds each editor to its property. Strong.PropertyInfo turns the lambda into a
        /// PropertyInfo, and CreateProperty also receives the inherited m_localization, a
        /// localization key and label text. base.CreateProperties runs before any editor of this
        /// class is bound. The lambdas name properties, so a property rename is checked at compile
        /// time, but the keys are plain strings and must be kept in step by hand.
        /// </summary>
        public override void CreateProperties()
        {
            base.CreateProperties();

            #region 1 Sling
            // For example, m_LegLength is bound to LegLength under the key ending in LegLength,
            // with the text "Leg Length:".
            m_LegLength.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.LegLength, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_LegLength", "Leg Length:");
            #endregion
            #region 2 Sling
            // The two-sling distance is bound to DistBetweenPickPoints, which UpdateMenu fills
            // from pickPointZ.
            m_DistBetweenPickPoints.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.DistBetweenPickPoints, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_DistBetweenPickPoints", "Distance Between Pick Points:");
            #endregion
            #region 3 Sling
            m_DistFromLoadCenterPickPoints.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.DistFromLoadCenterPickPoints, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_DistFromLoadCenterPickPoints", "Distance From Load to Center Pick Points:");
            #endregion
            #region 4 Sling
            // The four-sling X and Z editors each get their own key and label.
            m_XDistBetweenPickPoints.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.XDistBetweenPickPoints, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_XDistBetweenPickPoints", "X-Distance Between Pick Points:");
            m_ZDistBetweenPickPoints.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.ZDistBetweenPickPoints, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_ZDistBetweenPickPoints", "Z-Distance Between Pick Points:");
            #endregion
            #region 1 Spreader Bar, 2 Sling
            #region Upper Slings
            m_UpperLegLength.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.UpperLegLength, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_UpperLegLength", "Upper Leg Length:");
            m_UpperLegHeight.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.UpperLegHeight, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_UpperLegHeight", "Upper Leg Height:");
            m_UpperSlingAngle.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.UpperSlingAngle, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_UpperSlingAngle", "Upper Sling Angle:");
            #endregion
            #region Spreader Bar
            // The first spreader-bar set uses plain keys; the second set below appends 2 to both
            // key and label.
            m_Length.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.Length, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_Length", "Length:");
            m_Width.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.Width, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_Width", "Width:");
            m_Height.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.Height, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_Height", "Height:");
            m_DistBetweenUpperHoles.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.DistBetweenUpperHoles, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_DistBetweenUpperHoles", "Distance Between Upper Holes:");
            m_DistBetweenLowerHoles.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.DistBetweenLowerHoles, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_DistBetweenLowerHoles", "Distance Between Lower Holes:");
            m_YDistToUpperHoles.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.YDistToUpperHoles, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_YDistToUpperHoles", "Y-Distance To Upper Holes:");
            m_YDistToLowerHoles.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.YDistToLowerHoles, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_YDistToLowerHoles", "Y-Distance To Lower Holes:");
            #endregion
            #region Lower Slings
            m_LowerLegLength.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.LowerLegLength, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_LowerLegLength", "Lower Leg Length:");
            m_LowerLegHeight.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.LowerLegHeight, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_LowerLegHeight", "Lower Leg Height:");
            m_LowerSlingAngle.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.LowerSlingAngle, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_LowerSlingAngle", "Lower Sling Angle:");
            #endregion
            #region Pick Points
            // A single pick-point editor for the first spreader-bar setup.
            m_SpreaderBarDistBetweenPickPoints.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.SpreaderBarDistBetweenPickPoints, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_SpreaderBarDistBetweenPickPoints", "Spreader Bar Distance Between Pick Points:");
            #endregion
            #endregion
            #region 1 Spreader Bar, 4 Sling
            #region Upper Slings
            // Keys and labels with a trailing 2 give every editor of the second set its own
            // localization entry.
            m_UpperLegLength2.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.UpperLegLength2, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_UpperLegLength2", "Upper Leg Length 2:");
            m_UpperLegHeight2.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.UpperLegHeight2, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_UpperLegHeight2", "Upper Leg Height 2:");
            m_UpperSlingAngle2.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.UpperSlingAngle2, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_UpperSlingAngle2", "Upper Sling Angle 2:");
            #endregion
            #region Spreader Bar
            m_Length2.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.Length2, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_Length2", "Length 2:");
            m_Width2.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.Width2, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_Width2", "Width 2:");
            m_Height2.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.Height2, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_Height2", "Height 2:");
            m_DistBetweenUpperHoles2.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.DistBetweenUpperHoles2, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_DistBetweenUpperHoles2", "Distance Between Upper Holes 2:");
            m_DistBetweenLowerHoles2.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.DistBetweenLowerHoles2, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_DistBetweenLowerHoles2", "Distance Between Lower Holes 2:");
            m_YDistToUpperHoles2.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.YDistToUpperHoles2, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_YDistToUpperHoles2", "Y-Distance To Upper Holes 2:");
            m_YDistToLowerHoles2.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.YDistToLowerHoles2, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_YDistToLowerHoles2", "Y-Distance To Lower Holes 2:");
            #endregion
            #region Lower Slings
            m_LowerLegLength2.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.LowerLegLength2, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_LowerLegLength2", "Lower Leg Length 2:");
            m_LowerLegHeight2.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.LowerLegHeight2, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_LowerLegHeight2", "Lower Leg Height 2:");
            m_LowerSlingAngle2.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.LowerSlingAngle2, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_LowerSlingAngle2", "Lower Sling Angle 2:");
            #endregion
            #region Pick Points
            // The second setup binds separate X and Z pick-point editors.
            m_SpreaderBarXDistBetweenPickPoints.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.SpreaderBarXDistBetweenPickPoints, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_SpreaderBarXDistBetweenPickPoints", "Spreader Bar X-Distance Between Pick Points:");
            m_SpreaderBarZDistBetweenPickPoints.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.SpreaderBarZDistBetweenPickPoints, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_SpreaderBarZDistBetweenPickPoints", "Spreader Bar Z-Distance Between Pick Points:");
            #endregion
            #endregion
            #region 1D, 2 Sling
            #region Single Dimensional
            // LegLength2 shows the same text "Leg Length:" as the one-sling editor but has its own
            // key, ending in LegLength2, so the two can be translated separately.
            m_LegLength2.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.LegLength2, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_LegLength2", "Leg Length:");
            m_LegHeight2.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.LegHeight2, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_LegHeight2", "Leg Height:");
            m_SlingAngle2.CreateProperty(Strong.PropertyInfo((_3DLPQLSPg2PanelManager x) => x.SlingAngle2, null), m_localization, "ID_RTEditor_3DLPQLSPanelManager_SlingAngle2", "Sling Angle:");
            #endregion
            #endregion
        }
        #endregion

        #region Function Overrides
        //should only be called when you first enter the panel
        public override void Init()
        {
            // The base setup runs first. Bindings and listeners are then set up before ClearPanel
            // and RequestServerUpdate, so those two steps run against editors that already have
            // their properties.
            base.Init();
           
            // Binding happens here rather than in a field initializer, because the serialized
            // editors are available only once the object exists in the scene.
            CreateProperties();

            SetupInputFieldListeners();
            ClearPanel();
            RequestServerUpdate();
            
        }


        /// <summary>
        /// Empty override with no base call, so no cleanup, inherited or local, runs through this
        /// method.
        /// </summary>
        public override void OnDestroy()
        {
        }

        /// <summary>
        /// ClearPanel, UpdatePanel, UpdateActiveEditors and UpdateEditorValues here only forward to
        /// the base implementation, with arguments unchanged.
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

        public void LaunchCraneSearchTutorial()
        {
            // Builds the address by appending a fixed tutorial path to the host returned by
            // URILibrary.GetRemoteHost, then opens it with Unity's Application.OpenURL.
            Application.OpenURL(URILibrary.GetRemoteHost() + "/Tutorials/tutCraneSearch.aspx");
        }

        /// <summary>
        /// Receives server data. The cast throws InvalidCastException for any other parameter type.
        /// A null argument is stored, and the read on the next line then replaces it with a new
        /// empty parameter. Only the fields of the active rigging type are copied; properties of
        /// the other types keep their previous values.
        /// </summary>
        public override void UpdateMenu(AbstractParameter _abstractParameter)
        {
            PanelParameter = (QuickLiftSetupPg2Parameter)_abstractParameter;
            // riggingType is an int, so each case casts its RiggingType member. A value outside
            // the four cases copies nothing.
            switch (PanelParameter.riggingType)
            {
                case (int)RiggingType.one_sling:
                    LegLength = PanelParameter.leg1Length.value;
                    break;
                case (int)RiggingType.two_sling:
                    // Two slings: pickPointZ feeds the single distance between pick points.
                    DistBetweenPickPoints = PanelParameter.pickPointZ.value;
                    LegLength2 = PanelParameter.leg1Length.value;
                    LegHeight2 = PanelParameter.leg1Height.value;
                    // Trim is applied here because the SlingAngle2 setter, unlike the length
                    // setters, doesn't trim.
                    SlingAngle2 = PanelParameter.leg1Angle.value.Trim();
                    break;
                case (int)RiggingType.three_sling:
                    // Three slings read pickPointX instead of pickPointZ.
                    DistFromLoadCenterPickPoints = PanelParameter.pickPointX.value;
                    LegLength2 = PanelParameter.leg1Length.value;
                    LegHeight2 = PanelParameter.leg1Height.value;
                    SlingAngle2 = PanelParameter.leg1Angle.value.Trim();
                    break;
                case (int)RiggingType.four_sling:
                    // Four slings need both axes: pickPointX for X and pickPointZ for Z.
                    XDistBetweenPickPoints = PanelParameter.pickPointX.value;
                    ZDistBetweenPickPoints = PanelParameter.pickPointZ.value;
                    LegLength2 = PanelParameter.leg1Length.value;
                    LegHeight2 = PanelParameter.leg1Height.value;
                    SlingAngle2 = PanelParameter.leg1Angle.value.Trim();
                    break;
            }
            // Sections and the next button change only when leg1Length is above zero. For example,
            // a parameter with leg1Length 0 still fills the properties above but leaves the
            // sections and button state that were already showing.
            if (PanelParameter.leg1Length.value > 0)
            {
                ToggleSections(PanelParameter.riggingType);
                // Inside this branch, a negative riggingType disables the button, and
                // ToggleSections has already hidden all sections for it.
                nextButton.interactable = PanelParameter.riggingType >= 0;

            }
        }

        /// <summary>
        /// Hides all five sections, then shows the ones for the given type. One sling shows only
        /// its own section; two, three and four slings each add oneDimensionSection. For example,
        /// three_sling leaves oneDimensionSection and threeSlingSection active and the other three
        /// hidden. Any other value, such as a negative type, leaves all five hidden.
        /// </summary>
        private void ToggleSections(int riggingType)
        {
            // Deactivating everything first means the switch below only has to activate sections,
            // and no section from an earlier type stays visible.
            oneDimensionSection.SetActive(false);
            oneSlingSection.SetActive(false);
            twoSlingSection.SetActive(false);
            threeSlingSection.SetActive(false);
            fourSlingSection.SetActive(false);

            switch (riggingType)
            {
                case (int)RiggingType.one_sling:
                    oneSlingSection.SetActive(true);
                    break;
                case (int)RiggingType.two_sling:
                    // oneDimensionSection is activated for two, three and four slings, matching
                    // the shared leg properties that UpdateMenu fills for those types.
                    oneDimensionSection.SetActive(true);
                    twoSlingSection.SetActive(true);
                    break;
                case (int)RiggingType.three_sling:
                    oneDimensionSection.SetActive(true);
                    threeSlingSection.SetActive(true);
                    break;
                case (int)RiggingType.four_sling:
                    oneDimensionSection.SetActive(true);
                    fourSlingSection.SetActive(true);
                    break;
            }
        }

        public override string GetURI()
        {
            return URILibrary.QuickLiftSetupPg2();
        }

        public override string GetCommandName()
        {
            return "QuickLiftSetupPg2Command";
        }

        /// <summary>
        /// Inverse of UpdateMenu: writes the active type's properties into the stored parameter and
        /// returns that same instance. For example, with riggingType two_sling and
        /// DistBetweenPickPoints holding 12, pickPointZ.value becomes 12, and leg1Length,
        /// leg1Height and leg1Angle take LegLength2, LegHeight2 and SlingAngle2. A type outside the
        /// four cases returns the parameter unchanged.
        /// </summary>
        public override AbstractParameter GetUpdatedParameter()
        {
            switch(PanelParameter.riggingType)
            {
                case (int)RiggingType.one_sling:
                    // One sling writes only leg1Length; the other fields of the parameter keep
                    // their last received values.
                    PanelParameter.leg1Length.value = LegLength;
                    break;
                case (int)RiggingType.two_sling:
                    PanelParameter.pickPointZ.value = DistBetweenPickPoints;
                    PanelParameter.leg1Length.value = LegLength2;
                    PanelParameter.leg1Height.value = LegHeight2;
                    // The angle is written back without trimming, as stored by the SlingAngle2
                    // setter.
                    PanelParameter.leg1Angle.value = SlingAngle2;
                    break;
                case (int)RiggingType.three_sling:
                    PanelParameter.pickPointX.value = DistFromLoadCenterPickPoints;
                    PanelParameter.leg1Length.value = LegLength2;
                    PanelParameter.leg1Height.value = LegHeight2;
                    PanelParameter.leg1Angle.value = SlingAngle2;
                    break;
                case (int)RiggingType.four_sling:
                    // The four-sling case writes both axes, overwriting pickPointX and pickPointZ
                    // together.
                    PanelParameter.pickPointX.value = XDistBetweenPickPoints;
                    PanelParameter.pickPointZ.value = ZDistBetweenPickPoints;
                    PanelParameter.leg1Length.value = LegLength2;
                    PanelParameter.leg1Height.value = LegHeight2;
                    PanelParameter.leg1Angle.value = SlingAngle2;
                    break;
            }
            return PanelParameter;
        }

        /// <summary>
        /// Stores the new type in PanelParameter before posting, so a GetUpdatedParameter call made
        /// before the server answers already uses it. RequestServerUpdate is passed as a delegate
        /// to the post. The sections and the next button are refreshed at once rather than after
        /// the server replies. For example, riggingType -1 hides all sections and disables the next
        /// button.
        /// </summary>
        public void SetRiggingType(int riggingType)
        {
            // A separate parameter object carries only the type to the SetRiggingType address; the
            // panel parameter itself is not posted here.
            SetRiggingTypeParameter parameter = new SetRiggingTypeParameter(riggingType);
            PanelParameter.riggingType = riggingType;
            CommLineOut.Instance.PostMenuToServer(URILibrary.SetRiggingType(), parameter, RequestServerUpdate);

            // Unlike UpdateMenu, this toggle does not depend on leg1Length, so choosing a type
            // always switches the sections.
            ToggleSections(riggingType);

            nextButton.interactable = PanelParameter.riggingType >= 0;
        }
        #endregion

        #region IF Listeners

        /// <summary>
        /// Attaches end-edit handlers to each editor's transform through OnEndEditListenerToIF. The
        /// sling and one-dimension editors pass false as the second argument, while the
        /// spreader-bar editors use the default.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            // The base listeners are attached first, then those of this class.
            base.SetupInputFieldListeners();
            //One Sling
            m_LegLength.transform.OnEndEditListenerToIF(SetLegLength, false);
            //Two Sling
            m_DistBetweenPickPoints.transform.OnEndEditListenerToIF(SetDistBetweenPickPoints, false);
            //Three Sling
            m_DistFromLoadCenterPickPoints.transform.OnEndEditListenerToIF(SetDistFromLoadCenterPickPoints, false);
            //Four Sling
            m_XDistBetweenPickPoints.transform.OnEndEditListenerToIF(SetXDistBetweenPickPoints, false);
            // The four-sling Z editor gets its own handler, separate from the X editor.
            m_ZDistBetweenPickPoints.transform.OnEndEditListenerToIF(SetZDistBetweenPickPoints, false);

            //1 Spreader Bar
            #region Upper Slings
            m_UpperLegLength.transform.OnEndEditListenerToIF(SetUpperLegLength);
            m_UpperLegHeight.transform.OnEndEditListenerToIF(SetUpperLegHeight);
            m_UpperSlingAngle.transform.OnEndEditListenerToIF(SetUpperSlingAngle);
            #endregion
            #region Spreader Bar
            m_Length.transform.OnEndEditListenerToIF(SetLength);
            m_Width.transform.OnEndEditListenerToIF(SetWidth);
            m_Height.transform.OnEndEditListenerToIF(SetHeight);
            m_DistBetweenUpperHoles.transform.OnEndEditListenerToIF(SetDistBetweenUpperHoles);
            m_DistBetweenLowerHoles.transform.OnEndEditListenerToIF(SetDistBetweenLowerHoles);
            m_YDistToUpperHoles.transform.OnEndEditListenerToIF(SetYDistToUpperHoles);
            m_YDistToLowerHoles.transform.OnEndEditListenerToIF(SetYDistToLowerHoles);
            #endregion
            #region Lower Slings
            m_LowerLegLength.transform.OnEndEditListenerToIF(SetLowerLegLength);
            m_LowerLegHeight.transform.OnEndEditListenerToIF(SetLowerLegHeight);
            m_LowerSlingAngle.transform.OnEndEditListenerToIF(SetLowerSlingAngle);
            #endregion
            #region Pick Points
            m_SpreaderBarDistBetweenPickPoints.transform.OnEndEditListenerToIF(SetSpreaderBarDistBetweenPickPoints);
            #endregion

            //1 Spreader Bar, 4 Sling
            #region Upper Slings
            m_UpperLegLength2.transform.OnEndEditListenerToIF(SetUpperLegLength2);
            m_UpperLegHeight2.transform.OnEndEditListenerToIF(SetUpperLegHeight2);
            m_UpperSlingAngle2.transform.OnEndEditListenerToIF(SetUpperSlingAngle2);
            #endregion
            #region Spreader Bar
            m_Length2.transform.OnEndEditListenerToIF(SetLength2);
            m_Width2.transform.OnEndEditListenerToIF(SetWidth2);
            m_Height2.transform.OnEndEditListenerToIF(SetHeight2);
            m_DistBetweenUpperHoles2.transform.OnEndEditListenerToIF(SetDistBetweenUpperHoles2);
            m_DistBetweenLowerHoles2.transform.OnEndEditListenerToIF(SetDistBetweenLowerHoles2);
            m_YDistToUpperHoles2.transform.OnEndEditListenerToIF(SetYDistToUpperHoles2);
            m_YDistToLowerHoles2.transform.OnEndEditListenerToIF(SetYDistToLowerHoles2);
            #endregion
            #region Lower Slings
            m_LowerLegLength2.transform.OnEndEditListenerToIF(SetLowerLegLength2);
            m_LowerLegHeight2.transform.OnEndEditListenerToIF(SetLowerLegHeight2);
            m_LowerSlingAngle2.transform.OnEndEditListenerToIF(SetLowerSlingAngle2);
            #endregion
            #region Pick Points
            m_SpreaderBarXDistBetweenPickPoints.transform.OnEndEditListenerToIF(SetSpreaderBarXDistBetweenPickPoints);
            m_SpreaderBarZDistBetweenPickPoints.transform.OnEndEditListenerToIF(SetSpreaderBarZDistBetweenPickPoints);
            #endregion

            //1D, 2 Sling
            #region 1 Dim
            m_LegLength2.transform.OnEndEditListenerToIF(SetLegLength2, false);
            // The one-dimension editors also pass false, like the sling editors above.
            m_LegHeight2.transform.OnEndEditListenerToIF(SetLegHeight2, false);
            m_SlingAngle2.transform.OnEndEditListenerToIF(SetSlingAngle2, false);
            #endregion
        }

        //1 Sling
        private void SetLegLength()
        {
            // Handlers for the fields that UpdateMenu and GetUpdatedParameter map all call the
            // inherited SendUpdatesAtEndOfFrame. They take no arguments and read nothing from the
            // editor.
            SendUpdatesAtEndOfFrame();
        }
        //2 Sling
        private void SetDistBetweenPickPoints()
        {
            // Two-sling distance; GetUpdatedParameter writes it to pickPointZ.
            SendUpdatesAtEndOfFrame();
        }
        //3 Sling
        private void SetDistFromLoadCenterPickPoints()
        {
            // Three-sling distance; GetUpdatedParameter writes it to pickPointX.
            SendUpdatesAtEndOfFrame();
        }
        //4 Sling
        private void SetXDistBetweenPickPoints()
        {
            // Four-sling X distance; GetUpdatedParameter writes it to pickPointX.
            SendUpdatesAtEndOfFrame();
        }

        private void SetZDistBetweenPickPoints()
        {
            // Four-sling Z distance; GetUpdatedParameter writes it to pickPointZ.
            SendUpdatesAtEndOfFrame();
        }

        //1 Spreader Bar, 2 Sling
        #region Upper Sling
        private void SetUpperLegLength() { }
        private void SetUpperLegHeight() { }
        private void SetUpperSlingAngle() { }
        #endregion
        #region Spreader Bar
        private void SetLength() { }
        private void SetWidth() { }
        private void SetHeight() { }
        private void SetDistBetweenUpperHoles() { }
        private void SetDistBetweenLowerHoles() { }
        private void SetYDistToUpperHoles() { }
        private void SetYDistToLowerHoles() { }
        #endregion
        #region Lower Slings
        private void SetLowerLegLength(){ }
        private void SetLowerLegHeight(){ }	
        private void SetLowerSlingAngle(){ }
        #endregion
        #region Pick Points
        private void SetSpreaderBarDistBetweenPickPoints() { }
        #endregion

        #region 1 Spreader Bar, 4 Sling
        #region Upper Slings
        private void SetUpperLegLength2() { }
        private void SetUpperLegHeight2() { }
        private void SetUpperSlingAngle2() { }
        #endregion
        #region Spreader Bar
        private void SetLength2() { }
        private void SetWidth2() { }
        private void SetHeight2() { }
        private void SetDistBetweenUpperHoles2() { }
        private void SetDistBetweenLowerHoles2() { }
        private void SetYDistToUpperHoles2() { }
        private void SetYDistToLowerHoles2() { }
        #endregion
        #region Lower Slings
        private void SetLowerLegLength2() { }
        private void SetLowerLegHeight2() { }
        private void SetLowerSlingAngle2() { }
        #endregion
        #region Pick Points
        private void SetSpreaderBarXDistBetweenPickPoints() { }
        private void SetSpreaderBarZDistBetweenPickPoints() { }
        #endregion
        #endregion

        #region 1D, 2 Sling
        private void SetLegLength2()
        {
            // Leg length shared by two, three and four slings; GetUpdatedParameter writes it to
            // leg1Length.
            SendUpdatesAtEndOfFrame();
        }
        private void SetLegHeight2()
        {
            // Shared leg height; GetUpdatedParameter writes it to leg1Height for the same three
            // types.
            SendUpdatesAtEndOfFrame();
        }
        private void SetSlingAngle2()
        {
            // Shared sling angle; GetUpdatedParameter writes it to leg1Angle as stored, without
            // the trim UpdateMenu applies on the way in.
            SendUpdatesAtEndOfFrame();
        }
        #endregion
        #endregion

    }
}
