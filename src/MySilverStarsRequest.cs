/*
 * Reads a silverstars XML reply into a quantity. An error attribute on the opening tag records the
 * server's message. On the closing tag, the element text is parsed as an integer.
 */
using UnityEngine;
using System;
using Mono.Xml;

public class MySilverStarsRequest : TWMonoXmlServiceRequest, AddCurrencyRequest, GetCurrencyRequest {
  private static String ELEM_SILVERSTARS = "silverstars";
  private static String ATTR_ERROR = "error";

  private int m_qty;
  
  public MySilverStarsRequest(ServiceRequestContent req) : base(req) {}

  public int Qty {
    get { return m_qty; }
  }

  protected override void ReqOnStartElement(String name, SmallXmlParser.IAttrList attrs) {
    base.ReqOnStartElement(name, attrs);
    if (name == ELEM_SILVERSTARS) {
      String error = attrs.GetValue(ATTR_ERROR);
      if (error != null) SetError(error, ErrorType.RESPONSE_ERROR_MESSAGE);
    }
  }

  protected override void ReqOnEndElement(String name) {
    base.ReqOnEndElement(name);
    if (name == ELEM_SILVERSTARS) {
      // If parsing fails, m_qty is left at 0. The invalid-response error is set only when no
      // server error was recorded, so the server's message takes priority.
      if (!Int32.TryParse(GetElementContent(), out m_qty) && Error == null) {
        SetError("nable to parse silver stars qty from response: " + Request.text, ErrorType.INVALID_RESPONSE);
      }
    }
  }
}
