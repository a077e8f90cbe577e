using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This is the presenter class for the "Free" subview of the store. It lists the free songs
/// that are not yet owned and shows alerts when the list is empty, a download fails or a
/// sample fails to play.
/// </summary>
public class StoreFreePresenter : StoreSubviewPresenter<StoreModel, StoreFreeView, SongModel,
    FreeSongCellView, FreeSongCellPresenter>
{
    /// <summary>
    /// The value must be unique among store subviews; ChangeSubviewPresenter compares Ids to skip
    /// re-showing.
    /// </summary>
    public static string ID = "store_free";

    // local references (Careful to assign these in the prefab inspector too!)
    public FreeDownloadFailedAlertPresenter m_freeDownloadFailedAlertPresenter;
    public PlayTasteFailedAlertPresenter m_playTasteAlertFailedPresenter;
    public TWSErrorAlertPopupPresenter m_noFreeSongsAlertPresenter;

    public override string Id
    {
        // overridden to provide last-minute unique identifier functionality for the Scope stack
        get
        {
            return ID;
        }
    }

    public override StoreModel Model
    {
        get
        {
            return ServiceLocator.Get.GetService<StoreModel>();
        }
    }

    /// <summary>
    /// Override to ensure the free songs list is not empty, or display an error message
    /// </summary>
    protected override void SubviewGoWithModel()
    {
        StoreFreeListPresenter listPresenter = m_view.ListView.Presenter as StoreFreeListPresenter;
        // The count is taken after the list is filled. Zero, or less, opens the no-free-songs
        // alert.
        if (listPresenter.NumItemsPresented <= 0)
        {
            OpenNoFreeSongsAlert();
        }
    }

    /// <summary>
    /// Registers for download error and sample load failure events.
    /// </summary>
    protected override void SubviewBind()
    {
        NotificationBus.Get.RegisterListener<SongNotifications>(SongNotifications.DOWNLOAD_ERROR, OnSongDownloadError);
        // This is a C# event, so SubviewUnbind must remove exactly this handler.
        ServiceLocator.Get.GetService<SongSamplePlayerModel>().LoadFailed += OnPlaySampleFailed;
    }

    /// <summary>
    /// Removes the event listeners and closes any open alerts.
    /// </summary>
    protected override void SubviewUnbind()
    {
        // The base unbinds first, then this subview's listeners are removed.
        base.SubviewUnbind();
        
        NotificationBus.Get.RemoveListener<SongNotifications>(SongNotifications.DOWNLOAD_ERROR, OnSongDownloadError);
        ServiceLocator.Get.GetService<SongSamplePlayerModel>().LoadFailed -= OnPlaySampleFailed;

        // Alerts are closed on unbind, so none stays up after switching tabs.
        m_freeDownloadFailedAlertPresenter.Close();
        m_playTasteAlertFailedPresenter.Close();
        m_noFreeSongsAlertPresenter.Close();
    }

    // provide the data for the presenter to fill the list with
    protected override List<SongModel> ItemModelList
    {
        get
        {
            // return all of the songs that are not yet owned
            return Model.FreeSongsNotOwned;
        }
    }

    /// <summary>
    /// Called when the user chooses to sort free songs by popularity.
    /// </summary>
    /// <param name="o">A reference to the IUIObject clicked.</param>
    private void OnSortByPopularity(IUIObject o)
    {
        SortBy(SortSongs.BY_POPULARITY);
    }

    /// <summary>
    /// Called when the user chooses to sort free songs by song title.
    /// </summary>
    /// <param name="o">A reference to the IUIObject clicked.</param>
    private void OnSortBySong(IUIObject o)
    {
        SortBy(SortSongs.BY_SONG_TITLE);
    }

    /// <summary>
    /// Called when the user chooses to sort free songs by artist.
    /// </summary>
    /// <param name="o">A reference to the IUIObject clicked.</param>
    private void OnSortByArtist(IUIObject o)
    {
        SortBy(SortSongs.BY_ARTIST);
    }

    /// <summary>
    /// Sorts the store free list by the passed in IComparer sort object.
    /// </summary>
    /// <param name="sort">A reference to the Sorter to use.</param>
    private void SortBy(IComparer<SongModel> sort)
    {
        (m_view.ListView.Presenter as StoreFreeListPresenter).SortList(sort);
    }

    /// <summary>
    /// Called if there were no free songs in the feed.
    /// </summary>
    private void OpenNoFreeSongsAlert()
    {
        m_noFreeSongsAlertPresenter.Open();
    }

    /// <summary>
    /// Handles generic song download errors.
    /// </summary>
    /// <param name="n">A reference to the Notification that was broadcast.</param>
    private void OnSongDownloadError(Notification n)
    {
         // The body is cast with as, so a body that is not a SongDownloadError gives the alert a
         // null model.
         SongDownloadError sde = n.Body as SongDownloadError;
         m_freeDownloadFailedAlertPresenter.Open(sde);
    }

    /// <summary>
    /// Called if playing a sample has failed.
    /// </summary>
    /// <param name="sender">The object broadcasting the event.</param>
    /// <param name="args">A refences to the event args.</param>
    private void OnPlaySampleFailed(object sender, System.EventArgs args)
    {
        m_playTasteAlertFailedPresenter.Open();
    }

}
