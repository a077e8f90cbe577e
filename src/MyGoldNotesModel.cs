/// <summary>
/// Currency model that adds settable flags for earn-free and buy navigation.
/// </summary>
public interface MyGoldNotesModel : MyCurrencyModel
{
    bool NavEnabledEarnFree { get; set; }
    bool NavEnabledBuy { get; set; }
}
