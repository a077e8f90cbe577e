// Stand-in for the game's Android bridge to the interstitial-ad plug-in. There is no device here: it
// logs each call, and an ad is never loaded.
using UnityEngine;

public class AndroidMopubService : MopubService {
	public static void SetAPID(string adUnitId) {
		Debug.Log("AndroidMopubService.SetAPID " + adUnitId);
	}

	public void RequestInterstitalAd() {
		Debug.Log("AndroidMopubService.RequestInterstitalAd");
	}

	public void ShowInterstitalAd() {
		Debug.Log("AndroidMopubService.ShowInterstitalAd");
	}

	public bool IsAdLoaded() {
		return false;
	}
}
