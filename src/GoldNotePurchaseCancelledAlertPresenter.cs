/*
 * Modal alert for a cancelled purchase; its title and message come from localized strings and use
 * no model data.
 */
using UnityEngine;

public class GoldNotePurchaseCancelledAlertPresenter : GenericModalAlertPopupPresenter<DefaultModel, MBModalAlertPopupView>
{
    private static string LS_TITLE = "InAppPurchaseCancelledTitle";
    private static string LS_MSG = "InAppPurchaseCancelledMessage";

    protected override void SetupAlert()
    {
        m_view.HeaderLabel.Text = LStr.Get(LS_TITLE);
        m_view.MessageLabel.Text = LStr.Get(LS_MSG);
    }
}
