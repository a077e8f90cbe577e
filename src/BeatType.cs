/// <summary>
/// Beat kinds A through F plus Off, with implicit values 0 to 6.
/// </summary>
public enum BeatType 
{
	A,
	B,
	C,
	D,
	E,
	F,
	Off
}
