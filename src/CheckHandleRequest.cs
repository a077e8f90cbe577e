/*
 * Interprets the plain-text reply to a handle-availability check by mapping the trimmed body to a
 * status.
 */
using UnityEngine;

public class CheckHandleRequest : ServiceRequest 
{
	private CheckHandleRequestStatus m_status;
	
	public CheckHandleRequest(ServiceRequestContent req) : base(req)
	{
		
	}

	public CheckHandleRequestStatus CheckHandleRequestStatus
	{
		get { return m_status; }
	}

	protected override void HandleResponse(ServiceRequestContent req) 
	{
			string responseStr = req.text;
			
			// Failure is the default, so a null body or any text other than "0" or "-1" (for
			// example "1" or an empty body) leaves REQUEST_FAILED.
			m_status = CheckHandleRequestStatus.REQUEST_FAILED;
	
			if (responseStr != null)
			{
				responseStr = responseStr.Trim();
	
				if (responseStr == "0") // good
				{
					m_status = CheckHandleRequestStatus.HANDLE_AVAILABLE;
				}
				else if (responseStr == "-1") // bad
				{
					m_status = CheckHandleRequestStatus.HANDLE_UNAVAILABLE;
				}
			}

	}
}
