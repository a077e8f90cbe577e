/// <summary>
/// Parsed purchase reply: outcome, currency used and resulting balance.
/// </summary>
public class PurchaseAvatarPackResponseXml
{
	
	
	public bool Purchased{get; set;}
	
	public ItemPurchaseCurrency CurrencyType{get; set;}
	
	public int NewBalance{get; set;}
}
