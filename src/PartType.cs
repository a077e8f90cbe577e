/// <summary>
/// Part kinds, with Tap at ordinal 0 and Swipe at 1.
/// </summary>
public enum PartType { Tap, Swipe }
