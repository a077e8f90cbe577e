// Stand-in for the game's Android bridge to the offer-wall plug-in. There is no device here: it logs
// each call.
using UnityEngine;

public class NativeAndroidTapjoyFacade : TapjoyFacade {
	public static void SetTapJoyKeys(string appId, string secretKey) {
		Debug.Log("NativeAndroidTapjoyFacade.SetTapJoyKeys " + appId);
	}

	public void Init() {
		Debug.Log("NativeAndroidTapjoyFacade.Init");
	}

	public void ShowFeaturedApp() {
		Debug.Log("NativeAndroidTapjoyFacade.ShowFeaturedApp");
	}

	public void ShowOffers() {
		Debug.Log("NativeAndroidTapjoyFacade.ShowOffers");
	}

	public void ActionComplete(string actionId) {
		Debug.Log("NativeAndroidTapjoyFacade.ActionComplete " + actionId);
	}
}
