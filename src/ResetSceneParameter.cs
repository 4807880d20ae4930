/// <summary>
/// Carries only the Unity player ID string for a scene reset.
/// </summary>
public class ResetSceneParameter : AbstractParameter {
	public string UnityPlayerID;
}
