/*
 * Reads the reply of an account transfer: an error attribute on the response element is recorded
 * as a RESPONSE_ERROR_MESSAGE error holding the server's code, and the trimmed text of the code
 * element becomes Code. TWTransferAccountModel runs it and dispatches either that error, parsed as
 * a number, or Code.
 */
using UnityEngine;

/// <summary>
/// Reply of exportAccount and importAccount: &lt;response success="true"&gt;&lt;code&gt;export
/// code&lt;/code&gt;&lt;/response&gt;, or &lt;response success="false" error="error code"/&gt;.
/// </summary>
public class TransferAccountRequest : TWMonoXmlServiceRequest
{
	private const string ELEM_RESPONSE = "response";
	private const string ATTR_ERROR = "error";
	private const string ELEM_CODE = "code";

	private string m_code;

	public TransferAccountRequest(ServiceRequestContent req) : base(req)
	{
	}

	public string Code
	{
		get { return m_code; }
	}

	protected override void ReqOnStartElement(string name, Mono.Xml.SmallXmlParser.IAttrList attrs)
	{
		base.ReqOnStartElement(name, attrs);

		if (name == ELEM_RESPONSE)
		{
			for (int i = 0, n = attrs.Length; i < n; i++)
			{
				if (attrs.GetName(i) == ATTR_ERROR)
				{
					SetError(attrs.GetValue(i), ErrorType.RESPONSE_ERROR_MESSAGE);
				}
			}
		}
	}

	protected override void ReqOnEndElement(string name)
	{
		base.ReqOnEndElement(name);

		if (name == ELEM_CODE)
		{
			// Trimmed because OnChars collects every character inside the element, whitespace
			// included.
			m_code = GetElementContent().Trim();
		}
	}
}
