/// <summary>
/// Used to display songpacks filtered by genre
/// </summary>
public class SongStoreGenreCellPresenter : MBGenericViewComponentPresenter<GenreModel, SongStoreGenreCellView>
{
    public override void Bind()
    {
        m_view.Button.SetValueChangedDelegate(OnClick);
    }

    public override void Go()
    {
        GenreModel model = Model;
        m_view.GenreNameLabel.Text = model.GenreName;
    }

    public override void Unbind()
    {
        // OnClick is detached before the view is deleted, so a deleted cell no longer forwards
        // clicks.
        m_view.Button.SetValueChangedDelegate(null);
        m_view.Delete();
    }

    private void OnClick(IUIObject obj)
    {
        // The click is passed to this cell's own GenreModel, which does the filtering itself.
        base.Model.FilterByGenre();
    }
}
