using System.Collections.Generic;

/// <summary>
/// State for handle selection; SelectedHandle can be set so a chosen handle outlives the presenter.
/// </summary>
public interface HandleSelectionModel : CoLoadableModel
{
	/**
	 * Get/Set the selected handle. This can be used for persistence to store the state of having selected
	 * a handle in the handle selection presenter.
	 */
	string SelectedHandle {get; set;}
	
	/**
	 * List of handles suggested by the server based on the desired handle.
	 */
	List<string> SuggestedHandles { get; }

	/**
	 * Makes a request to the server with the desired handle.
	 * @param desiredHandle - The desired handle.
	 * @param resHandler - The response handler.
	 */
	void SetHandle( string desiredHandle, ServiceAsyncResponseHandler<SetHandleRequest> resHandler );
}
