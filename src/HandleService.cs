/// <summary>
/// Builds suggested-handle, get-handle and set-handle requests, each keyed by a uuid.
/// </summary>
public interface HandleService
{
	SuggestedHandlesRequest GetSuggestedHandles( string uuid, string desiredHandle);
	GetHandleRequest GetHandle( string uuid );
	SetHandleRequest SetHandle( string uuid, string desiredHandle );
}
