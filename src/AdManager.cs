/// <summary>
/// Contract for an ad service that starts, stops and may intercept showing a Place.
/// </summary>
public interface AdManager
{
	void StartService();
	void StopService();
	bool InterceptsPlace(Place p);
}
