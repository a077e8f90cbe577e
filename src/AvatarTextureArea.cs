/// <summary>
/// Texture regions of an avatar, with None as -1 for no area.
/// </summary>
public enum AvatarTextureArea
{
	None 	= -1,
	Torso	= 0,
	NeckHands = 1,
	Legs	= 2,
	Shoes	= 3
}
