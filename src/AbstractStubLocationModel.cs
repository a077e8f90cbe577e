/*
 * Stands in for a real location lookup. After a configurable delay it builds location info from
 * the inspector fields and reports a successful load. Unloading clears the info, so IsLocationSet
 * goes false again.
 */
using UnityEngine;
using System.Collections;

public abstract class AbstractStubLocationModel : AbstractCoLoadableModel
{
	public bool m_leaveLocationUnset = false;
	public string m_countryName;
	public string m_stateName;
	public string m_cityName;
	public float m_latitude;
	public float m_longitude;
	
	protected TWLocationInfo m_locationInfo;
	
	public float m_fakeLoadTime = 0.1f;
	
	
	public TWLocationInfo LocationInfo
	{
		get { return m_locationInfo; }
	}
	
	public bool IsLocationSet
	{
		get { return m_locationInfo != null; }
	}
	
	protected override IEnumerator DoLoadCoroutine()
	{
		yield return new WaitForSeconds(m_fakeLoadTime);
		
		// With m_leaveLocationUnset true the load still succeeds, but LocationInfo is left
		// untouched, which means null after an unload.
		if (!m_leaveLocationUnset)
		{
			TWLocationInfo info = new TWLocationInfo();
			info.CityName = m_cityName;
			info.StateName = m_stateName;
			info.CountryName = m_countryName;
			info.Latitude = m_latitude;
			info.Longitude = m_longitude;
			
			m_locationInfo = info;
		}
				
		LoadSuccess();
	}
	
	protected override void DoUnload()
	{
		m_locationInfo = null;
	}
}
