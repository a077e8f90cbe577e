/// <summary>
/// Delegate type that receives one Notification and returns nothing.
/// </summary>
public delegate void NotificationTypeListener(Notification n);
