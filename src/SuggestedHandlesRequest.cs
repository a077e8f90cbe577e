/*
 * Collects the text of every suggested_handle element into a list, in document order. The list
 * starts empty, so a reply with no suggestions gives an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

public class SuggestedHandlesRequest : TWMonoXmlServiceRequest 
{
	private const string ELEM_SUGGESTED_HANDLE = "suggested_handle";
	
	private List<string> m_suggestedHandles = new List<string>();

	public SuggestedHandlesRequest(ServiceRequestContent req) : base(req)
	{
		m_suggestedHandles = new List<string>();
	}
	
	public List<string> SuggestedHandles
	{
		get { return m_suggestedHandles; }
	}
	
	protected override void ReqOnEndElement(string name)
	{
		base.ReqOnEndElement(name);		
		
		if (name == ELEM_SUGGESTED_HANDLE)
		{
			m_suggestedHandles.Add(GetElementContent());
		}
	}
}
