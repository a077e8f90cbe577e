/*
 * Three PurchaseService implementations, which the store model obtains from the service locator.
 * The Android facade forwards purchases, confirmations and support checks to methods on the
 * current Unity activity through JNI. Inside the editor it only logs, returning false where a
 * result is needed, and its product-list methods accept every product. The iOS facade buys
 * nothing, reports purchases as unsupported, and tracks only the product list it is handed. The
 * stub logs a warning on most calls and reports success for purchases.
 */
using System;
using System.Collections.Generic; 
using UnityEngine;

public class NativeAndroidPurchaseServiceFacade : MonoBehaviour, PurchaseService
{
	public bool PurchaseItem(string uuid, string itemId)
	{
		if (Application.isEditor)
		{
			Debug.Log("[" + Time.time+ "] " + GetType() + "::PurchaseItem");
			return false;
		}
			
		// UnityPlayer's static currentActivity is the running activity. The Java side must define
		// PurchaseServicePurchaseItem, taking two strings and returning a boolean, or the call
		// fails.
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject javaUUID = new AndroidJavaObject("java.lang.String", uuid);
			AndroidJavaObject javaItemId = new AndroidJavaObject("java.lang.String", itemId);
					
			return activity.Call<bool>("PurchaseServicePurchaseItem", javaUUID, javaItemId);
		}
	}
	
	public void ConfirmNotification(string notificationId)
	{		
		if (Application.isEditor)
		{
			Debug.Log("[" + Time.time+ "] " + GetType() + "::ConfirmNotification(" + notificationId + ")");
			return;
		}
			
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				activity.Call("PurchaseServiceConfirmNotification", notificationId);
			}
		}
	}
	
	public bool CheckPurchaseSupported()
	{
		if (Application.isEditor)
		{
			Debug.Log("[" + Time.time+ "] " + GetType()+ "::CheckPurchaseSupported()");
			return false;
		}
			
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				return activity.Call<bool>("PurchaseCheckSupported");
			}
		}
	}
	
	public void OnRequestProductList(string productList) { }
	
	/// <summary>
	/// The Android facade does no product filtering. Every name counts as supported and the list
	/// counts as already returned, so the store model's product-list wait ends on its first check.
	/// </summary>
	public bool ProductSupported(string productName)
	{
		return true;
	}
	
	public void SetProductList(List<string> productList) { }
	
	public bool ProductListReturned()
	{
		return true;
	}
}

public class NativeIOSPurchaseServiceFacade : MonoBehaviour, PurchaseService
{	
	/// <summary>
	/// This flag is set only by SetProductList, and the store model polls it through
	/// ProductListReturned while it loads.
	/// </summary>
	private bool m_ProductListReturned = false;
	private List<string> m_IOSProductList = new List<string>();
	
	public bool PurchaseItem(string uuid, string itemId)
	{
		return false;
	}
	
	public void ConfirmNotification(string notificationId)
	{	
		Debug.Log("[" + Time.time+ "] " + GetType() + "::ConfirmNotification() - Product ID - " + notificationId);
	}
	
	public bool CheckPurchaseSupported()
	{
		Debug.Log("[" + Time.time+ "] " + GetType() + "::CheckPurchaseSupported()");
		return false;
	}
	
	public void OnRequestProductList(string productList) { }
	
	public bool ProductSupported(string productName)
	{
		// Uses a linear scan with exact, case-sensitive comparison. Until a list is set, the list
		// is empty, so every name is reported as unsupported.
		bool prodFound = false;
		
		foreach (string p in m_IOSProductList)
		{
			if (p == productName)
			{
				prodFound = true;
			}
		}
	
		return prodFound;
	}
	
	public void SetProductList(List<string> productList)
	{
		// Keeps a reference to the caller's list, not a copy, so later changes the caller makes to
		// it show up in ProductSupported.
		m_IOSProductList = productList;
	
		Debug.Log("[" + Time.time+ "] " + GetType() + "::SetProductList() - Returned list.");
	
		foreach (string s in productList)
		{
			Debug.Log("[" + Time.time+ "] " + GetType() + "::SetProductList() - productID - " + s);
		}
		
		m_ProductListReturned = true;
	}
	
	public bool ProductListReturned()
	{	
		return m_ProductListReturned;
	}
}

public class StubPurchaseService : PurchaseService
{	
	public bool PurchaseItem(string uuid, string itemId)
	{
		Debug.LogWarning("[" + Time.time+ "] " + GetType() + "::PurchaseItem stub service is active!");
		// Reports the purchase as started even though CheckPurchaseSupported reports no support.
		return true;
	}
	
	public void ConfirmNotification(string notificationId)
	{		
		Debug.LogWarning("[" + Time.time+ "] " + GetType() + "::PurchaseItem stub service is active!");
	}
	
	public bool CheckPurchaseSupported()
	{
		return false;
	}
	
	public void OnRequestProductList(string productList) 
	{
		Debug.LogWarning("[" + Time.time+ "] " + GetType() + "::PurchaseItem stub service is active!");
	}
	
	public bool ProductSupported(string productName)
	{
		Debug.LogWarning("[" + Time.time+ "] " + GetType() + "::PurchaseItem stub service is active!");
		return true;
	}
	
	public void SetProductList(List<string> productList) 
	{
		Debug.LogWarning("[" + Time.time+ "] " + GetType() + "::PurchaseItem stub service is active!");
	}
	
	public bool ProductListReturned()
	{
		Debug.LogWarning("[" + Time.time+ "] " + GetType() + "::ProductListReturned stub service is active!");
	 	// Returning true means the store model's product-list wait never blocks while this stub is
	 	// active.
	 	return true;
	}
}
