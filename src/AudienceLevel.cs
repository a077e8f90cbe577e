/// <summary>
/// Crowd density levels; denser crowds carry smaller values, from Sparse 4 down to 1.
/// </summary>
public enum AudienceLevel
{
	Sparse 				= 4,
	Medium 				= 3,
	Dense 				= 2,
	HelpICantBreath 	= 1
}
