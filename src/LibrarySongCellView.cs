using UnityEngine;

/// <summary>
/// Implementation of the Cell View for Library Songs
/// </summary>
public class LibrarySongCellView : AbstractCellViewContent
{
    public SpriteText m_titleLabel;
    public SpriteText m_artistLabel;
    public ClippableMeshView m_albumThumbnail;

    public DownloadControlsView m_downloadControlsView;

    /// <summary>
    /// Get mthod for Download Controls View
    /// </summary>
    public DownloadControlsView DownloadControlsView
    {
        get
        {
            return m_downloadControlsView;
        }
    }

    /// <summary>
    /// Get method for Thumb nail
    /// </summary>
    public ClippableMeshView AlbumThumbnail
    {
        get
        {
            return m_albumThumbnail;
        }
    }

    /// <summary>
    /// Get method for Title Label
    /// </summary>
    public SpriteText TitleLabel
    {
        get
        {
            return m_titleLabel;
        }
    }

    /// <summary>
    /// Get method for Artist Label
    /// </summary>
    public SpriteText ArtistLabel
    {
        get
        {
            return m_artistLabel;
        }
    }


    /// <summary>
    /// Overrideable method from the parent class for adding clipping support
    /// </summary>
    protected override void AddClippableObjectsToCellBkg()
    {
        ContainerClippingUIListButton button = CellViewBkg.Button;
        // Every label inside the cell is listed, so it clips with the cell while scrolling.
        button.ChildLabels = new SpriteText[] {m_artistLabel, 
            m_titleLabel, 
            m_downloadControlsView.DownloadingLabel, 
            m_downloadControlsView.QueuedLabel,
            m_downloadControlsView.VerifyingLabel};
        
        // Library cells have no sample play controls, so only the download controls are clipped.
        button.ChildControls = new AutoSpriteControlBase[] {m_downloadControlsView.DownloadButton, 
            m_downloadControlsView.DeleteButton, 
            m_downloadControlsView.DownloadingProgressBar};
        
        button.ChildClippables = new Clippable[] {m_albumThumbnail};
    }
}
