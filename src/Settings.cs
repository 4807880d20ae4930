/*
 * Serializable store of user display and jobsite settings: language, grid, clearance checks,
 * units, ground and sky, font, visibility toggles, zoom, shadows, number format, and clearance,
 * dimension and rigging line styles. Choices such as Units, Ground, Sky, FontType, DimensionMode,
 * NumberFormat and MapProvider are held as integer codes, and colours as strings. The class has
 * only fields and no logic.
 */
using UnityEngine;

[System.Serializable]
public class Settings : AbstractParameter
{
    public string Language;
    public SerializableVector2 GridSize;
    public bool CheckClearances;
    public bool CheckCraneToCraneClearances;
    public int Units;
    public int Ground;
    public int Sky;
    public string strFontColor;
    public int FontType;
    public float FontSize;
    public bool ShowGrid;
    public bool ShowGridLabels;
    public float GridSpacing;
    public bool ShowJobsiteOrigin;
    public bool ShowJobsiteOriginY;
    public int DimensionMode;
    public float Zoom;
    public bool Shadows;
    public bool ShowAxes;
    public int NumberFormat;
    public string LanguageCode;
    public string sFeet;
    public string sMeters;
    public bool ShowJobsite;
    public bool ShowCranes;
    public bool HideArrows;
    public bool HideLines;
    public bool RemoveClearanceLines;
    public bool DimensionBackground;
    public bool DimensionZoomWithCamera;
    /// <summary>
    /// Each overlay kind (clearance, dimension and rigging) has a colour string, a line width, a
    /// text colour and a text size.
    /// </summary>
    public string ClearanceLineColor;
    public float ClearanceLineWidth;
    public string ClearanceTextColor;
    public float ClearanceTextSize;
    public string DimensionLineColor;
    public float DimensionLineWidth;
    public string DimensionTextColor;
    public float DimensionTextSize;
    public string RiggingLineColor;
    public float RiggingLineWidth;
    public string RiggingTextColor;
    public float RiggingTextSize;
    public bool IsCorporateAccount;
    public bool ShowLoadChartRadius;
    public int MapProvider;
}
