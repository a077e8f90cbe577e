/*
 * Drives one song-pack row in the store list. Bind hooks the pack's own notification manager and
 * both buttons. Go fills the labels, the thumbnail and the ownership state. Unbind removes those
 * hooks and deletes the view. An ownership update re-runs the show/hide logic. Tapping the row
 * opens pack details, and tapping buy asks for purchase confirmation.
 */
using UnityEngine;

public class SongPackCellPresenter : MBGenericViewComponentPresenter <SongPackModel, SongPackCellView>
{
    public SongThumbnailPresenter m_songThumbnailPresenter;
    
    public override void Bind ()
    {        
        var model = Model;
        
        model.NotificationManager.RegisterListener<LLNotifications>( LLNotifications.PACK_OWNERSHIP_UPDATE, new NotificationTypeListener( OnPackOwnershipUpdate ) );
        m_view.Button.SetValueChangedDelegate( OnClick );
        m_view.BuyButton.SetValueChangedDelegate( OnBuyButtonClicked );
    }

    public override void Go ()
    {
        var model = Model;
        
        m_view.PackNameLabel.Text = model.PackName;
        // For a SongQty of 12 the label reads "12 Songs -".
        m_view.SongQtyLabel.Text = model.SongQty.ToString () + " Songs -" ;

        // The && short-circuits, so Songs[0] is only read when the pack has at least one song.
        if ( ( model.SongQty > 0 ) && ( model.Songs[0] != null ) )
        {
            m_songThumbnailPresenter.GoWith( model.Songs[0] );
        }
        m_view.BuyButton.name += "[" + Model.PackName + "]";
        
        DisplayOwnership();
    }       

    public override void Unbind ()
    {
        var model = Model;

        model.NotificationManager.RemoveListener<LLNotifications>( LLNotifications.PACK_OWNERSHIP_UPDATE, new NotificationTypeListener( OnPackOwnershipUpdate ) );
        
        m_songThumbnailPresenter.Unbind();

        m_view.Button.SetValueChangedDelegate( null );
        m_view.BuyButton.SetValueChangedDelegate ( null );

        m_view.Delete();
    }

    private void OnPackOwnershipUpdate( Notification n)
    {
        DisplayOwnership();
    }

    private void DisplayOwnership()
    {
        var isOwned = Model.IsOwned;
        
        // When the pack is owned, the buy button and the gold-notes label are hidden; when it is
        // not owned, both are shown.
        m_view.BuyButton.Hide(isOwned);
        m_view.GoldNotesQtyLabel.Hide(isOwned);
    }
    
    private void OnClick( IUIObject obj )
    {
        // select this song pack
        ServiceLocator.Get.GetService<StoreModel>().SelectedSongPack = Model;
        ServiceLocator.Get.GetService<AppController>().GoToPlace( PackDetailsScreen.PLACE );
    }

    private void OnBuyButtonClicked( IUIObject o )
    {
        // If the pack is already owned, the tap is ignored. Otherwise the pack model is sent as
        // the body of a purchase confirmation request on the global bus.
        if( !Model.IsOwned )
            NotificationBus.Get.Dispatch<PurchaseNotifications>(  PurchaseNotifications.PURCHASE_CONFIRMATION_REQUEST,  Model );
    }
}
