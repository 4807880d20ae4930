/// <summary>
/// Carries joystick and cab configuration strings plus a cab view position and rotation, each an X,
/// Y, Z float triple.
/// </summary>
public class CabViewParameter : AbstractParameter {
	public string JoystickConfiguration;

	public string CabConfiguration;

    public CabViewRotation vPosition { get; set; }

    public CabViewRotation vRotation { get; set; }
}

public class CabViewRotation
{
	public float X;

	public float Y;

	public float Z;
}
