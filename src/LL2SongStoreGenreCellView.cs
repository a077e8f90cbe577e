using UnityEngine;

/// <summary>
/// Represents a view that encapsulates a genre cell
/// </summary>
public class LL2SongStoreGenreCellView : AbstractCellViewContent
{
    /// <summary>
    /// Label is registered with the cell button so that it is clipped with the list.
    /// </summary>
    public SpriteText m_genreNameLabel;

    public SpriteText GenreNameLabel
    {
        get
        {
            return m_genreNameLabel;
        }
    }

    protected override void AddClippableObjectsToCellBkg()
    {
        ContainerClippingUIListButton button = CellViewBkg.Button;
        // Without this the label draws outside the scrolling list bounds.
        button.ChildLabels = new SpriteText[] { m_genreNameLabel };
    }
}
