/// <summary>
/// Leads a song pack purchase through its dialogs: the confirmation, then a balance check against
/// the gold notes (the balance alert when they fall short), the purchase through the store model,
/// and the alert of its success or failure.
/// </summary>
public class PurchaseSongPackDialogSequencePresenter : MBPresenter
{
	/// <summary>
	/// These are assigned in the scene, and Unbind closes all four. The confirmation and balance
	/// presenters take the SongPackModel itself, while the other two take a TWSError.
	/// </summary>
	public AbstractPurchaseConfirmationPopupPresenter m_confirmationAlertPresenter;
	public PurchaseBalanceAlertPresenter m_balanceAlertPresenter;
	public TWSErrorAlertPopupPresenter m_purchaseCompleteAlertPresenter;
	public TWSErrorAlertPopupPresenter m_purchaseFailedAlertPresenter;

	public override void Bind()
	{
		NotificationBus bus = NotificationBus.Get;
		bus.RegisterListener(PurchaseNotifications.PURCHASE_CONFIRMATION_REQUEST, OnConfirmationRequest);
		bus.RegisterListener(PurchaseNotifications.PURCHASE_CONFIRMATION_CONFIRMED, OnConfirmationConfirmed);
		bus.RegisterListener(PurchaseNotifications.PURCHASE_UNABLE_BALANCE, OnUnableBalance);
		bus.RegisterListener(PurchaseNotifications.PURCHASE_COMPLETE_CONFIRMATION_REQUEST, OnPurchaseComplete);
		bus.RegisterListener(PurchaseNotifications.PURCHASE_VERIFICATION_FAILURE, OnPurchaseFailed);
	}

	public override void Unbind()
	{
		NotificationBus bus = NotificationBus.Get;
		bus.RemoveListener(PurchaseNotifications.PURCHASE_CONFIRMATION_REQUEST, OnConfirmationRequest);
		bus.RemoveListener(PurchaseNotifications.PURCHASE_CONFIRMATION_CONFIRMED, OnConfirmationConfirmed);
		bus.RemoveListener(PurchaseNotifications.PURCHASE_UNABLE_BALANCE, OnUnableBalance);
		bus.RemoveListener(PurchaseNotifications.PURCHASE_COMPLETE_CONFIRMATION_REQUEST, OnPurchaseComplete);
		bus.RemoveListener(PurchaseNotifications.PURCHASE_VERIFICATION_FAILURE, OnPurchaseFailed);

		m_confirmationAlertPresenter.Close();
		m_balanceAlertPresenter.Close();
		m_purchaseCompleteAlertPresenter.Close();
		m_purchaseFailedAlertPresenter.Close();
	}

	private void OnConfirmationRequest(Notification n)
	{
		SongPackModel pack = n.Body as SongPackModel;
		// The pack is stored as the store's selection because the completion and failure handlers
		// read no pack from their notifications. They name the pack through this selection.
		ServiceLocator.Get.GetService<StoreModel>().SelectedSongPack = pack;
		m_confirmationAlertPresenter.Open(pack);
	}

	private void OnConfirmationConfirmed(Notification n)
	{
		SongPackModel pack = n.Body as SongPackModel;
		// Only a balance strictly below GoldNotesQty is refused. For example, 100 gold notes are
		// enough for a pack that costs 100.
		if (ServiceLocator.Get.GetService<MyGoldNotesModel>().Qty < pack.GoldNotesQty)
		{
			NotificationBus.Get.Dispatch(PurchaseNotifications.PURCHASE_UNABLE_BALANCE, pack);
		}
		else
		{
			// The store model receives only the pack's id. The outcome comes back later as a
			// COMPLETE or FAILURE notification.
			ServiceLocator.Get.GetService<StoreModel>().PurchasePack(pack.Id);
		}
	}

	private void OnUnableBalance(Notification n)
	{
		m_balanceAlertPresenter.Open(n.Body as SongPackModel);
	}

	private void OnPurchaseComplete(Notification n)
	{
		SongPackModel pack = ServiceLocator.Get.GetService<StoreModel>().SelectedSongPack;
		m_purchaseCompleteAlertPresenter.Open(new TWSError(ErrorType.NONE, pack.PackName + " is yours!"));
	}

	private void OnPurchaseFailed(Notification n)
	{
		PurchaseVerificationError error = n.Body as PurchaseVerificationError;
		// A failure without a message gets a generic text naming the selected pack. Otherwise the
		// error's own type and message are shown unchanged.
		if (error.Message == null)
		{
			SongPackModel pack = ServiceLocator.Get.GetService<StoreModel>().SelectedSongPack;
			m_purchaseFailedAlertPresenter.Open(new TWSError(ErrorType.FAIL, "The purchase of " + pack.PackName + " failed."));
		}
		else
		{
			m_purchaseFailedAlertPresenter.Open(new TWSError(error.ErrorType, error.Message));
		}
	}
}
