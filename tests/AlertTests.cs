/*
 * Drives the song-pack purchase dialog sequence through its alerts and checks which alerts are
 * open and what their labels show. Each test dispatches purchase notifications on the
 * NotificationBus and taps alert buttons. Every test starts from Sequence, which empties the world
 * with PlayerLoop.Reset. Sequence then registers the localization, store and gold-note services
 * with the given balance, and resets, binds and starts the presenter before anything is
 * dispatched. The pack fixture costs 100 gold notes. A balance of 50 leads to the balance alert,
 * while 200 lets the confirmed purchase go on to the failure alert. Each test unbinds the sequence
 * at its end.
 */
using UnityEngine;
using Xunit;
using static SceneKit;

public class AlertTests
{
	static TWSongPackModel Pack()
	{
		TWSongPackModel pack = new TWSongPackModel();
		pack.Id = "3001";
		pack.PackName = "Starter Pack";
		pack.GoldNotesQty = 100;
		return pack;
	}

	static PurchaseSongPackDialogSequencePresenter Sequence(int goldNotes)
	{
		PlayerLoop.Reset();
		ServiceLocator locator = ServiceLocator.Get;
		new FactoryServiceRegistration<LocalizationService, Strings>().RegisterService(locator);
		new FactoryServiceRegistration<StoreModel, TWStoreModel>().RegisterService(locator);
		new FactoryServiceRegistration<MyGoldNotesModel, TWMyGoldNotesModel>().RegisterService(locator);
		// The balance set here is what YourGNQtyLabel later shows, for example "50" in the first
		// test.
		locator.GetService<MyGoldNotesModel>().UpdateQty(goldNotes, false);

		PurchaseSongPackDialogSequencePresenter sequence = Purchases();
		sequence.Reset();
		sequence.Bind();
		sequence.Go();
		return sequence;
	}

	[Fact]
	public void PurchaseConfirmationOpensWithThePackTextsOverTheAlertLayerAndClosesOnCancel()
	{
		PurchaseSongPackDialogSequencePresenter sequence = Sequence(50);
		// A separate alert layer, bound with NoModel, starts inactive; the test checks that it
		// shows and hides together with the confirmation alert.
		ModalAlertPresenter layer = new GameObject("alert layer").AddComponent<ModalAlertPresenter>();
		layer.gameObject.AddComponent<MBView>();
		layer.GoWith(NoModel.INSTANCE);
		Assert.False(layer.gameObject.active);

		NotificationBus.Get.Dispatch(PurchaseNotifications.PURCHASE_CONFIRMATION_REQUEST, Pack());
		LL2PurchaseConfirmationAlertPresenter alert = sequence.m_confirmationAlertPresenter as LL2PurchaseConfirmationAlertPresenter;
		LL2PurchaseConfirmationAlertView view = alert.View as LL2PurchaseConfirmationAlertView;
		Assert.True(alert.IsOpen);
		Assert.True(view.gameObject.active);
		Assert.True(layer.gameObject.active);
		Assert.Equal("Do you want to get the Starter Pack?", view.MessageLabel.Text);
		// The cost "100" comes from GoldNotesQty in Pack, and the balance "50" from the argument
		// given to Sequence.
		Assert.Equal("100", view.PackCostLabel.Text);
		Assert.Equal("50", view.YourGNQtyLabel.Text);

		Tap(view.CancelButton);
		Assert.False(alert.IsOpen);
		Assert.False(view.gameObject.active);
		Assert.False(layer.gameObject.active);
		layer.Unbind();
		sequence.Unbind();
	}

	[Fact]
	public void ConfirmingWithTooFewGoldNotesStopsAtTheBalanceAlert()
	{
		PurchaseSongPackDialogSequencePresenter sequence = Sequence(50);
		NotificationBus.Get.Dispatch(PurchaseNotifications.PURCHASE_CONFIRMATION_REQUEST, Pack());
		Tap(sequence.m_confirmationAlertPresenter.View.ConfirmButton);

		Assert.False(sequence.m_confirmationAlertPresenter.IsOpen);
		Assert.True(sequence.m_balanceAlertPresenter.IsOpen);
		Assert.Equal("Starter Pack", (sequence.m_balanceAlertPresenter.View as LL2PurchaseBalanceAlertView).PackNameLabel.Text);
		Assert.False(sequence.m_purchaseFailedAlertPresenter.IsOpen);
		Assert.False(sequence.m_purchaseCompleteAlertPresenter.IsOpen);
		sequence.Unbind();
		// Unbinding the sequence also closes the balance alert it left open.
		Assert.False(sequence.m_balanceAlertPresenter.IsOpen);
	}

	[Fact]
	public void ConfirmedPurchaseGoesThroughTheStoreModelToTheFailureOrSuccessAlert()
	{
		PurchaseSongPackDialogSequencePresenter sequence = Sequence(200);
		NotificationBus.Get.Dispatch(PurchaseNotifications.PURCHASE_CONFIRMATION_REQUEST, Pack());
		Tap(sequence.m_confirmationAlertPresenter.View.ConfirmButton);

		// The store has not loaded, so TWStoreModel.PurchasePack reports the purchase failed.
		Assert.False(sequence.m_balanceAlertPresenter.IsOpen);
		Assert.True(sequence.m_purchaseFailedAlertPresenter.IsOpen);
		Assert.Equal("Purchase failed (store not loaded)", sequence.m_purchaseFailedAlertPresenter.View.MessageLabel.Text);
		Tap(sequence.m_purchaseFailedAlertPresenter.View.CancelButton);
		Assert.False(sequence.m_purchaseFailedAlertPresenter.IsOpen);

		// What TWStoreModel announces once the server has verified a purchase.
		NotificationBus.Get.Dispatch(PurchaseNotifications.PURCHASE_COMPLETE_CONFIRMATION_REQUEST);
		Assert.True(sequence.m_purchaseCompleteAlertPresenter.IsOpen);
		Assert.Equal("Starter Pack is yours!", sequence.m_purchaseCompleteAlertPresenter.View.MessageLabel.Text);
		sequence.Unbind();
	}
}
