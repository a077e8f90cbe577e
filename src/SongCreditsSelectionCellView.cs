/// <summary>
/// Holds one song credits list cell's title, artist and album thumbnail, and registers them with
/// the cell button as child labels and clippables so they clip with the cell.
/// </summary>
public class SongCreditsSelectionCellView : AbstractCellViewContent
{
    public SpriteText         m_titleLabel;
    public SpriteText         m_artistLabel;
    public ClippableMeshView  m_albumThumbnail;

    public ClippableMeshView AlbumThumbnail
    {
        get { return m_albumThumbnail; }
    }

    public SpriteText TitleLabel
    {
        get { return m_titleLabel; }
    }

    public SpriteText ArtistLabel
    {
        get { return m_artistLabel; }
    }

    protected override void AddClippableObjectsToCellBkg()
    {
        ContainerClippingUIListButton btn = CellViewBkg.Button;

        btn.ChildLabels = new SpriteText[] { m_artistLabel, m_titleLabel };
        btn.ChildClippables = new Clippable[] { m_albumThumbnail };
    }
}
