/// <summary>
/// Place notifications, where PLACE_DID_LOAD is the only value.
/// </summary>
public enum PlaceNotifications {
	PLACE_DID_LOAD
}
