/// <summary>
/// Receives billing callbacks as strings: a support flag, JSON state changes and responses, and
/// accepted iOS purchases with a receipt.
/// </summary>
public interface PurchaseObserver {
	void OnBillingSupported (string trueFalse);
	void OnPurchaseStateChange (string purchaseStateChangeJsonMsg);
	void OnRequestPurchaseResponse (string requestPurchaseResponseJsonMsg);
    void OnIOSPurchaseAccepted(string ProductID, string receipt);
}
