/// <summary>
/// Holds the move and scale step sizes as floats.
/// </summary>
public class IncrementParameter : AbstractParameter {
	public float MoveIncrement;

	public float ScaleIncrement;
}
