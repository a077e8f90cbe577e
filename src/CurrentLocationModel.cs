/// <summary>
/// Model holding the current location; updating or forgetting it is optionally saved.
/// </summary>
public interface CurrentLocationModel : CoLoadableModel
{
	TWLocationInfo LocationInfo {get;}
	void UpdateLocation (TWLocationInfo location, bool save);
	void ForgetLocation (bool save);
	bool IsLocationSet {get;}
}
