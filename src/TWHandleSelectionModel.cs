/*
 * Manages choosing a handle. The load fetches suggestions based on the selected handle, which
 * defaults to the device name. SetHandle sends the chosen handle and, on success, updates the
 * shared handle model before notifying the caller.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using System.Text;

public class TWHandleSelectionModel : AbstractTWSModel<SuggestedHandlesRequest>, HandleSelectionModel
{
	private string m_selectedHandle;
	
	private List<string> m_suggestedHandles;

	public string SelectedHandle
	{
		get { return m_selectedHandle; }
		set { m_selectedHandle = value; }
	}
	
	public List<string> SuggestedHandles
	{
		get { return m_suggestedHandles; }
	}
	
	protected override SuggestedHandlesRequest CreateLoadRequest()
	{
		if (m_selectedHandle == null)
		{
			// With nothing selected, the device name seeds the request after conversion to ASCII.
			// Characters outside ASCII become the encoder's "?" replacement, so "Zoë's phone"
			// becomes "Zo?'s phone".
			string deviceName = SystemInfo.deviceName;
			byte[] unicodeBytes = System.Text.Encoding.Unicode.GetBytes(deviceName);
			byte[] asciiBytes = System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.ASCII, unicodeBytes);
			char[] asciiChars = new char[System.Text.Encoding.ASCII.GetCharCount(asciiBytes, 0, asciiBytes.Length)];
			System.Text.Encoding.ASCII.GetChars(asciiBytes, 0, asciiBytes.Length, asciiChars, 0);
			m_selectedHandle = new string(asciiChars);
		}
		
		return ServiceLocator.Get.GetService<HandleService>().GetSuggestedHandles(AccountModel.UUID, m_selectedHandle);
	}
	
	protected override void ProcessSuccessResponse(SuggestedHandlesRequest req)
	{
		m_suggestedHandles = req.SuggestedHandles;
	}
	
	public void SetHandle(string desiredHandle, ServiceAsyncResponseHandler<SetHandleRequest> resHandler)
	{
		StartCoroutine(RequestSetHandle(desiredHandle, resHandler));
	}
	
	private IEnumerator RequestSetHandle(string desiredHandle, ServiceAsyncResponseHandler<SetHandleRequest> resHandler)
	{
		// The selection is updated before the request, so it holds the desired handle even if the
		// change fails.
		m_selectedHandle = desiredHandle;
		
		SetHandleRequest r = ServiceLocator.Get.GetService<HandleService>().SetHandle(AccountModel.UUID, desiredHandle);
		yield return StartCoroutine(r.Execute(this));
		
		// On success the handle model is updated first, so the caller's Success handler already
		// sees the new handle there.
		if (r.Success)
		{
			ServiceLocator.Get.GetService<HandleModel>().UpdateHandle(desiredHandle);
			resHandler.Success(r);
		}
		else
		{
			resHandler.Fail(r);
		}
	}
	
	protected override void DoUnload()
	{
		m_selectedHandle = null;
		m_suggestedHandles = null;
	}	
}
