/*
 * Represents a request that could not reach the network: its content is empty, waiting ends at
 * once, and error is always set, so ServiceRequest.Execute records a network failure.
 */
using System.Collections;

using UnityEngine;

public class NoInternetServiceRequestContent : ServiceRequestContent
{
  private string m_url;
  
  public NoInternetServiceRequestContent(string url)
  {
    m_url = url;
  }
 
  public string url
  {
    get
    {
      return m_url;
    }
  }
 
  public string text
  {
    get
    {
      return string.Empty;
    }
  }
  
  public string error
  {
    get
    {
      return "No connection";
    }
  }
  
  public IEnumerator WaitForContent()
  {
    yield break;
  }
}
