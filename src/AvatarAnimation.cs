/// <summary>
/// Avatar animation clips with explicit sequential values from Idle 0 to 12.
/// </summary>
public enum AvatarAnimation
{
	Idle				= 0,
	Clap				= 1,
	PointLeft			= 2,
	FistPump			= 3,
	LeanBack			= 4,
	HeadBang			= 5,
	FingerSnap			= 6,
	Yes					= 7,
	LeftFistThrow		= 8,
	RightFistThrow		= 9,
	DoubleFistPump		= 10,
	AssWagAndPoint		= 11,
	StevieWonder		= 12,
}
