/// <summary>
/// Location read from GPS; IsLocationSet should be checked before using LocationInfo in requests.
/// </summary>
public interface GPSLocationModel : CoLoadableModel
{
    TWLocationInfo LocationInfo { get; }

    /**
	 * Returns true if the user has chosen a manual location.
	 * You may want to check this flag before sending requests as the LL Servers will delete any requests
	 * where locations are not set.
	 */
    bool IsLocationSet { get; }
}
