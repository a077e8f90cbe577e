/// <summary>
/// Immutable record of one credit result reported by the server. It holds an order ID, a
/// notification ID and a success flag, which are set only in the constructor and exposed through
/// read-only properties.
/// </summary>
public class CreditGoldNotePurchaseTransaction
{
	private string m_orderId;
	private string m_notificationId;
	private bool m_success;
	
	public CreditGoldNotePurchaseTransaction(string orderId, string notificationId, bool success)
	{
		m_orderId = orderId;
		m_notificationId = notificationId;
		m_success = success;
	}
	
	public string OrderId
	{
		get { return m_orderId; }
	}
	
	public string NotificationId
	{
		get { return m_notificationId; }
	}
	
	public bool Success
	{
		get { return m_success; }
	}
	
	public override string ToString()
	{	
		return "CreditGoldNotePurchaseTransaction[orderId=" + OrderId + ", notificationId=" + NotificationId + ", success=" + Success +"]";
	}

}
