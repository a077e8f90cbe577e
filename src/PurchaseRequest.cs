/*
 * Reads a purchase result from a single purchased element: the status and credit attributes on its
 * opening tag, and a boolean in its text.
 */
using Mono.Xml;

using UnityEngine;

//<purchased status="success" credit="3210">true</purchased>

public class PurchaseRequest : TWMonoXmlServiceRequest
{
  private const string ELEM_PURCHASED = "purchased";
  
  private static string ATTR_STATUS = "status";
  private static string ATTR_CREDIT = "credit";
    
  private bool m_success;
  /// <summary>
  /// -1 marks a credit or status that was absent or unparsable, since both fields start at -1 and
  /// are parsed with -1 as the fallback.
  /// </summary>
  private int m_goldNotesAfter = -1;
  private int m_status = -1;
  
  public PurchaseRequest(ServiceRequestContent req) : base(req)
  {
  }
  
  public bool Succcess
  {
    get { return m_success; }
  }
  
  public int GoldNotesAfter
  {
    get { return m_goldNotesAfter; }
  }
  
  public int Status
  {
    get { return m_status; }
  }
  
  protected override void ReqOnStartElement(string name, SmallXmlParser.IAttrList attrs)
  {
    base.ReqOnStartElement(name, attrs);
    
    if (name == ELEM_PURCHASED)
    {
      int len = attrs.Length;
      
      for (int i=0; i<len; i+=1)
      {
        string attrKey = attrs.GetName(i);
        
        if (attrKey == ATTR_CREDIT)
        {
          m_goldNotesAfter = TWUtils.ParseInt(attrs.GetValue(i), -1);
        }
        else if (attrKey == ATTR_STATUS)
        {
          m_status = TWUtils.ParseInt(attrs.GetValue(i), -1);
        }
      }
    }
  }
  
  protected override void ReqOnEndElement(string name)
  {
    base.ReqOnEndElement(name);
    
    if (name == ELEM_PURCHASED)
    {
      // Success comes only from the element's text. With no purchased element, or after a network
      // error, it stays false.
      m_success = TWUtils.ParseBool(GetElementContent());
    }
  }
}
