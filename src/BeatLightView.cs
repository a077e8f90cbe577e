/*
 * Shows one light can. LightOn picks the cone texture row and the can's on or off texture half,
 * and Animating runs or stops the swing animation.
 */
using UnityEngine;

public class BeatLightView : MonoBehaviour {
	public BeatType beatType;
	public Vector3 stationaryLightCanRotation;
	public Animation lightCanAnimation;
	public MeshRenderer lightCanRenderer;
	public int lightConeMaterialIndex;

	private bool _lightOn;
	public bool LightOn {
		get {
			return _lightOn;
		}
		set {
			_lightOn = value;
			// The cone row is the beat type value when on and BeatType.Off when off. The can's
			// texture sits at y offset 0 when on and 0.5 when off.
			SetLightConeTextureOffset((int)(LightOn ? beatType : BeatType.Off));
			lightCanRenderer.material.mainTextureOffset = new Vector2(0f, LightOn ? 0 : 0.5f);
			
			if( !LightOn ) {
				Animating = false;
			}
			else if( transform.localRotation != new Quaternion { eulerAngles = stationaryLightCanRotation } ) {
				lightCanRenderer.transform.localRotation = new Quaternion { eulerAngles = stationaryLightCanRotation };
			}
		}
	}

	private bool _animating;
	public bool Animating {
		get {
			return _animating;
		}
		set {
			_animating = value;
			if( Animating != lightCanAnimation.isPlaying ) {
				if( Animating ) {
					lightCanAnimation.Play();
					// Each state starts at a random point, so lights switched on together do not
					// swing in step.
					foreach( AnimationState a in lightCanAnimation ) {
						a.normalizedTime = Random.value;
					}
				}
				else {
					lightCanAnimation.Stop();
					// Stopping leaves the can at the pose reached, so it is reset to the
					// stationary rotation.
					lightCanRenderer.transform.localRotation = new Quaternion { eulerAngles = stationaryLightCanRotation };
				}
			}
		}
	}

	private float textureScaleY;
	
	private void Awake() {
		// This scale must be cached before LightOn is first set; for example, 0.25 with row 2
		// gives an offset of 0.5.
		textureScaleY = lightCanRenderer.materials[lightConeMaterialIndex].mainTextureScale.y;
		lightCanRenderer.transform.localRotation = new Quaternion{ eulerAngles = stationaryLightCanRotation };
		LightOn = false;
		Animating = false;
	}
	
	private void SetLightConeTextureOffset(int i) {
		Material[] materials = lightCanRenderer.materials;
		materials[lightConeMaterialIndex].mainTextureOffset = new Vector2(0f, i*textureScaleY);
		lightCanRenderer.materials = materials;
	}
}
