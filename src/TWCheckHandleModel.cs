/*
 * Network-backed handle availability check. CheckHandle stores the handle and reloads; the load
 * request queries the check service with the account id and that handle, and a successful load
 * copies the parsed status.
 */
using UnityEngine;

public class TWCheckHandleModel : AbstractTWSModel<CheckHandleRequest>, CheckHandleModel
{
	private string m_handle;
	private CheckHandleRequestStatus m_status;
	
	
	public CheckHandleRequestStatus CheckHandleRequestStatus
	{
		get { return m_status; }
	}
	
	public string Handle
	{
		get { return m_handle; }
	}

	public void CheckHandle(string handle)
	{
		m_handle = handle;
		Reload();
		
		// Status becomes CHECKING only when a load is in progress after Reload; otherwise the
		// earlier status stays.
		if (IsLoadInProgress)
		{
			m_status = CheckHandleRequestStatus.CHECKING;
		}
	}
	
	protected override CheckHandleRequest CreateLoadRequest()
	{
		return ServiceLocator.Get.GetService<CheckHandleService>().CheckHandle(AccountModel.UUID, Handle);
	} 
	
	protected override void ProcessSuccessResponse(CheckHandleRequest req)
	{
		m_status = req.CheckHandleRequestStatus;
	}
	
	protected override void DoUnload()
	{
		m_status = CheckHandleRequestStatus.NONE;
	}
}	
