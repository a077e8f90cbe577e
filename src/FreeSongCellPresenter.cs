using UnityEngine;

/// <summary>
/// ViewComponentPressenter implementation for the Free Song Cell
/// </summary>
public class FreeSongCellPresenter : MBGenericViewComponentPresenter<SongModel, FreeSongCellView>
{
    /// <summary>
    /// The thumbnail presenter is assigned in the inspector and is unbound in Unbind.
    /// </summary>
    public SongThumbnailPresenter m_songThumbnailPresenter;
    
    /// <summary>
    /// Implementation of Binding method in ViewComponentPresenter
    /// </summary>
    public override void Bind()
    {
        // Each child presenter is reset and given this cell's model before Bind, so it listens to
        // the right song.
        SamplePlayControlsPresenter samplePlayControlsPresenter = m_view.SamplePlayControlsView.Presenter as SamplePlayControlsPresenter;
        samplePlayControlsPresenter.Reset();
        samplePlayControlsPresenter.Model = Model;
        samplePlayControlsPresenter.Bind();

        DownloadControlsPresenter downloadControlsPresenter = m_view.DownloadControlsView.Presenter as DownloadControlsPresenter;
        downloadControlsPresenter.Reset();
        downloadControlsPresenter.Model = Model;
        downloadControlsPresenter.Bind();

        // The listener is attached to the song's own notification manager, so only this song's
        // status updates arrive.
        Model.NotificationManager.RegisterListener<SongNotifications>(SongNotifications.SONG_DOWNLOAD_STATUS_UPDATE, OnSongDownloadStatus);
    }

    /// <summary>
    /// Implementation of Unbinding method in ViewComponentPresenter
    /// </summary>
    public override void Unbind()
    {
        m_view.SamplePlayControlsView.Presenter.Unbind();
        m_view.DownloadControlsView.Presenter.Unbind();

        // It is removed with the same handler, so a recycled cell does not receive another song's
        // updates.
        Model.NotificationManager.RemoveListener<SongNotifications>(SongNotifications.SONG_DOWNLOAD_STATUS_UPDATE, OnSongDownloadStatus);

        m_songThumbnailPresenter.Unbind();
        // Delete comes last, after every child presenter has let go of the view.
        m_view.Delete();
    }

    private void OnClick(IUIObject obj)
    {
    }

    // need to make sure lists are in sync and model shows properly
    private void OnSongDownloadStatus(Notification n)
    {
        // Only a song that is both owned and fully downloaded is logged; other states are ignored.
        if (Model.IsOwned && Model.DownloadState == DownloadState.DOWNLOADED)
        {
            Debug.LogWarning("A free song has downloaded...confirm that this triggers a screen update...");
        }
    }
    /// <summary>
    /// Implementation of Go method in ViewComponentPresenter
    /// </summary>
    public override void Go()
    {
        SongModel model = Model;

        m_view.TitleLabel.Text = model.Title;
        m_view.ArtistLabel.Text = model.Artist;

        // The children's Go runs after the labels are set, using the model given in Bind.
        m_view.SamplePlayControlsView.Presenter.Go();
        m_view.DownloadControlsView.Presenter.Go();
        // The thumbnail receives the model through GoWith, since Bind does not set it here.
        m_songThumbnailPresenter.GoWith(model);
    }
}
