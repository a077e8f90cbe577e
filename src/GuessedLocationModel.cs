/// <summary>
/// Same shape as GPSLocationModel, but the location is guessed instead of read from GPS.
/// </summary>
public interface GuessedLocationModel : CoLoadableModel
{
	TWLocationInfo LocationInfo { get; }

	/**
	 * Returns true if the user has chosen a manual location.
	 * You may want to check this flag before sending requests as the LL Servers will delete any requests
	 * where locations are not set.
	 */
	bool IsLocationSet { get; }
}
