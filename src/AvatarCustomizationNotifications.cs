/// <summary>
/// Notification sent when avatar customization completes.
/// </summary>
public enum AvatarCustomizationNotifications 
{
	CUSTOMIZATION_COMPLETE
}
