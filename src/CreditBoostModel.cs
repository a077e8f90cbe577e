/// <summary>
/// Co-loadable model for a credit boost value, its maximum and its purchase.
/// </summary>
public interface CreditBoostModel : CoLoadableModel
{
	int CreditBoost { get; set; }
	
	int CreditBoostMax { get; }
	
	void PurcahseCreditBoost();

	bool CanIncrementCreditBoost();
}
