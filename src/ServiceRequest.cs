/*
 * Base for a web-service call. It wraps request content that has already been issued and waits on
 * it in a coroutine. It then either records a network error or passes the content to the
 * subclass's HandleResponse, keeping one error message and type for callers to check.
 */
using System.Collections;

using UnityEngine;

public abstract class ServiceRequest 
{
  public delegate void AsyncResponseCallback<RequestType>(RequestType r) where RequestType : ServiceRequest; 
    
  private string m_error;
  private ServiceRequestContent m_req;
  private ErrorType m_errorType;
  
  public ServiceRequest(ServiceRequestContent req)
  {
    m_req = req;
  }
  
  //asynchronously waits for the request to complete and records an error if the request failed
  public IEnumerator Execute(MonoBehaviour forCoroutines)
  {
    yield return forCoroutines.StartCoroutine(m_req.WaitForContent());
        
    // HandleResponse runs only when the transport reported no error, so subclasses never parse a
    // failed response.
    if (m_req.error != null) 
    {
      Debug.Log("Error making request to '" + m_req.url + ": " + m_req.error);
      SetError("Error making request to '" + m_req.url + "': " + m_req.error, ErrorType.NETWORK);
      ServiceLocator.Get.GetService<NetworkAccessModel>().UpdateForError(ErrorType.NETWORK);
      yield break;
    }
    else 
    {
      HandleResponse(m_req);
    }
  }
      
  protected abstract void HandleResponse(ServiceRequestContent req);
  
  protected void SetError(string error, ErrorType type) 
  {
    m_error = error;
    m_errorType = type;
  }
  
  protected ServiceRequestContent Request
  {
    get { return m_req; }
  }

  public bool IsError
  {
    // An empty error string counts as no error.
    get { return m_error != null && m_error.Length > 0; }
  }

  public string Error
  {
    get { return m_error; }
  }
  
  public ErrorType ErrorType
  {
    get { return m_errorType; }
  }

  public string Url
  {
    get { return Request.url; }
  }
  
  public string ResponseText
  {
    get { return Request.text; }
  }
}
