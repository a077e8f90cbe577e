public enum AvatarHairColor
{
	// colors are uv locations
	Red     = 0,
	Blonde  = 1,
	Brown   = 2,
	Black   = 3,
	
	/// <summary>
	/// None is -1, outside the uv range 0 to 3.
	/// </summary>
	None 	= -1,
}
