/// <summary>
/// Asks the player to confirm buying a song pack; confirming closes it and announces the confirmed
/// purchase.
/// </summary>
public abstract class AbstractPurchaseConfirmationPopupPresenter : GenericModalAlertPopupPresenter<SongPackModel, MBModalAlertPopupView>
{
	protected override void OnConfirmButtonClicked(IUIObject o)
	{
		Close();
		NotificationBus.Get.Dispatch(PurchaseNotifications.PURCHASE_CONFIRMATION_CONFIRMED, Model);
	}
}
