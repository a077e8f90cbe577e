/*
 * Presents one gold note pack cell. Go fills the quantity, the dollar-formatted price and the
 * message from the pack model, then triggers a server reachability check. Bind wires the cell
 * button to dispatch a purchase confirmation request that carries the model, and subscribes to the
 * network model's success and failure events, each of which reruns the check. Unbind removes both
 * subscriptions and the button handler.
 */
using System;

using UnityEngine;

public class GoldNotePackCellPresenter : MBGenericViewComponentPresenter<GoldNotePackModel, GoldNotePackCellView>
{
    public override void Bind()
    {
        m_view.CellViewBkg.Button.SetValueChangedDelegate(OnBuyButtonClick);
        ServiceLocator.Get.GetService<NetworkAccessModel>().LoadSucceeded += OnNetworkAccessUpdate;
        ServiceLocator.Get.GetService<NetworkAccessModel>().LoadFailed += OnNetworkAccessUpdate;
    }

    public override void Go()
    {
        m_view.GoldNoteQtyLabel.Text = Model.GoldNoteQty + " Gold Notes";
        // The pattern prints a literal "$", at least one integer digit and two decimals: 0.99
        // shows as "$0.99" and 5 as "$5.00".
        m_view.PriceLabel.Text = String.Format("{0:$#0.00}", Model.Price);
        m_view.MessageLabel.Text = Model.Message;

        UpdateBuyButtonNetworkStatus();
    }

    public override void Unbind()
    {
        ServiceLocator.Get.GetService<NetworkAccessModel>().LoadSucceeded -= OnNetworkAccessUpdate;
        ServiceLocator.Get.GetService<NetworkAccessModel>().LoadFailed -= OnNetworkAccessUpdate;
        m_view.CellViewBkg.Button.SetValueChangedDelegate(null);
    }

    private void OnBuyButtonClick(IUIObject obj)
    {
        // The store presenter listens for this notification and decides between confirmation and
        // failure.
        NotificationBus.Get.Dispatch(LLNotifications.GOLD_NOTE_PURCHASE_CONFIRMATION_REQUESTED, Model);
    }

    private void OnNetworkAccessUpdate(object sender, EventArgs args)
    {
        UpdateBuyButtonNetworkStatus();
    }

    private void UpdateBuyButtonNetworkStatus()
    {
        ServiceLocator.Get.GetService<NetworkAccessModel>().CheckAndUpdateLLServerReachability();
    }
}
