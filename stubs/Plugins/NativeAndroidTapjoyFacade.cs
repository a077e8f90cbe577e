// Stand-in for the game's Android bridge to the offer-wall plug-in. There is no device here: it keeps
// the keys set on it and logs each call.
using UnityEngine;

public class NativeAndroidTapjoyFacade : TapjoyFacade {
	public static string AppId { get; private set; }
	public static string SecretKey { get; private set; }

	public static void SetTapJoyKeys(string appId, string secretKey) {
		AppId = appId;
		SecretKey = secretKey;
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
