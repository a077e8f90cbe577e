/* My Gold Notes Model
 */

public class TWMyGoldNotesModel : GenericTWCurrencyModel<TWGoldNoteService, MyGoldNotesRequest, MyGoldNotesRequest>, MyGoldNotesModel
{
	/// <summary>
	/// A plain stored flag, false until set; this class attaches no behavior to it.
	/// </summary>
	public bool NavEnabledEarnFree { get; set; }
	
	public bool NavEnabledBuy { get; set; }
}
