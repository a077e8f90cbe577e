/*
 * JSON shapes for store purchase-state changes, read with LitJson. The outer message pairs a
 * signature with signedData. signedData is itself a JSON string, which PurchaseStateChangeMsgData
 * parses into a nonce and a list of orders. Each order carries IDs, a purchase time and an integer
 * purchase state that is cast to the PurchaseState enum. Both TryParse methods turn any parse
 * exception into a logged error, a null result and a false return.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class PurchaseStateChangeMsg : JsonWriteable
{
	public PurchaseStateChangeMsg() {}
	
	/// <summary>
	/// The lowercase property names match the JSON keys that JsonMapper maps onto them by name.
	/// </summary>
	public string signature { get; set; }
	public string signedData { get; set; }
	
	public void WriteJson(JsonWriter w)
	{
		w.WriteObjectStart();
		JsonUtil.WriteProp("signature", signature, w);
		JsonUtil.WriteProp("signedData", signedData, w);
		w.WriteObjectEnd();
	}
	
	public override string ToString()
	{	
		return "PurchaseStateChangeMsg [signedData=" + signedData + ", signature=" + signature + "]";
	}
	
	public static string Format(string signature, string signedData)
	{
		var msg = new PurchaseStateChangeMsg();
		msg.signature = signature;
		msg.signedData = signedData;
		string json = JsonUtil.ToJsonObj(msg);
		return json;
	}
	
	public bool IsValid()
	{
		// Both fields must be non-null and non-empty. The signature's content is not checked here;
		// the server checks it later.
		return !(signature == null || signature.Length == 0 ||
		         signedData == null || signedData.Length == 0);
	}
			
	public static bool TryParse(string json, out PurchaseStateChangeMsg msg)
	{
		try
		{
			msg = JsonMapper.ToObject<PurchaseStateChangeMsg>(json);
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

public class PurchaseStateChangeMsgData
{
	public PurchaseStateChangeMsgData() {}
	
	public long nonce { get; set; }
	public List<PurchaseStateChangeOrder> orders { get; set; }
	
	public bool HasOrders()
	{
		// A null list and an empty list both count as having no orders.
		return orders != null && orders.Count > 0;
	}
	
	public override string ToString()
	{	
		return "PurchaseStateChangeMsgData [orders=" + orders + "]";
	}
	
	public static bool TryParse(string json, out PurchaseStateChangeMsgData msg)
	{
		try
		{
			msg = JsonMapper.ToObject<PurchaseStateChangeMsgData>(json);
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

public class PurchaseStateChangeOrder
{
	public PurchaseStateChangeOrder() {}
	
	public string notificationId { get; set; }
	public string orderId { get; set; }
	public string packageName { get; set; }
	public string productId  { get; set; }
	public long purchaseTime { get; set; }
	public int  purchaseState { get; set; }
	public string developerPayload { get; set; }
	
	public PurchaseState GetPurchaseState()
	{
		// This is a direct cast, so an integer with no matching enum member still converts without
		// an error.
		return (PurchaseState)purchaseState;
	}
	
	public bool IsCanceled()
	{
		return GetPurchaseState() == PurchaseState.CANCELED;
	}
		
	public override string ToString()
	{	
		return "PurchaseStateChangeOrder [orderId = " + orderId + ", notificationId = " + notificationId + ", purchaseState= " + purchaseState + "]";
	}
}
