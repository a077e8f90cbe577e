/*
 * Simulates the handle-availability check without a network. Each check waits a configurable
 * latency, then picks available, unavailable or failed at random. CheckHandle records the handle
 * and reloads, and the status is read back once the load succeeds or fails.
 */
using UnityEngine;
using System.Collections;

public class FakeCheckHandleModel : AbstractCoLoadableModel, CheckHandleModel
{
	private string m_handle;
	private CheckHandleRequestStatus m_status;
	
	public float m_fakeLatencySecs = 2;
	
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
		m_status = CheckHandleRequestStatus.CHECKING;
		Reload();
	}
	
	protected override IEnumerator DoLoadCoroutine()
	{		
		m_status = CheckHandleRequestStatus.CHECKING;
		Debug.Log("[" + Time.time + "] " + GetType() + "::DoLoadCoroutine() checking...");
		yield return new WaitForSeconds(m_fakeLatencySecs);
	

		// Random.Range with int arguments excludes the upper bound, so roll is 0, 1 or 2 with
		// equal odds. That gives one third each for available, unavailable and network failure.
		float roll = UnityEngine.Random.Range(0,3);
		
		if (roll == 0.0f)
		{
			Debug.Log("[" + Time.time + "] " + GetType() + "::DoLoadCoroutine() rolled available");
			m_status = CheckHandleRequestStatus.HANDLE_AVAILABLE;
			LoadSuccess();			
		}
		else if (roll == 1.0f)
		{
			Debug.Log("[" + Time.time + "] " + GetType() + "::DoLoadCoroutine() rolled unavailable");
			m_status = CheckHandleRequestStatus.HANDLE_UNAVAILABLE;
			LoadSuccess();
		}
		else
		{
			Debug.Log("[" + Time.time + "] " + GetType() + "::DoLoadCoroutine() rolled failed");
			m_status = CheckHandleRequestStatus.REQUEST_FAILED;
			LoadFail(ErrorType.NETWORK, "No connection");
		}
	}
	
	protected override void DoUnload()
	{
		m_status = CheckHandleRequestStatus.NONE;
	}
}
