/// <summary>
/// Function turning a real percent-off value into a float score modifier.
/// </summary>
public delegate float DLGestureScoreModifier(float realPctOff);
