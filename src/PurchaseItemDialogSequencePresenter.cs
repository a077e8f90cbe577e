/// <summary>
/// Leads an avatar item purchase through its dialogs: the confirmation, then a balance check (the
/// balance alert when the player can't afford the item), the purchase through the closet model, and
/// the alert of its success or failure.
/// </summary>
public class PurchaseItemDialogSequencePresenter : MBPresenter
{
	/// <summary>
	/// These are assigned in the scene. Unbind calls Close on all four, so any field left null
	/// would throw there.
	/// </summary>
	public TWSErrorAlertPopupPresenter m_confirmationAlertPresenter;
	public TWSErrorAlertPopupPresenter m_balanceAlertPresenter;
	public TWSErrorAlertPopupPresenter m_purchaseCompleteAlertPresenter;
	public TWSErrorAlertPopupPresenter m_purchaseFailedAlertPresenter;

	/// <summary>
	/// Holds the item from the last confirmation request, because OnConfirmClicked receives only
	/// the clicked button and must send this item on.
	/// </summary>
	private ClosetItem m_item;

	public override void Bind()
	{
		NotificationBus bus = NotificationBus.Get;
		// The first steps chain through the bus. A request opens the confirmation, and its
		// Purchase button dispatches CONFIRMED. That handler either dispatches UNABLE_BALANCE or
		// starts the purchase. COMPLETE and FAILURE arrive from outside this class.
		bus.RegisterListener(ItemPurchaseNotifications.PURCHASE_CONFIRMATION_REQUEST, OnConfirmationRequest);
		bus.RegisterListener(ItemPurchaseNotifications.PURCHASE_CONFIRMATION_CONFIRMED, OnConfirmationConfirmed);
		bus.RegisterListener(ItemPurchaseNotifications.PURCHASE_UNABLE_BALANCE, OnUnableBalance);
		bus.RegisterListener(ItemPurchaseNotifications.PURCHASE_COMPLETE_CONFIRMATION_REQUEST, OnPurchaseComplete);
		bus.RegisterListener(ItemPurchaseNotifications.PURCHASE_VERIFICATION_FAILURE, OnPurchaseFailed);
	}

	public override void Unbind()
	{
		NotificationBus bus = NotificationBus.Get;
		bus.RemoveListener(ItemPurchaseNotifications.PURCHASE_CONFIRMATION_REQUEST, OnConfirmationRequest);
		bus.RemoveListener(ItemPurchaseNotifications.PURCHASE_CONFIRMATION_CONFIRMED, OnConfirmationConfirmed);
		bus.RemoveListener(ItemPurchaseNotifications.PURCHASE_UNABLE_BALANCE, OnUnableBalance);
		bus.RemoveListener(ItemPurchaseNotifications.PURCHASE_COMPLETE_CONFIRMATION_REQUEST, OnPurchaseComplete);
		bus.RemoveListener(ItemPurchaseNotifications.PURCHASE_VERIFICATION_FAILURE, OnPurchaseFailed);

		// Closing every alert once the listeners are gone means no dialog of this sequence stays
		// open without a handler behind it.
		m_confirmationAlertPresenter.Close();
		m_balanceAlertPresenter.Close();
		m_purchaseCompleteAlertPresenter.Close();
		m_purchaseFailedAlertPresenter.Close();
	}

	private string Currency(ClosetItem item)
	{
		// The leading space separates the unit from the price in the messages. For example, a
		// premium item priced 50 reads "for 50 Gold Notes?".
		return item.PremiumItem ? " Gold Notes" : " Silver Stars";
	}

	private void OnConfirmationRequest(Notification n)
	{
		m_item = n.Body as ClosetItem;
		m_confirmationAlertPresenter.Open(new TWSError(ErrorType.NONE,
				"Do you want to get " + m_item.Name + " for " + m_item.Price + Currency(m_item) + "?"));
		// The shared confirmation alert gets its button text and its OnConfirmClicked delegate on
		// every request, after Open.
		m_confirmationAlertPresenter.View.ConfirmButton.Text = "Purchase";
		m_confirmationAlertPresenter.View.ConfirmButton.SetValueChangedDelegate(OnConfirmClicked);
	}

	private void OnConfirmClicked(IUIObject o)
	{
		m_confirmationAlertPresenter.Close();
		// The stored item travels as the notification body, and OnConfirmationConfirmed reads it
		// back from there.
		NotificationBus.Get.Dispatch(ItemPurchaseNotifications.PURCHASE_CONFIRMATION_CONFIRMED, m_item);
	}

	private void OnConfirmationConfirmed(Notification n)
	{
		ClosetItem item = n.Body as ClosetItem;
		// An item the player can't afford goes to the balance alert through the bus. Otherwise the
		// closet model's PurchaseItem runs as a coroutine on this component.
		if (!item.IsAffordable)
		{
			NotificationBus.Get.Dispatch(ItemPurchaseNotifications.PURCHASE_UNABLE_BALANCE, item);
		}
		else
		{
			StartCoroutine(ServiceLocator.Get.GetService<AvatarClosetModel>().PurchaseItem(item));
		}
	}

	private void OnUnableBalance(Notification n)
	{
		ClosetItem item = n.Body as ClosetItem;
		m_balanceAlertPresenter.Open(new TWSError(ErrorType.NONE,
				"You need " + item.Price + Currency(item) + " to get " + item.Name + "."));
	}

	/// <summary>
	/// The closet models announce the item by id, so the item named is the one selected in the store.
	/// </summary>
	private void OnPurchaseComplete(Notification n)
	{
		ClosetItem item = ServiceLocator.Get.GetService<AvatarClosetModel>().SelectedItem;
		m_purchaseCompleteAlertPresenter.Open(new TWSError(ErrorType.NONE, item.Name + " is yours!"));
	}

	private void OnPurchaseFailed(Notification n)
	{
		ClosetItem item = ServiceLocator.Get.GetService<AvatarClosetModel>().SelectedItem;
		// ErrorType.FAIL marks this alert as a failure, where the other alerts use NONE.
		m_purchaseFailedAlertPresenter.Open(new TWSError(ErrorType.FAIL, "The purchase of " + item.Name + " failed."));
	}
}
