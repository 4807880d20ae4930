/// <summary>
/// Carries a license expiration string and a string array of purchased objects.
/// </summary>
public class PurchasedObjectsParameter : AbstractParameter
{
    public string licenseExpiration;
    public string[] myPurchasedObjects;
}
