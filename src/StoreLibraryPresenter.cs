/*
 * Store tab that lists library songs from StoreModel and reacts to two bus notifications: a delete
 * request opens a confirmation alert for that song, and a download error opens a failure alert.
 * Listeners are added in SubviewBind and removed in SubviewUnbind, which also closes both alerts
 * so neither stays open after the tab unbinds.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreLibraryPresenter : StoreSubviewPresenter<StoreModel, StoreLibraryView, SongModel, LibrarySongCellView, LibrarySongCellPresenter>
{
    public static string ID = "store_library";
    public override string Id { get { return ID; } }

    public override StoreModel Model { get { return ServiceLocator.Get.GetService<StoreModel> (); } }

    public LibraryDownloadFailedAlertPresenter m_libraryDownloadFailedAlertPresenter;
    public DeleteConfirmationAlertPresenter m_deleteConfirmationAlertPresenter;

    #region overrides

    protected override void SubviewGoWithModel ()
    {
    }

    protected override void SubviewBind ()
    {
        NotificationBus.Get.RegisterListener<SongNotifications>( SongNotifications.DELETE_SONG_REQUEST, new NotificationTypeListener( OnDeleteSongRequest ) );
        NotificationBus.Get.RegisterListener<SongNotifications>( SongNotifications.DOWNLOAD_ERROR, new NotificationTypeListener( OnSongDownloadError ) );
    }

    protected override void SubviewUnbind ()
    {
        // Runs the base subview hook first. The list, the model events and the load-failure alert
        // are handled by StoreSubviewPresenter.Unbind itself.
        base.SubviewUnbind ();

        NotificationBus.Get.RemoveListener<SongNotifications>( SongNotifications.DELETE_SONG_REQUEST, new NotificationTypeListener( OnDeleteSongRequest ) );
        NotificationBus.Get.RemoveListener<SongNotifications>( SongNotifications.DOWNLOAD_ERROR, new NotificationTypeListener( OnSongDownloadError ) );

        m_deleteConfirmationAlertPresenter.Close();
        m_libraryDownloadFailedAlertPresenter.Close ();
    }

    protected override List <SongModel> ItemModelList {
        get { return ServiceLocator.Get.GetService<StoreModel>().StoreLibrarySongs; }
    }

    #endregion overrides

    #region notifications

    private void OnSongDownloadError(Notification n)
    {
        // A body that is not a SongDownloadError becomes null and is still passed to Open.
        var error = n.Body as SongDownloadError;
        m_libraryDownloadFailedAlertPresenter.Open(error);
    }

    private void OnDeleteSongRequest(Notification n)
    {
        var song = n.Body as SongModel;
        // A body that is null or not a SongModel is ignored, so no confirmation opens.
        if (song != null) {
            m_deleteConfirmationAlertPresenter.Open(song);
        }
    }

    #endregion notifications
}
