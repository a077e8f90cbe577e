using System.Collections;

using UnityEngine;

/// <summary>
/// Server reachability. It counts as reachable until a request fails with a network error
/// (UpdateForError), and as reachable again after a successful load (TWSReachable) or a health check
/// that gets a reply. While unreachable, CheckAndUpdateLLServerReachability starts that check (the
/// load), at most once every RECHECK_SECONDS. Listeners hear each change, and each failed check,
/// through LoadSucceeded and LoadFailed.
/// </summary>
public class TWNetworkAccessModel : AbstractCoLoadableModel, NetworkAccessModel
{
	private const float RECHECK_SECONDS = 10f;

	private bool m_reachable = true;
	private float m_lastCheckTime = float.NegativeInfinity;

	public bool IsInternetReachable
	{
		get { return m_reachable; }
	}

	public bool CheckAndUpdateLLServerReachability()
	{
		if (!m_reachable && Time.time - m_lastCheckTime >= RECHECK_SECONDS)
		{
			m_lastCheckTime = Time.time;
			Load();
		}
		return m_reachable;
	}

	public void TWSReachable()
	{
		if (!m_reachable)
		{
			m_reachable = true;
			LoadSuccess();
		}
	}

	public void UpdateForError(ErrorType type)
	{
		if (type == ErrorType.NETWORK && m_reachable)
		{
			m_reachable = false;
			LoadFail(type, "Unable to reach the server");
		}
	}

	protected override IEnumerator DoLoadCoroutine()
	{
		ServiceRequest req = ServiceLocator.Get.GetService<TWServiceHealthCheckModel>().CreateHealthCheckRequest();
		yield return StartCoroutine(req.Execute(this));
		if (req.IsError)
		{
			LoadFail(req.ErrorType, req.Error);
		}
		else
		{
			m_reachable = true;
			LoadSuccess();
		}
	}

	protected override void DoUnload()
	{
	}
}
