public enum AvatarSkinTone
{
	// colors are uv locations
	Darkest	= 0,
    Darker  = 1,
	Medium	= 2,
    Lighter = 3,
    /// <summary>
    /// Values run from 0 darkest to 4 lightest, in uv order.
    /// </summary>
    Lightest= 4
}
