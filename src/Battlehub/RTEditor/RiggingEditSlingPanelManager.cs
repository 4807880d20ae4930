/*
 * Drives an editor panel for one original sling. It fills bound properties from the sling's
 * SlingLogic and writes user edits back into the scene. Init builds the property bindings and
 * end-edit listeners, clears the panel, and then calls UpdatePanel with either a pre-assigned
 * layer object or the first selected sling. UpdateEditorValues then reads positions, leg length
 * and height, angle, mirrors and hitch settings. Each edit handler moves snap targets, resizes
 * legs, rebuilds mirror copies or rebuilds a basket hitch, recording transforms for undo where it
 * does so, and then reads the values back. A split mode polled in Update follows the mouse and, on
 * a click, replaces the sling with two new slings. Almost every method reads SelectedObj and
 * OriginalSlingLogic, which are both set through the ObjectDataDisplay setter.
 */
using System.Collections.Generic;
using Battlehub.RTCommon;
using Battlehub.Utils;
using Rigging;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    /// <summary>
    /// Side panel for editing one sling. Most members read OriginalSlingLogic, so they assume the
    /// ObjectDataDisplay setter has already run, either from UpdatePanel or from PreAssignedInit.
    /// </summary>
    public class RiggingEditSlingPanelManager : PanelManager
    {
        /// <summary>
        /// Receives the sling's display name when the panel is opened through PreAssignedInit.
        /// </summary>
        public TextMeshProUGUI preAssignedLabel;
        /// <summary>
        /// Root of the editor UI. SetAllEditorsActive and SetCustomEditors switch it together with
        /// the section containers.
        /// </summary>
        public GameObject parentContainer;
        private List<GameObject> m_targetList;
        /// <summary>
        /// Backing field for ObjectDataDisplay. Its setter also refreshes SelectedObj and
        /// OriginalSlingLogic.
        /// </summary>
        private ObjectDataDisplay objectDataDisplay;

        /// <summary>
        /// When true, UpdatePanel ignores its argument and reuses ObjectDataDisplay, and
        /// SetAllEditorsActive does nothing. SetCustomEditors also leaves the containers alone and
        /// hides the hitch buttons.
        /// </summary>
        public bool UsePreAssignedObject { get; set; }
        /// <summary>
        /// Assigning this also caches the sling's game object and its SlingLogic. A null value
        /// cannot be assigned, because value.gameObject is read at once.
        /// </summary>
        public ObjectDataDisplay ObjectDataDisplay
        {
            get { return objectDataDisplay; }
            set
            {
                objectDataDisplay = value;
                SelectedObj = objectDataDisplay.gameObject;
                // Becomes null when the object has no SlingLogic, which is why UpdatePanel checks
                // for the component before it assigns this property.
                OriginalSlingLogic = SelectedObj.GetComponent<SlingLogic>();
            }
        }
        /// <summary>
        /// The sling game object. CreateSling clones it as a template, mirror copies store it as
        /// OriginalSling, and Delete destroys it.
        /// </summary>
        private GameObject SelectedObj { get; set; }
        /// <summary>
        /// Cached SlingLogic of SelectedObj. Nearly every handler reads it without a null check, so
        /// the handlers expect a sling to be loaded.
        /// </summary>
        private SlingLogic OriginalSlingLogic { get; set; }

        [Header("Button Objects")]
        [Space(20)]
        public GameObject splitSlingButtonHighlight;
        /// <summary>
        /// Kept in step with OriginalSlingLogic.HasHitch by UpdateEditorValues and by
        /// SetBasketHitchSectionActive.
        /// </summary>
        public GameObject addBasketButtonHighlight;

        [Header("Sling Objects")]
        [Space(20)]
        public GameObject SlingPrefab;

        [SerializeField]
        private GameObject TitleHeader;
        [Header("Description")]
        [SerializeField] private GameObject DescriptionContainer;
        /// <summary>
        /// Bound to DisplayName. Its end-edit listener calls SetDisplayName.
        /// </summary>
        [SerializeField] private StringEditor m_DisplayName;
        private string displayName = "";
        [Header("Rigging Settings")]
        [SerializeField]
        private BoolEditor SlingResizeEditor;
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }
        /// <summary>
        /// Persisted under the "SlingResize" key with a default of true. DrawSplitDimensions reads
        /// the same key directly to decide whether to round split measurements.
        /// </summary>
        public bool SlingResize
        {
            get { return PlayerPrefsUtil.GetBool("SlingResize", true); }
            set { PlayerPrefsUtil.SetBool("SlingResize", value); }
        }
        /// <summary>
        /// The six point coordinates are held in display units after ConvertMetrics, and each
        /// setter passes the value through the Trim extension. SetUpperPoint and SetLowerPoint
        /// convert them back with ConvertIfFeet before they move anything.
        /// </summary>
        public float UpperPointX
        {
            get { return m_upperPointX; }
            set { m_upperPointX = value.Trim(); }
        }
        public float UpperPointY
        {
            get { return m_upperPointY; }
            set { m_upperPointY = value.Trim(); }
        }
        public float UpperPointZ
        {
            get { return m_upperPointZ; }
            set { m_upperPointZ = value.Trim(); }
        }
        /// <summary>
        /// Lower point coordinates, relative to RelativeToObj when one exists. They are filled by
        /// SetupLowerPoint and read by SetLowerPoint.
        /// </summary>
        public float LowerPointX
        {
            get { return m_lowerPointX; }
            set { m_lowerPointX = value.Trim(); }
        }
        public float LowerPointY
        {
            get { return m_lowerPointY; }
            set { m_lowerPointY = value.Trim(); }
        }
        public float LowerPointZ
        {
            get { return m_lowerPointZ; }
            set { m_lowerPointZ = value.Trim(); }
        }
        [Header("Upper Point")]
        [SerializeField] private FloatEditor m_upperPointEditorX;
        [SerializeField] private FloatEditor m_upperPointEditorY;
        [SerializeField] private FloatEditor m_upperPointEditorZ;
        [Header("Upper Point")]
        private float m_upperPointX;
        private float m_upperPointY;
        private float m_upperPointZ;
        [SerializeField] private GameObject UpperPointContainer;
        [Header("Lower Point")]
        [SerializeField] private FloatEditor m_lowerPointEditorX;
        [SerializeField] private FloatEditor m_lowerPointEditorY;
        [SerializeField] private FloatEditor m_lowerPointEditorZ;
        [Header("Lower Point")]
        private float m_lowerPointX;
        private float m_lowerPointY;
        private float m_lowerPointZ;
        [SerializeField] private GameObject LowerPointContainer;
        [Header("Dimensions")]
        [SerializeField] private GameObject DimensionsContainer;
        /// <summary>
        /// These toggles mirror the sling's dimension-label visibility flags. SetDimensions writes
        /// all three back whenever any one of them changes.
        /// </summary>
        [SerializeField] private BoolEditor m_ShowX;
        private bool showX;
        [SerializeField] private BoolEditor m_ShowY;
        private bool showY;
        [SerializeField] private BoolEditor m_ShowZ;
        private bool showZ;
        /// <summary>
        /// Toggle for the sling angle label. It is refreshed from SlingDataDisplay.SlingAngleActive
        /// and applied by ShowAngle.
        /// </summary>
        [SerializeField] private BoolEditor m_angle;
        private bool angle;
        /// <summary>
        /// Copied from DimensionsContainer.isWidthVisible on each UpdateEditorValues call, and
        /// written back by SetDimensions.
        /// </summary>
        public bool ShowX
        {
            get { return showX; }
            set { showX = value; }
        }
        public bool ShowY
        {
            get { return showY; }
            set { showY = value; }
        }
        public bool ShowZ
        {
            get { return showZ; }
            set { showZ = value; }
        }
        /// <summary>
        /// Copied from SlingDataDisplay.SlingAngleActive on refresh, and passed to
        /// SetSlingAngleActive by ShowAngle.
        /// </summary>
        public bool Angle
        {
            get { return angle; }
            set { angle = value; }
        }
        [Header("Rotation, Angle, Mirrors")]
        [SerializeField] private BoolEditor m_mirrorXEditor;
        [SerializeField] private BoolEditor m_mirrorZEditor;
        [SerializeField] private BoolEditor m_mirrorXZEditor;
        [Header("Rotation, Angle, Mirrors")]
        private bool m_mirrorX;
        private bool m_mirrorZ;
        private bool m_mirrorXZ;
        [SerializeField] private GameObject RotAngleMirrorsContainer;
        [Header("Leg Length and Sling Angle")]
        [SerializeField] private FloatEditor m_legLengthEditor;
        [SerializeField] private FloatEditor m_legHeightEditor;
        [SerializeField] private FloatEditor m_slingAngleEditor;
        /// <summary>
        /// Bound to AdjustAllRigging. When it is on, leg and angle edits also move the rigging
        /// above the sling by the same vertical change.
        /// </summary>
        [SerializeField] private BoolEditor m_adjustAllRigging;
        [Header("Leg Length and Sling Angle")]
        private float m_legLength;
        private float m_legHeight;
        private float m_slingAngle;
        /// <summary>
        /// True when a mirror copy exists. Toggling it makes SlingMirrorX destroy any existing copy
        /// and, if the value is true, build a new one.
        /// </summary>
        public bool MirrorX
        {
            get { return m_mirrorX; }
            set { m_mirrorX = value; }
        }
        public bool MirrorZ
        {
            get { return m_mirrorZ; }
            set { m_mirrorZ = value; }
        }
        public bool MirrorXZ
        {
            get { return m_mirrorXZ; }
            set { m_mirrorXZ = value; }
        }
        /// <summary>
        /// Stored after MathUtil.RoundedNumber(value, 1f). It holds display units, and SetLegLength
        /// converts it back with ConvertIfFeet.
        /// </summary>
        public float LegLength
        {
            get { return m_legLength; }
            set { m_legLength = MathUtil.RoundedNumber(value, 1f); }
        }
        /// <summary>
        /// Round-trips through a "0.##" string, so at most two decimals remain: 3.14159 is stored
        /// as 3.14. It is also the upper bound that ClampLegHeight uses.
        /// </summary>
        public float LegHeight
        {
            get { return m_legHeight; }
            set { m_legHeight = float.Parse(value.ToString("0.##")); }
        }
        /// <summary>
        /// Held in degrees and rounded the same way, so 30.0049 is stored as 30. UpdateEditorValues
        /// computes it from the leg height and leg length.
        /// </summary>
        public float SlingAngle
        {
            get { return m_slingAngle; }
            set { m_slingAngle = float.Parse(value.ToString("0.##")); }
        }
        /// <summary>
        /// The getter reads the "AdjustAllRigging" PlayerPrefs key, defaulting to true. The setter
        /// writes that key and also sets the adjustAllRigging field, which the getter does not
        /// read.
        /// </summary>
        public bool AdjustAllRigging
        {
            get { return PlayerPrefsUtil.GetBool("AdjustAllRigging", true); }
            set { PlayerPrefsUtil.SetBool("AdjustAllRigging", value); adjustAllRigging = value; }
        }
        bool adjustAllRigging;

        [SerializeField] private TMP_InputField LegLengthInputField;
        [SerializeField] private TMP_InputField LegHeightInputField;
        [SerializeField] private TMP_InputField SlingAngleInputField;

        [SerializeField] private GameObject SlingDetailsSection;
        [SerializeField] private GameObject SlingHitchSection;
        [Header("Basket Hitch")]
        public GameObject hitchContainer;
        /// <summary>
        /// End edits on leg height, wrap count and wrap spacing all call UpdateBasketHitch, which
        /// creates the hitch if none exists yet.
        /// </summary>
        [SerializeField] private FloatEditor m_basketHitchLegHeightEditor;
        private float basketHitchLegHeight;
        [SerializeField] private FloatEditor m_numOfWraps;
        [SerializeField] private FloatEditor m_wrapSpacing;
        private float wrapSpacing;
        /// <summary>
        /// Bound to WrapDirection. Its end edit rebuilds the hitch only when one already exists.
        /// </summary>
        [SerializeField] private EnumEditor m_wrapDirection;
        /// <summary>
        /// Hidden in pre-assigned mode by SetBasketHitchSectionActive.
        /// </summary>
        public GameObject hitchButtonsContainer;
        /// <summary>
        /// Visible only while the sling is attached to a load.
        /// </summary>
        public GameObject basketChokerHitchBtnGO;
        /// <summary>
        /// UpdateBreakIntoLayersButton makes this interactable only when the sling's rigging layer
        /// holds more than one object.
        /// </summary>
        public Button breakIntoLayersButton;
        
        /// <summary>
        /// Clamped to the range [0, LegHeight]. With LegHeight at 2.5, an input of 3 becomes 2.5
        /// and an input of -1 becomes 0.
        /// </summary>
        public float BasketHitchLegHeight
        {
            get { return basketHitchLegHeight; }
            set { basketHitchLegHeight = ClampLegHeight(value); }
        }

        /// <summary>
        /// Stored as an absolute value, so -3 becomes 3. The backing field starts at 1.
        /// </summary>
        public float NumOfWraps
        {
            get { return numOfWraps; }
            set { numOfWraps = Mathf.Abs(value); }
        }

        /// <summary>
        /// Held in display units. UpdateBasketHitch converts it back with ConvertIfFeet.
        /// </summary>
        public float WrapSpacing
        {
            get { return wrapSpacing; }
            set { wrapSpacing = value; }
        }

        public WrapDirection WrapDirection
        {
            get { return wrapDirection; }
            set { wrapDirection = value; }
        }

        /// <summary>
        /// Binds each editor to a property of this panel through a member expression. Init runs it
        /// before SetupInputFieldListeners and before any values are filled in.
        /// </summary>
        public override void CreateProperties()
        {
            base.CreateProperties();
            this.CreateProperty(m_DisplayName, x => x.DisplayName);
            this.CreateProperty(SlingResizeEditor, x => x.SlingResize);
            this.CreateProperty(m_upperPointEditorX, x => x.UpperPointX);
            this.CreateProperty(m_upperPointEditorY, x => x.UpperPointY);
            this.CreateProperty(m_upperPointEditorZ, x => x.UpperPointZ);

            this.CreateProperty(m_lowerPointEditorX, x => x.LowerPointX);
            this.CreateProperty(m_lowerPointEditorY, x => x.LowerPointY);
            this.CreateProperty(m_lowerPointEditorZ, x => x.LowerPointZ);
            this.CreateProperty(m_mirrorXEditor, x => x.MirrorX);
            this.CreateProperty(m_mirrorZEditor, x => x.MirrorZ);
            this.CreateProperty(m_mirrorXZEditor, x => x.MirrorXZ);
            this.CreateProperty(m_legLengthEditor, x => x.LegLength);
            this.CreateProperty(m_legHeightEditor, x => x.LegHeight);
            this.CreateProperty(m_slingAngleEditor, x => x.SlingAngle);
            this.CreateProperty(m_adjustAllRigging, x => x.AdjustAllRigging);

            this.CreateProperty(m_ShowX, x => x.ShowX);
            this.CreateProperty(m_ShowY, x => x.ShowY);
            this.CreateProperty(m_ShowZ, x => x.ShowZ);
            this.CreateProperty(m_angle, x => x.Angle);

            // Hitch bindings. BasketHitchLegHeight depends on LegHeight for its clamp.
            this.CreateProperty(m_basketHitchLegHeightEditor, x => x.BasketHitchLegHeight);
            this.CreateProperty(m_numOfWraps, x => x.NumOfWraps);
            this.CreateProperty(m_wrapDirection, x => x.WrapDirection);
            this.CreateProperty(m_wrapSpacing, x => x.WrapSpacing);
        }

        /// <summary>
        /// Refreshes every field with bTransformOnly set to false, so pre-assigned panels also
        /// update their mini panels.
        /// </summary>
        public void UpdateRelativeTarget()
        {
            UpdateEditorValues(false);
        }

        /// <summary>
        /// Opens the panel on the first object of a layer. The layer needs at least one object, and
        /// that object needs an ObjectDataDisplay with a SlingLogic, or the label line fails. The
        /// flag is set before Init so that Init uses this object instead of the current selection.
        /// </summary>
        public void PreAssignedInit(RiggingLayer layer)
        {
            UsePreAssignedObject = true;
            ObjectDataDisplay = layer.LayerObjects[0].GetComponent<ObjectDataDisplay>();
            preAssignedLabel.text = OriginalSlingLogic.MyDisplayName;
            Init();
        }

        /// <summary>
        /// Rebuilds the panel in a fixed order: base setup, a new target list, bindings, listeners,
        /// then ClearPanel to hide everything and leave split mode, then UpdatePanel to fill the
        /// fields.
        /// </summary>
        public override void Init()
        {
            base.Init();
            m_targetList = new List<GameObject>();
            CreateProperties();
            SetupInputFieldListeners();
            ClearPanel();
            if (!UsePreAssignedObject)
            {
                // Takes the first selected object that has a SlingLogic. If there is none, the
                // panel stays cleared.
                var a = IXTELIXSingleton<A1ABHEventController>.Instance.selectedObjects.Find(x => x.GetComponent<SlingLogic>() != null);
                if (a != null)
                {
                    UpdatePanel(a.GetComponent<ObjectDataDisplay>());
                }
            }
            else
            {
                UpdatePanel(this.ObjectDataDisplay);
            }
        }

        /// <summary>
        /// Hides the editors, except in pre-assigned mode, and leaves split mode. Leaving split
        /// mode destroys the ghost sphere and the measurement objects.
        /// </summary>
        public override void ClearPanel()
        {
            base.ClearPanel();
            SetAllEditorsActive(false);
            EndSplitSling();
        }

        /// <summary>
        /// Loads a sling into the panel. It returns without changing any state when the object has
        /// no SlingLogic or its IsOriginal flag is false. Outside pre-assigned mode the argument
        /// must not be null, because its components are read.
        /// </summary>
        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {
            if (UsePreAssignedObject)
            {
                _objectDataDisplay = ObjectDataDisplay;
            }

            if (_objectDataDisplay.GetComponent<SlingLogic>() == null || _objectDataDisplay.GetComponent<SlingLogic>().IsOriginal == false)
            {
                return;
            }
            // ObjectDataDisplay is assigned after the check, so OriginalSlingLogic only ever
            // points at an original sling loaded here.
            base.UpdatePanel(_objectDataDisplay);
            ObjectDataDisplay = _objectDataDisplay;
            // The angle field is editable only when there is no hitch and SlingAngle is below 90
            // degrees. An angle of exactly 90 locks it.
            m_slingAngleEditor.transform.GetComponentInChildren<TMP_InputField>().interactable = !OriginalSlingLogic.HasHitch && SlingAngle < 90;
            SetCustomEditors();
            UpdateEditorValues(false);
        }

        /// <summary>
        /// Re-applies section visibility by hiding everything and then letting SetCustomEditors
        /// show what applies. It does nothing until a sling is loaded.
        /// </summary>
        public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
            if (OriginalSlingLogic == null)
            {
                return;
            }
            SetAllEditorsActive(false);
            SetCustomEditors();
        }

        /// <summary>
        /// Outside pre-assigned mode, shows every section when an ObjectDataDisplay is set and
        /// refreshes the break button. In both modes it then updates the hitch section.
        /// </summary>
        private void SetCustomEditors()
        {
            if (OriginalSlingLogic == null)
            {
                return;
            }
            if (!UsePreAssignedObject)
            {
                if (ObjectDataDisplay == null)
                {
                    DescriptionContainer.SetActive(false);
                    UpperPointContainer.SetActive(false);
                    LowerPointContainer.SetActive(false);
                    RotAngleMirrorsContainer.SetActive(false);
                    SlingDetailsSection.SetActive(false);
                    SlingHitchSection.SetActive(false);
                    parentContainer.SetActive(false);
                }
                else
                {
                    parentContainer.SetActive(true);
                    SlingDetailsSection.SetActive(true);
                    SlingHitchSection.SetActive(true);
                    DescriptionContainer.SetActive(true);
                    UpperPointContainer.SetActive(true);
                    LowerPointContainer.SetActive(true);
                    RotAngleMirrorsContainer.SetActive(true);
                    SetRelativeMenus();

                    UpdateBreakIntoLayersButton();
                }
            }
            SetBasketHitchSectionActive();
        }
        private void SetRelativeMenus()
        {

        }

        /// <summary>
        /// Does nothing in pre-assigned mode, so a panel embedded for a layer keeps its containers
        /// as they are.
        /// </summary>
        private void SetAllEditorsActive(bool bActive)
        {
            if (UsePreAssignedObject)
            {
                return;
            }
            {
                parentContainer.SetActive(bActive);

                DescriptionContainer.SetActive(bActive);
                UpperPointContainer.SetActive(bActive);
                LowerPointContainer.SetActive(bActive);
                RotAngleMirrorsContainer.SetActive(bActive);
                SlingDetailsSection.SetActive(bActive);
                SlingHitchSection.SetActive(bActive);
            }
        }

        /// <summary>
        /// Ignores its argument and always refreshes with bTransformOnly set to true, which skips
        /// the mini-panel update in UpdateEditorValues.
        /// </summary>
        public override void OnEndEditUpdateEditorValues(bool bTransformOnly = false)
        {
            UpdateEditorValues(true);
        }

        #region LogicSetup

        /// <summary>
        /// Copies the sling's current state into the bound properties. Mini panels are refreshed
        /// only in pre-assigned mode and only when bTransformOnly is false.
        /// </summary>
        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);
            if (ObjectDataDisplay == null)
            {
                return;
            }
            //Update Mini Panels
            if (UsePreAssignedObject && bTransformOnly == false)
            {
                if (IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.GetRiggingDetailsPanelManager() != null)
                {
                    IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.GetRiggingDetailsPanelManager().UpdateActiveMiniPanels(gameObject);
                }
            }
            // Dimension-label flags come from the display's DimensionsContainer, and the
            // angle-label flag comes from the sling's own data display.
            ShowX = ObjectDataDisplay.DimensionsContainer.isWidthVisible;
            ShowY = ObjectDataDisplay.DimensionsContainer.isHeightDepthVisible;
            ShowZ = ObjectDataDisplay.DimensionsContainer.isLengthVisible;
            Angle = OriginalSlingLogic.SlingDataDisplay.SlingAngleActive;
            DisplayName = OriginalSlingLogic.MyDisplayName;
            // Both point setups also call UpdateSling on their snap targets, so each refresh also
            // updates the sling.
            SetupUpperPoint();
            SetupLowerPoint();
            SlingAngle = 0;
            float legHeight = OriginalSlingLogic.GetLegHeight();
            float legLength = OriginalSlingLogic.GetLegLength();
            // Lengths are converted to display units for the editors. The angle below uses the raw
            // values, because the ratio has no units.
            LegHeight = legHeight.ConvertMetrics(true);
            LegLength = legLength.ConvertMetrics(true);
            // The angle is asin(height / length) converted to degrees. With height 1.5 and length
            // 3, asin(0.5) gives 30 degrees. If the height exceeds the length, the ratio leaves
            // [-1, 1] and Math.Asin returns NaN.
            double a = global::Utils.ToDegrees(System.Math.Asin(legHeight / legLength));
            SlingAngle = (float)a;
            // Each mirror flag is true exactly when the matching mirror object exists.
            MirrorX = OriginalSlingLogic.MMirrorXObject != null;
            MirrorZ = OriginalSlingLogic.MMirrorZObject != null;
            MirrorXZ = OriginalSlingLogic.MMirrorXZObject != null;
            addBasketButtonHighlight.SetActive(OriginalSlingLogic.HasHitch);
            // Assigned after LegHeight, so the clamp in the setter uses the leg height just read.
            BasketHitchLegHeight = OriginalSlingLogic.BasketHitchLegHeight.ConvertMetrics(true);
            NumOfWraps = OriginalSlingLogic.NumOfWraps;
            WrapSpacing = OriginalSlingLogic.WrapSpacing.ConvertMetrics(true);
            WrapDirection = OriginalSlingLogic.WrapDirection;
        }

        /// <summary>
        /// Expresses the upper point relative to RelativeToObj. X and y are offsets, y is lowered
        /// by a further 0.21, and z is reversed. With the reference at (10,2,5) and the point at
        /// (12,6,3), the result is (2,3.79,2). SetUpperPoint applies the exact inverse.
        /// </summary>
        private void SetupUpperPoint()
        {
            Vector3 upperPos = OriginalSlingLogic.UpperPoint();
            GameObject relativeTo = OriginalSlingLogic.RelativeToObj;
            if (relativeTo != null)
            {
                float extraHeight = -0.21f;
                upperPos.x = upperPos.x - relativeTo.transform.position.x;
                upperPos.y = upperPos.y - relativeTo.transform.position.y + extraHeight;
                upperPos.z = relativeTo.transform.position.z - upperPos.z;
            }
            // The conversion to display units happens after the relative offset, so the offset is
            // computed in scene units.
            upperPos = upperPos.ConvertMetrics(true);
            UpperPointX = upperPos.x;
            UpperPointY = upperPos.y;
            UpperPointZ = upperPos.z;
            OriginalSlingLogic.UpperPointSnapTarget().UpdateSling();
        }

        /// <summary>
        /// Same mapping as SetupUpperPoint, without the 0.21 y offset. With the reference at
        /// (10,2,5) and the point at (11,1,4), the result is (1,-1,1).
        /// </summary>
        private void SetupLowerPoint()
        {
            Vector3 lowerPos = OriginalSlingLogic.LowerPoint();
            GameObject relativeTo = OriginalSlingLogic.RelativeToObj;
            if (relativeTo != null)
            {
                lowerPos.x = lowerPos.x - relativeTo.transform.position.x;
                lowerPos.y = lowerPos.y - relativeTo.transform.position.y;
                lowerPos.z = relativeTo.transform.position.z - lowerPos.z;
            }
            lowerPos = lowerPos.ConvertMetrics(true);
            LowerPointX = lowerPos.x;
            LowerPointY = lowerPos.y;
            LowerPointZ = lowerPos.z;
            OriginalSlingLogic.LowerPointSnapTarget().UpdateSling();
        }
        #endregion

        /// <summary>
        /// Connects end-edit events to the handlers. The handlers take no arguments and read the
        /// values from this panel's properties.
        /// </summary>
        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();
            //Description
            this.OnEndEditListenerToIF(m_DisplayName.transform, SetDisplayName);
            // All three upper-point fields share SetUpperPoint, which applies the whole vector at
            // once.
            this.OnEndEditListenerToIF(m_upperPointEditorX.transform, SetUpperPoint);
            this.OnEndEditListenerToIF(m_upperPointEditorY.transform, SetUpperPoint);
            this.OnEndEditListenerToIF(m_upperPointEditorZ.transform, SetUpperPoint);
            this.OnEndEditListenerToIF(m_lowerPointEditorX.transform, SetLowerPoint);
            this.OnEndEditListenerToIF(m_lowerPointEditorY.transform, SetLowerPoint);
            this.OnEndEditListenerToIF(m_lowerPointEditorZ.transform, SetLowerPoint);

            this.OnEndEditListenerToToggle(m_mirrorXEditor.transform, SlingMirrorX);
            this.OnEndEditListenerToToggle(m_mirrorZEditor.transform, SlingMirrorZ);
            this.OnEndEditListenerToToggle(m_mirrorXZEditor.transform, SlingMirrorXZ);
            this.OnEndEditListenerToIF(m_legLengthEditor.transform, SetLegLength);
            this.OnEndEditListenerToIF(m_legHeightEditor.transform, SetLegHeight);
            this.OnEndEditListenerToIF(m_basketHitchLegHeightEditor.transform, UpdateBasketHitch);
            this.OnEndEditListenerToIF(m_numOfWraps.transform, UpdateBasketHitch);
            // Wrap direction uses a separate handler, so changing only the direction never creates
            // a new hitch.
            this.OnEndEditListenerToEnumField(m_wrapDirection.transform, UpdateBasketHitchDirection);
            this.OnEndEditListenerToIF(m_wrapSpacing.transform, UpdateBasketHitch);
            this.OnEndEditListenerToToggle(m_ShowX.transform, SetDimensions);
            this.OnEndEditListenerToToggle(m_ShowY.transform, SetDimensions);
            this.OnEndEditListenerToToggle(m_ShowZ.transform, SetDimensions);
            this.OnEndEditListenerToToggle(m_angle.transform, ShowAngle);
            this.OnEndEditListenerToIF(m_slingAngleEditor.transform, SetSlingAngleAngle);
            this.OnEndEditListenerToToggle(m_adjustAllRigging.transform, SetAdjustAllRigging);
        }

        #region Logics

        #region Sling Record Helper
        /// <summary>
        /// Builds the list of transforms recorded for undo around leg and angle edits. The two snap
        /// targets are always included. With AdjustAllRigging on, it also adds every non-load,
        /// non-sling BaseLogic at or above the upper point's height, and every hoist line at any
        /// height.
        /// </summary>
        private List<Transform> SetupSlingRecordObjects()
        {
            List<Transform> recordObjs = new List<Transform>();
            recordObjs.Add(OriginalSlingLogic.UpperPointSnapTarget().transform);
            recordObjs.Add(OriginalSlingLogic.LowerPointSnapTarget().transform);
            if (AdjustAllRigging)
            {
                // Taken before any change, so the height filter matches what AdjustRiggingHeight
                // will later move.
                var startY = OriginalSlingLogic.UpperPoint().y;
                BaseLogic[] bLArray = FindObjectsOfType<BaseLogic>();
                for (int i = 0; i < bLArray.Length; i++)
                {
                    if (bLArray[i].LayerDescription != BaseLogic.LayerType.LOAD && bLArray[i].LayerDescription != BaseLogic.LayerType.SLINGS)
                    {
                        if (bLArray[i].transform.position.y >= startY || bLArray[i].LayerDescription == BaseLogic.LayerType.HOIST_LINE)
                        {
                            recordObjs.Add(bLArray[i].transform);
                        }
                    }
                }
            }
            return recordObjs;
        }
        /// <summary>
        /// Snapshot of spreader bar and snatch block positions, written by
        /// SaveSpreaderAndSnatchPositions and consumed and cleared by
        /// RestoreSpreaderAndSnatchPositions.
        /// </summary>
        List<GameObjData> gameObjDatas = new List<GameObjData>();
        /// <summary>
        /// Records positions only while the rigging menu is RIGGING_DETAILS. Under any other menu,
        /// Restore also skips its work, so the pair stays in step.
        /// </summary>
        private void SaveSpreaderAndSnatchPositions()
        {
            if (IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.RiggingMenu == RiggingMenuDialog.RiggingMenus.RIGGING_DETAILS)
            {
                gameObjDatas.Clear();
                foreach (SpreaderbarLogic sb in FindObjectsOfType<SpreaderbarLogic>())
                {
                    gameObjDatas.Add(new GameObjData(sb.gameObject, sb.transform.position));
                }
                foreach (SnatchBlockLogic sb in FindObjectsOfType<SnatchBlockLogic>())
                {
                    gameObjDatas.Add(new GameObjData(sb.gameObject, sb.transform.position));
                }
            }
        }
        /// <summary>
        /// Puts back the saved x and z but keeps each object's current y. A saved (1,5,2) with a
        /// current (1.3,6,2.4) becomes (1,6,2), so leg edits can lift these objects but not shift
        /// them sideways.
        /// </summary>
        private void RestoreSpreaderAndSnatchPositions()
        {
            if (IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.RiggingMenu == RiggingMenuDialog.RiggingMenus.RIGGING_DETAILS)
            {
                for (int i = 0; i < gameObjDatas.Count; i++)
                {
                    var data = gameObjDatas[i];
                    Vector3 pos = data.position;
                    Vector3 currentPos = data.myObj.transform.position;
                    data.myObj.transform.position = new Vector3(pos.x, currentPos.y, pos.z);
                }
                gameObjDatas.Clear();
            }
        }
        #endregion

        /// <summary>
        /// Order matters. Positions are saved and the undo record begins before anything moves, and
        /// the upper point's y is read before the change so that AdjustRiggingHeight filters
        /// against the old height. The x and z restore and the record end come after every move,
        /// and the refresh comes last.
        /// </summary>
        private void SetLegLength()
        {
            SaveSpreaderAndSnatchPositions();
            Transform[] transforms = SetupSlingRecordObjects().ToArray();
            IXTELIXSingleton<A1ABHEventController>.Instance.BeginRecordTransform(transforms);
            float startY = OriginalSlingLogic.UpperPoint().y;
            // The controller receives the length converted back to scene units and returns the
            // change in height that AdjustRiggingHeight applies to the rigging above.
            float yDiff = IXTELIXSingleton<RiggingController>.Instance.SetSlingLayerLegLength(OriginalSlingLogic, LegLength.ConvertIfFeet());
            AdjustRiggingHeight(startY, yDiff);
            RestoreSpreaderAndSnatchPositions();
            IXTELIXSingleton<A1ABHEventController>.Instance.EndRecordTransform(transforms);
            UpdateEditorValues();
        }

        /// <summary>
        /// Same sequence as SetLegLength, driven by the leg height instead of the leg length.
        /// </summary>
        private void SetLegHeight()
        {
            SaveSpreaderAndSnatchPositions();
            Transform[] transforms = SetupSlingRecordObjects().ToArray();
            IXTELIXSingleton<A1ABHEventController>.Instance.BeginRecordTransform(transforms);
            float startY = OriginalSlingLogic.UpperPoint().y;
            float yDiff = IXTELIXSingleton<RiggingController>.Instance.SetSlingLayerLegHeight(OriginalSlingLogic, LegHeight.ConvertIfFeet());
            AdjustRiggingHeight(startY, yDiff);
            RestoreSpreaderAndSnatchPositions();
            IXTELIXSingleton<A1ABHEventController>.Instance.EndRecordTransform(transforms);
            UpdateEditorValues();
        }

        /// <summary>
        /// Same record-change-adjust-refresh sequence as the leg edits, but without saving and
        /// restoring spreader and snatch positions. The angle is passed in degrees with no unit
        /// conversion.
        /// </summary>
        void SetSlingAngleAngle()
        {
            Transform[] transforms = SetupSlingRecordObjects().ToArray();
            IXTELIXSingleton<A1ABHEventController>.Instance.BeginRecordTransform(transforms);
            float startY = OriginalSlingLogic.UpperPoint().y;
            float yDiff = IXTELIXSingleton<RiggingController>.Instance.SetSlingLayerAngle(OriginalSlingLogic, SlingAngle);
            AdjustRiggingHeight(startY, yDiff);
            IXTELIXSingleton<A1ABHEventController>.Instance.EndRecordTransform(transforms);
            UpdateEditorValues();
        }

        /// <summary>
        /// When AdjustAllRigging is on, shifts by yDiff each BaseLogic at or above startY, other
        /// than the one that owns the upper snap target. Loads, slings and objects in that owner's
        /// rigging layer are skipped. With startY 4 and yDiff 0.5, a hook at y 6 moves to 6.5 and a
        /// block at 3 stays.
        /// </summary>
        private void AdjustRiggingHeight(float startY, float yDiff)
        {
            if (AdjustAllRigging)
            {
                BaseLogic[] bLArray = FindObjectsOfType<BaseLogic>();
                BaseLogic myBaseLogic = null;
                RiggingLayer myRiggingLayer = null;
                // If the upper snap target has no BaseLogic parent, both values stay null. Objects
                // for which GetRiggingLayer returns null are then excluded by the layer
                // comparison.
                if (OriginalSlingLogic.UpperPointSnapTarget().FindBaseLogicParent() != null)
                {
                    myBaseLogic = OriginalSlingLogic.UpperPointSnapTarget().FindBaseLogicParent().GetComponent<BaseLogic>();
                    myRiggingLayer = IXTELIXSingleton<RiggingController>.Instance.GetRiggingLayer(myBaseLogic);
                }
                
                for (int i = 0; i < bLArray.Length; i++)
                {
                    if (bLArray[i] != myBaseLogic)
                    {
                        if (bLArray[i].LayerDescription != BaseLogic.LayerType.LOAD && bLArray[i].LayerDescription != BaseLogic.LayerType.SLINGS && myRiggingLayer != IXTELIXSingleton<RiggingController>.Instance.GetRiggingLayer(bLArray[i]))
                        {
                            if (bLArray[i].transform.position.y >= startY)
                            {
                                Vector3 v = bLArray[i].transform.position;
                                bLArray[i].transform.position = new Vector3(v.x, v.y + yDiff, v.z);
                            }
                        }
                    }
                }
            }
        }

        private void SetAdjustAllRigging()
        {
        }

        /// <summary>
        /// Rebuilds the X mirror. Any existing copy is destroyed first, and a new one is created
        /// only when MirrorX is true. The copy reflects x about the reference's x, as 2·ref.x −
        /// p.x: a reference at x 10 maps 12 to 8. With no reference, the mirror is about x 0, so 12
        /// maps to -12.
        /// </summary>
        void SlingMirrorX()
        {
            Utilities.DestroyObject(OriginalSlingLogic.MMirrorXObject);
            bool bDoBreak = false;
            if (MirrorX)
            {
                Vector3 relativeToPos = OriginalSlingLogic.RelativeToObj != null ? OriginalSlingLogic.RelativeToObj.transform.position : Vector3.zero;
                Vector3 relativeToEndPos = OriginalSlingLogic.RelativeToObj != null ? OriginalSlingLogic.RelativeToObj.transform.position : Vector3.zero;
                Vector3 start = OriginalSlingLogic.StartSnapTarget.transform.position;
                Vector3 end = OriginalSlingLogic.EndSnapTarget.transform.position;

                // Orders the ends so that start is the higher one before the mirrored positions
                // are built.
                if (start.y < end.y)
                {
                    start = OriginalSlingLogic.EndSnapTarget.transform.position;
                    end = OriginalSlingLogic.StartSnapTarget.transform.position;
                }

                Vector3 startV = new Vector3(relativeToPos.x - start.x, start.y, relativeToPos.z - start.z);
                Vector3 endV = new Vector3(relativeToEndPos.x - end.x, end.y, relativeToEndPos.z - end.z);

                Vector3 position1 = new Vector3(relativeToPos.x + startV.x, start.y, start.z);
                Vector3 position2 = new Vector3(relativeToEndPos.x + endV.x, end.y, end.z);

                // The returned clone is stored on the original before OriginalSling is set, so
                // UpdateMirrors below sees the new copy.
                OriginalSlingLogic.MMirrorXObject = CreateSling(position1, position2, InputAxis.X);

                OriginalSlingLogic.MMirrorXObject.GetComponent<SlingLogic>().OriginalSling = SelectedObj;
                bDoBreak = true;
            }
            else
            {
                OriginalSlingLogic.MMirrorXObject = null;
                bDoBreak = true;
            }
            // bDoBreak is set in both branches, so mirrors, colours, the break button and the
            // dropdown are refreshed after every toggle.
            if (bDoBreak)
            {
                OriginalSlingLogic.UpdateMirrors();
                OriginalSlingLogic.SetSelectedColors();
                UpdateBreakIntoLayersButton();
                UpdateRiggingObjectsDropdownMenu();
            }
        }

        /// <summary>
        /// Rebuilds the Z mirror the same way, reflecting only z as 2·ref.z − p.z. A reference at z
        /// 5 maps 3 to 7, while x and y are kept.
        /// </summary>
        void SlingMirrorZ()
        {
            Utilities.DestroyObject(OriginalSlingLogic.MMirrorZObject);
            bool bDoBreak = false;
            if (MirrorZ)
            {
                Vector3 relativeToPos = OriginalSlingLogic.RelativeToObj != null ? OriginalSlingLogic.RelativeToObj.transform.position : Vector3.zero;
                Vector3 relativeToEndPos = OriginalSlingLogic.RelativeToObj != null ? OriginalSlingLogic.RelativeToObj.transform.position : Vector3.zero;
                Vector3 start = OriginalSlingLogic.StartSnapTarget.transform.position;
                Vector3 end = OriginalSlingLogic.EndSnapTarget.transform.position;

                if (start.y < end.y)
                {
                    start = OriginalSlingLogic.EndSnapTarget.transform.position;
                    end = OriginalSlingLogic.StartSnapTarget.transform.position;
                }

                Vector3 startV = new Vector3(relativeToPos.x - start.x, start.y, relativeToPos.z - start.z);
                Vector3 endV = new Vector3(relativeToEndPos.x - end.x, end.y, relativeToEndPos.z - end.z);


                Vector3 position1 = new Vector3(start.x, start.y, relativeToPos.z + startV.z);
                Vector3 position2 = new Vector3(end.x, end.y, relativeToEndPos.z + endV.z);

                OriginalSlingLogic.MMirrorZObject = CreateSling(position1, position2, InputAxis.Z);
                OriginalSlingLogic.MMirrorZObject.GetComponent<SlingLogic>().OriginalSling = SelectedObj;
                bDoBreak = true;
            }
            else
            {
                OriginalSlingLogic.MMirrorZObject = null;
                bDoBreak = true;
            }
            if (bDoBreak)
            {
                OriginalSlingLogic.UpdateMirrors();
                OriginalSlingLogic.SetSelectedColors();
                UpdateBreakIntoLayersButton();
                UpdateRiggingObjectsDropdownMenu();
            }
        }

        /// <summary>
        /// Rebuilds the XZ mirror by reflecting both x and z through the reference, which amounts
        /// to a half turn about its vertical axis. InputAxis.Y is passed as the mirror axis.
        /// </summary>
        void SlingMirrorXZ()
        {
            Utilities.DestroyObject(OriginalSlingLogic.MMirrorXZObject);
            bool bDoBreak = false;
            if (MirrorXZ)
            {
                Vector3 relativeToPos = OriginalSlingLogic.RelativeToObj != null ? OriginalSlingLogic.RelativeToObj.transform.position : Vector3.zero;
                Vector3 relativeToEndPos = OriginalSlingLogic.RelativeToObj != null ? OriginalSlingLogic.RelativeToObj.transform.position : Vector3.zero;
                Vector3 start = OriginalSlingLogic.StartSnapTarget.transform.position;
                Vector3 end = OriginalSlingLogic.EndSnapTarget.transform.position;

                if (start.y < end.y)
                {
                    start = OriginalSlingLogic.EndSnapTarget.transform.position;
                    end = OriginalSlingLogic.StartSnapTarget.transform.position;
                }

                Vector3 startV = new Vector3(relativeToPos.x - start.x, start.y, relativeToPos.z - start.z);
                Vector3 endV = new Vector3(relativeToEndPos.x - end.x, end.y, relativeToEndPos.z - end.z);

                Vector3 position1 = new Vector3(relativeToPos.x + startV.x, start.y, relativeToPos.z + startV.z);
                Vector3 position2 = new Vector3(relativeToEndPos.x + endV.x, end.y, relativeToEndPos.z + endV.z);

                OriginalSlingLogic.MMirrorXZObject = CreateSling(position1, position2, InputAxis.Y);
                OriginalSlingLogic.MMirrorXZObject.GetComponent<SlingLogic>().OriginalSling = SelectedObj;
                bDoBreak = true;
            }
            else
            {
                OriginalSlingLogic.MMirrorXZObject = null;
                bDoBreak = true;
            }
            if (bDoBreak)
            {
                OriginalSlingLogic.UpdateMirrors();
                OriginalSlingLogic.SetSelectedColors();
                UpdateBreakIntoLayersButton();
                UpdateRiggingObjectsDropdownMenu();
            }
        }

        /// <summary>
        /// Applies the three upper-point fields, inverting SetupUpperPoint. A relative (2,3.79,2)
        /// with the reference at (10,2,5) goes back to (12,6,3). The upper snap target is recorded
        /// for undo around the move. The object is detached from its parent while the position is
        /// written and then reattached to the same parent.
        /// </summary>
        void SetUpperPoint()
        {
            IXTELIXSingleton<A1ABHEventController>.Instance.BeginRecordTransform(OriginalSlingLogic.UpperPointSnapTarget().transform);
            GameObject upperObj = OriginalSlingLogic.UpperPointObj();
            Transform parent = upperObj.transform.parent;
            upperObj.transform.SetParent(null);

            Vector3 upperPos = (new Vector3(UpperPointX, UpperPointY, UpperPointZ)).ConvertIfFeet();
            Vector3 newPos = OriginalSlingLogic.RelativeToObj == null ? upperPos : new Vector3(OriginalSlingLogic.RelativeToObj.transform.position.x + upperPos.x, OriginalSlingLogic.RelativeToObj.transform.position.y + upperPos.y + 0.21f, OriginalSlingLogic.RelativeToObj.transform.position.z + (-upperPos.z));
            upperObj.transform.position = newPos;

            upperObj.transform.SetParent(parent);
            // Mirrors follow the moved end before the record ends and the fields are read back.
            OriginalSlingLogic.UpdateSlingMirrors();
            IXTELIXSingleton<A1ABHEventController>.Instance.EndRecordTransform(OriginalSlingLogic.UpperPointSnapTarget().transform);
            UpdateEditorValues();
        }

        /// <summary>
        /// Applies the lower-point fields as the inverse of SetupLowerPoint, which has no 0.21
        /// offset. A relative (1,-1,1) with the reference at (10,2,5) goes back to (11,1,4).
        /// </summary>
        void SetLowerPoint()
        {
            IXTELIXSingleton<A1ABHEventController>.Instance.BeginRecordTransform(OriginalSlingLogic.LowerPointSnapTarget().transform);
            GameObject lowerObj = OriginalSlingLogic.LowerPointObj();
            Transform parent = lowerObj.transform.parent;
            lowerObj.transform.SetParent(null);


            Vector3 lowerPos = (new Vector3(LowerPointX, LowerPointY, LowerPointZ)).ConvertIfFeet();
            Vector3 newPos = OriginalSlingLogic.RelativeToObj == null ? lowerPos : new Vector3(OriginalSlingLogic.RelativeToObj.transform.position.x + lowerPos.x, OriginalSlingLogic.RelativeToObj.transform.position.y + lowerPos.y, OriginalSlingLogic.RelativeToObj.transform.position.z + (-lowerPos.z));
            lowerObj.transform.position = newPos;

            lowerObj.transform.SetParent(parent);
            OriginalSlingLogic.UpdateSlingMirrors();
            IXTELIXSingleton<A1ABHEventController>.Instance.EndRecordTransform(OriginalSlingLogic.LowerPointSnapTarget().transform);
            UpdateEditorValues();
        }

        /// <summary>
        /// Builds a mirror copy by cloning the selected sling under the same parent and
        /// initialising it as a mirror on the given axis. Both snap targets are cloned under their
        /// original parents, placed at the given ends and attached to the copy, and then its
        /// cylinder is rebuilt. The caller sets OriginalSling on the result.
        /// </summary>
        private GameObject CreateSling(Vector3 start, Vector3 end, InputAxis mirrorAxis)
        {
            GameObject newSling = Instantiate(SelectedObj, SelectedObj.transform.parent);
            SlingLogic newSlingLogic = newSling.GetComponent<SlingLogic>();

            newSlingLogic.Init(true, mirrorAxis);
            newSlingLogic.StartSnapTarget = Instantiate(OriginalSlingLogic.StartSnapTarget, OriginalSlingLogic.StartSnapTarget.transform.parent);
            newSlingLogic.EndSnapTarget = Instantiate(OriginalSlingLogic.EndSnapTarget, OriginalSlingLogic.EndSnapTarget.transform.parent);
            newSlingLogic.StartSnapTarget.transform.position = start;
            newSlingLogic.EndSnapTarget.transform.position = end;

            newSlingLogic.StartSnapTarget.AttachToTarget(start, newSlingLogic);
            newSlingLogic.EndSnapTarget.AttachToTarget(end, newSlingLogic);
            newSlingLogic.UpdateCylinderBetweenPoints();
            return newSling;
        }

        /// <summary>
        /// Writes the name to the sling, then refreshes the hook options and the rigging dropdown
        /// so they show the new name.
        /// </summary>
        void SetDisplayName()
        {
            OriginalSlingLogic.MyDisplayName = DisplayName;
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.RefreshHookOptions();
            UpdateRiggingObjectsDropdownMenu();
        }
        #endregion

        #region SplittingSlings
        /// <summary>
        /// Split-mode state. bClickSplit turns on per-frame polling, and splitClickPos holds the
        /// last accepted hit point for SplitSling.
        /// </summary>
        bool bClickSplit;
        GameObject m_ghostSphere;
        Vector3 splitClickPos = Vector3.zero;
        SplitSlingMeasurementDisplay splitUpperObj;
        SplitSlingMeasurementDisplay splitLowerObj;

        /// <summary>
        /// While split mode is on, each frame moves the ghost sphere. A left click that hits the
        /// sling or one of its mirrors schedules the split 0.25 seconds later and leaves split mode
        /// at once. Clicks elsewhere keep the mode active.
        /// </summary>
        private void Update()
        {
            if (bClickSplit)
            {
                DrawGhostSphere();
                if (Input.GetMouseButtonDown(0))
                {
                    if (SlingClicked())
                    {
                        IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(SplitAllSlings, 0.25f);
                        EndSplitSling();
                    }
                }
            }
        }
        /// <summary>
        /// On the first frame of split mode, creates the ghost sphere and two measurement displays,
        /// blue for the upper part and yellow for the lower. Their line size is the sling diameter
        /// plus 0.1, and they start at the sling's midpoint. A destroyed sphere compares equal to
        /// null in Unity, so a later split mode recreates all three.
        /// </summary>
        void DrawGhostSphere()
        {
            if (m_ghostSphere == null)
            {
                m_ghostSphere = Instantiate(Resources.Load("Rigging/Slings/SlingWizardGhostSphere") as GameObject);
                m_ghostSphere.transform.localScale = new Vector3(.2f, .2f, .2f);
                splitUpperObj = Instantiate(Resources.Load<GameObject>("Dimensions/SplitSlingMeasurementPrefab")).GetComponent<SplitSlingMeasurementDisplay>();
                splitLowerObj = Instantiate(Resources.Load<GameObject>("Dimensions/SplitSlingMeasurementPrefab")).GetComponent<SplitSlingMeasurementDisplay>();
                splitUpperObj.SplitLineSize = OriginalSlingLogic.SlingDiameter + .1f;
                splitUpperObj.SplitLineColor = Color.blue;
                splitLowerObj.SplitLineSize = OriginalSlingLogic.SlingDiameter + .1f;
                splitLowerObj.SplitLineColor = Color.yellow;
                DrawSplitDimensions(Vector3.Lerp(OriginalSlingLogic.UpperPoint(), OriginalSlingLogic.LowerPoint(), 0.5f));
            }

            m_ghostSphere.transform.position = FindWorldPosition();
        }
        /// <summary>
        /// Places each measurement midway between a sling end and the hit point and shows its
        /// length, rounded with RoundWithUoM when SlingResize is on. With the upper end at
        /// (0,10,0), the lower end at (0,0,0) and a hit at (0,6,0), the readings are 4 and 6.
        /// </summary>
        void DrawSplitDimensions(Vector3 hitPos)
        {
            LineRendererUtil lineRendererUtil = new LineRendererUtil();

            splitUpperObj.transform.position = Vector3.Lerp(OriginalSlingLogic.UpperPoint(), hitPos, 0.5f);
            float splitUpperObjMeasurement = Vector3.Distance(OriginalSlingLogic.UpperPoint(), hitPos);
            splitUpperObjMeasurement = PlayerPrefsUtil.GetBool("SlingResize", true) ? MathUtil.RoundWithUoM(splitUpperObjMeasurement) : splitUpperObjMeasurement;
            splitUpperObj.Measurement = splitUpperObjMeasurement;
            splitUpperObj.SetLinePosition(new[] { OriginalSlingLogic.UpperPoint(), hitPos });

            splitLowerObj.transform.position = Vector3.Lerp(OriginalSlingLogic.LowerPoint(), hitPos, 0.5f);
            float splitLowerObjMeasurement = Vector3.Distance(OriginalSlingLogic.LowerPoint(), hitPos);
            splitLowerObjMeasurement = PlayerPrefsUtil.GetBool("SlingResize", true) ? MathUtil.RoundWithUoM(splitLowerObjMeasurement) : splitLowerObjMeasurement;
            splitLowerObj.Measurement = splitLowerObjMeasurement;
            splitLowerObj.SetLinePosition(new[] { OriginalSlingLogic.LowerPoint(), hitPos });
        }
        /// <summary>
        /// Acts as a toggle: calling it while split mode is active ends the mode instead of
        /// restarting it.
        /// </summary>
        void StartSplitSling()
        {
            if (bClickSplit == true)
            {
                EndSplitSling();
                return;
            }
            bClickSplit = true; 
            splitSlingButtonHighlight.SetActive(true);
        }
        /// <summary>
        /// Ends split mode and removes its scene objects. Both measurement objects are created
        /// together in DrawGhostSphere, so checking the upper one is enough.
        /// </summary>
        void EndSplitSling()
        {
            bClickSplit = false;
            splitSlingButtonHighlight.SetActive(false); 
            Utilities.DestroyObject(m_ghostSphere);
            if (splitUpperObj != null)
            {
                Utilities.DestroyObject(splitUpperObj.gameObject);
                Utilities.DestroyObject(splitLowerObj.gameObject);
            }
        }

        /// <summary>
        /// Casts a ray up to 5000 units on the "Crane" layer. Only a hit on the original sling, not
        /// on this panel or anything tagged "Ghost", updates the measurements and moves the sphere.
        /// Any other result keeps the sphere where it was.
        /// </summary>
        public Vector3 FindWorldPosition()
        {
            RaycastHit hit;
            Ray ray = IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.ScreenPointToRay(Input.mousePosition);
            int layerMask = 1 << LayerMask.NameToLayer("Crane");
            if (Physics.Raycast(ray, out hit, 5000f, layerMask))
            {
                if (hit.transform.gameObject != gameObject && !hit.transform.gameObject.CompareTag("Ghost") && hit.transform.gameObject == OriginalSlingLogic.gameObject)
                {
                    DrawSplitDimensions(hit.point);
                    return hit.point;
                }
            }
            return m_ghostSphere.transform.position;
        }

        /// <summary>
        /// Uses the same raycast but also accepts the three mirror copies. The hit point is stored
        /// for SplitSling, which measures it against the original's endpoints.
        /// </summary>
        public bool SlingClicked()
        {
            RaycastHit hit;
            Ray ray = IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera.ScreenPointToRay(Input.mousePosition);
            int layerMask = 1 << LayerMask.NameToLayer("Crane");
            if (Physics.Raycast(ray, out hit, 5000f, layerMask))
            {
                if (hit.transform.gameObject != gameObject && !hit.transform.gameObject.CompareTag("Ghost"))
                {
                    if (hit.transform.gameObject == OriginalSlingLogic.gameObject || (OriginalSlingLogic.MMirrorXObject != null && hit.transform.gameObject == OriginalSlingLogic.MMirrorXObject) || (OriginalSlingLogic.MMirrorZObject != null && hit.transform.gameObject == OriginalSlingLogic.MMirrorZObject || (OriginalSlingLogic.MMirrorXZObject != null && hit.transform.gameObject == OriginalSlingLogic.MMirrorXZObject)))
                    {

                        splitClickPos = hit.point;
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Only the original sling is split; its mirrors are left unchanged.
        /// </summary>
        void SplitAllSlings()
        {
            SplitSling(OriginalSlingLogic);
        }

        /// <summary>
        /// Replaces the sling with two halves. The split lies at the fraction dist(lower, click) /
        /// length along lower-to-upper: with the lower end at (0,0,0), the upper end at (0,10,0)
        /// and a click at (0,4,0.1), the fraction is about 0.4 and the split point about (0,4,0).
        /// Attachment and collider removal wait 0.25 seconds, and the lower half is selected at 0.5
        /// seconds.
        /// </summary>
        void SplitSling(SlingLogic slingLogic)
        {
            Vector3 UpperPoint = slingLogic.UpperPoint();
            Vector3 LowerPoint = slingLogic.LowerPoint();
            // The end points are read before the destroy, so the closures below keep the values.
            Destroy(slingLogic.gameObject);

            float totalDist = Vector3.Distance(LowerPoint, UpperPoint);
            float newDist = Vector3.Distance(LowerPoint, splitClickPos) / totalDist;
            Vector3 splitPoint = Vector3.Lerp(LowerPoint, UpperPoint, newDist);
            GameObject SplitSlingSnapSphere = Instantiate(Resources.Load("PlaceHolderSnapSphere") as GameObject, Jobsite.Instance.transform);
            SplitSlingSnapSphere.name = "SplitSnapSphere";
            SplitSlingSnapSphere.transform.position = splitPoint;

            SlingLogic sling1 = CreateSplitSling(UpperPoint, splitPoint);
            SlingLogic sling2 = CreateSplitSling(splitPoint, LowerPoint);
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() => { FinishSplitSling(UpperPoint, splitPoint, sling1); }, 0.25f);
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() => { FinishSplitSling(splitPoint, LowerPoint, sling2); }, 0.25f);
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() => { Destroy(SplitSlingSnapSphere.GetComponent<Collider>()); }, 0.25f);
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() => { SelectSplitSling(sling2.gameObject); }, 0.5f);
        }

        /// <summary>
        /// Creates one half parked at y -9999, registers it with the editor scene, and marks it as
        /// an original SLINGS-layer sling with no mirror axis. It then places its snap targets.
        /// Attaching waits for FinishSplitSling.
        /// </summary>
        SlingLogic CreateSplitSling(Vector3 start, Vector3 end)
        {
            GameObject sling = Instantiate(SlingPrefab, Jobsite.Instance.gameObject.transform);
            sling.name = "newsling";
            sling.transform.position = new Vector3(0, -9999, 0);
            Battlehub.RTCommon.IOC.Resolve<IRTE>().AddGameObjectToScene(sling);
            SlingLogic newSlingLogic = sling.GetComponent<SlingLogic>();
            newSlingLogic.IsOriginal = true;
            newSlingLogic.Init(false, InputAxis.None);
            newSlingLogic.LayerDescription = BaseLogic.LayerType.SLINGS;
            newSlingLogic.StartSnapTarget.transform.position = start;
            newSlingLogic.EndSnapTarget.transform.position = end;
            return newSlingLogic;
        }
        /// <summary>
        /// Attaches both snap targets to the given points and rebuilds the cylinder between them.
        /// </summary>
        void FinishSplitSling(Vector3 start, Vector3 end, SlingLogic splitSlingLogic)
        {
            splitSlingLogic.StartSnapTarget.AttachToTarget(start, splitSlingLogic);
            splitSlingLogic.EndSnapTarget.AttachToTarget(end, splitSlingLogic);
            splitSlingLogic.UpdateCylinderBetweenPoints();
        }
        /// <summary>
        /// Makes the given sling the only selection and syncs the rigging dropdown to it.
        /// </summary>
        void SelectSplitSling(GameObject slingObj)
        {
            IXTELIXSingleton<A1ABHEventController>.Instance.UnSelectAll();
            IXTELIXSingleton<A1ABHEventController>.Instance.SelectObject(slingObj);
            UpdateRiggingObjectsDropdownMenu();
        }
        #endregion

        #region Hitch

        /// <summary>
        /// Toggles the hitch. An existing hitch is removed; otherwise one is built from the current
        /// hitch fields. Afterwards the angle field's editability and the hitch section are
        /// refreshed, since both depend on HasHitch.
        /// </summary>
        void AddRemoveBasketChockerHitch()
        {
            if (OriginalSlingLogic.HasHitch)
            {
                OriginalSlingLogic.RemoveBasketChockerHitch();
            }
            else
            {
                UpdateBasketHitch();
            }

            m_slingAngleEditor.transform.GetComponentInChildren<TMP_InputField>().interactable = !OriginalSlingLogic.HasHitch && SlingAngle < 90;


            SetBasketHitchSectionActive();
        }
        /// <summary>
        /// The hitch button is shown when the sling is attached to a load, and the hitch fields
        /// when it also has a hitch. Wrap direction is shown only for loads whose shape is neither
        /// ZCylinder nor Sphere, and it is hidden in pre-assigned mode along with the hitch
        /// buttons.
        /// </summary>
        void SetBasketHitchSectionActive()
        {
            basketChokerHitchBtnGO.SetActive(OriginalSlingLogic.IsAttachedToLoad());
            hitchContainer.SetActive(OriginalSlingLogic.IsAttachedToLoad() && OriginalSlingLogic.HasHitch);
            
            addBasketButtonHighlight.SetActive(OriginalSlingLogic.HasHitch);
            if (OriginalSlingLogic.IsAttachedToLoad())
            {
                if (OriginalSlingLogic.Load.GetComponent<BaseLogic>().MyShape == PossibleShapes.ZCylinder || OriginalSlingLogic.Load.GetComponent<BaseLogic>().MyShape == PossibleShapes.Sphere)
                {
                    m_wrapDirection.gameObject.SetActive(false);
                }
                else
                {
                    m_wrapDirection.gameObject.SetActive(true);
                }
            }
            else
            {
                m_wrapDirection.gameObject.SetActive(false);
            }
            if (UsePreAssignedObject)
            {
                hitchButtonsContainer.SetActive(false);
                m_wrapDirection.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Defaults used until UpdateEditorValues copies the sling's values: one wrap, in direction
        /// Z.
        /// </summary>
        float numOfWraps = 1;
        WrapDirection wrapDirection = WrapDirection.Z;

        /// <summary>
        /// Leg height and spacing are converted back to scene units, while the wrap count is passed
        /// as it is. CreateBasketChockerHitch is called whether or not a hitch already exists.
        /// </summary>
        void UpdateBasketHitch()
        {
            float legHeight = BasketHitchLegHeight.ConvertIfFeet();
            float wrapSpacingF = WrapSpacing.ConvertIfFeet();
            OriginalSlingLogic.CreateBasketChockerHitch(legHeight, NumOfWraps, wrapSpacingF, WrapDirection);
        }

        /// <summary>
        /// Rebuilds with the new direction only when a hitch is already present.
        /// </summary>
        void UpdateBasketHitchDirection()
        {
            if (OriginalSlingLogic.HasHitch)
            {
                float legHeight = BasketHitchLegHeight.ConvertIfFeet();
                float wrapSpacingF = WrapSpacing.ConvertIfFeet();
                OriginalSlingLogic.CreateBasketChockerHitch(legHeight, NumOfWraps, wrapSpacingF, WrapDirection);
            }
        }

        /// <summary>
        /// Caps the value at the current LegHeight and raises negative values to 0. With LegHeight
        /// 2, an input of 2.7 gives 2 and an input of -0.5 gives 0.
        /// </summary>
        float ClampLegHeight(float value)
        {
            if (value > LegHeight)
            {
                value = LegHeight;
            }
            else if (value < 0)
            {
                value = 0;
            }
            return value;
        }
        #endregion

        #region Details
        /// <summary>
        /// Writes all three visibility flags, redraws the dimensions with SCALE handles, and then
        /// updates the container state for the sling.
        /// </summary>
        void SetDimensions()
        {
            ObjectDataDisplay.DimensionsContainer.isWidthVisible = ShowX;
            ObjectDataDisplay.DimensionsContainer.isHeightDepthVisible = ShowY;
            ObjectDataDisplay.DimensionsContainer.isLengthVisible = ShowZ;
            ObjectDataDisplay.DrawDimensions(ObjectDataDisplay.HandleType.SCALE);
            ObjectDataDisplay.DimensionsContainer.UpdateContainerState(ObjectDataDisplay.gameObject);
        }

        /// <summary>
        /// Sends the toggle value to the sling's data display.
        /// </summary>
        void ShowAngle()
        {
            OriginalSlingLogic.SlingDataDisplay.SetSlingAngleActive(Angle);
        }
        #endregion

        /// <summary>
        /// Destroys the sling object and reloads the active rigging menu.
        /// </summary>
        void Delete()
        {
            Utilities.DestroyObject(SelectedObj);
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.ReloadActiveMenu();
        }
        #region Break
        /// <summary>
        /// Unselects the mirrors before the sling is broken into layers, then reloads the menu so
        /// it lists the new structure.
        /// </summary>
        void BreakIntoLayers()
        {
            OriginalSlingLogic.UnselectAllMyMirrors();
            OriginalSlingLogic.BreakIntoLayers();
            IXTELIXSingleton<IXTELIXSceneManager>.Instance.RDMenuDialog.ReloadActiveMenu();
        }
        /// <summary>
        /// With a layer of three objects the button becomes interactable, and with one object it
        /// does not. If there is no button, no sling or no layer, the button is left as it was.
        /// </summary>
        void UpdateBreakIntoLayersButton()
        {
            if (breakIntoLayersButton != null && OriginalSlingLogic != null && IXTELIXSingleton<RiggingController>.Instance.GetRiggingLayer(OriginalSlingLogic) != null)
            {
                breakIntoLayersButton.interactable = IXTELIXSingleton<RiggingController>.Instance.GetRiggingLayer(OriginalSlingLogic).LayerObjects.Count > 1;
            }
        }
        #endregion
        #region Focus
        /// <summary>
        /// Selects the object at the sling's upper end.
        /// </summary>
        void SelectUpperSlingEnd()
        {
            IXTELIXSingleton<A1ABHEventController>.Instance.SelectObject(OriginalSlingLogic.UpperPointObj());
        }

        /// <summary>
        /// Selects the object at the sling's lower end.
        /// </summary>
        void SelectLowerSlingEnd()
        {
            IXTELIXSingleton<A1ABHEventController>.Instance.SelectObject(OriginalSlingLogic.LowerPointObj());
        }

        /// <summary>
        /// Finds a rigging dropdown in the scene and, if there is one, schedules a refresh of its
        /// options and a selection update for this sling through FunctionDelayer with zero delay.
        /// </summary>
        void UpdateRiggingObjectsDropdownMenu()
        {
            RiggingObjectsDropdownMenu riggingObjectsDropdownMenu = FindObjectOfType<RiggingObjectsDropdownMenu>();
            if (riggingObjectsDropdownMenu != null)
            {
                IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() => { riggingObjectsDropdownMenu.RefreshOptions(true); }, 0);
                IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(() => { riggingObjectsDropdownMenu.UpdateSelection(OriginalSlingLogic); }, 0);
            }
        }
        #endregion
    }
}
