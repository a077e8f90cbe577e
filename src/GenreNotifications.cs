/// <summary>
/// Genre notification ids, where FILTER is given the explicit value 1 rather than 0.
/// </summary>
public enum GenreNotifications
{
	FILTER = 1
}
