/*
 * Fills the purchase confirmation popup for the model's song pack. It sets fixed English header,
 * question and button texts, then shows the pack name, its gold note cost and the player's current
 * gold note balance.
 */
using UnityEngine;

public class LL2PurchaseConfirmationAlertPresenter : AbstractPurchaseConfirmationPopupPresenter {
    protected override void SetupAlert () 
    {
        m_view.HeaderLabel.Text = "Purchase";
        m_view.MessageLabel.Text = "Do you want to get the " + this.Model.PackName + "?";
        m_view.CancelButton.Text = "Cancel";
        m_view.ConfirmButton.Text = "Purchase";

        LL2PurchaseConfirmationAlertView view = m_view as LL2PurchaseConfirmationAlertView;
        SongPackModel pack = this.Model;
        view.PackNameLabel.Text = pack.PackName;

        view.PackCostLabel.Text = pack.GoldNotesQty.ToString();
        view.YourGNLabel.Text = "Your Gold Notes";
        view.YourGNQtyLabel.Text = ServiceLocator.Get.GetService<MyGoldNotesModel>().Qty.ToString();
    }
}
