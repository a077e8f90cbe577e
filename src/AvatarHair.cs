/*
 * A hair instance that shows its colour by shifting material 0's texture to the row for that
 * colour.
 */
using UnityEngine;

public class AvatarHair : MonoBehaviour {
	public AvatarHairType hairType;
	public AvatarBodyType bodyType;
	
	private AvatarHairColor _hairColor;
	
	public AvatarHairColor HairColor {
		get {
			return _hairColor;
		}
		set {
			_hairColor = value;
			SetMaterialTile( 0, 0, (int)HairColor );
		}
	}
	
	/// <summary>
	/// Offset = scale × (column, row). With scale.y at 0.25, a colour value of 3 gives a y offset
	/// of 0.75.
	/// </summary>
	private void SetMaterialTile( int materialIndex, int column, int row ) {
		Material[] materials = renderer.materials;
		materials[materialIndex].mainTextureOffset = new Vector2( 
			materials[materialIndex].mainTextureScale.x * column, 
			materials[materialIndex].mainTextureScale.y * row );
		renderer.materials = materials;
	}
}
