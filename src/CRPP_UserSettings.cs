/// <summary>
/// The user's settings handed to CRPP_Crane.ReadFromFile and CRPP_LiftPlan.LoadFromFile; neither
/// reads a member of it yet.
/// </summary>
public class CRPP_UserSettings
{
}
