/// <summary>
/// Progress and result states of a handle availability check.
/// </summary>
public enum CheckHandleRequestStatus
{
	NONE,
	CHECKING,
	HANDLE_AVAILABLE,
	HANDLE_UNAVAILABLE,
	REQUEST_FAILED
}
