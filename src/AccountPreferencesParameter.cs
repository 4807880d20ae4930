using Sirenix.OdinInspector;
/// <summary>
/// The account's preferences: units and formats, defaults for new plans, scene display, dimension
/// mode, clearances and print resolution. The enum-like fields are dropdown indices.
/// </summary>
public class AccountPreferencesParameter : AbstractParameter
{
    public string language;
    public int units;
    public string dateFormat;
    public int numberFormat;
    public bool isPublic;

    public int ground;
    public int sky;
    public bool showShadows;
    public bool showXYZAxes;
    public bool showGrid;
    public bool showGridLabels;
    public bool showJobsiteOriginXZ;
    public bool showJobsiteOriginY;

    public int dimensionMode;
    public float increment;
    public float carrierClearance;
    public float boomClearance;
    public float riggingClearance;
    public float hookClearance;
    public bool showSearchDetails;
    public int printResolution;
    public bool dimensionZoom;
    public bool dimensionBackground;
}
