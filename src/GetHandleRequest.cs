/*
 * Parses the XML reply to a handle lookup. The response element's attributes give a success flag
 * and an optional error, and the text of a handle element becomes the handle. The parser invokes
 * these callbacks as each element opens and closes.
 */
using UnityEngine;

public class GetHandleRequest : TWMonoXmlServiceRequest 
{
	private const string ELEM_RESPONSE = "response";
	private const string ATTR_SUCCESS = "success";
	private const string ATTR_ERROR = "error";
	private const string ELEM_HANDLE = "handle"; 
	
	private bool m_success;
	private string m_handle;

	public GetHandleRequest(ServiceRequestContent req) : base(req)
	{
		
	}
	
	public bool Success
	{
		get { return m_success; }
	}
	
	public string Handle
	{
		get { return m_handle; }
	}
	
	protected override void ReqOnStartElement(string name, Mono.Xml.SmallXmlParser.IAttrList attrs)
	{
		base.ReqOnStartElement(name, attrs);		
		
		if (name == ELEM_RESPONSE)
		{
			for (int i = 0, n = attrs.Length; i < n; i++) 
			{
				// Attributes other than success and error are ignored.
				string attrName = attrs.GetName(i);
				if (attrName == ATTR_SUCCESS)
				{
					m_success = TWUtils.ParseBool(attrs.GetValue(i), false);	
				}
				else if (attrName == ATTR_ERROR)
				{
					SetError(attrs.GetValue(i), ErrorType.RESPONSE_ERROR_MESSAGE);	
				}
			}			
		}
	}

	protected override void ReqOnEndElement(string name)
	{
		base.ReqOnEndElement(name);		
		
		if (name == ELEM_HANDLE)
		{
			m_handle = GetElementContent();
			// Null content stays null; otherwise surrounding whitespace is trimmed, so "\n  bob
			// \n" becomes "bob".
			if (m_handle != null)
			{
				m_handle = m_handle.Trim();
			}
		}
	}
}
