/// <summary>
/// Cell view for genre selection UIListButton
/// </summary>
public class SongStoreGenreCellView : AbstractCellViewContent
{
    public SpriteText m_genreNameLabel;

    public SpriteText GenreNameLabel
    {
        get
        {
            return m_genreNameLabel;
        }
    }

    /// <summary>
    /// Sets up clipping on the cell background.
    /// </summary>
    protected override void AddClippableObjectsToCellBkg()
    {
        // The label is handed to the background button so it is clipped with the cell inside the
        // scrolling list.
        ContainerClippingUIListButton button = CellViewBkg.Button;
        button.ChildLabels = new SpriteText[]{ m_genreNameLabel };
    }
}
