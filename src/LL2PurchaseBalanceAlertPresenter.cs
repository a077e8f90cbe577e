/*
 * Fills the not-enough-gold-notes alert. After the base setup, it sets the localized header and
 * message. It then shows the selected pack's name and gold note cost, the player's gold note
 * balance, and fixed English labels.
 */
using UnityEngine;

public class LL2PurchaseBalanceAlertPresenter : PurchaseBalanceAlertPresenter {
    private const string LS_NOT_ENOUGH_GOLD_NOTES_TITLE = "SMNotEnoughGoldNotesAlertTitle";
    private const string LS_NOT_ENOUGH_GOLD_NOTES = "SMNotEnoughGoldNotesMessage";
    protected override void SetupAlert ()
    {
        base.SetupAlert();
        m_view.HeaderLabel.Text = LStr.Get(LS_NOT_ENOUGH_GOLD_NOTES_TITLE);
        m_view.MessageLabel.Text = LStr.Get(LS_NOT_ENOUGH_GOLD_NOTES);
        // The extra labels exist only on LL2PurchaseBalanceAlertView, hence the cast. The pack
        // comes from StoreModel's current selection, not from a model passed to this presenter.
        LL2PurchaseBalanceAlertView view = m_view as LL2PurchaseBalanceAlertView;
        SongPackModel pack = ServiceLocator.Get.GetService<StoreModel>().SelectedSongPack;
        view.PackNameLabel.Text = pack.PackName;
        view.PackCostLabel.Text = pack.GoldNotesQty.ToString();
        view.YourGNLabel.Text = "Your Gold Notes";
        view.YourGNQtyLabel.Text = ServiceLocator.Get.GetService<MyGoldNotesModel>().Qty.ToString();
        view.BuyMoreGoldNotesButton.Text = "Buy More Gold Notes";
        view.EarnFreeGoldNotesButton.Text = "Earn Free Gold Notes";
    }
}
