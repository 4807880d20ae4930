/// <summary>
/// Carries only an integer ID for the complete-complex-object request.
/// </summary>
public class CompleteComplexObjectParameter : AbstractParameter {
	public int ID;
}
