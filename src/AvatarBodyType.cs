/// <summary>
/// Avatar body types, Male as 0 and Female as 1.
/// </summary>
public enum AvatarBodyType
{
	Male	= 0,
	Female	= 1
}
