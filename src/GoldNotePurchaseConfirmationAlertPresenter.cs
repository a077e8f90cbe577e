/*
 * Confirmation alert for buying a gold note pack. SetupAlert fills the localized message's
 * placeholders with the pack's quantity and price. The confirm button dispatches a confirmed
 * notification that carries the same pack model, and the store presenter acts on it.
 */
using System;

using UnityEngine;

public class GoldNotePurchaseConfirmationAlertPresenter : GenericModalAlertPopupPresenter<GoldNotePackModel, MBModalAlertPopupView>
{
    private static string LS_TITLE = "InAppConfirmPurchaseTitle";
    private static string LS_MSG = "InAppConfirmPurchaseMessage";
    private static string LS_BUY_BUTTON = "InAppConfirmPurchaseBuyButton";

    protected override void BindAdditionalButtons()
    {
        m_view.ConfirmButton.SetValueChangedDelegate(OnConfirmButtonClicked);
    }

    protected override void SetupAlert()
    {
        m_view.HeaderLabel.Text = LStr.Get(LS_TITLE);
        string message = LStr.Get(LS_MSG);
        // Placeholders are filled in order: the first "%@" takes the quantity and the next one the
        // price. For example, "Buy %@ notes for %@?" with 100 and 1.99 becomes "Buy 100 notes for
        // $1.99?".
        message = TWUtils.ReplaceFirst(message, "%@", Model.GoldNoteQty.ToString());
        string priceString = String.Format("{0:$#0.00}", Model.Price);
        message = TWUtils.ReplaceFirst(message, "%@", priceString);
        m_view.MessageLabel.Text = message;
        m_view.ConfirmButton.Text = LStr.Get(LS_BUY_BUTTON);
    }

    private void OnConfirmButtonClicked(IUIObject o)
    {
        NotificationBus.Get.Dispatch(LLNotifications.GOLD_NOTE_PURCHASE_CONFIRMATION_CONFIRMED, Model);
    }
}
