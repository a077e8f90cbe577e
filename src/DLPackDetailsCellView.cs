/*
 * Cell content for one song in the pack details list. It exposes the title, artist, album
 * thumbnail and sample play controls to the cell presenter.
 */
using UnityEngine;
using LL;

public class DLPackDetailsCellView : AbstractCellViewContent 
{
    //
    // manages
    //
    
    public SpriteText m_titleLabel;
    public SpriteText m_artistLabel;
    public ClippableMeshView m_albumThumbnail;
    public SamplePlayControlsView m_samplePlayControlsView;

    public SamplePlayControlsView SamplePlayControlsView
    {
        get { return m_samplePlayControlsView; }
    }

    public SpriteText TitleLabel
    {
        get { return m_titleLabel; }
    }

    public SpriteText ArtistLabel
    {
        get { return m_artistLabel; }
    }

    public ClippableMeshView AlbumThumbail
    {
        get { return m_albumThumbnail; }
    }

    protected override void AddClippableObjectsToCellBkg()
    {
        // Registers both labels and both clippable children with the background button, so they
        // are clipped together with the cell.
        ContainerClippingUIListButton button = CellViewBkg.Button;
        button.ChildLabels = new SpriteText[2] { m_titleLabel, m_artistLabel };
        button.ChildClippables = new Clippable[2] { m_albumThumbnail, m_samplePlayControlsView };
    }
}
