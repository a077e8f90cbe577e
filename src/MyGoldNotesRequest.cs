/// <summary>
/// Parses the credit reply for both reading and adding gold notes. An error attribute on the credit
/// element is recorded as a response error, and the element's text is parsed as the quantity. Text
/// that is not an integer leaves Qty at 0 and sets an invalid-response error, unless an error was
/// already recorded.
/// </summary>
public class MyGoldNotesRequest : TWMonoXmlServiceRequest, AddCurrencyRequest, GetCurrencyRequest
{
	private static string ELEM_CREDIT = "credit";
	private static string ATTR_ERROR = "error";

	private int m_qty;

	public MyGoldNotesRequest(ServiceRequestContent req) : base(req)
	{
		
	}

	public int Qty
	{
		get
		{
			return m_qty;
		}
	}
	
	protected override void ReqOnStartElement(string name, Mono.Xml.SmallXmlParser.IAttrList attrs)
	{
		base.ReqOnStartElement(name, attrs);
		
		if (name == ELEM_CREDIT)
		{
			string error = attrs.GetValue(ATTR_ERROR);
			if (error != null)
			{
				SetError(error, ErrorType.RESPONSE_ERROR_MESSAGE);	
			}
		}
	}
	
	protected override void ReqOnEndElement(string name)
	{
		base.ReqOnEndElement(name);
		
		if (name == ELEM_CREDIT)
		{
			if (!int.TryParse(GetElementContent(), out m_qty))
			{
				if (Error == null)
				{
					SetError("Unable to parse gold notes qty from response: " + this.Request.text, ErrorType.INVALID_RESPONSE);	
				}
			}
		}
	}
}
