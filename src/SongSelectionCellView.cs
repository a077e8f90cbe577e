/// <summary>
/// Holds a song cell's labels, star sprite, album thumbnail and download controls as
/// editor-assigned fields with read-only properties. AddClippableObjectsToCellBkg registers these
/// parts with the cell background's clipping button, grouped by kind.
/// </summary>
public class SongSelectionCellView : AbstractCellViewContent {
  public SpriteText m_titleLabel;
  public SpriteText m_albumAndTimeLabel;
  public ClippableMeshView m_albumThumbnail;
  public PackedSprite m_starsOf25;
  public SpriteText m_starsQtyLabel;
  public DownloadControlsView m_downloadControls;

  public DownloadControlsView DownloadControlsView {
    get {
      return m_downloadControls;
    }
  }

  public PackedSprite StarsOf25 {
    get {
      return m_starsOf25;
    }
  }

  public SpriteText StarsQtyLabel {
    get {
      return m_starsQtyLabel;
    }
  }

  public ClippableMeshView AlbumThumbnail {
    get {
      return m_albumThumbnail;
    }
  }

  public SpriteText TitleLabel {
    get {
      return m_titleLabel;
    }
  }

  public SpriteText AlbumAndTimeLabel {
    get {
      return m_albumAndTimeLabel;
    }
  }

  /// <summary>
  /// Each part goes into the array that matches its type. A label added to the cell is registered
  /// only if it is also listed in ChildLabels, and likewise for sprites, clippables and controls.
  /// </summary>
  protected override void AddClippableObjectsToCellBkg() {
    ContainerClippingUIListButton b = CellViewBkg.Button;

    b.ChildLabels = new SpriteText[] {
      m_albumAndTimeLabel,
      m_titleLabel,
      m_starsQtyLabel,
      m_downloadControls.DownloadingLabel,
      m_downloadControls.QueuedLabel,
      m_downloadControls.VerifyingLabel
    };
    b.ChildSprites = new SpriteRoot[] {
      m_starsOf25
    };
    b.ChildClippables = new Clippable[] {
      m_albumThumbnail
    };
    b.ChildControls = new AutoSpriteControlBase[] {
      m_downloadControls.DownloadButton,
      m_downloadControls.DeleteButton,
      m_downloadControls.DownloadingProgressBar
    };
  }
}
