/// <summary>
/// Notifications for a challenge load succeeding or failing.
/// </summary>
public enum ChallengeNotifications 
{
	LOAD_SUCCESS,
	LOAD_FAIL
}
