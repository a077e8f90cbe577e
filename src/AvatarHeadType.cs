/// <summary>
/// Head shapes; values 0 to 2 are male and 3 to 5 female.
/// </summary>
public enum AvatarHeadType
{
	MaleA	= 0,
	MaleB	= 1,
	MaleC	= 2,
	FemaleA	= 3,
	FemaleB	= 4,
	FemaleC	= 5
}
