/*
 * Holds optional success and failure callbacks for a typed request and invokes whichever one
 * matches. A null callback is simply skipped, so either may be omitted.
 */
using UnityEngine;

public class ServiceAsyncResponseHandler<RequestType> where RequestType : ServiceRequest
{
  private ServiceRequest.AsyncResponseCallback<RequestType> m_failCallback;
  private ServiceRequest.AsyncResponseCallback<RequestType> m_successCallback;
  
  public ServiceAsyncResponseHandler(ServiceRequest.AsyncResponseCallback<RequestType> successCB,
                                     ServiceRequest.AsyncResponseCallback<RequestType> failCB)
  {
    m_successCallback = successCB;
    m_failCallback = failCB;
  }
  
  public void Success(RequestType r)
  {
    if (m_successCallback != null)
    { 
      m_successCallback(r);
    }
  }
  
  public void Fail(RequestType r)
  {
    if (m_failCallback != null)
    {
      m_failCallback(r);
    }
  }
}
