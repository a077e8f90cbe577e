/// <summary>
/// Presents one song row on the pack details screen. Bind resets the nested sample play controls
/// presenter, gives it this row's SongModel and binds it. Go fills in title and artist only when
/// they are non-null, so a null keeps the previous text. Go then starts the album thumbnail with
/// the same song and starts the sample controls. Unbind releases both child presenters.
/// </summary>
public class PackDetailsCellPresenter : MBGenericViewPlacementPresenter<SongModel, PackDetailsCellView, PackDetailsCellPlacement>
{
    public override void Bind()
    {
        Presenter p = m_view.SamplePlayControlsView.Presenter;
        p.Reset();
        ((SamplePlayControlsPresenter)p).Model = this.Model;
        p.Bind();
    }

    public override void Unbind()
    {
        m_view.SamplePlayControlsView.Presenter.Unbind();
        m_view.AlbumThumbail.Presenter.Unbind();
    }

    private void OnClick(IUIObject obj)
    {
        // Get the librarysongmodel for this song and prepare it to play
        LibrarySongModel libSong = ServiceLocator.Get.GetService<SongLibraryModel>().GetSongById(this.Model.Id);
        if (libSong != null)
        {
            ServiceLocator.Get.GetService<GamePlayModel>().PrepareToPlay(libSong);
        }
    }

    public override void Go()
    {
        SongModel song = this.Model;

        if (song.Title != null)
            m_view.TitleLabel.Text = song.Title;
        if (song.Artist != null)
            m_view.ArtistLabel.Text = song.Artist;

        SongThumbnailPresenter thumbPres = m_view.AlbumThumbail.Presenter as SongThumbnailPresenter;
        thumbPres.GoWith(song);

        m_view.SamplePlayControlsView.Presenter.Go();
    }
}
