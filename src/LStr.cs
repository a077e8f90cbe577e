/// <summary>
/// Gives global access to localized strings. Get looks up a tag through a lazily created shared
/// instance, which fetches the localization service from the service locator on first use and
/// caches it. The static fields are the lookup tags, and RegionTypeDisplayName maps region types to
/// fixed English labels.
/// </summary>
public class LStr 
{
	private static LStr INSTANCE;
	
	private LocalizationService m_localizationService = null;
	
	public static string MUSIC_STORE_NO_INTERNET_ALERT_TITLE = "MSNoInternetConnectionAlertTitle";
	public static string MUSIC_STORE_NO_INTERNET_ALERT_MSG = "MSNoInternetConnectionAlertMessage";
		
	public static string PURCHASE_FAILED_NO_INTERNET_ALERT_TITLE = "MSNoInternetConnectionPurchaseAlertTitle";
	public static string PURCHASE_FAILED_NO_INTERNET_ALERT_MSG = "MSNoInternetConnectionPurchaseAlertMessage";
	
	public static string FREE_DOWNLOAD_FAILED_NO_INTERNET_ALERT_TITLE = "FSNoInternetConnectionDownloadAlertTitle";
	public static string FREE_DOWNLOAD_FAILED_NO_INTERNET_ALERT_MSG = "FSNoInternetConnectionDownloadAlertMessage";
	
	public static string LIBRARY_DOWNLOAD_FAILED_NO_INTERNET_ALERT_TITLE = "LMNoInternetConnectionDownloadAlertTitle";
	public static string LIBRARY_DOWNLOAD_FAILED_NO_INTERNET_ALERT_MSG = "LMNoInternetConnectionDownloadAlertMessage";	
	
	public static string ALERT_OK = "alertOK";
	public static string ALERT_CANCEL = "alertCancel";
	

	// Takes a region type (global|country|region|city) and translates it into 'friendly' text to be displayed.	
	public static string RegionTypeDisplayName(string regionType)
	{
		// Comparison is by string value, so a null or unknown type such as "planet" returns
		// "Location". These labels are not looked up through the localization service.
		if (regionType == RegionType.GLOBAL)
		{
			return "Global";
		}
		else if (regionType == RegionType.COUNTRY)
		{
			return "Country";
		}
		else if (regionType == RegionType.REGION)
		{
			return "State";
		}
		else if (regionType == RegionType.CITY)
		{
			return "City";
		}
		else 
		{	
			return "Location";
		}
	}
	
	public static string Get(string tag)
	{
		return Instance.GetStr(tag);
	}
	
	public static LStr Instance
	{
		get
		{
			if (INSTANCE == null)
			{
				INSTANCE = new LStr();
			}
			return INSTANCE;
		}
	}
	
	public string GetStr(string tag)
	{
		// The service is fetched on the first lookup rather than at construction, so the instance
		// can exist before the service is registered. After that the cached service is reused.
		if (m_localizationService == null)
		{
			m_localizationService = ServiceLocator.Get.GetService<LocalizationService>();	
		}
		
		return m_localizationService.GetString(tag);
	}
}
