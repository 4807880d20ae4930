using System.Collections.Generic;
using Sirenix.OdinInspector;
/// <summary>
/// Crane mats page, named after the web form's controls: chk check boxes, lst lists and their
/// selections, txt text boxes, uc unit fields (value and enabled), lit labels (text and visible),
/// ph and grp sections shown or hidden. The server computes the results from the inputs.
/// </summary>
public class CraneMatMenuParameter : AbstractParameter
{
    /// <summary>
    /// Check box states as the page reports them.
    /// </summary>
    public bool chkHasTransitionChecked;
    public bool chkUseCraneLoads1;
    public bool chkUseCraneLoads2;
    public bool chkUseMatChecked;

    /// <summary>
    /// Only the configuration list carries its items; the other lists carry just their selection,
    /// by value or by index.
    /// </summary>
    public List<string> lstConfig = new List<string>();
    public string lstConfigSelectedValue;
    public string lstMaterialTypeSelectedValue;
    /// <summary>
    /// One selected index per material list. An index, unlike a value, points at a different item
    /// if the list's items change.
    /// </summary>
    public int lstMaterial_AllErectionSelectedIndex;
    public int lstMaterial_AxionSelectedIndex;
    public int lstMaterial_BigfootSelectedIndex;
    public int lstMaterial_DICASelectedIndex;
    public int lstMaterial_WoodSelectedIndex;
    public string lstNumLayersSelectedValue;
    public string lstQtyMatsSelectedValue;
    public string lstTransitionMatSelectedValue;

    public string txtMaterialText;
    public string txtNotesText;

    /// <summary>
    /// Plain doubles with no unit stored; the unit is whatever the page's field uses.
    /// </summary>
    public double ucBearingLengthValue;
    public double ucBendingStressValue;
    public double ucBendingValue;
    public double ucCrushRatingValue;
    public double ucEffMatLValue;
    public double ucEffMatWValue;
    public double ucGBPValue;
    public double ucHeelLoadValue;
    public double ucMatCapacityValue;
    /// <summary>
    /// An Enabled flag sits only beside the fields the page can lock: mat length, mat width, shear
    /// and timber depth.
    /// </summary>
    public bool ucMatLengthEnabled;
    public double ucMatLengthValue;
    public bool ucMatWidthEnabled;
    public double ucMatWidthValue;
    public double ucOutriggerLoadValue;
    public double ucP2Value;
    public double ucPValue;
    public double ucPressureIntoMatValue;
    public bool ucShearEnabled;
    public double ucShearStressValue;
    public double ucShearValue;
    public double ucSteelBeamBendingStrengthValue;
    public double ucSteelBeamBendingStressValue;
    public double ucSteelBeamShearStrengthValue;
    public double ucSteelBeamShearStressValue;
    public bool ucTimberDepthEnabled;
    public double ucTimberDepthValue;
    public double ucTimberWidthValue;
    public double ucToeLoadValue;
    public double ucTrackWidthValue;
    public double ucTransLengthValue;
    public double ucTransWidthValue;

    /// <summary>
    /// Each OK and NotOK pair is two separate flags, so both, one or neither may be true. The same
    /// holds for the three result flags.
    /// </summary>
    public bool litBendingNotOKVisible;
    public bool litBendingOKVisible;
    public string litCalcErrorText;
    public bool litCalcErrorVisible;
    public string litCrnBearingLengthText;
    public bool litCrushRatingNotOKVisible;
    public bool litCrushRatingOKVisible;
    public bool litMatCapcityNotOKVisible;
    public bool litMatCapcityOKVisible;
    public bool litOnTiresVisible;
    public string litPLabel2Text;
    public string litPLabelText;
    public bool litResultBadVisible;
    public bool litResultOKVisible;
    public bool litResultWarningVisible;
    public bool litShearNotOKVisible;
    public bool litShearOKVisible;
    public bool litSteelBeamBendingNotOkVisible;
    public bool litSteelBeamBendingOkVisible;
    public bool litSteelBeamShearNotOkVisible;
    public bool litSteelBeamShearOkVisible;
    public string litTimberDepthText;
    public string litTimbersText;

    /// <summary>
    /// Visibility only; the fields of a hidden section are still held in this object.
    /// </summary>
    public bool phBendingAndShearVisible;
    public bool phCustomMatResultsVisible;
    public bool phEffectiveMatSizeVisible;
    public bool phMatMaterialNotAuthorizedVisible;
    public bool phSteelBeamMatResultsVisible;
    public bool phTimberWidthVisible;

    /// <summary>
    /// Each load group has its own flag, so both can be shown at once.
    /// </summary>
    public bool grpCrawlerLoadVisible;
    public bool grpOutriggerLoadVisible;
}
