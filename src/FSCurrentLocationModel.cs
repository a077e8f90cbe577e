/*
 * Keeps the location in memory and writes it to PlayerPrefs only on request, so the load coroutine
 * restores whatever was last saved, not the latest unsaved update.
 */
using System.Collections;

using LitJson;
using UnityEngine;

/// <summary>
/// The player's chosen location, kept as JSON in PlayerPrefs when saved; a saved location also goes
/// to the recent locations. Every change dispatches CURRENT_LOCATION_UPDATED.
/// </summary>
public class FSCurrentLocationModel : AbstractCoLoadableModel, CurrentLocationModel
{
	private static string PROP_CURRENT_LOCATION = "_current_location_";

	private TWLocationInfo m_locationInfo;

	public TWLocationInfo LocationInfo
	{
		get { return m_locationInfo; }
	}

	public bool IsLocationSet
	{
		get { return m_locationInfo != null; }
	}

	public void UpdateLocation(TWLocationInfo location, bool save)
	{
		m_locationInfo = location;
		// A null location is never written, so updating to null leaves the old saved location to
		// come back on the next load; ForgetLocation clears it.
		if (save && location != null)
		{
			PlayerPrefs.SetString(PROP_CURRENT_LOCATION, JsonUtil.ToJsonObj(location));
			ServiceLocator.Get.GetService<RecentLocationsModel>().AddLocation(location);
		}
		NotificationBus.Get.Dispatch(LLNotifications.CURRENT_LOCATION_UPDATED);
	}

	public void ForgetLocation(bool save)
	{
		m_locationInfo = null;
		if (save)
		{
			PlayerPrefs.SetString(PROP_CURRENT_LOCATION, "");
		}
		NotificationBus.Get.Dispatch(LLNotifications.CURRENT_LOCATION_UPDATED);
	}

	protected override IEnumerator DoLoadCoroutine()
	{
		string json = PlayerPrefs.GetString(PROP_CURRENT_LOCATION);
		// An empty string, from a missing key or ForgetLocation, loads as no location.
		m_locationInfo = json.Length > 0 ? JsonMapper.ToObject<TWLocationInfo>(json) : null;
		LoadSuccess();
		yield break;
	}

	protected override void DoUnload()
	{
		// Only memory is cleared; the saved PlayerPrefs value stays.
		m_locationInfo = null;
	}
}
