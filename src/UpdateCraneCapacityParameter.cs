/// <summary>
/// Carries a crane's ID with its lift radius, boom length and angle, two jib angles, capacity
/// weight and percentage, and swing angle.
/// </summary>
public class UpdateCraneCapacityParameter : AbstractParameter {
	public int CraneID;

	public float LiftRadius;

	public float BoomLength;

	public float BoomAngle;

	public float Jib1Angle;

	public float Jib2Angle;

	public float CapacityWeight;

	public float CapacityPercentage;

	public float SwingAngle;
}
