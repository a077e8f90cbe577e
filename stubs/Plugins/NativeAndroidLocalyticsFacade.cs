// Stand-in for the game's Android bridge to the analytics plug-in. There is no device here: it logs
// each call.
using System.Collections.Generic;
using UnityEngine;

public class NativeAndroidLocalyticsFacade : LocalyticsFacade {
	public static void SetLocalyticsKey(string appKey) {
		Debug.Log("NativeAndroidLocalyticsFacade.SetLocalyticsKey " + appKey);
	}

	public void StartSession() {
		Debug.Log("NativeAndroidLocalyticsFacade.StartSession");
	}

	public void TagEvent(string eventName) {
		Debug.Log("NativeAndroidLocalyticsFacade.TagEvent " + eventName);
	}

	public void TagEventWithAttributes(string eventName, Dictionary<string, string> parameters) {
		Debug.Log("NativeAndroidLocalyticsFacade.TagEventWithAttributes " + eventName);
	}

	public void TagScreen(string screenName) {
		Debug.Log("NativeAndroidLocalyticsFacade.TagScreen " + screenName);
	}
}
