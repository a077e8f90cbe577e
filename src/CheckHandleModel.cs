/// <summary>
/// Model that checks whether a handle is available and reports the request status.
/// </summary>
public interface CheckHandleModel : CoLoadableModel
{
	string Handle {get;}
	void CheckHandle (string handle);
	CheckHandleRequestStatus CheckHandleRequestStatus {get;}
}
