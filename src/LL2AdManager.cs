/*
 * Shows an interstitial ad between finishing a song and seeing its results. A song-prepare-ads
 * notification sets a flag, and InterceptsPlace then holds back the next SongResultsScreen
 * navigation when the server is reachable. A coroutine requests the ad, checks once a second
 * whether it has loaded and shows it. The held place waits in m_afterAdPlace and is navigated to
 * on the next application resume, or when the check times out. StartService must run first,
 * because it registers the notification listeners.
 */
using System.Collections;
using UnityEngine;

public class LL2AdManager : MonoBehaviour, AdManager
{
	private bool m_serviceInit = false;
	private Place m_afterAdPlace = null;
	/// <summary>
	/// Set by OnSongComplete and cleared by the first SongResultsScreen check, whether or not an ad
	/// is then shown.
	/// </summary>
	private bool m_shouldDoMoPub;
	/// <summary>
	/// Limit on the number of one-second checks; with 8 the loop gives up on its ninth pass, about
	/// nine seconds after the request.
	/// </summary>
	private int m_Timeout = 8;
	
	public void StartService()
	{
		// The lock and flag make repeated starts register the listeners only once.
		lock( this)
		{
			if ( !m_serviceInit)
			{
				DoStartService();
				m_serviceInit = true;
			}
		}
	}
	
	public void StopService()
	{
		if ( m_serviceInit)
		{
			DoStopService();
			m_serviceInit = false;
		}
	}
	
	public bool InterceptsPlace( Place p)
	{
		// Returning true tells the caller that the navigation was taken over and must not go
		// ahead.
		if ( m_shouldDoMoPub && p is SongResultsScreen)
		{
			m_shouldDoMoPub = false;
			
			if ( ServiceLocator.Get.GetService<NetworkAccessModel>( ).CheckAndUpdateLLServerReachability())
			{	
				m_afterAdPlace = p;
				
				Debug.Log("[" + Time.time + "] - " + GetType().ToString() + "::InterceptsPlace() - GoToPlace Hijacked. Starting MoPub.");
				
				StartMopubAd();
				
				return true;
			}

			Debug.Log("[" + Time.time + "] - " + GetType().ToString() + "::InterceptsPlace() - GoToPlace Hijacked. No internet.  Ignoring Mopub.");
			ServiceLocator.Get.GetService<LocalyticsFacade>( ).TagScreen( p.Name);
			return false;
		}
	
		ServiceLocator.Get.GetService<LocalyticsFacade>( ).TagScreen( p.Name);
		return false;
	}
	
	public void OnApplicationPause(bool tf)
	{
		if ( tf == false)
		{
			if ( m_afterAdPlace != null)
			{
				Place p = m_afterAdPlace;
				m_afterAdPlace = null;
				
				// Stops the polling coroutine so it cannot later time out and navigate a second
				// time.
				StopAllCoroutines();
				ServiceLocator.Get.GetService<AppController>().GoToPlace( p);
			}
		}
	}
	
	protected void DoStartService()
	{
		NotificationBus.Get.RegisterListener<GamePlayNotifications>( GamePlayNotifications.SONG_PREPARE_ADS, OnSongComplete);
		NotificationBus.Get.RegisterListener<AvatarCustomizationNotifications>( AvatarCustomizationNotifications.CUSTOMIZATION_COMPLETE, OnAvatarCustomizationComplete);
	}
	
	protected void DoStopService()
	{
		NotificationBus.Get.RemoveListener<GamePlayNotifications>( GamePlayNotifications.SONG_PREPARE_ADS, OnSongComplete);
		
		NotificationBus.Get.RemoveListener<AvatarCustomizationNotifications>( AvatarCustomizationNotifications.CUSTOMIZATION_COMPLETE, OnAvatarCustomizationComplete);
	}

	private void OnAvatarCustomizationComplete(Notification n)
	{
		Debug.Log( "[" + Time.time + "] " + GetType() + "::OnAvatarCustomizationComplete()");
		
		ServiceLocator.Get.GetService<TapjoyFacade>( ).ActionComplete( "TAPJOY_CUSTOMIZE_COMPLETE_ACTION_ID");
	}
	
	private void OnSongComplete(Notification n)
	{
		Debug.Log("[" + Time.time + "] " + GetType() + "::OnSongComplete()");
		ServiceLocator.Get.GetService<TapjoyFacade>( ).ActionComplete( "TAPJOY_GAMEPLAY_COMPLETE_ACTION_ID");
		m_shouldDoMoPub = true;
	}
	
	private void StartMopubAd()
	{
		StartCoroutine(DoMopubAd());
	}
	
	private IEnumerator DoMopubAd()
	{
		Debug.Log("[" + Time.time + "] - " + GetType().ToString() + "::DoMopubAd() - Requesting MoPub Ad.");
		
		ServiceLocator.Get.GetService<MopubService>( ).RequestInterstitalAd();
		
		yield return new WaitForEndOfFrame();
		
		int updateCounter = 0;
		bool KeepGoing = true;
		
		do
		{
			updateCounter++;
			
			yield return new WaitForSeconds(1);
			
			if ( ServiceLocator.Get.GetService<MopubService>().IsAdLoaded())
			{
				Debug.Log("[" + Time.time + "] - " + GetType().ToString() + "::DoMopubAd() - Mopub Ad loaded. Showing.");
				ServiceLocator.Get.GetService<MopubService>().ShowInterstitalAd();
				KeepGoing = false;
			}
			
			if (updateCounter > m_Timeout)
			{
				Debug.Log("[" + Time.time + "] - " + GetType().ToString() + "::DoMopubAd() - Mopub failed to load.");
				OnApplicationPause(false);

				KeepGoing = false;
			}
		}
		while (KeepGoing);
	}
}
