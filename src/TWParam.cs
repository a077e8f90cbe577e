/// <summary>
/// Wire names of the parameters sent with service requests.
/// </summary>
public static class TWParam
{
	/// <summary>
	/// Each value is a query-string key passed to TWRequestBuilder.AddParam, which escapes it.
	/// TWTransferAccountModel sends UUID with every transfer, while the import code goes under a
	/// literal "code" key.
	/// </summary>
	public const string UUID = "uuid";
	public const string SONG_ID = "song_id";
	public const string PACK_ID = "pack_id";
	public const string TYPE = "type";
	public const string CHART = "chart";
	public const string LOCALE = "locale";
	public const string HANDLE = "handle";
	public const string SIGNED_DATA = "signed_data";
	public const string SIGNATURE = "signature";
	public const string TOP = "top";
	public const string START = "start";
	public const string LIMIT = "limit";
	public const string SCORE = "score";
	public const string VALUE = "value";
	public const string CREDIT = "credit";
}
