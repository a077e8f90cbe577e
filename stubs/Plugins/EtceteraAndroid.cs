// Stand-in for the Android utility plug-in (mail composer, review prompt). There is no device here:
// each call is logged and does nothing else.
using UnityEngine;

public static class EtceteraAndroid {
	public static void showEmailComposer(string toAddress, string subject, string body, bool isHTML) {
		Debug.Log("EtceteraAndroid.showEmailComposer to=" + toAddress + " subject=" + subject + " body=" + body);
	}

	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, string packageName) {
		Debug.Log("EtceteraAndroid.askForReview " + title + " (" + packageName + ")");
	}
}
