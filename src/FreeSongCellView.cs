using UnityEngine;

/// <summary>
/// Implementation of the Cell View for Free Songs
/// </summary>
public class FreeSongCellView : AbstractCellViewContent
{
    public SpriteText m_titleLabel;
    public SpriteText m_artistLabel;
    public ClippableMeshView m_albumThumbnail;

    public SamplePlayControlsView m_samplePlayControls;
    public DownloadControlsView m_downloadControls;

    /// <summary>
    /// Get mthod for Download Controls View
    /// </summary>
    public DownloadControlsView DownloadControlsView
    {
        get
        {
            return m_downloadControls;
        }
    }

    public SamplePlayControlsView SamplePlayControlsView
    {
        get
        {
            return m_samplePlayControls;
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
        // Every label drawn inside the cell must be listed here, or it draws outside the list's
        // clip area while scrolling.
        button.ChildLabels = new SpriteText[]
                               { 
                                    m_artistLabel, 
                                    m_titleLabel, 
                                    m_downloadControls.DownloadingLabel, 
                                    m_downloadControls.QueuedLabel,
                                    m_downloadControls.VerifyingLabel
                               };

        // Controls, including the play and pause buttons that only free cells have, are clipped
        // with the cell.
        button.ChildControls = new AutoSpriteControlBase[] 
                               {  
                                    m_samplePlayControls.PlayButton,
                                    m_samplePlayControls.PauseButton,
                                    m_downloadControls.DownloadButton, 
                                    m_downloadControls.DeleteButton, 
                                    m_downloadControls.DownloadingProgressBar
                               };

        // The album thumbnail is a mesh, so it goes in the clippables list instead of the labels.
        button.ChildClippables = new Clippable[] { m_albumThumbnail };
    }
}
