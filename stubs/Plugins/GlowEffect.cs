// Stand-in for the glow image effect script on the game's cameras. Nothing is drawn: it keeps its
// intensity and logs when it is switched on or off.
using UnityEngine;

public class GlowEffect : MonoBehaviour {
	public float glowIntensity;

	void OnEnable() {
		Debug.Log("GlowEffect on");
	}

	void OnDisable() {
		Debug.Log("GlowEffect off");
	}
}
