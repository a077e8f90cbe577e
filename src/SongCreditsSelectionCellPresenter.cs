/// <summary>
/// Drives one cell of the song credits list. Go fills title, artist and thumbnail from the
/// LibrarySongModel. A click stores the song in SongCreditsModel before navigating to the credits
/// screen, so that screen finds it on load.
/// </summary>
public class SongCreditsSelectionCellPresenter : MBGenericViewComponentPresenter<LibrarySongModel, SongCreditsSelectionCellView>
{
    public SongThumbnailPresenter m_thumbnailPresenter;

    public override void Bind()
    {
        m_view.Button.SetValueChangedDelegate(OnClick);
    }

    public override void Unbind()
    {
        m_thumbnailPresenter.Unbind();
        m_view.Button.SetValueChangedDelegate(null);
        // Deletes the view last, after the thumbnail and click handler have been released.
        m_view.Delete();
    }

    public override void Go()
    {
        SongModel songModel = Model;

        m_view.TitleLabel.Text = songModel.Title;
        m_view.ArtistLabel.Text = songModel.Artist;

        m_thumbnailPresenter.GoWith(songModel);
    }

    private void OnClick(IUIObject obj)
    {
        ServiceLocator.Get.GetService<SongCreditsModel>().Song = Model;
        ServiceLocator.Get.GetService<AppController>().GoToPlace(SongCreditsScreen.PLACE);
    }
}
