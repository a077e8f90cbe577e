/// <summary>
/// Whether a chase bar tab sits above or below.
/// </summary>
public enum ChaseBarTabOrientation
{
	Above,
	Below
}
