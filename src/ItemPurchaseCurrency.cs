/// <summary>
/// Purchase currency, with GoldNotes at ordinal 0 and SilverStars at 1.
/// </summary>
public enum  ItemPurchaseCurrency
{
    GoldNotes,
    SilverStars
}
