/*
 * Presents the song pack selected in the store. ScreenBind listens for ownership changes on the
 * pack's notification manager, wires the buy button and binds the row presenters. ScreenGoLoaded
 * starts the rows, enables the gold note nav options, shows the pack name and gold note quantity,
 * and starts the purchase dialog sequence. Buying only dispatches a confirmation request on the
 * bus. Model re-reads StoreModel.SelectedSongPack on every access, so the selection must stay the
 * same between bind and unbind for the listener to be removed from the pack it was added to.
 */
using System.Collections.Generic;
using UnityEngine;

public class PackDetailsPresenter : SongMgmtScreenPresenter<SongPackModel, PackDetailsView>
{
    public PurchaseSongPackDialogSequencePresenter m_purchaseSongPackDialogSequencePresenter;

    /// <summary>
    /// Row presenters bound in ScreenBind. The list is null after unbind and empty when the pack
    /// doesn't hold exactly two songs.
    /// </summary>
    private List<PackDetailsCellPresenter> m_cellPresenters;

    #region Constants
    private static string LS_YOU_OWN_THIS_PACK = "PSLAlreadyOwnLabel";
    #endregion

    #region Properties

    public override Place Place
    {
        get
        {
            return PackDetailsScreen.PLACE;
        }
    }

    public override SongPackModel Model
    {
        get
        {
            return ServiceLocator.Get.GetService<StoreModel>().SelectedSongPack;
        }
    }

    protected override int ScreenPanelIndex
    {
        get
        {
            return ScreenMenuManager.PANEL_PACK_DETAILS;
        }
    }

    protected override bool DisplaysLogo
    {
        get
        {
            return false;
        }
    }

    #endregion

    protected override void ScreenGoSetup()
    {
        m_view.Bkg.Hide(false);
    }

    protected override void ScreenGoLoaded()
    {
        SongPackModel pack = this.Model;

        // Go Song Rows
        foreach (PackDetailsCellPresenter p in m_cellPresenters)
        {
            p.Go();
        }

        // Gold Notes Nav Display
        MyGoldNotesModel m = ServiceLocator.Get.GetService<MyGoldNotesModel>();

        m.NavEnabledEarnFree = true;
        m.NavEnabledBuy = true;

        // Pack Name
        m_view.PackNameLabel.Text = pack.PackName;

        // Note Qty
        m_view.BuyButtonGoldNotesQtyLabel.Text = pack.GoldNotesQty.ToString();

        DisplayOwnership();

        // Purchase Dialog
        m_purchaseSongPackDialogSequencePresenter.Reset();
        m_purchaseSongPackDialogSequencePresenter.Bind();
        m_purchaseSongPackDialogSequencePresenter.Go();
    }

    #region Overrides

    protected override void ScreenBind()
    {
        Reset();

        SongPackModel pack = this.Model;

        // Update when Ownership Changes
        pack.NotificationManager.RegisterListener<LLNotifications>(LLNotifications.PACK_OWNERSHIP_UPDATE, OnPackOwnershipUpdate);

        // Buy Listener
        m_view.BuyButton.SetValueChangedDelegate(OnBuyButtonClicked);

        // Song Rows
        List<PackDetailsCellPresenter> cellPresenterList = new List<PackDetailsCellPresenter>();

        List<SongModel> songs = pack.Songs;
        // Only a two-song pack fills the fixed top and bottom cells, with songs[0] on top and
        // songs[1] below. With any other count no row is bound, and ScreenGoLoaded's loop starts
        // nothing.
        if (songs.Count == 2)
        {
            // Top
            PackDetailsCellPresenter p = m_view.TopCell.Presenter as PackDetailsCellPresenter;
            p.Model = songs[0];
            // Model is set before Reset and Bind because the cell's Bind passes its Model on to
            // the sample controls.
            p.Reset();
            p.Bind();
            cellPresenterList.Add(p);

            // Bottom
            p = m_view.BottomCell.Presenter as PackDetailsCellPresenter;
            p.Model = songs[1];
            p.Reset();
            p.Bind();
            cellPresenterList.Add(p);
        }

        m_cellPresenters = cellPresenterList;
    }

    protected override void ScreenUnbind()
    {
        m_view.BuyButton.SetValueChangedDelegate(null);

        SongPackModel pack = this.Model;
        pack.NotificationManager.RemoveListener<LLNotifications>(LLNotifications.PACK_OWNERSHIP_UPDATE, OnPackOwnershipUpdate);

        // The null check covers an unbind that comes before ScreenBind has built the list.
        if (m_cellPresenters != null)
        {
            foreach (PackDetailsCellPresenter p in m_cellPresenters)
            {
                p.Unbind();
            }
        }

        m_purchaseSongPackDialogSequencePresenter.Unbind();

        m_cellPresenters = null;
    }

    #endregion

    private void OnBuyButtonClicked(IUIObject o)
    {
        // Send buy notication
        NotificationBus.Get.Dispatch<PurchaseNotifications>(PurchaseNotifications.PURCHASE_CONFIRMATION_REQUEST, this.Model);
    }

    private void OnPackOwnershipUpdate(Notification n)
    {
        DisplayOwnership();
    }

    private void DisplayOwnership()
    {
        bool isOwned = this.Model.IsOwned;

        // Exactly one of the buy button and the owned label is active at a time, and the owned
        // text is set only when that label is shown.
        m_view.BuyButton.gameObject.SetActiveRecursively(!isOwned);
        m_view.YouOwnThisPackLabel.gameObject.SetActiveRecursively(isOwned);
        if (isOwned)
        {
            m_view.YouOwnThisPackLabel.Text = LStr.Get(LS_YOU_OWN_THIS_PACK);
        }
    }
}
