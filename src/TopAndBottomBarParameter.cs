/*
 * State for the top and bottom bars. It covers crane load readouts, the current crane list with
 * add and remove controls, up to three crane rows of text boxes, capacity and radius warnings, and
 * the load lock. It also has text boxes with minus and plus buttons for centre pin position,
 * carrier, swing and boom angles, jib offset, hook height and load position. Boolean flags record
 * which of those values changed. The nested class groups one crane's load display state, and three
 * properties hold one instance per crane row.
 */
using static BackendUIModel;
using Sirenix.OdinInspector;
public class TopAndBottomBarParameter : AbstractParameter
{
    /// <summary>
    /// These flat uCraneLoads fields mirror same-named members of the nested
    /// Controls_CraneLoadsModel but are stored directly on this object.
    /// </summary>
    public bool uCraneLoadsShowOutriggers;
    public bool uCraneLoadsShowCrawlers;
    public bool uCraneLoadsShowMat;
    public bool uCraneLoadsShowGbpLink;
    public bool uCraneLoadsVisible;
    public bool uCraneLoadsAllowGBPLink;
    public string uCraneLoadsCraneLoadsError;
    public float uCraneLoadsCraneLoadA;
    public float uCraneLoadsCraneLoadB;
    public float uCraneLoadsCraneLoadC;
    public float uCraneLoadsCraneLoadD;
    public float uCraneLoadsCraneLoadF;
    public float uCraneLoadsCraneLoadL1;
    public float uCraneLoadsCraneLoadL2;
    /// <summary>
    /// Mat pressure is a double here but a float in the nested class, so copying it into the nested
    /// class needs an explicit cast and narrows the value.
    /// </summary>
    public double uCraneLoadsMatPressure;

    /// <summary>
    /// Display state for one crane's outrigger, crawler and mat load panels: visibility and enabled
    /// flags, load values, button texts, a background image URL and an error text.
    /// </summary>
    public class Controls_CraneLoadsModel
    {
        public bool visible { get; set; }
        public bool btnCrawlerHeelLoadEnabled { get; set; }
        public bool btnCrawlerToeLoadEnabled { get; set; }
        public bool btnOutriggerLoadEnabled { get; set; }
        public bool btnGBPVisible { get; set; }
        public bool panelCrawlerLoadVisible { get; set; }
        public bool panelOutriggerLoadVisible { get; set; }
        public bool btnMatPressureEnabled { get; set; }
        public bool panelMatPressureVisible { get; set; }
        public bool showGbpLink { get; set; }
        public bool showCrawlers { get; set; }
        public bool showOutriggers { get; set; }
        public bool showMat { get; set; }
        public bool allowGBPLink { get; set; }
        public float craneLoadL1 { get; set; }
        public float craneLoadL2 { get; set; }
        public float craneLoadA { get; set; }
        public float craneLoadB { get; set; }
        public float craneLoadC { get; set; }
        public float craneLoadD { get; set; }
        public float craneLoadF { get; set; }
        public float matPressure { get; set; }
        /// <summary>
        /// Every string member starts as an empty string, so a new instance has no null texts.
        /// </summary>
        public string litCrawlerBearingLengthText { get; set; } = "";
        public string btnCrawlerHeelLoadText { get; set; } = "";
        public string btnCrawlerToeLoadText { get; set; } = "";
        public string panelCrawlerLoadBackImageUrl { get; set; } = "";
        public string btnOutriggerLoadText { get; set; } = "";
        public string btnMatPressureText { get; set; } = "";
        public string craneLoadsError { get; set; } = "";
    }

    /// <summary>
    /// The lock-load image URL and tooltip exist both as these properties and as the
    /// btnLockLoadImageUrl and btnLockLoadMyToolTipText fields further down. Setting one pair does
    /// not change the other.
    /// </summary>
    public string loadLockImageURL { get; set; }
    public string loadLockTooltipText { get; set; }
    public bool setFromServer { get; set; }
    public bool responseToChangeCrane { get; set; }
    public bool addCrane { get; set; }
    public bool removeCrane { get; set; }
    public DropDownListModel craneDropDownList = new DropDownListModel();
    /// <summary>
    /// Current crane names are a string array and crane object IDs an int array. Both are null
    /// until assigned.
    /// </summary>
    public string[] lstCurCrane { get; set; }
    public int[] craneObjectIDList { get; set; }
    public bool btnChooseCraneEnabled { get; set; }
    public bool btnAddCraneVisible { get; set; }
    public bool btnRemoveCraneVisible { get; set; }
    public bool lstCurCraneVisible { get; set; }
    /// <summary>
    /// Defaults to 0 on a new instance; no default value marks nothing selected.
    /// </summary>
    public int lstSelectedCraneIndex { get; set; }
    public bool newCraneSelected { get; set; }
    /// <summary>
    /// Each warning flag defaults to false, and the two custom warning strings below stay null
    /// until set.
    /// </summary>
    public bool showInsufficientCapacityWarning { get; set; }
    public bool showRadiusTooSmallWarning { get; set; }
    public bool showCSSCapacityWarning { get; set; }
    public bool showCSSLoadWeightWarning { get; set; }
    public bool showCSSRadiusWarning { get; set; }
    public string customCapacityWarning { get; set; }
    public string customCssWarning { get; set; }
    public bool lockLoadChanged { get; set; } //this lets us know if the top or bottom bar changed lockLoad
    public bool lockLoad { get; set; }
    public bool tiltUpLoad { get; set; }
    public bool updateAndSave { get; set; }
    /// <summary>
    /// Row 1 text boxes. Rows 2 and 3 repeat the same four boxes and each adds a visibility flag,
    /// but row 1 has no such flag.
    /// </summary>
    public TextBoxModel txtLR1 = new TextBoxModel();
    public TextBoxModel txtTH1 = new TextBoxModel();
    public TextBoxModel txtCap1 = new TextBoxModel();
    public TextBoxModel txtLW1 = new TextBoxModel();
    public bool craneRow2Visible { get; set; }
    public TextBoxModel txtLR2 = new TextBoxModel();
    public TextBoxModel txtTH2 = new TextBoxModel();
    public TextBoxModel txtCap2 = new TextBoxModel();
    public TextBoxModel txtLW2 = new TextBoxModel();
    public bool craneRow3Visible { get; set; }
    public TextBoxModel txtLR3 = new TextBoxModel();
    public TextBoxModel txtTH3 = new TextBoxModel();
    public TextBoxModel txtCap3 = new TextBoxModel();
    public TextBoxModel txtLW3 = new TextBoxModel();
    /// <summary>
    /// Per-row crane texts and labels, numbered to match the three rows of boxes.
    /// </summary>
    public string litCrane1 { get; set; }
    public string litCrane2 { get; set; }
    public string litCrane3 { get; set; }
    public string craneLabel1 { get; set; }
    public string craneLabel2 { get; set; }
    public string craneLabel3 { get; set; }
    /// <summary>
    /// These row properties have no initializer, so they are null until assigned. The TextBoxModel
    /// fields, by contrast, are created with the object.
    /// </summary>
    public Controls_CraneLoadsModel craneLoads1 { get; set; }
    public Controls_CraneLoadsModel craneLoads2 { get; set; }
    public Controls_CraneLoadsModel craneLoads3 { get; set; }
    public bool tLREnabled { get; set; }
    public TextBoxModel litBA = new TextBoxModel();
    public TextBoxModel litJO = new TextBoxModel();
    /// <summary>
    /// _SomethingChanged is a general flag. The flags after it each name one value: lift radius,
    /// centre pin X, Y and Z, carrier, swing and boom angles, jib offset, hook height, and load X,
    /// Y and Z.
    /// </summary>
    public bool _SomethingChanged { get; set; }
    public bool liftRadiusChanged { get; set; }
    public bool centerPinXChanged { get; set; }
    public bool centerPinYChanged { get; set; }
    public bool centerPinZChanged { get; set; }
    public bool carrierAngleChanged { get; set; }
    public bool swingAngleChanged { get; set; }
    public bool boomAngleChanged { get; set; }
    public bool jibOffsetChanged { get; set; }
    public bool hookHeightChanged { get; set; }
    public bool loadXChanged { get; set; }
    public bool loadYChanged { get; set; }
    public bool loadZChanged { get; set; }
    /// <summary>
    /// Each adjustable value has one text box. Boom angle and jib offset also have drop-down lists,
    /// and lstFixedJOIndex is an int that defaults to 0.
    /// </summary>
    public TextBoxModel txtCPX = new TextBoxModel();
    public TextBoxModel txtCPY = new TextBoxModel();
    public TextBoxModel txtCPZ = new TextBoxModel();
    public TextBoxModel txtCA = new TextBoxModel();
    public TextBoxModel txtSA = new TextBoxModel();
    public TextBoxModel txtBA = new TextBoxModel();
    public DropDownListModel lstBA = new DropDownListModel();
    public TextBoxModel txtJO = new TextBoxModel();
    public DropDownListModel lstJO = new DropDownListModel();
    public int lstFixedJOIndex { get; set; }
    public TextBoxModel txtHH = new TextBoxModel();
    public TextBoxModel txtLoadX = new TextBoxModel();
    public TextBoxModel txtLoadY = new TextBoxModel();
    public TextBoxModel txtLoadZ = new TextBoxModel();
    public ButtonModel btnLockLoad = new ButtonModel();
    public string btnLockLoadImageUrl;
    public string btnLockLoadMyToolTipText;
    /// <summary>
    /// Each of the eleven text-boxed values gets a minus button here and a plus button below, in
    /// the same order.
    /// </summary>
    public ButtonModel btnCPXMinus = new ButtonModel();
    public ButtonModel btnCPYMinus = new ButtonModel();
    public ButtonModel btnCPZMinus = new ButtonModel();
    public ButtonModel btnCAMinus = new ButtonModel();
    public ButtonModel btnSAMinus = new ButtonModel();
    public ButtonModel btnBAMinus = new ButtonModel();
    public ButtonModel btnJOMinus = new ButtonModel();
    public ButtonModel btnHHMinus = new ButtonModel();
    public ButtonModel btnLoadXMinus = new ButtonModel();
    public ButtonModel btnLoadYMinus = new ButtonModel();
    public ButtonModel btnLoadZMinus = new ButtonModel();
    public ButtonModel btnCPXPlus = new ButtonModel();
    public ButtonModel btnCPYPlus = new ButtonModel();
    public ButtonModel btnCPZPlus = new ButtonModel();
    public ButtonModel btnCAPlus = new ButtonModel();
    public ButtonModel btnSAPlus = new ButtonModel();
    public ButtonModel btnBAPlus = new ButtonModel();
    public ButtonModel btnJOPlus = new ButtonModel();
    public ButtonModel btnHHPlus = new ButtonModel();
    public ButtonModel btnLoadXPlus = new ButtonModel();
    public ButtonModel btnLoadYPlus = new ButtonModel();
    public ButtonModel btnLoadZPlus = new ButtonModel();
}
