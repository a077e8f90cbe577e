/*
 * Defines the leaderboard song row view and its factory, which is the generic cell factory
 * specialised to this view type.
 */
using UnityEngine;

public class LeaderBoardSongSelectionCellFactory : GenericCellViewFactory<LeaderBoardSongSelectionCellView> { }

public class LeaderBoardSongSelectionCellView : AbstractCellViewContent
{
    public SpriteText m_titleLabel;
    public SpriteText m_artistNameLabel;
    public ClippableMeshView m_albumThumbnail;

    public ClippableMeshView AlbumThumbnail { get { return m_albumThumbnail; } }
    public SpriteText TitleLabel { get { return m_titleLabel; } }
    public SpriteText ArtistNameLabel { get { return m_artistNameLabel; } }

    /// <summary>
    /// Registers both labels and the thumbnail with the row's background button, so the button
    /// clips them along with itself.
    /// </summary>
    protected override void AddClippableObjectsToCellBkg()
    {
        ContainerClippingUIListButton cb = CellViewBkg.Button;
        cb.ChildLabels = new SpriteText[] { m_artistNameLabel, m_titleLabel };
        cb.ChildClippables = new Clippable[] { m_albumThumbnail };
    }
}
