/// <summary>
/// Silver star balance; the twin of MyGoldNotesModel.
/// </summary>
public interface MySilverStarsModel : MyCurrencyModel
{
}
