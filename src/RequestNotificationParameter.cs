/// <summary>
/// Carries a single integer flag for a notification request.
/// </summary>
public class RequestNotificationParameter : AbstractParameter {
	public int Flag;
}
