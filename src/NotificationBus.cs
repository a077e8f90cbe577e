/// <summary>
/// The app-wide notification manager.
/// </summary>
public class NotificationBus : NotificationManager
{
	private static NotificationBus s_instance = new NotificationBus();

	public static NotificationBus Get
	{
		get { return s_instance; }
	}
}
