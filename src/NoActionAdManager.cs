/*
 * Implements the ad manager interface without showing ads: it never intercepts a place, its start
 * and stop hooks are empty, and a flag only guards against repeated starts.
 */
using UnityEngine;

public class NoActionAdManager : MonoBehaviour, AdManager 
{
	private bool m_serviceInit = false;
	private Place m_afterAdPlace = null;

	public void StartService()
	{
		Debug.Log("[" + Time.time + "] " + GetType() + "::StartService()");

		lock(this)
		{
			if(!m_serviceInit)
			{
				DoStartService();
				m_serviceInit = true;
			}
		}
	}
	
	public void StopService()
	{
		Debug.Log("[" + Time.time + "] " + GetType() + "::StopService()");
		
		if(m_serviceInit)
		{
			DoStopService();
			m_serviceInit = false;
		}
	}
	
	public void OnApplicationPause(bool tf)
	{
		// On resume a pending place is cleared before navigating, so it is visited only once.
		if(!tf && m_afterAdPlace != null)
		{
			var place = m_afterAdPlace;
			m_afterAdPlace = null;
			ServiceLocator.Get.GetService<AppController>().GoToPlace(place);
		}
	}

	public bool InterceptsPlace(Place p)
	{
		Debug.Log("[" + Time.time + "] " + GetType() + "::InterceptsPlace()");
		return false;
	}

	protected void DoStartService()
	{
	}
	
	protected void DoStopService()
	{		
	}
}
