/// <summary>
/// Lists five venues; the night settings are separate values rather than flags.
/// </summary>
public enum Venue {
    Club,
    Amphitheater,
    Stadium,
    LateNight,
    AmphitheaterNight
}
