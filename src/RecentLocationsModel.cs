/*
 * Co-loadable list of recent locations, with a method to add one.
 */
using System.Collections.Generic;

public interface RecentLocationsModel : CoLoadableModel
{
	List<TWLocationInfo> RecentLocations { get; }
	void AddLocation (TWLocationInfo location);
}
