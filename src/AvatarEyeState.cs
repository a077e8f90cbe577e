/// <summary>
/// Eye states backed by int, with Closed as 0 and Open as 1.
/// </summary>
public enum AvatarEyeState : int
{
                  
	Open  = 1,
	Closed = 0,
}
