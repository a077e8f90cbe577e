/*
 * Shows the store's selected song pack and lets the player buy it. It displays the pack's songs,
 * name and gold note price. Binding registers for the pack's ownership updates and wires the buy
 * button. The loaded step fills the list and labels, shows ownership, and starts the purchase
 * dialog sequence and the player info. A buy click only dispatches a confirmation request, and the
 * screen redraws when the pack reports an ownership update.
 */
using LL;
using UnityEngine;

public class DLPackDetailsPresenter : SongMgmtScreenPresenter<SongPackModel, DLPackDetailsView>
{
    public PurchaseSongPackDialogSequencePresenter m_purchaseSongPackDialogSequencePresenter;
    public DLPlayerInfoPresenter m_playerInfoPresenter;    

    private static string LS_YOU_OWN_THIS_PACK = "PSLAlreadyOwnLabel";

    //
    // Overrides for LLSongMgmtScreenPresenter
    //

    public override Place Place
    {
        get { return PackDetailsScreen.PLACE; }
    }

    public override SongPackModel Model
    {
        // The selection is read afresh on each access. The same pack must therefore stay selected
        // from ScreenBind to ScreenUnbind, so the listener is removed from the pack it was added
        // to.
        get { return ServiceLocator.Get.GetService<StoreModel>().SelectedSongPack; }
    }

    protected override int ScreenPanelIndex
    {
        get { return ScreenMenuManager.PANEL_PACK_DETAILS; }
    }

    protected override bool DisplaysLogo
    {
        get { return false; }
    }

    protected override void ScreenGoSetup()
    {
    }

    protected override void ScreenGoLoaded()
    {
        // The list presenter is started with this pack, but its songs come from the store's
        // selected pack, which is the same source Model reads.
        SongPackModel pack = Model;

        // setup up SongPackListView
        Presenter packListPresenter = m_view.ListView.Presenter;
        (packListPresenter as DLPackDetailsListPresenter).GoWith(Model);

        // setup labels
        m_view.PackNameLabel.Text = pack.PackName;
        m_view.BuyButtonGoldNotesQtyLabel.Text = pack.GoldNotesQty.ToString();

        // display ownership
        DisplayOwnership();

        m_purchaseSongPackDialogSequencePresenter.Reset();
        m_purchaseSongPackDialogSequencePresenter.Bind();
        m_purchaseSongPackDialogSequencePresenter.Go();

        // player info presenter
        m_playerInfoPresenter.GoWith(NoModel.INSTANCE);
    }

    protected override void ScreenBind()
    {
        Reset();

        SongPackModel pack = Model;

        // listen for pack ownership updates
        pack.NotificationManager.RegisterListener<LLNotifications>(LLNotifications.PACK_OWNERSHIP_UPDATE, OnPackOwnershipUpdate);
        
        // setup button callbacks
        m_view.BuyButton.SetValueChangedDelegate(OnBuyButtonClicked);
    }

    protected override void ScreenUnbind()
    {
        m_view.BuyButton.SetValueChangedDelegate(null);

        Model.NotificationManager.RemoveListener<LLNotifications>(LLNotifications.PACK_OWNERSHIP_UPDATE, OnPackOwnershipUpdate);

        m_view.ListView.Presenter.Unbind();

        m_purchaseSongPackDialogSequencePresenter.Unbind();

        m_playerInfoPresenter.Unbind();
    }

    private void OnBuyButtonClicked(IUIObject o)
    {        
        Debug.Log("[" + Time.time + "] " + GetType() + "::OnBuyButtonClicked");
        // The pack is sent as the notification payload. This screen buys nothing itself and
        // changes only when PACK_OWNERSHIP_UPDATE arrives.
        NotificationBus.Get.Dispatch(PurchaseNotifications.PURCHASE_CONFIRMATION_REQUEST, Model);
    }

    private void OnPackOwnershipUpdate(Notification n)
    {
        DisplayOwnership();
    }

    private void DisplayOwnership()
    {
        bool ownsPack = Model.IsOwned;

        // The buy button and the owned label are set to opposite states, so exactly one is active:
        // an owned pack shows the label, and an unowned pack shows the buy button.
        m_view.BuyButton.gameObject.SetActiveRecursively(!ownsPack);
        m_view.YouOwnThisPackLabel.gameObject.SetActiveRecursively(ownsPack);

        if (ownsPack)
        {
            m_view.YouOwnThisPackLabel.Text = LStr.Get(LS_YOU_OWN_THIS_PACK);
        }
    }
}
