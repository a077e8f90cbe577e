using LL;

/// <summary>
/// One song row in the pack list: title, artist, thumbnail and sample playback controls.
/// </summary>
public class DLPackDetailsCellPresenter : MBGenericViewComponentPresenter<SongModel, DLPackDetailsCellView>
{
    public override void Bind()
    {
        Presenter samplePlayPresenter = m_view.SamplePlayControlsView.Presenter;
        samplePlayPresenter.Reset();
        (samplePlayPresenter as SamplePlayControlsPresenter).Model = Model;
        samplePlayPresenter.Bind();
    }

    /// <summary>
    /// Unbinds the thumbnail presenter as well, though Bind never binds it.
    /// </summary>
    public override void Unbind()
    {
        m_view.SamplePlayControlsView.Presenter.Unbind();
        m_view.AlbumThumbail.Presenter.Unbind();
    }

    /// <summary>
    /// Looks the song up by Id; nothing happens when the library has no such song.
    /// </summary>
    private void OnClick(IUIObject obj)
    {
        // because this clicked event may be coming from a less detailed model, make sure to retrieve
        // the model with full detail and then prepare to play the song
        LibrarySongModel song = ServiceLocator.Get.GetService<SongLibraryModel>().GetSongById(Model.Id);
        if (song != null)
        {
            ServiceLocator.Get.GetService<GamePlayModel>().PrepareToPlay(song);
        }
    }    

    public override void Go()
    {
        SongModel songModel = Model;

        // go through and set the text on our labels
        if (songModel.Title != null)
            m_view.TitleLabel.Text = songModel.Title;

        if (songModel.Artist != null)
            m_view.ArtistLabel.Text = songModel.Artist;

        SongThumbnailPresenter p = m_view.AlbumThumbail.Presenter as SongThumbnailPresenter;
        p.GoWith(songModel);

        m_view.SamplePlayControlsView.Presenter.Go();

        // The row button is disabled, so rows can't be clicked here.
        m_view.Button.controlIsEnabled = false;
    }
}
