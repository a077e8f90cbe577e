/*
 * Parses the XML reply to a handle change by reading only the response element's attributes. The
 * success attribute becomes the Success flag and the error attribute is recorded as a response
 * error message. All other attributes and elements are ignored.
 */
using UnityEngine;

public class SetHandleRequest : TWMonoXmlServiceRequest 
{
	private const string ELEM_RESPONSE = "response";
	private const string ATTR_SUCCESS = "success";
	private const string ATTR_ERROR = "error";
	
	private bool m_success;

	public SetHandleRequest(ServiceRequestContent req) : base(req)
	{
		
	}
	
	public bool Success
	{
		get { return m_success; }
	}
	
	
	protected override void ReqOnStartElement(string name, Mono.Xml.SmallXmlParser.IAttrList attrs)
	{
		base.ReqOnStartElement(name, attrs);
		
		if (name == ELEM_RESPONSE)
		{
			for (int i = 0, n = attrs.Length; i < n; i++) 
			{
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

}
