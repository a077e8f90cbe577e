using System;
using System.IO;
using System.Text;

using Mono.Xml;

using UnityEngine;

/// <summary>
/// A service request whose XML reply the subclass reads element by element through
/// ReqOnStartElement and ReqOnEndElement; a reply that does not parse sets INVALID_RESPONSE.
/// </summary>
public abstract class TWMonoXmlServiceRequest : ServiceRequest, SmallXmlParser.IContentHandler
{
	private StringBuilder m_content = new StringBuilder();

	protected TWMonoXmlServiceRequest(ServiceRequestContent req) : base(req)
	{
	}

	protected override void HandleResponse(ServiceRequestContent req)
	{
		try
		{
			new SmallXmlParser().Parse(new StringReader(req.text.Trim()), this);
		}
		catch (Exception e)
		{
			string errorString = "Error parsing response. Request url=" + Url + ", response=" + ResponseText + ", error=" + e.Message;
			SetError(errorString, ErrorType.INVALID_RESPONSE);
			Debug.LogError(errorString);
		}
	}

	protected virtual void ReqOnStartElement(string name, SmallXmlParser.IAttrList attrs)
	{
	}

	protected virtual void ReqOnEndElement(string name)
	{
	}

	/// <summary>
	/// The text read since the latest start tag.
	/// </summary>
	protected string GetElementContent()
	{
		return m_content.ToString();
	}

	public void OnStartParsing(SmallXmlParser parser)
	{
	}

	public void OnEndParsing(SmallXmlParser parser)
	{
	}

	public void OnStartElement(string name, SmallXmlParser.IAttrList attrs)
	{
		m_content.Length = 0;
		ReqOnStartElement(name, attrs);
	}

	public void OnEndElement(string name)
	{
		ReqOnEndElement(name);
	}

	public void OnProcessingInstruction(string name, string text)
	{
	}

	public void OnChars(string text)
	{
		m_content.Append(text);
	}

	public void OnIgnorableWhitespace(string text)
	{
	}
}
