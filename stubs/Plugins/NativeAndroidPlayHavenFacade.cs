// Stand-in for the Android bridge to the cross-promotion plug-in behind the PlayHavenService
// interface. There is no device here: it logs each call.
using UnityEngine;

public class NativeAndroidPlayHavenFacade : PlayHavenService {
	public void Init() {
		Debug.Log("NativeAndroidPlayHavenFacade.Init");
	}

	public void MoreGames() {
		Debug.Log("NativeAndroidPlayHavenFacade.MoreGames");
	}
}
