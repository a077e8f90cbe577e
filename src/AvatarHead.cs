/*
 * Drives an avatar face through texture tiles on three materials. The face row follows skin tone,
 * while the eyes and mouth use skin tone as the column and eye state or mouth shape as the row.
 * Update blinks on its own by toggling the eyes at random intervals.
 */
using UnityEngine;

public class AvatarHead : MonoBehaviour, IView {
	public AvatarHeadType headType;
	public AvatarBodyType bodyType;
	
	public AvatarMouthShape[] closedMouths;
	public AvatarMouthShape[] openMouths;
	
	public float minBlinkFrequency;
	public float maxBlinkFrequency;
	public float minBlinkDuration;
	public float maxBlinkDuration;
	
	public AvatarSkinTone defaultSkinTone;
	public int faceMaterialIndex;
	public int eyesMaterialIndex;
	public int mouthMaterialIndex;
	
	private AvatarSkinTone _skinTone;
	private AvatarEyeState _eyeState;
	private AvatarMouthShape _mouthShape;
	
	private float blinkTime;
	
	public AvatarSkinTone SkinTone {
		get {
			return _skinTone;
		}
		set {
			_skinTone = value;
			
			// All three tiles are redone because the eye and mouth columns depend on skin tone.
			SetMaterialTile( faceMaterialIndex, 0, (int)SkinTone );
			SetMaterialTile( eyesMaterialIndex, (int)SkinTone, (int)_eyeState );
			SetMaterialTile( mouthMaterialIndex, (int)SkinTone, (int)MouthShape );
		}
	}
	
	public bool EyesOpen {
		get {
			return _eyeState != AvatarEyeState.Closed;
		}
		set {
			_eyeState = value ? AvatarEyeState.Open : AvatarEyeState.Closed;
			SetMaterialTile( eyesMaterialIndex, (int)SkinTone, (int)_eyeState );
		}
	}
	
	public AvatarMouthShape MouthShape {
		get {
			return _mouthShape;
		}
		set {
			_mouthShape = value;
			SetMaterialTile( mouthMaterialIndex, (int)SkinTone, (int)MouthShape );
		}
	}
	
	private void Awake() {
		// initialize
		_mouthShape = AvatarMouthShape.Closed;
		_eyeState = AvatarEyeState.Open;
	}

	private void Update() {
		// blinkTime starts at 0, so the first frame closes the eyes. Open spells last between the
		// two frequency bounds and closed spells between the two duration bounds. For example,
		// bounds of 2 and 5 give the next blink 2 to 5 seconds later.
		if( Time.time > blinkTime ) {
			EyesOpen = !EyesOpen;
			
			if( EyesOpen ) {
				float dt = maxBlinkFrequency - minBlinkFrequency;
				blinkTime = Time.time + minBlinkFrequency + dt*Random.value;
			}
			else {
				float dt = maxBlinkDuration - minBlinkDuration;
				blinkTime = Time.time + minBlinkDuration + dt*Random.value;
			}
		}
	}
	
	private void SetMaterialTile( int materialIndex, int column, int row ) {
		Material[] materials = renderer.materials;
		materials[materialIndex].mainTextureOffset = new Vector2( 
			materials[materialIndex].mainTextureScale.x * column, 
			materials[materialIndex].mainTextureScale.y * row );
		renderer.materials = materials;
	}
}
