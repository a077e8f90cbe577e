/// <summary>
/// Hair styles; values 0 to 2 are male and 3 to 5 female.
/// </summary>
public enum AvatarHairType
{
	MaleBald 	= 0,
	MaleLong 	= 1,
	MaleShort 	= 2,
	FemaleLong 	= 3,
	FemaleMedium = 4,
	FemaleShort = 5
}
