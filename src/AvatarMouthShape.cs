public enum AvatarMouthShape 
{
	// mouth shapes are based on uv locations
	Ah		= 0,
	Ei		= 1,
	Ee		= 2,
	Oh		= 3,
	Smile	= 4,
	/// <summary>
	/// Closed is 5, the last uv slot. New shapes go after it.
	/// </summary>
	Closed	= 5
}
