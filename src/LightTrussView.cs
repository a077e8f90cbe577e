/*
 * Switches the truss's beat lights between normal and rock-out display, and toggles the sparks
 * object along with rock-out.
 */
using UnityEngine;

public class LightTrussView : MonoBehaviour {
	public BeatLightView[] beatLights;
	public GameObject legendSparks;

	private bool _rockOut;
	public bool RockOut {
		get {
			return _rockOut;
		}
		set {
			// The setter does nothing unless the value changes.
			if( _rockOut != value ) {
				_rockOut = value;

				foreach( BeatLightView beatLight in beatLights ) {
					// The lights stay visible outside rock-out only in Beat song mode.
					beatLight.gameObject.SetActiveRecursively( RockOut || GameModel.SongModel.SongMode == SongMode.Beat );
					beatLight.LightOn = RockOut;
					beatLight.Animating = RockOut;
				}
				
				legendSparks.SetActiveRecursively( RockOut );
			}
		}
	}

	private bool _active;
	public bool Active {
		get {
			return _active;
		}
		set {
			_active = value;
			
			// Unlike RockOut, this applies on every set and leaves each light's on and animating
			// state alone.
			foreach( BeatLightView beatLight in beatLights ) {
				beatLight.gameObject.SetActiveRecursively( Active );
			}
		}
	}

	private void Awake() {
		legendSparks.SetActiveRecursively( false );
	}
	
	private GameModel GameModel {
		get {
			return ServiceManager.GetService<GameModelService>().GameModel;
		}
	}
}
