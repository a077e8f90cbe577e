/*
 * Builds the three handle requests. The get endpoint with a desired handle returns suggestions,
 * the same endpoint without one returns the current handle, and the set endpoint requests a
 * change. Each wraps the executed request in its matching parser.
 */
using UnityEngine;

public class TWHandleService : MonoBehaviour, HandleService 
{
	public static string GET_HANDLE = "getHandle";
	public static string SET_HANDLE = "setHandle";
	
	public SuggestedHandlesRequest GetSuggestedHandles(string uuid, string desiredHandle)
	{
		TWRequestBuilder b = new TWRequestBuilder(GET_HANDLE)
			.AddParam(TWParam.UUID, uuid)
			.AddParam("handle", desiredHandle);
		
		return new SuggestedHandlesRequest(b.Execute());
	}
	
	public GetHandleRequest GetHandle(string uuid)
	{
		TWRequestBuilder b = new TWRequestBuilder(GET_HANDLE)
			.AddParam(TWParam.UUID, uuid);
		
		return new GetHandleRequest(b.Execute());
	}
	
	public SetHandleRequest SetHandle(string uuid, string desiredHandle)
	{
		TWRequestBuilder b = new TWRequestBuilder(SET_HANDLE)
			.AddParam(TWParam.UUID, uuid)
			.AddParam("handle", desiredHandle);
		
		return new SetHandleRequest(b.Execute());
	}
}
