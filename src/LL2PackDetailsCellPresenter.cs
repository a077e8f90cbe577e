/// <summary>
/// Fills one song cell in a pack's detail list. Go sets the title and artist only when they are
/// non-null, starts the album thumbnail and sample-play presenters, and disables the cell's button.
/// Bind resets the sample-play presenter, gives it this song model and binds it, while Unbind
/// unbinds that presenter and the thumbnail's.
/// </summary>
public class LL2PackDetailsCellPresenter :
    MBGenericViewComponentPresenter<
        SongModel,
        LL2PackDetailsCellView>
{
    public override void Bind()
    {
        var presenter = m_view.SamplePlayControlsView.Presenter;
        presenter.Reset();
        (presenter as SamplePlayControlsPresenter).Model = this.Model;
        presenter.Bind();
    }

    public override void Unbind()
    {
        m_view.SamplePlayControlsView.Presenter.Unbind();
        m_view.AlbumThumbail.Presenter.Unbind();
    }

    private void OnClick(IUIObject obj)
    {
        LibrarySongModel model =
            ServiceLocator.Get.GetService<SongLibraryModel>().GetSongById(
            this.Model.Id);

        if (model != null)
        {
            // Download the song
            ServiceLocator.Get.GetService<GamePlayModel>().PrepareToPlay(
                model);
        }
    }

    public override void Go()
    {
        SongModel song = this.Model;

        if (song.Title != null)
        {
            m_view.TitleLabel.Text = song.Title;
        }
        if (song.Artist != null)
        {
            m_view.ArtistLabel.Text = song.Artist;
        }

        SongThumbnailPresenter p = m_view.AlbumThumbail.Presenter
            as SongThumbnailPresenter;
        p.GoWith(song);


        m_view.SamplePlayControlsView.Presenter.Go();

        m_view.Button.controlIsEnabled = false;
    }
}
