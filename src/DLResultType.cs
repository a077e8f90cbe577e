/// <summary>
/// Result grades, with INACTIVE at ordinal 0 and PERFECT through FAIL at 1 to 4.
/// </summary>
public enum DLResultType
{
	INACTIVE,
	PERFECT,
	GOOD,
	OK,
	FAIL
}
