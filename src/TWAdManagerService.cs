/*
 * Builds the ad request by executing the named ad endpoint without parameters and wrapping the
 * response.
 */
using UnityEngine;

public class TWAdManagerService : AdManagerService
{
	public static string AD_MANAGER_GET_DEVICE = "getAdsXML";

	public override AdManagerRequest GetAdsByDeviceID()
	{
		var req = new TWRequestBuilder(AD_MANAGER_GET_DEVICE);
		return new AdManagerRequest(req.Execute());
	}

}
