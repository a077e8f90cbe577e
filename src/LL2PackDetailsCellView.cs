/*
 * Pack detail cell content: exposes the title, artist, thumbnail and sample-play controls, and
 * registers them with the cell background button so they clip along with it.
 */
using UnityEngine;

public class LL2PackDetailsCellView : AbstractCellViewContent
{
    public SpriteText m_titleLabel;
    public SpriteText m_artistLabel;
    public ClippableMeshView m_albumThumbnail;
    public SamplePlayControlsView m_samplePlayControlsView;

    // Properties

    public SamplePlayControlsView SamplePlayControlsView { get { return m_samplePlayControlsView; } }
    public SpriteText TitleLabel { get { return m_titleLabel; } }
    public SpriteText ArtistLabel { get { return m_artistLabel; } }
    public ClippableMeshView AlbumThumbail { get { return m_albumThumbnail; } }

    /// <summary>
    /// Labels and other clippables go into separate arrays because the button holds text children
    /// apart from other clippable objects.
    /// </summary>
    protected override void AddClippableObjectsToCellBkg()
    {
        ContainerClippingUIListButton button = CellViewBkg.Button;
        button.ChildLabels = new SpriteText[] {
			m_titleLabel, m_artistLabel
		};
        button.ChildClippables = new Clippable[] {
			m_albumThumbnail, m_samplePlayControlsView
		};
    }
}
