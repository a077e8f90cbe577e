/// <summary>
/// Item bonus kinds, with None at ordinal 0 and TotalScore at 1.
/// </summary>
public enum ItemBonusType
{
    None,
    TotalScore
}
