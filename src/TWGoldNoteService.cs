/// <summary>
/// Builds gold-note credit requests on one endpoint: type "get" reads a user's amount and type
/// "set" sends a quantity. Both parse the reply with MyGoldNotesRequest.
/// </summary>
public class TWGoldNoteService : GoldNoteService
{
	public static string GET_SET_CREDITS = "getSetCredits";	
	
	public override MyGoldNotesRequest RequestMyQty(string uuid)
	{
		TWRequestBuilder b = new TWRequestBuilder(GET_SET_CREDITS)
			.AddParam(TWParam.TYPE, "get")
			.AddParam(TWParam.UUID, uuid);
		
		return new MyGoldNotesRequest(b.Execute());
	}
	
	public override MyGoldNotesRequest AddQty(string uuid, int qty)
	{
		TWRequestBuilder b = new TWRequestBuilder(GET_SET_CREDITS)
			.AddParam(TWParam.TYPE, "set")
			.AddParam(TWParam.CREDIT, qty)
			.AddParam(TWParam.UUID, uuid);
		
		return new MyGoldNotesRequest(b.Execute());		
	}
}
