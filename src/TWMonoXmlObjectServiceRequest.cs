/*
 * Parses an XML response body into a typed object, using a mapper that the subclass must set in
 * its constructor. The small Mono XML parser drives the mapper. The mapper's success event stores
 * the result, and its failure event records an invalid-response error.
 */
using System;
using System.IO;

using Mono.Xml;

using UnityEngine;

public abstract class TWMonoXmlObjectServiceRequest<T> : ServiceRequest where T : class 
{
  private T m_mappedObject;
  private GenericMonoXmlObjectMapper<T> m_mapper;
  private T m_resultObject;
  
  public TWMonoXmlObjectServiceRequest(ServiceRequestContent req) : base(req)
  {
  }
  
  public T MappedObject
  {
    get { return m_mappedObject; }
  }
  
  protected void SetMapper(GenericMonoXmlObjectMapper<T> mapper)
  {
    m_mapper = mapper;
  }

  protected override void HandleResponse(ServiceRequestContent req)
  {
    try
    {
      // Any exception here, including a mapper that was never set or malformed XML, is caught
      // below and reported as INVALID_RESPONSE.
      string response = req.text.Trim();
      
      StringReader responseReader = new StringReader(response);
      Debug.Log("[" + Time.time + "] " + GetType() + "::HandleResponse: url=" + Url + "\n" + ResponseText);
      
      SmallXmlParser parser = new SmallXmlParser();
      m_mapper.MappingSucceeded += OnMappingSucceeded;
      m_mapper.MappingFailed += OnMappingFailed;
      parser.Parse(responseReader, m_mapper);
      m_mapper.MappingSucceeded -= OnMappingSucceeded;
      m_mapper.MappingFailed -= OnMappingFailed;
  
      // do we have an error?
      if (MappedObject is CapturesErrors)
      {
        // A mapped object may itself carry a server-reported error, which is copied onto the
        // request so that IsError reflects it.
        CapturesErrors errorable = MappedObject as CapturesErrors;
        if (errorable.IsError)
        {
          SetError(errorable.Error, errorable.ErrorType);
        }
      } 
    }
    catch (Exception e)
    {
      string errorString = "Error parsing response. Request url=" + Url + ", response=" + ResponseText + ", error=" + e.Message;
      SetError(errorString, ErrorType.INVALID_RESPONSE);
      Debug.LogError(errorString);
    }
  }
  
  private void OnMappingSucceeded(object sender, T mappedObject)
  {
    m_mappedObject = mappedObject;
  }
  
  private void OnMappingFailed(object sender, string error)
  {
    SetError(error, ErrorType.INVALID_RESPONSE);
  }
}
