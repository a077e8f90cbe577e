/// <summary>
/// Co-loadable model that fetches ads by device ID and supplies the current banner ad.
/// </summary>
public interface AdManagerModel : CoLoadableModel
{
	void GetAdsByDeviceID();
	
	AdDataModel GetBannerAd();
    void ChangeBanner();
}
