using System.Collections;

using UnityEngine;

/// <summary>
/// Request content fetched by the engine's WWW, which starts loading when it is made.
/// </summary>
public class WWWServiceRequestContent : ServiceRequestContent
{
	private WWW m_www;

	public WWWServiceRequestContent(WWW www)
	{
		m_www = www;
	}

	public string url
	{
		get { return m_www.url; }
	}

	public string text
	{
		get { return m_www.text; }
	}

	public string error
	{
		get { return m_www.error; }
	}

	public IEnumerator WaitForContent()
	{
		yield return m_www;
	}
}
