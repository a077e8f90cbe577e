/*
 * Builds the avatar body rig: it swaps in head and hair instances, applies skin-tone texture tiles
 * and keeps a table from AvatarAnimation values to clip mappings. Awake fills that table from the
 * mapping components on the same object and registers their clips with the legacy Animation
 * component. PlayAnimation starts only the first clip, and AvatarView chains the rest as each clip
 * finishes. Setting SkinTone or MouthOpen passes the change to the head, so a head must be set
 * first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AvatarBody : MonoBehaviour, IView {
	private const string BipHeadBonePath = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head";

	public AvatarBodyType bodyType;
	public int neckAndHandsMaterialIndex;
	public int torsoMaterialIndex;
	public int legsMaterialIndex;
	public int shoesMaterialIndex;
	public Renderer m_skinRenderer;

	private AvatarSkinTone _skinTone;

	private Transform m_center;

	private AvatarHead _head;
	private AvatarHair _hair;

	private bool _mouthOpen;

	private Dictionary<AvatarAnimation, AvatarAnimationMapping> avatarAnimationMappings;
	private AnimationController m_animationController;


	public AvatarSkinTone SkinTone {
		get {
			return _skinTone;
		}
		set {
			_skinTone = value;

			// Materials 0 to 3 each get column 0 and the row given by the skin tone value.
			for( int i=0; i<4; i++ ) {
				SetMaterialTile( i, 0, (int)SkinTone );
			}

			Head.SkinTone = SkinTone;
		}
	}
	
	public Transform Center {
		get {
			if( m_center == null ) {
				// Cuts the head path just after the first "Spine/" and drops the slash, giving
				// "Bip01/Bip01 Pelvis/Bip01 Spine". A failed Find leaves the cache null, so the
				// search repeats on the next call.
				string path = BipHeadBonePath.Substring( 0, BipHeadBonePath.IndexOf( "Spine/" )+"Spine/".Length-1 );
				Debug.Log( "["+Time.time+"] Center bonepath='"+path+"'" );
				m_center = transform.Find( path );
			}
			return m_center;
		}
	}
	
	public AvatarHead Head {
		get {
			return _head;
		}
		set {
			// The assigned head is a template. Any previous instance is destroyed at once, and a
			// fresh copy is attached to the head bone with its position matched and unit scale, so
			// the bone path must exist.
			if (_head != null) {
				DestroyImmediate (_head.gameObject);
				_head = null;
			}
			
			_head = (AvatarHead)Instantiate (value);

			
			Transform parentTransform = transform.Find (BipHeadBonePath);
			_head.transform.parent = parentTransform;
			_head.transform.position = parentTransform.position;
			_head.transform.localScale = Vector3.one;
		}
	}
	
	public AvatarHair Hair {
		get {
			return _hair;
		}
		set {
			// Unlike Head, null is accepted here; the old instance is removed and the body is left
			// without hair.
			ClearHair();

			if ( value != null ) {
				_hair = (AvatarHair)Instantiate(value);

				Transform parentTransform = transform.Find(BipHeadBonePath);
				_hair.transform.parent = parentTransform;
				_hair.transform.position = parentTransform.position;
				_hair.transform.localScale = Vector3.one;
			}
		}
	}
	
	public void ClearHair() {
		if( _hair != null ) {
			DestroyImmediate(_hair.gameObject);
			_hair = null;
		}
	}

	public bool MouthOpen {
		get {
			return _mouthOpen;
		}
		set {
			// A new shape is picked only on a change. Random.value can be 1, so the clamp keeps
			// the index in range: with three shapes, 3 × 1 floors to 3 and is clamped to 2.
			if( _mouthOpen != value ) {
				_mouthOpen = value;

				AvatarMouthShape[] mouths = MouthOpen ? Head.openMouths : Head.closedMouths;
				Head.MouthShape = mouths[Mathf.Clamp(Mathf.FloorToInt(mouths.Length*Random.value), 0, mouths.Length-1)];
			}
		}
	}

	public ICollection<AvatarAnimationMapping> AvatarAnimationMappings {
		get {
			return avatarAnimationMappings.Values;
		}
	}

	public int GetMaterialIndexForTextureArea( AvatarTextureArea textureArea ) {
		switch( textureArea ) {
		case AvatarTextureArea.NeckHands:
			return neckAndHandsMaterialIndex;
			
		case AvatarTextureArea.Torso:
			return torsoMaterialIndex;
			
		case AvatarTextureArea.Legs:
			return legsMaterialIndex;

		case AvatarTextureArea.Shoes:
			return shoesMaterialIndex;

		default:
			return -1;
		}
	}


	public void PlayAnimation( AvatarAnimation animation ) {
		if( !avatarAnimationMappings.ContainsKey( animation ) ) {
			Debug.LogError( string.Format( "Missing animation mapping for '{0}'!", animation ) );
			return;
		}
		
		AvatarAnimationMapping mapping = avatarAnimationMappings[animation];
		
		// A one-shot mapping plays its main clip. Otherwise only the intro starts here, and
		// AvatarView.OnAnimationFinished chains the main and outro clips.
		if( mapping.OneShot ) {
			if( mapping.mainClip != null ) {
				string animationName = mapping.mainClip.name;
				AnimController.Play( animationName );
			}
		}
		else {
			if( mapping.inClip != null ) {
				string animationName = mapping.inClip.name;
				AnimController.Play( animationName );
			}
		}
	}

	public void PlayAnimation( string animation, float speed, bool crossFade ) {
		AnimController.Play(animation, speed, crossFade);
	}

	public void PauseAnimation() {
		AnimController.Pause();
	}

	public void ResumeAnimation() {
		AnimController.Resume();
	}

	public AnimationController AnimController {
		get {
			if( m_animationController == null ) {
				m_animationController = GetComponent<AnimationController>();
			}
			return m_animationController;
		}
	}

	public Renderer SkinRenderer {
		get {
			if( m_skinRenderer == null ) {
				m_skinRenderer = GetComponentInChildren<Renderer>();
			}
			return m_skinRenderer;
		}
	}

	private void Awake() {
		AvatarAnimationMapping[] mappings = GetComponents<AvatarAnimationMapping>();
		avatarAnimationMappings = new Dictionary<AvatarAnimation, AvatarAnimationMapping>(mappings.Length);
		foreach( AvatarAnimationMapping mapping in mappings ) {
			// The first mapping for a value wins. Later duplicates are logged and skipped, and
			// their clips are skipped too.
			if( avatarAnimationMappings.ContainsKey( mapping.AvatarAnimation ) ) {
				Debug.LogError( string.Format( "Found duplicate mapping for '{0}' in '{1}'. Only one mapping per AvatarAnimation is allowed.", mapping.AvatarAnimation, name ) );
			}
			else {
				avatarAnimationMappings.Add( mapping.AvatarAnimation, mapping );
				// hack to "deduplicate" the animation clips

				foreach( AnimationClip anim in new AnimationClip[]{mapping.inClip, mapping.mainClip, mapping.outClip} ) {
					// Clips are keyed by name, so a clip that several mappings share, or that the
					// Animation component already holds, is added once.
					if( anim != null && animation.GetClip(anim.name) == null ) {
						animation.AddClip(anim, anim.name);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Moves one material's texture to a grid cell using offset = scale × (column, row). For
	/// example, scale (0.25, 0.25) with column 0 and row 2 gives (0, 0.5). The edited array is
	/// assigned back so the renderer uses the change.
	/// </summary>
	private void SetMaterialTile( int materialIndex, int column, int row ) {
		Material[] materials = SkinRenderer.materials;
		materials[materialIndex].mainTextureOffset = new Vector2( 
			materials[materialIndex].mainTextureScale.x * column, 
			materials[materialIndex].mainTextureScale.y * row );
		SkinRenderer.materials = materials;
	}
}
