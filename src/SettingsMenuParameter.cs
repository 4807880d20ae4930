/*
 * Settings menu payload. It holds the name, description and customer of a settings entry with its
 * public and editable flags and unit choice. It also holds display options for font, axes, grid,
 * origin markers, dimensions, sky, ground and render quality.
 */
using Sirenix.OdinInspector;
public class SettingsMenuParameter : AbstractParameter
{
    public string name;
    public string description;
    public string customer;
    public bool isPublic = false;
    public bool canEditPublicSetting = false;
    /// <summary>
    /// units, dimensionMode, sky and ground are integer codes, and units explicitly defaults to 0.
    /// </summary>
    public int units = 0;

    public float fontSize_Unity;
    public string strFontColor;
    public bool showAxes;
    public bool showGrid;
    public bool showGridLabels;
    public bool showOriginXZ;
    public bool showOriginY;
    public float gridSpacing;
    public int dimensionMode;
    public int sky;
    public int ground;
    public bool dimensionZoomWithCamera;
    public bool dimensionBackground;
    public bool lowQuality;
}
