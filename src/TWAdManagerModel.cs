/*
 * Fetches ad definitions from the ad service and cycles through them as banners. GetAdsByDeviceID
 * fetches only while the list is empty, DoGetAdsByDeviceID stores the result with a random
 * starting index, and ChangeBanner advances the index, then downloads the banner image and
 * dispatches it as a notification.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TWAdManagerModel : AbstractTWSModel<AdManagerRequest>, AdManagerModel
{
	public AdManagerService m_AdManagerService;
	private int m_BannerIndex = 0;
	private List<TWAdDataModel> m_BannerList = new List<TWAdDataModel>();
	/// <summary>
	/// Placeholder returned by GetBannerAd until ChangeBanner first picks a banner.
	/// </summary>
	private TWAdDataModel m_ActiveBanner = new TWAdDataModel();

	protected override AdManagerRequest CreateLoadRequest()
	{
		return null;
	}

	protected override void ProcessSuccessResponse(AdManagerRequest req)
	{

	}

	protected override void DoUnload()
	{
	}

	protected AdManagerService GetAdManagerService()
	{
		if (m_AdManagerService == null)
		{
			m_AdManagerService = gameObject.AddComponent<TWAdManagerService>();
		}
		
		return m_AdManagerService;
	}

	private IEnumerator DoGetAdsByDeviceID(AdManagerRequest req)
	{
		yield return StartCoroutine(req.Execute(this));
		
		if(req.IsError)
		{
			Debug.Log("[" + Time.time + "] - " + GetType() + "::DoGetAdsByDeviceID() error: " + req.Error);
			m_BannerList.Clear();
			yield break;
		}

		Debug.Log("[" + Time.time + "] - " + GetType() + "::DoGetAdsByDeviceID() ResponseText: " + req.ResponseText);

		m_BannerList = req.BannerAdsList;
		// The integer Random.Range excludes its upper bound, so with 3 banners the start is 0 or
		// 1; with 1 banner it is 0.
		m_BannerIndex = Random.Range(0, m_BannerList.Count-1);
	}
	
	public void GetAdsByDeviceID()
	{
		if (m_BannerList.Count == 0)
		{
			if (!ServiceLocator.Get.GetService<StoreModel>().IsLoaded)
				ServiceLocator.Get.GetService<StoreModel>().Load();
			
			AdManagerRequest req = GetAdManagerService().GetAdsByDeviceID();
			StartCoroutine(DoGetAdsByDeviceID(req));
		}
	}
	
	public AdDataModel GetBannerAd()
	{
		return m_ActiveBanner;
	}

	public void ChangeBanner()
	{
		if (m_BannerList.Count == 0)
		{
			return;
		}

		// The index advances before use, so a start of 1 in a list of 3 shows index 2, then wraps
		// to 0.
		m_BannerIndex++;
		if (m_BannerIndex > m_BannerList.Count-1)
			m_BannerIndex = 0;

		m_ActiveBanner = m_BannerList[m_BannerIndex];

		LoadBanner();
	}
	
	private void LoadBanner()
	{
		StartCoroutine(DoLoadBanner(m_ActiveBanner.AdContent));
	}

	private IEnumerator DoLoadBanner(string adContent)
	{
		Debug.Log("[" + Time.time + "] - " + GetType() + "::DoLoadBanner started. - " + adContent);
		WWW BannerWWW = new WWW(adContent);
		
		yield return BannerWWW;
		
		if (BannerWWW.error != null)
		{
			Debug.Log("[" + Time.time + "] - " + GetType() + "::DoLoadBanner loading thumbnail from url '" + BannerWWW.url + "': '" + BannerWWW.error + "'");
			yield break;
		}
		
		Debug.Log("[" + Time.time + "] - " + GetType() + "::DoLoadBanner finished.");
		
		
		// Listeners receive the downloaded texture; download errors are only logged and dispatch
		// nothing.
		NotificationBus.Get.Dispatch<LLNotifications>(LLNotifications.BANNER_AD_LOADED, BannerWWW.texture);
	}
}
