/// <summary>
/// Interstitial ad service that requests ads, shows them, and checks whether one is loaded.
/// </summary>
public interface MopubService
{
	void RequestInterstitalAd();
	void ShowInterstitalAd();
	bool IsAdLoaded();
}
