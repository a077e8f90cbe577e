/*
 * Presenter for a song pack's detail screen; its Model is always the store's currently selected
 * pack, not a stored field. Setup titles the player info bar. Once loaded, it fills the song list,
 * pack name and gold-note price, shows either the buy button or an ownership label, and resets,
 * binds and starts the purchase dialog sequence. While bound, it listens for pack ownership
 * updates to redraw that state, and the buy button checks server reachability before dispatching a
 * purchase confirmation request for the pack.
 */
using UnityEngine;

public class LL2PackDetailsPresenter :
    SongMgmtScreenPresenter<
        SongPackModel,
        LL2PackDetailsView>
{
    private const string LS_TITLE = "MSStore";

    public PurchaseSongPackDialogSequencePresenter m_purchaseSongPackDialogSequencePresenter;
    public LL2PlayerInfoPresenter m_playerInfoBar;


    // Members

    private static string LS_YOU_OWN_THIS_PACK =
        "PSLAlreadyOwnLabel";

    // Class Properties

    public override Place Place
    {
        get { return PackDetailsScreen.PLACE; }
    }

    public override SongPackModel Model
    {
        get
        {
            return ServiceLocator.Get.GetService<StoreModel>().SelectedSongPack;
        }
    }

    // IScreenPresenter Methods

    protected override int ScreenPanelIndex
    {
        get { return (int)SongBookSecondaryScreenPanels.STORYPACK_DETAIL; }
    }

    protected override bool DisplaysLogo
    {
        get { return false; }
    }

    protected override void ScreenGoSetup()
    {
        LL2PlayerInfoModel playerInfoModel = ServiceLocator.Get.
            GetService<LL2PlayerInfoModel>();
        playerInfoModel.ScreenTitle = LStr.Get(LS_TITLE);

        m_playerInfoBar.GoWith(playerInfoModel);
    }

    protected override void ScreenGoLoaded()
    {
        var model = this.Model;
        var listPresenter = m_view.ListView.Presenter;

        (listPresenter as LL2PackDetailsListPresenter).GoWith(this.Model);

        m_view.PackNameLabel.Text = model.PackName;
        m_view.BuyButtonGoldNotesQtyLabel.Text = model.GoldNotesQty.ToString();

        DisplayOwnership();

        // PurchaseSongPackDialogSequencePresenter
        m_purchaseSongPackDialogSequencePresenter.Reset();
        m_purchaseSongPackDialogSequencePresenter.Bind();
        m_purchaseSongPackDialogSequencePresenter.Go();
    }

    protected override void ScreenBind()
    {
        // always do a reset here, I don't really know why,
        // but the notification isn't getting reregistered
        // otherwise, and ScreenUnbind isn't getting called by the
        // core framework
        Reset();
        // The ownership listener goes on the notification manager of whichever pack is selected
        // when the screen binds.
        var model = this.Model;

        model.NotificationManager.RegisterListener<LLNotifications>(
            LLNotifications.PACK_OWNERSHIP_UPDATE,
            OnPackOwnershipUpdate);

        m_view.BuyButton.SetValueChangedDelegate(
            OnBuyButtonClicked);
    }

    protected override void ScreenUnbind()
    {
        m_view.BuyButton.SetValueChangedDelegate(null);
        // Removal targets the pack selected now, so the selection must still be the pack that was
        // bound for the listener to come off.
        var model = this.Model;
        model.NotificationManager.RemoveListener<LLNotifications>(
            LLNotifications.PACK_OWNERSHIP_UPDATE,
            OnPackOwnershipUpdate);

        m_view.ListView.Presenter.Unbind();
        m_purchaseSongPackDialogSequencePresenter.Unbind();
        m_playerInfoBar.Unbind();
    }


    // Controls

    private void OnBuyButtonClicked(IUIObject o)
    {
        // When the server is unreachable, the base network-failure handler runs and no purchase
        // request is sent.
        if (!ServiceLocator.Get.GetService<NetworkAccessModel>().
            CheckAndUpdateLLServerReachability())
        {
            OnModelLoadFailNetwork();
        }
        else
        {
            NotificationBus.Get.Dispatch<PurchaseNotifications>(
                PurchaseNotifications.PURCHASE_CONFIRMATION_REQUEST,
                this.Model);
        }
    }

    private void OnPackOwnershipUpdate(Notification n)
    {
        DisplayOwnership();
    }

    private void DisplayOwnership()
    {
        var model = this.Model;
        bool owned = model.IsOwned;

        // The buy button and ownership label get opposite states, so exactly one is active;
        // SetActiveRecursively also switches their children.
        m_view.BuyButton.gameObject.SetActiveRecursively(!owned);
        m_view.YouOwnThisPackLabel.gameObject.SetActiveRecursively(
            owned);

        if (owned)
        {
            // The label text is set only when it is shown; while hidden it keeps whatever text it
            // had.
            m_view.YouOwnThisPackLabel.Text = LStr.Get(LS_YOU_OWN_THIS_PACK);
        }
    }
}
