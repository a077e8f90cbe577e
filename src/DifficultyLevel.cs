/// <summary>
/// Four difficulty tiers, with Easy at ordinal 0 through Expert at 3.
/// </summary>
public enum DifficultyLevel
{
    Easy,
    Medium,
    Hard,
    Expert
}
