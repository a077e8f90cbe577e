/*
 * Builds a handle-uniqueness query from a user id and a candidate handle, and wraps the result of
 * Execute in a CheckHandleRequest.
 */
using UnityEngine;

public class CheckHandleService : MonoBehaviour
{
	
	public static string TEST_HANDLE_UNIQUE = "testHandleUnique";
	
	public CheckHandleRequest CheckHandle(string uuid, string handle)
	{
		TWRequestBuilder b = new TWRequestBuilder(TEST_HANDLE_UNIQUE)
			.AddParam(TWParam.UUID, uuid)
			.AddParam(TWParam.HANDLE, handle);
		
		return new CheckHandleRequest(b.Execute());
	}
}
