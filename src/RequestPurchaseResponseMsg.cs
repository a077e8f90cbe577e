using UnityEngine;
using System;
using LitJson;

/// <summary>
/// Payload for GOLD_NOTE_REQUEST_PURCHASE_RESPONSE.
/// </summary>
public class GoldNoteRequestPurchaseResponseModel : Model
{	
	private RequestPurchaseResponseCode m_responseCode;
	
	public GoldNoteRequestPurchaseResponseModel(RequestPurchaseResponseCode responseCode)
	{
		m_responseCode = responseCode;
	}
	
	public RequestPurchaseResponseCode ResponseCode
	{
		get { return m_responseCode; }
	}
	
	public bool IsSuccess
	{
		get { return ResponseCode == RequestPurchaseResponseCode.RESULT_OK; }
	}
}

/// <summary>
/// Represents the simple box-ed up response from an Android IAB request-purchase.
/// It contains on the response code and the product ID for the purchase.
/// </summary>
public class RequestPurchaseResponseMsg 
{		
	public RequestPurchaseResponseMsg() 
	{
		// default JSON Constructor
	}
	
	public string productId { get; set; }
	public int responseCode { get; set; }	
	/// <summary>
	/// A plain cast, so unknown codes pass through unnamed.
	/// </summary>
	public RequestPurchaseResponseCode GetResponseCode()
	{
		return (RequestPurchaseResponseCode)responseCode;
	}
	
	public override string ToString()
	{	
		return "RequestPurchaseResponseMsg [productId=" + productId + ", responseCode=" + GetResponseCode() + "]";
	}
	
	/// <summary>
	/// Built by hand with no escaping, so a productId containing a quote or backslash makes JSON
	/// that TryParse rejects.
	/// </summary>
	public static string Format(string productId, RequestPurchaseResponseCode responseCode)
	{
		return "{\"productId\":\"" + productId + "\",\"responseCode\":" + (int)responseCode + "}";
	}
	
	public static bool TryParse(string json, out RequestPurchaseResponseMsg msg)
	{
		//  json={"productId": "GoldNoteAppTest", "responseCode": 3}
		try
		{
			msg = JsonMapper.ToObject<RequestPurchaseResponseMsg>(json);
		    return true;
		}
		catch(Exception e)
		{			
			Debug.LogError("Error parsing purchase success message : " + e.Message);
			msg = null;
			return false;
		}
	}
}
