/// <summary>
/// Presents one genre as a cell: Go writes the genre name into the label, Bind makes a button click
/// call the genre's FilterByGenre, and Unbind clears that delegate and deletes the view.
/// </summary>
public class LL2SongStoreGenreCellPresenter : MBGenericViewComponentPresenter<GenreModel, LL2SongStoreGenreCellView>
{
    public override void Bind()
    {
        m_view.Button.SetValueChangedDelegate(OnClick);
    }

    public override void Go()
    {
        GenreModel genreModel = this.Model;
        m_view.GenreNameLabel.Text = genreModel.GenreName;
    }

    public override void Unbind()
    {
        m_view.Button.SetValueChangedDelegate(null);
        m_view.Delete();
    }

    private void OnClick(IUIObject obj)
    {
        // Notify the filter
        Model.FilterByGenre();
    }
}
