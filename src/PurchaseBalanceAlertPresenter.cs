/// <summary>
/// Tells the player the gold notes fall short of the song pack's cost, and leads to the screens that
/// buy or earn more.
/// </summary>
public class PurchaseBalanceAlertPresenter : GenericModalAlertPopupPresenter<SongPackModel, PurchaseBalanceAlertView>
{
	protected override void SetupAlert()
	{
		m_view.HeaderLabel.Text = "Not Enough Gold Notes";
		m_view.MessageLabel.Text = Model.PackName + " costs " + Model.GoldNotesQty + " Gold Notes.";
		m_view.CancelButton.Text = LStr.Get(LStr.ALERT_CANCEL);
	}

	protected override void BindAdditionalButtons()
	{
		m_view.BuyMoreGoldNotesButton.SetValueChangedDelegate(OnBuyMoreClicked);
		m_view.EarnFreeGoldNotesButton.SetValueChangedDelegate(OnEarnFreeClicked);
	}

	private void OnBuyMoreClicked(IUIObject o)
	{
		Close();
		ServiceLocator.Get.GetService<AppController>().GoToPlace(GoldNoteStoreScreen.PLACE);
	}

	private void OnEarnFreeClicked(IUIObject o)
	{
		Close();
		ServiceLocator.Get.GetService<AppController>().GoToPlace(EarnFreeGoldNotesScreen.PLACE);
	}
}
