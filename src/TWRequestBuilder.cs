using System;
using System.Text;

using UnityEngine;

/// <summary>
/// Builds a service call as the configured service address, the action name and the parameters in
/// the query string; Execute starts it.
/// </summary>
public class TWRequestBuilder
{
	private string m_action;
	private StringBuilder m_query = new StringBuilder();

	public TWRequestBuilder(string action)
	{
		m_action = action;
	}

	public TWRequestBuilder AddParam(string name, string value)
	{
		m_query.Append(m_query.Length == 0 ? "?" : "&").Append(Uri.EscapeDataString(name)).Append('=').Append(Uri.EscapeDataString(value));
		return this;
	}

	public TWRequestBuilder AddParam(string name, int value)
	{
		return AddParam(name, value.ToString());
	}

	/// <summary>
	/// Requests go out as GETs made by new WWW(url), so these parameters travel in the query string too.
	/// </summary>
	public TWRequestBuilder AddPostParam(string name, string value)
	{
		return AddParam(name, value);
	}

	public ServiceRequestContent Execute()
	{
		string serviceUrl = ServiceLocator.Get.GetService<TWServiceConfig>().ServiceUrl;
		return new WWWServiceRequestContent(new WWW(serviceUrl + m_action + m_query));
	}
}
