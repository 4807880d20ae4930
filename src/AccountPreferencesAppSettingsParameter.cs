/*
 * Serializable account preferences payload. It holds a colour string, line width, text colour
 * string and text size for each of three annotation kinds: clearance, dimension and rigging.
 */
using Sirenix.OdinInspector;
[System.Serializable]
public class AccountPreferencesAppSettingsParameter : AbstractParameter
{
    public string appClearanceLineColor;
    public int appClearanceLineWidth;
    public string appClearanceTextColor;
    public int appClearanceTextSize;
    public string appDimensionLineColor;
    public int appDimensionLineWidth;
    public string appDimensionTextColor;
    public int appDimensionTextSize;
    public string appRiggingLineColor;
    public int appRiggingLineWidth;
    public string appRiggingTextColor;
    public int appRiggingTextSize;
}
