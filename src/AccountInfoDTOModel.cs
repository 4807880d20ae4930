/// <summary>
/// Holds an account's licence flags, corporate user names, company logo URL, certification level
/// and object licence expiry as public fields.
/// </summary>
public class AccountInfoDTOModel : AbstractParameter {
    public string note;
    public bool hasLicense;
    public string username_LiftPlans;
    public string corporateUsername;
    public string[] corporateUsers;
    public bool hasSketchpadAppLicense;
    public bool hasRiggingDesignerAppLicense;
    public bool hasJobsiteDesignerAppLicense;
    public bool has3dlpAppLicense;
    public bool hasGalraTixLicense;
    public string companyLogoURL;
    public int certificationLevel;
    /// <summary>
    /// Kept as a string; nothing in this type parses it into a date.
    /// </summary>
    public string objectLicenseExpiration;
}
