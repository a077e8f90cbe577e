/*
 * Unity-hosted store model that loads the available gold-note packs and turns native
 * purchase-state messages into server-verified credits. Loading checks server reachability,
 * records billing support, gathers pack components from child objects, sends their iOS product IDs
 * to the purchase service, and waits up to a timeout for the product list. For each state-change
 * message, if every order is a cancellation, the cancellations are confirmed locally and the
 * server is skipped. Otherwise the signed data goes to the server, successful transactions are
 * confirmed once each, and gold-note balances are reloaded. IsPurchaseInProgress, which the
 * observer sets, is consumed here to decide whether a cancellation is announced.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TWGoldNoteStoreModel : AbstractCoLoadableModel, GoldNoteStoreModel
{	
	/// <summary>
	/// Test switch. When true, each state-change message is dropped after the in-progress flag is
	/// cleared, so nothing is credited or confirmed.
	/// </summary>
	public bool m_failToProcessPurchasesTestBuild = false;
	/// <summary>
	/// Test switch. When true, server credits still go through, but no notification is confirmed
	/// with the purchase service.
	/// </summary>
	public bool m_failToConfirmCredittedGoldNotes = false;
	
	private List<GoldNotePackModel> m_packs;
	/// <summary>
	/// The number of seconds WaitForServiceToLoadProducts polls for the product list before it
	/// gives up.
	/// </summary>
	public float m_loadProductListTimeout = 10f;
	public bool m_failOnProductListLoadFail = true;

	public bool IsBillingSupported { get; set; }
	public bool IsPurchaseInProgress { get; set; }
	public List<GoldNotePackModel> GoldNotePacks
	{
		get { return m_packs; }
	}
	
	/// <summary> Asynchronous request to validate and process requests for this user account. </summary>
	public void VerifyAndProcessPurchaseStateChanges(PurchaseStateChangeMsg msg)
	{
		if(m_failToProcessPurchasesTestBuild)
		{
			Debug.LogWarning("[" + Time.time+ "] " + GetType() + "::VerifyAndProcessPurchaseStateChanges() WARNING! FAIL TO PROCESS TEST PURCHASES IS SET TRUE. THIS BUILD WILL CHARGES USERS FOR IN APP PURCHASES, BUT NEVER GRANT GOLD NOTES!");
			IsPurchaseInProgress = false;
			return;
		}
		
		StartCoroutine(DoVerifyAndProcessPurchaseStateChanges(msg));
	}
	
	/// <summary>
	/// Confirms and records the notification of every canceled order, and returns true only if all
	/// orders were cancellations. For example, two canceled orders return true, while one canceled
	/// and one purchased order return false, although the canceled one is still confirmed.
	/// </summary>
	private bool ConfirmingCancelsProcessesAll(PurchaseStateChangeMsgData msgData, List<string> confirmedNotificationIds)
	{
		bool doneConfirmingCanelations = true;
		foreach (PurchaseStateChangeOrder order in msgData.orders)
		{
			if (order.IsCanceled())
			{
				ServiceLocator.Get.GetService<PurchaseService>().ConfirmNotification(order.notificationId);
				confirmedNotificationIds.Add(order.notificationId);
			}
			else
			{
				doneConfirmingCanelations = false;
			}
		}
		
		return doneConfirmingCanelations;
	}
	
	/// <summary> Asynchronous request to validate and process requests for this user account. </summary>
	private IEnumerator DoVerifyAndProcessPurchaseStateChanges(PurchaseStateChangeMsg msg) 
	{
		// The flag is read and cleared before anything else, so it applies only to this message.
		// Later messages see false unless a new RESULT_OK response sets it again.
		bool purchaseInProgress = IsPurchaseInProgress;
		IsPurchaseInProgress = false;

		// Gold notes that have been confirmed
		Debug.Log("[" + Time.time+ "] " + "TWGoldNoteStoreModel::DoVerifyAndProcessPurchaseStateChanges...");

		// Shared with ConfirmingCancelsProcessesAll, so a notification already confirmed as a
		// cancellation is not confirmed a second time after the server call.
		List<string> confirmedNotificationIds = new List<string>();
		PurchaseStateChangeMsgData msgData = null;
		// signedData is itself JSON. A parse failure or an empty order list ends the coroutine
		// before any updating notification is sent.
		if (!PurchaseStateChangeMsgData.TryParse(msg.signedData, out msgData))
		{
			Debug.LogError("[" + Time.time+ "] " + "TWGoldNoteStoreModel::DoVerifyAndProcessPurchaseStateChanges ERROR PARSING SIGNED DATA: " + 
					msg.signedData);
			yield break;
		}
		
		if (!msgData.HasOrders())
		{
			Debug.LogError("[" + Time.time+ "] " + "TWGoldNoteStoreModel::DoVerifyAndProcessPurchaseStateChanges NO ORDERS IN SIGNED DATA: " + 
					msg.signedData);
			yield break;
		}
		
		if (ConfirmingCancelsProcessesAll(msgData, confirmedNotificationIds))
		{
			Debug.Log("[" + Time.time+ "] " + "TWGoldNoteStoreModel::DoVerifyAndProcessPurchaseStateChanges ConfirmingCancelsProcessesAll = true");
			// A cancellation is announced only when the observer flagged a purchase in progress;
			// otherwise the cancellations are confirmed without any notification.
			if (purchaseInProgress)
			{
				NotificationBus.Get.Dispatch(LLNotifications.GOLD_NOTE_PURCHASE_CANCELLED);
			}
			yield break;
		}

		// Each path after this START reaches the STOP dispatch at the end, including a server
		// error.
		NotificationBus.Get.Dispatch(LLNotifications.GOLD_NOTES_UPDATING_START);
		
		string uuid = ServiceLocator.Get.GetService<AccountModel>().UUID;
		GoldNoteStoreService s = ServiceLocator.Get.GetService<GoldNoteStoreService>();
		VerifyAndProcessPurchaseStateChangeRequest req = s.VerifyAndProcessPurchaseStateChanges(uuid, msg.signedData, msg.signature);
		yield return StartCoroutine(req.Execute(this));
		
		if (req.IsError)
		{
			Debug.Log("[" + Time.time+ "] " + "TWGoldNoteStoreModel::DoVerifyAndProcessPurchaseStateChanges: VERIFY/PROCESS FAILED! " + 
					req.Error + ", signedData=" + msg.signedData);
		}
		else
		{
			if(m_failToConfirmCredittedGoldNotes)
			{
				Debug.LogWarning("[" + Time.time+ "] " + GetType() + "::VerifyAndProcessPurchaseStateChanges() WARNING! FAIL TO CONFIRM CREDITTED GOLD NOTES IS SET TRUE. THIS BUILD WILL CHARGES USERS FOR IN APP PURCHASES AND AWARD GOLD NOTES, BUT NEVER CONFIRM AWARDS BACK TO GOOGLE.  THIS WILL CAUSE THE CLIENT TO SEND REPEATED CREDIT-GOLD-NOTE REQUESTS TO QUAVOVEL SERVER FOR EVERY ORDER!");
			}
			else
			{
				List<CreditGoldNotePurchaseTransaction> transactions = req.Transactions;
				if (transactions == null || transactions.Count == 0)
				{
					Debug.LogWarning("[" + Time.time+ "] " + GetType() + "::VerifyAndProcessPurchaseStateChanges() WARNING! NO TRANSACTION IN RESPONSE: " + req.ResponseText);
				}
				else
				{
					foreach (var t in transactions)
					{
						if (t.Success)
						{
							string noteId = t.NotificationId;
							// Skips empty IDs and IDs already confirmed in this message, such as a
							// notification confirmed earlier as a cancellation.
							if (noteId != null && noteId.Length > 0 && !confirmedNotificationIds.Contains(noteId))
							{
								ServiceLocator.Get.GetService<PurchaseService>().ConfirmNotification(noteId);
								confirmedNotificationIds.Add(noteId);
							}
							else
							{
								Debug.LogWarning("[" + Time.time+ "] " + GetType() + "::VerifyAndProcessPurchaseStateChanges() RESPONSE TRANSCATION IS MISSING NOTIFICATION ID: " + t);
							}
						}
						else
						{
							Debug.LogWarning("[" + Time.time+ "] " + GetType() + "::VerifyAndProcessPurchaseStateChanges() PROCESSING FAILED FOR TRANSACTION: " + t);
						}
					}
				}
			}

			Debug.Log("[" + Time.time+ "] " + "TWGoldNoteStoreModel::DoVerifyAndProcessPurchaseStateChanges: SUCCEEDED! ...reloading gold notes...");
			// Runs after any server reply that is not an error, even when confirmations were
			// skipped or no transactions came back.
			ServiceLocator.Get.GetService<MyGoldNotesModel>().Reload();
		}
		
		NotificationBus.Get.Dispatch(LLNotifications.GOLD_NOTES_UPDATING_STOP);
	}
	
	protected override IEnumerator DoLoadCoroutine() 
	{
		yield return new WaitForEndOfFrame();

		// If the server is unreachable, the load fails with a network error before billing or
		// packs are touched.
		if (!ServiceLocator.Get.GetService<NetworkAccessModel>().CheckAndUpdateLLServerReachability()) 
		{
			Debug.Log("[" + Time.time+ "] - " + GetType() + "::DoLoadCoroutine() Internet is down");
			LoadFail(ErrorType.NETWORK, "No Internet");
			yield break;
		}
		
		// In the editor, billing is treated as supported without asking the purchase service.
		if (Application.isEditor)
		{
			Debug.Log("[" + Time.time+ "] - " + GetType() + "::DoLoadCoroutine.  Running in Editor - IsBillingSupported == true");
			IsBillingSupported = true;
		}
		else if (!ServiceLocator.Get.GetService<PurchaseService>().CheckPurchaseSupported())
		{
			Debug.LogWarning("[" + Time.time+ "] - " + GetType() + "::DoLoadCoroutine.  CheckPurchaseSupported is not supported.  IsBillingSupported == false");
			IsBillingSupported = false;
		}
		else
		{	
			Debug.LogWarning("[" + Time.time+ "] - " + GetType() + "::DoLoadCoroutine.  CheckPurchaseSupported is supported.  IsBillingSupported == true");
			IsBillingSupported = true;
		}

		List<GoldNotePackModel> packs = new List<GoldNotePackModel>();
		// The true argument makes the search include inactive children.
		Component[] packComps = GetComponentsInChildren(typeof(GoldNotePackModel), true);
		if (packComps == null)
		{
			Debug.LogWarning("[" + Time.time+ "] " + GetType() + "::Failed to load any gold note pack components!");
			LoadFail(ErrorType.FAIL, "Failed to load any packs!");
			yield break;
		}
		foreach (Component p in packComps)
		{
			if (p is GoldNotePackModel)
			{		
				packs.Add(p as GoldNotePackModel);
			}
		}
		
		// The product request is a comma-joined list of iOS item IDs, so packs with IDs a, b and c
		// give "a,b,c". When there are no packs, no request is sent.
		if (packs.Count > 0)
		{
			string packIdCsv = packs[0].PackItemIdIOS;
			for (int i=1; i<packs.Count; i++)
				packIdCsv = packIdCsv + "," + packs[i].PackItemIdIOS;
				
			Debug.Log("[" + Time.time+ "] " + GetType() + "::ScreenGoLoaded() - Requesting Product List: " + packIdCsv);

			PurchaseService service = ServiceLocator.Get.GetService<PurchaseService>();
			if (service.CheckPurchaseSupported())
			{
				Debug.Log("[" + Time.time+ "] " + GetType() + "::ScreenGoLoaded() - Purchase supported.  Sending Prduct List"	);
				service.OnRequestProductList(packIdCsv);

				//Wait for processing to complete or timeout.
				yield return StartCoroutine(WaitForServiceToLoadProducts(m_loadProductListTimeout));
			}
			else
			{
				Debug.Log("[" + Time.time+ "] " + GetType() + "::ScreenGoLoaded() - Purchase not supported.  Did not sending Prduct List"	);
			}
		}
		
		// Even with no packs or no purchase support, the load fails here unless the service
		// already reports a returned list or m_failOnProductListLoadFail is false.
		if(ServiceLocator.Get.GetService<PurchaseService>().ProductListReturned() == false && m_failOnProductListLoadFail == true)
		{
			LoadFail(ErrorType.FAIL, "Failed to load product list");
			yield break;
		}
		
		m_packs = packs;
		LoadSuccess();
	}
	
	private IEnumerator<WaitForEndOfFrame> WaitForServiceToLoadProducts(float maxWait)
	{
		// The deadline is in game time. The wait ends on the first frame that has a returned list,
		// or once the deadline passes; for example, starting at 5s with a 10s wait, it stops by
		// about 15s.
		float timeout = Time.time + maxWait;
		while (ServiceLocator.Get.GetService<PurchaseService>().ProductListReturned() == false
			&& Time.time < timeout)
		{
			yield return new WaitForEndOfFrame();
		}
	}
	
	protected override void DoUnload() 
	{
		// Clears billing support and the packs, but leaves IsPurchaseInProgress unchanged.
		IsBillingSupported = false;
		m_packs = null;
	}
}
