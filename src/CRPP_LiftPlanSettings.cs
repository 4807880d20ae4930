/*
 * Keeps the display options of a lift plan and moves them between a line-based text format, the
 * shared SettingsManager.Instance.CurrentSettings object and WebCallsUtil.EditSettings, and
 * supplies a 4x4 float matrix for placing points in 3D. Save first copies the shared settings into
 * this object's fields, then appends one key=value line per option to a StringBuilder.
 * LoadFromFile walks a string array from a caller-held index, assigns each recognised key to a
 * field and forwards most of them to EditSettings, stopping at a line for which Utils.Left(line,
 * 3) equals "***". CRPP_Matrix builds translate-rotate-scale matrices, multiplies and inverts
 * them, applies them to vectors and prints itself as padded rows.
 */
using System;
using UnityEngine;
using RTSaveLoad;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System.Text;

/// <summary>
/// Storage for lift plan settings
/// </summary>
public class CRPP_LiftPlanSettings
{
    /// <summary>
    /// Numbers are fixed because LoadFromFile casts the stored integer straight to this type and
    /// FillSettingParameters casts the shared value the same way; C# accepts an integer outside the
    /// listed members in such a cast without error.
    /// </summary>
    public enum DimensionModeType
    {
        AlwaysOnTop = 0,
        Obscured = 1
    }

    /// <summary>
    /// Stored and loaded as its integer value, so renumbering a member changes what every existing
    /// saved plan and shared setting refers to.
    /// </summary>
    public enum GroundType
    {
        None = 0,
        Concrete = 1,
        Asphalt = 2,
        Sand = 3,
        Dirt = 4,
        Grass = 5,
        Water = 6,
        Stone = 7
    }

    /// <summary>
    /// Same integer round trip as GroundType: the "sky" key is read with Convert.ToInt32 and cast,
    /// so inserting a member in the middle would shift every later sky in saved data.
    /// </summary>
    public enum SkyType
    {
        None = 0,
        Blue = 1,
        Sunset = 2,
        Morning = 3,
        Cloudy = 4,
        Hills = 5,
        GreenHills = 6,
        Mountains = 7,
        Mountains2 = 8,
        GreenMountains = 9,
        DesertMountains = 10,
        Overcast = 11,
        Afternoon = 12,
        LateAfternoon = 13
    }

    /// <summary>
    /// Filled from ExtensionMethods.IsMetric in FillSettingParameters (1 when metric, 0 otherwise)
    /// and from the "units" key in LoadFromFile.
    /// </summary>
    public CRPPUnits.Unit Units;
    public CRPPUnits.NumFormat NumberFormat;
    public bool ShowAxes;
    public bool ShowGridLabels;
    public bool ShowOriginXZ;
    public bool ShowOriginY;
    public bool TextureBG;
    public bool DrawForOrthoElev;
    public bool JobsiteZoomOut;
    public float GridSpacing;
    public DimensionModeType DimensionMode;
    public bool DimAllObjects;
    public string X3dUrlPath;
    public bool Show3dObjectBoundingBox;
    public bool DrawForExport;
    public bool DrawForExportDXF;
    public bool DrawForViewer;
    public bool ShowSearchSetup;
    public bool ShowRiggingDetails;
    public bool ShowLoadDimensions;
    public bool HighlightRiggingLeg;
    public bool HighlightCustomRiggingLeg;
    public bool ShowMatDetails;
    public float Zoom;
    public bool ClearBackground;
    public bool BoomImageIsInUserFolder;
    public float OrthoDisplayWidth1;
    public float OrthoDisplayWidth2;
    public float OrthoDisplayWidth_Rigging1;
    public float OrthoDisplayWidth_Rigging2;
    public int X3dDefIndex;
    public bool NoFog;
    public int UnityIncrement;
    public string UnityCommandsPath;
    public string UnityCommandsURL;
    public bool DontSelectObjectInUnity;
    public bool LowQuality;
    public float DimensionTextSize;
    public float ClearanceTextSize;
    public float RiggingTextSize;
    /// <summary>
    /// Default width copied into the dimension, clearance and rigging line-width fields below;
    /// LoadFromFile overwrites each from its matching width key.
    /// </summary>
    public const float DefaultDimensionLineWidth = 0.1f;
    /// <summary>
    /// The three text-size fields above are not initialised from this constant; they start at the
    /// float default, which is also zero.
    /// </summary>
    public const float DefaultDimensionTextSize = 0f;
    public bool ResetUnityScene;
    public bool InitializeVR;
    public bool IsCorporateAccount;
    public bool CheckClearances;
    public bool CheckCraneToCraneClearances;

    /// <summary>
    /// Start value only; LoadFromFile overwrites it from the "fontsize" key, while Save writes
    /// CurrentSettings.FontSize rather than this field.
    /// </summary>
    public float FontSize = 2f;
    public float FontSize_Unity = 10f;
    /// <summary>
    /// Kept as a pair with strFontColor: LoadFromFile stores the raw text there and parses it into
    /// FontColor only when it is non-empty, so an empty value leaves FontColor at its previous
    /// colour.
    /// </summary>
    public Color FontColor = Color.black;
    public string strFontColor = "#000000";
    public bool ShowGrid = true;
    public string X3dView = "Iso1";
    public GroundType Ground = GroundType.Sand;
    public SkyType Sky = SkyType.Blue;
    public string FileFormat = "X3D";
    public string[] RequiredFiles = new string[1];

    public string BoomImage = "";

    public int CurCraneIndex = -1;

    public string UserImagePath = "";
    public string AdminImagePath = "";

    public List<string> UnityObjectsToRemove = new List<string>(); //when forcing a call to UnityFunctions.RemoveObject
    public bool DimensionBackground = true;   //white transparent background behind dimension text
    /// <summary>
    /// These instance initialisers copy the static default colours at construction; Color is a
    /// struct, so later changes to the static defaults do not reach objects already created.
    /// </summary>
    public Color DimensionLineColor = DefaultDimensionLineColor;
    public float DimensionLineWidth = DefaultDimensionLineWidth;
    public Color DimensionTextColor = DefaultDimensionTextColor;
    public Color ClearanceLineColor = DefaultDimensionLineColor;
    public float ClearanceLineWidth = DefaultDimensionLineWidth;
    public Color ClearanceTextColor = DefaultDimensionTextColor;
    public Color RiggingLineColor = DefaultDimensionLineColor;
    public float RiggingLineWidth = DefaultDimensionLineWidth;
    public Color RiggingTextColor = DefaultDimensionTextColor;

    public float ScaleIncrement = 0.5f;
    public float MoveIncrement = 0.5f;

    public string LanguageCode = "";

    /// <summary>
    /// Static and writable, so assigning them changes the starting colours of every
    /// CRPP_LiftPlanSettings created afterwards.
    /// </summary>
    public static Color DefaultDimensionLineColor = Color.black;
    public static Color DefaultDimensionTextColor = Color.black;

    public bool ShowShadows = true;

    /// <summary>
    /// Color32 channels are bytes and the implicit conversion to Color divides by 255, so 75
    /// becomes about 0.294 and 105 about 0.412: two dark greys with full alpha.
    /// </summary>
    public Color GridColor1 = new Color32(75, 75, 75, 255);
    public Color GridColor2 = new Color32(105, 105, 105, 255);

    /// <summary>
    /// Pulls the current shared settings into this object's fields. Units comes from
    /// ExtensionMethods.IsMetric (true gives 1, false gives 0) rather than from the shared Units
    /// value, and the origin flags come from the shared ShowJobsiteOriginY and ShowJobsiteOrigin
    /// members. The three enum fields are direct casts of the shared values, so both sides must use
    /// the same numbering.
    /// </summary>
    private void FillSettingParameters()
    {
        SettingsManager manager = SettingsManager.Instance;

        Units = (CRPPUnits.Unit)(ExtensionMethods.IsMetric == true ? 1 : 0);
        ShowAxes = manager.CurrentSettings.ShowAxes;
        this.ShowGrid = manager.CurrentSettings.ShowGrid;
        ShowGridLabels = manager.CurrentSettings.ShowGridLabels;
        this.ShowOriginY = manager.CurrentSettings.ShowJobsiteOriginY;
        this.ShowOriginXZ = manager.CurrentSettings.ShowJobsiteOrigin;
        GridSpacing = manager.CurrentSettings.GridSpacing;
        DimensionMode = (CRPP_LiftPlanSettings.DimensionModeType)manager.CurrentSettings.DimensionMode;
        this.Ground = (CRPP_LiftPlanSettings.GroundType)manager.CurrentSettings.Ground;
        this.Sky = (CRPP_LiftPlanSettings.SkyType)manager.CurrentSettings.Sky;
    }

    /// <summary>
    /// Appends the settings block to SB, each line built as strLead + key + "=" + value. Values
    /// come partly from the shared CurrentSettings (units, font size and colour, grid, origins,
    /// dimension mode, ground, sky, dimension background) and partly from this object's own fields
    /// (FontSize_Unity, X3dView, TextureBG, the ortho flags and widths). Floats and booleans go
    /// through ToString, which follows the current culture, as do the Convert calls in
    /// LoadFromFile. Any exception is swallowed, so SB may hold only the lines written before it.
    /// </summary>
    public void Save(ref StringBuilder SB, string strLead = "")
    {
        try
        {
            // Refreshes this object's copies before writing, so after Save fields such as ShowAxes
            // and GridSpacing agree with the shared values that were written.
            FillSettingParameters();
            Settings CurrentSettings = SettingsManager.Instance.CurrentSettings;

            SB.AppendLine(strLead + "Units=" + CurrentSettings.Units.ToString());
            SB.AppendLine(strLead + "FontSize=" + CurrentSettings.FontSize.ToString());
            SB.AppendLine(strLead + "FontSize_Unity=" + FontSize_Unity.ToString());
            SB.AppendLine(strLead + "strFontColor=" + CurrentSettings.strFontColor);
            SB.AppendLine(strLead + "ShowAxes=" + CurrentSettings.ShowAxes.ToString());
            SB.AppendLine(strLead + "ShowGrid=" + CurrentSettings.ShowGrid.ToString());
            SB.AppendLine(strLead + "ShowGridLabels=" + CurrentSettings.ShowGridLabels.ToString());
            SB.AppendLine(strLead + "ShowOriginY=" + CurrentSettings.ShowJobsiteOriginY.ToString());
            SB.AppendLine(strLead + "ShowOriginXZ=" + CurrentSettings.ShowJobsiteOrigin.ToString());
            SB.AppendLine(strLead + "GridSpacing=" + CurrentSettings.GridSpacing.ToString());
            SB.AppendLine(strLead + "DimensionMode=" + CurrentSettings.DimensionMode.ToString());
            SB.AppendLine(strLead + "X3dView=" + X3dView);
            SB.AppendLine(strLead + "TextureBG=" + TextureBG.ToString());
            SB.AppendLine(strLead + "Ground=" + CurrentSettings.Ground.ToString());
            SB.AppendLine(strLead + "Sky=" + CurrentSettings.Sky.ToString());
            SB.AppendLine(strLead + "DrawForOrthoElev=" + DrawForOrthoElev.ToString());
            SB.AppendLine(strLead + "JobsiteZoomOut=" + JobsiteZoomOut.ToString());
            SB.AppendLine(strLead + "OrthoDisplayWidth1=" + OrthoDisplayWidth1.ToString());
            SB.AppendLine(strLead + "OrthoDisplayWidth2=" + OrthoDisplayWidth2.ToString());
            SB.AppendLine(strLead + "OrthoDisplayWidth_Rigging1=" + OrthoDisplayWidth_Rigging1.ToString());
            SB.AppendLine(strLead + "OrthoDisplayWidth_Rigging2=" + OrthoDisplayWidth_Rigging2.ToString());
            // Fixed lines with constant values; LoadFromFile has no case for these keys, so on
            // reading they fall through the switch and are ignored.
            SB.AppendLine(strLead + "CraneSetupOptionsSourcePage=0");
            SB.AppendLine(strLead + "SearchSetupSourcePage=0");
            SB.AppendLine(strLead + "ChooseCraneSourcePage=0");

            SB.AppendLine(strLead + "DimensionBackground=" + CurrentSettings.DimensionBackground.ToString());
            // Written as a constant False and, like the page keys above, ignored when read back.
            SB.AppendLine(strLead + "DimensionZoomWithCamera=False");
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Reads settings lines starting after index LineNumber and returns the first trimmed section
    /// marker line, leaving LineNumber on that line so the caller can go on with the next section;
    /// otherwise it returns "". Example: with LineNumber 0 and lines [header, "Units=1",
    /// "FontSize=2", "***Crane"], it examines indexes 1 and 2, then returns "***Crane" with
    /// LineNumber 3. A value that Convert cannot parse ends the read through the catch block,
    /// keeping the fields assigned so far.
    /// </summary>
    public string LoadFromFile(ref string[] sLines, ref int LineNumber)
    {
        try
        {
            string sLine;
            string sVar = "";
            string sVal = "";
            string sNextSection = "";

            while (LineNumber < sLines.Length)
            {
                // Incremented before the read, so LineNumber enters as the index of a line the
                // caller has already consumed and the first line examined is the next one.
                LineNumber += 1;

                sLine = sLines[LineNumber].Trim();

                // Returning before any parsing hands the marker line to the caller and leaves
                // LineNumber pointing at it.
                if (Utils.Left(sLine, 3) == "***")
                    return sLine;

                if (string.IsNullOrEmpty(sNextSection))
                {
                    // sVar and sVal are declared outside the loop and reused for every line.
                    Crpp_Helper.GetVarAndVal(sLine, ref sVar, ref sVal);

                    // Keys are matched in lower case, so "ShowGrid" and "showgrid" select the same
                    // case; a key with no case, such as the page keys Save writes, is skipped
                    // without error.
                    switch (sVar.ToLower() ?? "")
                    {
                        // Most cases set a field and also forward the value to
                        // WebCallsUtil.EditSettings under the shared setting name, which can
                        // differ from the file key (showoriginy goes to ShowJobsiteOriginY). Keys
                        // such as fontsize_unity, showaxes, x3dview, texturebg, drawfororthoelev,
                        // jobsitezoomout and the ortho widths only change this object.
                        case "units":
                            // The integer is cast without a range check; 1 matches the value
                            // FillSettingParameters derives when IsMetric is true.
                            Units = (CRPPUnits.Unit)Convert.ToInt32(sVal);
                            WebCallsUtil.EditSettings("Units", Convert.ToInt32(sVal));
                            break;
                        case "fontsize":
                            FontSize = Convert.ToSingle(sVal);
                            WebCallsUtil.EditSettings("FontSize", FontSize);
                            break;

                        case "fontsize_unity":
                            FontSize_Unity = Convert.ToSingle(sVal);
                            break;

                        // strFontColor takes the raw text even when it is empty, and EditSettings
                        // receives that raw text rather than the parsed colour.
                        case "strfontcolor":
                            this.strFontColor = sVal;
                            if (!string.IsNullOrEmpty(sVal))
                            {
                                ColorUtility.TryParseHtmlString(sVal, out this.FontColor);
                            }
                            WebCallsUtil.EditSettings("strFontColor", sVal);
                            break;

                        case "showaxes":
                            ShowAxes = Convert.ToBoolean(sVal);
                            break;
                        case "showgrid":
                            ShowGrid = Convert.ToBoolean(sVal);
                            WebCallsUtil.EditSettings("ShowGrid", ShowGrid);
                            break;
                        case "showgridlabels":
                            ShowGridLabels = Convert.ToBoolean(sVal);
                            WebCallsUtil.EditSettings("ShowGridLabels", ShowGridLabels);
                            break;
                        case "showoriginy":
                            ShowOriginY = Convert.ToBoolean(sVal);
                            WebCallsUtil.EditSettings("ShowJobsiteOriginY", ShowOriginY);
                            break;
                        case "showoriginxz":
                            ShowOriginXZ = Convert.ToBoolean(sVal);
                            WebCallsUtil.EditSettings("ShowJobsiteOrigin", ShowOriginXZ);
                            break;
                        case "gridspacing":
                            GridSpacing = Convert.ToSingle(sVal);
                            WebCallsUtil.EditSettings("GridSpacing", GridSpacing);
                            break;

                        case "dimensionmode":
                            // The stored digit refers to the enum numbering, AlwaysOnTop 0 and
                            // Obscured 1.
                            DimensionMode = (DimensionModeType)Convert.ToInt32(sVal);
                            WebCallsUtil.EditSettings("DimensionMode", Convert.ToInt32(sVal));
                            break;

                        case "x3dview":
                            X3dView = sVal;
                            break;

                        case "texturebg":
                            TextureBG = Convert.ToBoolean(sVal);
                            break;
                        case "ground":
                            // Read as integers and cast, so a stored 3 gives Sand here and a
                            // stored 1 gives Blue in the sky case.
                            Ground = (GroundType)Convert.ToInt32(sVal);
                            WebCallsUtil.EditSettings("Ground", Convert.ToInt32(sVal));
                            break;
                        case "sky":
                            Sky = (SkyType)Convert.ToInt32(sVal);
                            WebCallsUtil.EditSettings("Sky", Convert.ToInt32(sVal));
                            break;

                        case "drawfororthoelev":
                            DrawForOrthoElev = Convert.ToBoolean(sVal);
                            break;

                        case "jobsitezoomout":
                            JobsiteZoomOut = Convert.ToBoolean(sVal);
                            break;

                        // Read into this object only; Save writes the same four fields back, so
                        // they round trip through the text without touching the shared settings.
                        case "orthodisplaywidth1":
                            OrthoDisplayWidth1 = Convert.ToSingle(sVal);
                            break;

                        case "orthodisplaywidth2":
                            OrthoDisplayWidth2 = Convert.ToSingle(sVal);
                            break;

                        case "orthodisplaywidth_rigging1":
                            OrthoDisplayWidth_Rigging1 = Convert.ToSingle(sVal);
                            break;

                        case "orthodisplaywidth_rigging2":
                            OrthoDisplayWidth_Rigging2 = Convert.ToSingle(sVal);
                            break;


                        case "dimensionbackground":
                            DimensionBackground = Convert.ToBoolean(sVal);
                            WebCallsUtil.EditSettings("DimensionBackground", DimensionBackground);
                            break;
                        // The colour, width and text-size keys ending in 2 are read when present,
                        // though Save does not write them. For colours an empty value keeps the
                        // field's current colour, yet EditSettings is still called with that
                        // unchanged colour.
                        case "dimensionlinecolor2":
                            if (!string.IsNullOrEmpty(sVal))
                            {
                                ColorUtility.TryParseHtmlString(sVal, out this.DimensionLineColor);
                            }
                            WebCallsUtil.EditSettings("DimensionLineColor", DimensionLineColor);
                            break;
                        case "dimensionlinewidth2":
                            DimensionLineWidth = Convert.ToSingle(sVal);
                            WebCallsUtil.EditSettings("DimensionLineWidth", DimensionLineWidth);
                            break;
                        case "dimensiontextcolor2":
                            if (!string.IsNullOrEmpty(sVal))
                            {
                                ColorUtility.TryParseHtmlString(sVal, out this.DimensionTextColor);
                            }
                            WebCallsUtil.EditSettings("DimensionTextColor", DimensionTextColor);
                            break;
                        case "dimensiontextsize2":
                            DimensionTextSize = Convert.ToSingle(sVal);
                            WebCallsUtil.EditSettings("DimensionTextSize", DimensionTextSize);
                            break;
                        case "clearancelinecolor2":
                            if (!string.IsNullOrEmpty(sVal))
                            {
                                ColorUtility.TryParseHtmlString(sVal, out this.ClearanceLineColor);
                            }
                            WebCallsUtil.EditSettings("ClearanceLineColor", ClearanceLineColor);
                            break;
                        case "clearancelinewidth2":
                            ClearanceLineWidth = Convert.ToSingle(sVal);
                            WebCallsUtil.EditSettings("ClearanceLineWidth", ClearanceLineWidth);
                            break;
                        case "clearancetextcolor2":
                            if (!string.IsNullOrEmpty(sVal))
                            {
                                ColorUtility.TryParseHtmlString(sVal, out this.ClearanceTextColor);
                            }
                            WebCallsUtil.EditSettings("ClearanceTextColor", ClearanceTextColor);
                            break;
                        case "clearancetextsize2":
                            ClearanceTextSize = Convert.ToSingle(sVal);
                            WebCallsUtil.EditSettings("ClearanceTextSize", ClearanceTextSize);
                            break;
                        case "rigginglinecolor2":
                            if (!string.IsNullOrEmpty(sVal))
                            {
                                ColorUtility.TryParseHtmlString(sVal, out this.RiggingLineColor);
                            }
                            WebCallsUtil.EditSettings("RiggingLineColor", RiggingLineColor);
                            break;
                        case "rigginglinewidth2":
                            RiggingLineWidth = Convert.ToSingle(sVal);
                            WebCallsUtil.EditSettings("RiggingLineWidth", RiggingLineWidth);
                            break;
                        case "riggingtextcolor2":
                            if (!string.IsNullOrEmpty(sVal))
                            {
                                ColorUtility.TryParseHtmlString(sVal, out this.RiggingTextColor);
                            }
                            WebCallsUtil.EditSettings("RiggingTextColor", RiggingTextColor);
                            break;
                        case "riggingtextsize2":
                            RiggingTextSize = Convert.ToSingle(sVal);
                            WebCallsUtil.EditSettings("RiggingTextSize", RiggingTextSize);
                            break;
                    }
                }
            }
            return "";
        }
        catch (Exception ex)
        {
            // After logging the message and stack trace it returns "", which the caller receives
            // exactly as if no section marker had been found.
            Debug.LogError("Lift Plan Settings Load Error: " + ex.Message + '\n' + ex.StackTrace);
            return "";
        }
    }


}

/// <summary>
/// Storage for 4x4 Matrix class used for rotations in Unity function
/// </summary>
public class CRPP_Matrix
{
    /// <summary>
    /// Fields are named by row then column; the translation sits in the fourth column (m14, m24,
    /// m34), so the matrix is applied to column vectors as M × v, which is what TransformVector
    /// does.
    /// </summary>
    public float m11;
    public float m12;
    public float m13;
    public float m14;

    public float m21;
    public float m22;
    public float m23;
    public float m24;

    public float m31;
    public float m32;
    public float m33;
    public float m34;

    public float m41;
    public float m42;
    public float m43;
    public float m44;

    public const string vbCrLf = "vbCrLf";

    /// <summary>
    /// Builds T × Rx × Ry × Rz × S, with Ry using the negated RotationY: a column vector is scaled
    /// per axis, rotated about Z, then Y, then X, then moved by (X, Y, Z). Angles go to Math.Sin
    /// and Math.Cos, so they are radians. Example: RotationZ = π/2, other angles 0, scales 1 and X
    /// = 5 give m11 ≈ 0, m12 = -1, m21 = 1, m22 ≈ 0 and m14 = 5, so the point (1, 0, 0) maps to (5,
    /// 1, 0).
    /// </summary>
    public CRPP_Matrix(float X, float Y, float Z, float RotationX, float RotationY, float RotationZ,
                     float ScaleX = 1, float ScaleY = 1, float ScaleZ = 1)
    {
        try
        {
            //Negate RotationY so that the matrix matches other 3d programs
            RotationY = -RotationY;

            this.m11 = (float)(ScaleX * Math.Cos(RotationZ) * Math.Cos(RotationY));
            this.m12 = (float)(-ScaleY * Math.Sin(RotationZ) * Math.Cos(RotationY));
            this.m13 = (float)(ScaleZ * Math.Sin(RotationY));
            this.m14 = X;

            this.m21 = (float)(ScaleX * Math.Cos(RotationZ) * Math.Sin(RotationY) * Math.Sin(RotationX) + ScaleX * Math.Sin(RotationZ) * Math.Cos(RotationX));
            this.m22 = (float)(ScaleY * Math.Cos(RotationZ) * Math.Cos(RotationX) - ScaleY * Math.Sin(RotationZ) * Math.Sin(RotationY) * Math.Sin(RotationX));
            this.m23 = (float)(-ScaleZ * Math.Cos(RotationY) * Math.Sin(RotationX));
            this.m24 = Y;

            this.m31 = (float)(ScaleX * Math.Sin(RotationZ) * Math.Sin(RotationX) - ScaleX * Math.Cos(RotationZ) * Math.Sin(RotationY) * Math.Cos(RotationX));
            this.m32 = (float)(ScaleY * Math.Sin(RotationZ) * Math.Sin(RotationY) * Math.Cos(RotationX) + ScaleY * Math.Cos(RotationZ) * Math.Sin(RotationX));
            this.m33 = (float)(ScaleZ * Math.Cos(RotationY) * Math.Cos(RotationX));
            this.m34 = Z;

            // The bottom row is fixed at 0 0 0 1, so the matrix is affine and the CRPP_Vector4
            // transform leaves v4 unchanged.
            this.m41 = 0;
            this.m42 = 0;
            this.m43 = 0;
            this.m44 = 1;
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Copies sixteen values in row order, m11 through m44, and accepts any bottom row.
    /// </summary>
    public CRPP_Matrix(float m11, float m12, float m13, float m14,
                     float m21, float m22, float m23, float m24,
                     float m31, float m32, float m33, float m34,
                     float m41, float m42, float m43, float m44)
    {
        try
        {
            this.m11 = m11;
            this.m12 = m12;
            this.m13 = m13;
            this.m14 = m14;
            this.m21 = m21;
            this.m22 = m22;
            this.m23 = m23;
            this.m24 = m24;
            this.m31 = m31;
            this.m32 = m32;
            this.m33 = m33;
            this.m34 = m34;
            this.m41 = m41;
            this.m42 = m42;
            this.m43 = m43;
            this.m44 = m44;
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Leaves every element at the float default 0, so this is the zero matrix rather than the
    /// identity; MatrixMultiply and Inverse use it as a blank result to fill in.
    /// </summary>
    public CRPP_Matrix()
    {
    }

    /// <summary>
    /// Row-by-column product M1 × M2: each entry Rij is row i of M1 dotted with column j of M2.
    /// Under the column-vector convention, transforming by the result applies M2 first and M1
    /// second. A null argument throws inside the try block and the method returns null.
    /// </summary>
    public static CRPP_Matrix MatrixMultiply(CRPP_Matrix M1, CRPP_Matrix M2)
    {
        try
        {
            CRPP_Matrix R = new CRPP_Matrix();

            R.m11 = M1.m11 * M2.m11 + M1.m12 * M2.m21 + M1.m13 * M2.m31 + M1.m14 * M2.m41;
            R.m12 = M1.m11 * M2.m12 + M1.m12 * M2.m22 + M1.m13 * M2.m32 + M1.m14 * M2.m42;
            R.m13 = M1.m11 * M2.m13 + M1.m12 * M2.m23 + M1.m13 * M2.m33 + M1.m14 * M2.m43;
            R.m14 = M1.m11 * M2.m14 + M1.m12 * M2.m24 + M1.m13 * M2.m34 + M1.m14 * M2.m44;

            R.m21 = M1.m21 * M2.m11 + M1.m22 * M2.m21 + M1.m23 * M2.m31 + M1.m24 * M2.m41;
            R.m22 = M1.m21 * M2.m12 + M1.m22 * M2.m22 + M1.m23 * M2.m32 + M1.m24 * M2.m42;
            R.m23 = M1.m21 * M2.m13 + M1.m22 * M2.m23 + M1.m23 * M2.m33 + M1.m24 * M2.m43;
            R.m24 = M1.m21 * M2.m14 + M1.m22 * M2.m24 + M1.m23 * M2.m34 + M1.m24 * M2.m44;

            R.m31 = M1.m31 * M2.m11 + M1.m32 * M2.m21 + M1.m33 * M2.m31 + M1.m34 * M2.m41;
            R.m32 = M1.m31 * M2.m12 + M1.m32 * M2.m22 + M1.m33 * M2.m32 + M1.m34 * M2.m42;
            R.m33 = M1.m31 * M2.m13 + M1.m32 * M2.m23 + M1.m33 * M2.m33 + M1.m34 * M2.m43;
            R.m34 = M1.m31 * M2.m14 + M1.m32 * M2.m24 + M1.m33 * M2.m34 + M1.m34 * M2.m44;

            R.m41 = M1.m41 * M2.m11 + M1.m42 * M2.m21 + M1.m43 * M2.m31 + M1.m44 * M2.m41;
            R.m42 = M1.m41 * M2.m12 + M1.m42 * M2.m22 + M1.m43 * M2.m32 + M1.m44 * M2.m42;
            R.m43 = M1.m41 * M2.m13 + M1.m42 * M2.m23 + M1.m43 * M2.m33 + M1.m44 * M2.m43;
            R.m44 = M1.m41 * M2.m14 + M1.m42 * M2.m24 + M1.m43 * M2.m34 + M1.m44 * M2.m44;

            return R;
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    /// <summary>
    /// Treats V as a point with w = 1, so the translation column is added, and ignores the bottom
    /// row with no division by w. A null V returns null; a null M returns the very same V object.
    /// Example: with zero rotations, unit scale and X = 5, the point (1, 2, 3) becomes (6, 2, 3).
    /// </summary>
    public static CRPP_Vector TransformVector(CRPP_Matrix M, CRPP_Vector V)
    {
        try
        {
            if (V == null)
                return V;

            if (M == null)
                return V;

            CRPP_Vector R = new CRPP_Vector();
            R.X = M.m11 * V.X + M.m12 * V.Y + M.m13 * V.Z + M.m14 * 1;
            R.Y = M.m21 * V.X + M.m22 * V.Y + M.m23 * V.Z + M.m24 * 1;
            R.Z = M.m31 * V.X + M.m32 * V.Y + M.m33 * V.Z + M.m34 * 1;

            return R;
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    /// <summary>
    /// Full four-row product using V's own v4 as the fourth coordinate, so v4 = 0 gives a direction
    /// that translation does not move and v4 = 1 gives a point. Null handling matches the
    /// CRPP_Vector overload.
    /// </summary>
    public static CRPP_Vector4 TransformVector(CRPP_Matrix M, CRPP_Vector4 V)
    {
        try
        {
            if (V == null)
                return V;

            if (M == null)
                return V;

            CRPP_Vector4 R = new CRPP_Vector4();
            R.v1 = M.m11 * V.v1 + M.m12 * V.v2 + M.m13 * V.v3 + M.m14 * V.v4;
            R.v2 = M.m21 * V.v1 + M.m22 * V.v2 + M.m23 * V.v3 + M.m24 * V.v4;
            R.v3 = M.m31 * V.v1 + M.m32 * V.v2 + M.m33 * V.v3 + M.m34 * V.v4;
            R.v4 = M.m41 * V.v1 + M.m42 * V.v2 + M.m43 * V.v3 + M.m44 * V.v4;
            return R;
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    /// <summary>
    /// Inverts by the adjugate method: X first receives the transposed cofactors of this matrix, d
    /// is the determinant expanded along the first column (each mi1 times its cofactor, which sits
    /// in X.m1i), and every entry of X is then scaled by 1/d. Only an exactly zero determinant
    /// returns null; a nearly singular matrix still yields very large entries. Example: the
    /// identity with m14 = 5 gives d = 1 and X.m14 = -5, the reverse translation.
    /// </summary>
    public CRPP_Matrix Inverse()
    {
        try
        {
            CRPP_Matrix X = new CRPP_Matrix();
            double d;
            CRPP_Matrix M = this;

            X.m11 = M.m22 * M.m33 * M.m44 - M.m22 * M.m43 * M.m34 - M.m23 * M.m32 * M.m44 + M.m23 * M.m42 * M.m34 + M.m24 * M.m32 * M.m43 - M.m24 * M.m42 * M.m33;
            X.m12 = -M.m12 * M.m33 * M.m44 + M.m12 * M.m43 * M.m34 + M.m13 * M.m32 * M.m44 - M.m13 * M.m42 * M.m34 - M.m14 * M.m32 * M.m43 + M.m14 * M.m42 * M.m33;
            X.m13 = M.m12 * M.m23 * M.m44 - M.m12 * M.m43 * M.m24 - M.m13 * M.m22 * M.m44 + M.m13 * M.m42 * M.m24 + M.m14 * M.m22 * M.m43 - M.m14 * M.m42 * M.m23;
            X.m14 = -M.m12 * M.m23 * M.m34 + M.m12 * M.m33 * M.m24 + M.m13 * M.m22 * M.m34 - M.m13 * M.m32 * M.m24 - M.m14 * M.m22 * M.m33 + M.m14 * M.m32 * M.m23;
            X.m21 = -M.m21 * M.m33 * M.m44 + M.m21 * M.m43 * M.m34 + M.m23 * M.m31 * M.m44 - M.m23 * M.m41 * M.m34 - M.m24 * M.m31 * M.m43 + M.m24 * M.m41 * M.m33;
            X.m22 = M.m11 * M.m33 * M.m44 - M.m11 * M.m43 * M.m34 - M.m13 * M.m31 * M.m44 + M.m13 * M.m41 * M.m34 + M.m14 * M.m31 * M.m43 - M.m14 * M.m41 * M.m33;
            X.m23 = -M.m11 * M.m23 * M.m44 + M.m11 * M.m43 * M.m24 + M.m13 * M.m21 * M.m44 - M.m13 * M.m41 * M.m24 - M.m14 * M.m21 * M.m43 + M.m14 * M.m41 * M.m23;
            X.m24 = M.m11 * M.m23 * M.m34 - M.m11 * M.m33 * M.m24 - M.m13 * M.m21 * M.m34 + M.m13 * M.m31 * M.m24 + M.m14 * M.m21 * M.m33 - M.m14 * M.m31 * M.m23;
            X.m31 = M.m21 * M.m32 * M.m44 - M.m21 * M.m42 * M.m34 - M.m22 * M.m31 * M.m44 + M.m22 * M.m41 * M.m34 + M.m24 * M.m31 * M.m42 - M.m24 * M.m41 * M.m32;
            X.m32 = -M.m11 * M.m32 * M.m44 + M.m11 * M.m42 * M.m34 + M.m12 * M.m31 * M.m44 - M.m12 * M.m41 * M.m34 - M.m14 * M.m31 * M.m42 + M.m14 * M.m41 * M.m32;
            X.m33 = M.m11 * M.m22 * M.m44 - M.m11 * M.m42 * M.m24 - M.m12 * M.m21 * M.m44 + M.m12 * M.m41 * M.m24 + M.m14 * M.m21 * M.m42 - M.m14 * M.m41 * M.m22;
            X.m34 = -M.m11 * M.m22 * M.m34 + M.m11 * M.m32 * M.m24 + M.m12 * M.m21 * M.m34 - M.m12 * M.m31 * M.m24 - M.m14 * M.m21 * M.m32 + M.m14 * M.m31 * M.m22;
            X.m41 = -M.m21 * M.m32 * M.m43 + M.m21 * M.m42 * M.m33 + M.m22 * M.m31 * M.m43 - M.m22 * M.m41 * M.m33 - M.m23 * M.m31 * M.m42 + M.m23 * M.m41 * M.m32;
            X.m42 = M.m11 * M.m32 * M.m43 - M.m11 * M.m42 * M.m33 - M.m12 * M.m31 * M.m43 + M.m12 * M.m41 * M.m33 + M.m13 * M.m31 * M.m42 - M.m13 * M.m41 * M.m32;
            X.m43 = -M.m11 * M.m22 * M.m43 + M.m11 * M.m42 * M.m23 + M.m12 * M.m21 * M.m43 - M.m12 * M.m41 * M.m23 - M.m13 * M.m21 * M.m42 + M.m13 * M.m41 * M.m22;
            X.m44 = M.m11 * M.m22 * M.m33 - M.m11 * M.m32 * M.m23 - M.m12 * M.m21 * M.m33 + M.m12 * M.m31 * M.m23 + M.m13 * M.m21 * M.m32 - M.m13 * M.m31 * M.m22;

            // d is a double but is built from float products, so its precision is that of float.
            d = m11 * X.m11 + m21 * X.m12 + m31 * X.m13 + m41 * X.m14;
            if (d == 0)
                return null;

            d = 1 / d;

            X.m11 = (float)(X.m11 * d);
            X.m12 = (float)(X.m12 * d);
            X.m13 = (float)(X.m13 * d);
            X.m14 = (float)(X.m14 * d);
            X.m21 = (float)(X.m21 * d);
            X.m22 = (float)(X.m22 * d);
            X.m23 = (float)(X.m23 * d);
            X.m24 = (float)(X.m24 * d);
            X.m31 = (float)(X.m31 * d);
            X.m32 = (float)(X.m32 * d);
            X.m33 = (float)(X.m33 * d);
            X.m34 = (float)(X.m34 * d);
            X.m41 = (float)(X.m41 * d);
            X.m42 = (float)(X.m42 * d);
            X.m43 = (float)(X.m43 * d);
            X.m44 = (float)(X.m44 * d);

            return X;
        }
        catch (Exception ex)
        {
            return null;
        }
    }

    /// <summary>
    /// Joins four rows, each of four GetString cells between "| " and " |", into one string. Being
    /// a property it is read without parentheses; it does not override object.ToString(), so
    /// concatenating or interpolating a matrix uses the inherited method.
    /// </summary>
    public string ToString
    {
        get
        {
            string S = "";
            CRPP_Matrix M = this;
            S += "vbCrLf| " + GetString(M.m11) + GetString(M.m12) + GetString(M.m13) + GetString(M.m14) + " |";
            S += "vbCrLf| " + GetString(M.m21) + GetString(M.m22) + GetString(M.m23) + GetString(M.m24) + " |";
            S += "vbCrLf| " + GetString(M.m31) + GetString(M.m32) + GetString(M.m33) + GetString(M.m34) + " |";
            S += "vbCrLf| " + GetString(M.m41) + GetString(M.m42) + GetString(M.m43) + GetString(M.m44) + " |";
            return S;
        }
    }

    /// <summary>
    /// Right-aligns a formatted value in a 10-character cell, then adds one space. Padding brings
    /// shorter text to exactly 10 characters, so the second test holds for every value and each
    /// cell is at least 11 characters. Example: 1 formats as " 1.0" (4 characters), gets 6 leading
    /// spaces and then a trailing space.
    /// </summary>
    private string GetString(double D)
    {
        string S = MyFormat(D);
        if (S.Length < 10)
            S = new string(' ', 10 - S.Length) + S;
        if (S.Length >= 10)
            S += " ";
        return S;
    }

    /// <summary>
    /// Chooses decimals by magnitude using strict comparisons: above 1000 none, above 100 one,
    /// above 10 one or two, otherwise one to three. The space after each colon is literal text in
    /// the output, and grouping and decimal marks follow the current culture. Example: 100 is not
    /// above 100, so it takes the "##0.0#" pattern and prints " 100.0"; 1234.56 prints " 1,235"
    /// under a culture that groups with commas.
    /// </summary>
    private string MyFormat(double D)
    {
        if (Math.Abs(D) > 1000)
            return string.Format("{0: ###,###,###,##0}", D);
        if (Math.Abs(D) > 100)
            return string.Format("{0: ###,###,###,##0.0}", D);
        if (Math.Abs(D) > 10)
            return string.Format("{0: ###,###,###,##0.0#}", D);
        return string.Format("{0: ###,###,###,##0.0##}", D);
    }
}
