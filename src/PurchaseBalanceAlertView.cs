/// <summary>
/// Alert view for a purchase the gold note balance can't cover, with buttons to buy or earn more.
/// </summary>
public class PurchaseBalanceAlertView : MBModalAlertPopupView
{
	public UIButton m_buyMoreGoldNotesButton;
	public UIButton m_earnFreeGoldNotesButton;

	public UIButton BuyMoreGoldNotesButton
	{
		get { return m_buyMoreGoldNotesButton; }
	}

	public UIButton EarnFreeGoldNotesButton
	{
		get { return m_earnFreeGoldNotesButton; }
	}
}
