/*
 * Holds the account's handle, either loaded from the handle service or set directly by
 * UpdateHandle, which marks the model loaded without a request. Handles beginning with "twtemp"
 * count as temporary, so HasHandle is false for them, as it is for null or empty handles.
 */
using UnityEngine;

public class TWHandleModel : AbstractTWSModel<GetHandleRequest>, HandleModel
{
	private const string TW_TEMP_HANDLE_PREFIX = "twtemp";

	private string m_handle;
	
	public bool HasHandle
	{
		get { return m_handle != null && !IsHandleTemp && m_handle.Length > 0; }
	}

	public bool IsHandleTemp
	{
		get { return m_handle != null && m_handle.StartsWith(TW_TEMP_HANDLE_PREFIX); }
	}
	
	public string Handle
	{
		get { return m_handle; }
	}

	public void UpdateHandle(string newHandle)
	{
		m_handle = newHandle;
		
		LoadSuccess();
	}

	protected override GetHandleRequest CreateLoadRequest()
	{
		return ServiceLocator.Get.GetService<HandleService>().GetHandle(AccountModel.UUID);
	}

	protected override void ProcessSuccessResponse(GetHandleRequest req)
	{
		m_handle = req.Handle;
	}

	protected override void DoUnload()
	{
		m_handle = null;
	}
}	
