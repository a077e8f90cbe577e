/// <summary>
/// Builds avatar store requests by action name, adding the account UUID and, for purchases, the
/// pack id. It passes the executed builder's result to a typed request object, which callers then
/// run as a coroutine.
/// </summary>
public class TWItemStoreService : ItemStoreService
{
	private const string GET_AVATAR_STORE = "getAvatarStore";
	
	private const string PURCHASE_AVATAR_PACK = "purchaseAvatarPack";

	public TWItemStoreService()
	{

	}

	public override GetAvatarStoreRequest GetAvatarStore(string uuid)
	{
		var request = new TWRequestBuilder(GET_AVATAR_STORE);
		request = request.AddParam(TWParam.UUID, uuid);
        return new GetAvatarStoreRequest(request.Execute());
	}
	
	
	public override PurchaseAvatarPackRequest PurchaseAvatarPack(string uuid, int packId)
	{
		var request = new TWRequestBuilder(PURCHASE_AVATAR_PACK);
		request = request.AddParam(TWParam.UUID, uuid);
		request = request.AddParam(TWParam.PACK_ID, packId);
        return new PurchaseAvatarPackRequest(request.Execute());
	}
}
