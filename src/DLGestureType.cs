/// <summary>
/// Kinds of gesture: tap, swipe or hold.
/// </summary>
public enum DLGestureType
{
    TAP,
    SWIPE,
    HOLD
}
