using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Represents a store view that lists the songs in the user's library.
/// </summary>
public class LL2LibraryStorePresenter : StoreSubviewPresenter<StoreModel, LL2LibraryStoreView, SongModel, LibrarySongCellView, LibrarySongCellPresenter>
{
    /// <summary>
    /// Presenter for the alert shown when a selected song is not fully downloaded.
    /// </summary>
    public TWSErrorAlertPopupPresenter m_songNotFullyDownloadedAlertPresenter;
    /// <summary>
    /// Opened when a song download reports an error; closed again on unbind.
    /// </summary>
    public LibraryDownloadFailedAlertPresenter m_libraryDownloadFailedAlertPresenter;
    public DeleteConfirmationAlertPresenter m_deleteConfirmationAlertPresenter;
    public LibraryDownloadQueFullPresenter m_libraryDownloadQueFullPresenter;
    public SongLoadingAlertPresenter m_songLoadingAlertPresenter;

    /// <summary>
    /// The unique identifier for this presenter
    /// </summary>
    public static new string ID = "store_library";
    public override string Id
    {
        get
        {
            return ID;
        }
    }

    /// <summary>
    /// Override the presenter Model object here.
    /// </summary>
    public override StoreModel Model
    {
        get
        {
            return ServiceLocator.Get.GetService<StoreModel>();
        }
    }

    // Following are abstract methods to be overridden

    /// <summary>
    /// Sets up things to be ready to run.
    /// </summary>
    protected override void SubviewGo()
    {
    }

    /// <summary>
    /// Sets up for things that can run w/o the model.
    /// </summary>
    protected override void SubviewGoWithModel()
    {
    }

    /// <summary>
    /// Sets up things to be ready to operate.
    /// </summary>
    protected override void SubviewBind()
    {
        // Each listener registered here is removed in SubviewUnbind with the same handler, so a
        // rebind does not deliver one notification twice.
        NotificationBus.Get.RegisterListener<SongNotifications>(SongNotifications.DELETE_SONG_REQUEST, OnDeleteSongRequest);
        NotificationBus.Get.RegisterListener<SongNotifications>(SongNotifications.DOWNLOAD_ERROR, OnSongDownloadError);
        NotificationBus.Get.RegisterListener<SongNotifications>(SongNotifications.DOWNLOAD_QUEUE_FULL, OnDownloadQueueFull);
        NotificationBus.Get.RegisterListener<SongSelectionNotifications>(SongSelectionNotifications.SONG_NOT_FULLY_DOWNLOADED, OnSelectedSongNotFullyDownloaded);
        // The loading alert opens when play preparation begins and is closed again by
        // OnSelectedSongNotFullyDownloaded if the song cannot be played.
        ServiceLocator.Get.GetService<GamePlayModel>().PrepareToPlayBegin += OnPrepareToPlayBegin;
    }

    /// <summary>
    /// Pulls things down when unbinding happens.
    /// </summary>
    protected override void SubviewUnbind()
    {
        // The base teardown runs first, and then the listeners and alerts of this subview are
        // released.
        base.SubviewUnbind();

        NotificationBus.Get.RemoveListener<SongNotifications>(SongNotifications.DELETE_SONG_REQUEST, OnDeleteSongRequest);
        NotificationBus.Get.RemoveListener<SongNotifications>(SongNotifications.DOWNLOAD_ERROR, OnSongDownloadError);
        NotificationBus.Get.RemoveListener<SongNotifications>(SongNotifications.DOWNLOAD_QUEUE_FULL, OnDownloadQueueFull);
        NotificationBus.Get.RemoveListener<SongSelectionNotifications>(SongSelectionNotifications.SONG_NOT_FULLY_DOWNLOADED, OnSelectedSongNotFullyDownloaded);
        ServiceLocator.Get.GetService<GamePlayModel>().PrepareToPlayBegin -= OnPrepareToPlayBegin;

        // Any alert still showing is closed so it does not stay on screen after the library view
        // goes away.
        m_deleteConfirmationAlertPresenter.Close();
        m_libraryDownloadFailedAlertPresenter.Close();
        m_libraryDownloadQueFullPresenter.Close();
        m_songLoadingAlertPresenter.Close();
        m_songNotFullyDownloadedAlertPresenter.Close();
    }

    /// <summary>
    /// The library songs shown in the list.
    /// </summary>
    protected override List<SongModel> ItemModelList
    {
        get
        {
            // Reads the store library list a second time just to log its count; the list returned
            // below is not copied.
            Debug.Log("[" + Time.time + "] - " + GetType() + "::ItemModelList.  Songs found - " + ServiceLocator.Get.GetService<StoreModel>().StoreLibrarySongs.Count);
            return ServiceLocator.Get.GetService<StoreModel>().StoreLibrarySongs;
        }
    }

    // Event handlers.
    private void OnSongDownloadError(Notification n)
    {
        // The body is cast with "as", so a body of another type reaches the alert as null.
        SongDownloadError songDownloadError = n.Body as SongDownloadError;
        // Open the failed dialog
        m_libraryDownloadFailedAlertPresenter.Open(songDownloadError);  
    }

    /// <summary>
    /// Closes the loading alert before opening the next one, so the two popups never show together.
    /// </summary>
    private void OnSelectedSongNotFullyDownloaded(Notification n)
    {

        // Close the loading alert popup.
        m_songLoadingAlertPresenter.Close();

        // Open the Song not fully downloaded popup.
        m_songNotFullyDownloadedAlertPresenter.Open(); 
    }

    private void OnPrepareToPlayBegin(object sender, EventArgs args)
    {
        m_songLoadingAlertPresenter.Open();
    }

    /// <summary>
    /// A body that is not a SongModel is ignored and no confirmation is opened.
    /// </summary>
    private void OnDeleteSongRequest(Notification n) 
    {
        SongModel songModel = n.Body as SongModel;
        if (songModel != null) 
        {
            m_deleteConfirmationAlertPresenter.Open(songModel);
        }
    }

    private void OnDownloadQueueFull(Notification n)
    {
        // Open up the download que is full alert.
        m_libraryDownloadQueFullPresenter.Open();
    }
}
