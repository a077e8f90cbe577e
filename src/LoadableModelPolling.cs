using System.Collections;
using UnityEngine;

/// <summary>
/// Reloads its Model each time the model's TTL (in minutes) has passed, while polling.
/// </summary>
public class LoadableModelPolling : MonoBehaviour
{
	public LoadableModel Model;

	private bool m_isPolling;

	public bool IsPolling
	{
		get { return m_isPolling; }
	}

	/// <summary>
	/// With immediate true the first reload runs at once instead of after the first wait.
	/// </summary>
	public void StartPolling(bool immediate)
	{
		StopPolling();
		m_isPolling = true;
		StartCoroutine(Poll(immediate));
	}

	public void StopPolling()
	{
		StopAllCoroutines();
		m_isPolling = false;
	}

	private IEnumerator Poll(bool immediate)
	{
		if (!immediate)
		{
			yield return new WaitForSeconds(Model.TTL * 60.0f);
		}
		while (true)
		{
			Model.Reload();
			yield return new WaitForSeconds(Model.TTL * 60.0f);
		}
	}
}
