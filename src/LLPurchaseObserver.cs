/*
 * Receives native store callbacks as strings and routes them into the gold-note store model and
 * the notification bus. Billing-support text becomes the model's IsBillingSupported flag.
 * State-change JSON is parsed and, if its signature and signedData are both non-empty, handed to
 * the model for server verification. A parsed purchase-request response sets the in-progress flag
 * when its code is RESULT_OK and is rebroadcast as a response model.
 */
using UnityEngine;

public class LLPurchaseObserver : MonoBehaviour, PurchaseObserver
{	
	public void OnBillingSupported(string trueFalse)
	{
		Debug.Log("[" + Time.time+ "] " + GetType() + "::OnBillingSupported: " + trueFalse);
		ServiceLocator.Get.GetService<GoldNoteStoreModel>().IsBillingSupported = TWUtils.ParseBool(trueFalse, false);
	}
	
	public void OnPurchaseStateChange(string jsonMsg)
	{
		Debug.Log("[" + Time.time+ "] " + GetType() + "::OnPurchaseStateChange: " + jsonMsg);	
		
		PurchaseStateChangeMsg msg;
		if (PurchaseStateChangeMsg.TryParse(jsonMsg, out msg))
		{
			if (msg.IsValid())
			{
				ServiceLocator.Get.GetService<GoldNoteStoreModel>().VerifyAndProcessPurchaseStateChanges(msg);
			}
			else
			{
				Debug.LogError("[" + Time.time+ "] " + GetType() + "::OnPurchaseSuccess message invalid: " + jsonMsg);
			}
		}
		else
		{
			Debug.LogError("[" + Time.time+ "] " + GetType() + "::OnPurchaseSuccess unable to parse message: " + jsonMsg);
		}
	}
	
	public void OnRequestPurchaseResponse(string requestPurchaseResponseJsonMsg)
	{
		RequestPurchaseResponseMsg requestPurchaseResponse;
		if (RequestPurchaseResponseMsg.TryParse(requestPurchaseResponseJsonMsg, out requestPurchaseResponse))
		{	
			Debug.Log("[" + Time.time+ "] "+ GetType() + "::OnRequestPurchaseResponse " + requestPurchaseResponse);	
			if (requestPurchaseResponse.GetResponseCode() == RequestPurchaseResponseCode.RESULT_OK)
			{
				// The store model reads this flag when the next state change arrives, and it
				// announces a cancellation only if the flag was set.
				ServiceLocator.Get.GetService<GoldNoteStoreModel>().IsPurchaseInProgress = true;
			}
			// Dispatched for every parsed response, failures included, so listeners receive the
			// response code either way.
			NotificationBus.Get.Dispatch(LLNotifications.GOLD_NOTE_REQUEST_PURCHASE_RESPONSE, new GoldNoteRequestPurchaseResponseModel(requestPurchaseResponse.GetResponseCode()));	
		}
		else
		{
			Debug.LogError("[" + Time.time+ "] " + GetType() + "::OnRequestPurchaseResponse unable to parse message: " + requestPurchaseResponseJsonMsg);
		}
	}
	
	// only occurs on iOS
	public void OnIOSPurchaseAccepted(string ProductID, string receipt)
	{
	}
}
