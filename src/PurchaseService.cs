/*
 * Purchase service that starts item purchases per uuid, confirms notifications and checks purchase
 * support. It also records and receives product lists, checks products by name, and reports
 * whether a list has returned.
 */
using System.Collections.Generic;

public interface PurchaseService
{
    bool PurchaseItem(string uuid,string itemId);
    
    void ConfirmNotification (string notificationId);
    
    bool CheckPurchaseSupported ();

	void OnRequestProductList (string productList);

	bool ProductSupported (string productName);

	void SetProductList (List<string> productList);

	bool ProductListReturned ();
}
