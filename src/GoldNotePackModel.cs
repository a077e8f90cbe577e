/// <summary>
/// Pack model with a note quantity, message, float price and separate item ids.
/// </summary>
public interface GoldNotePackModel : Model
{
	int GoldNoteQty { get; }
	string Message { get; }
	float Price { get; }
	string PackItemId { get; }
	string PackItemIdIOS { get; }
}
