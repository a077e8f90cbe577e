/// <summary>
/// Multiplier steps None through X12 at ordinals 0 to 5, so X2 has ordinal 1, not 2.
/// </summary>
public enum MultiplierValue {
	None,
	X2,
	X4,
	X6,
	X8,
	X12
}
