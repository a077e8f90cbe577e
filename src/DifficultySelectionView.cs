/// <summary>
/// Holds the difficulty screen's labels, song thumbnail, background sprite and charts button as
/// placements, each exposed as its managed object through a read-only accessor.
/// </summary>
public class DifficultySelectionView : SongMgmtScreenViewBase
{
    public LLLabelPlacement m_titleLabel;
    public LLLabelPlacement m_albumAndTimeLabel;
    /// <summary>
    /// The screen presenter casts this managed view's Presenter to a song thumbnail presenter.
    /// </summary>
    public LLClippableMeshViewPlacement m_albumThumbnail;
    public LLLabelPlacement m_highScoreLabel;
    public LLLabelPlacement m_starsLabel;
    public LLSpritePlacement m_bkg;
    public LLButtonPlacement m_viewChartsButton;

    // Convenience accessors
    public PackedSprite Bkg { get{ return m_bkg.ManagedObject;}}
    public UIButton ViewChartsButton { get { return m_viewChartsButton.ManagedObject; } }
    public ClippableMeshView AlbumThumbnail { get { return m_albumThumbnail.ManagedObject;}}
    public SpriteText TitleLabel { get {return m_titleLabel.ManagedObject; }}
    public SpriteText AlbumAndTimeLabel { get {return m_albumAndTimeLabel.ManagedObject; }}
    public SpriteText HighScoreLabel { get {return m_highScoreLabel.ManagedObject; }}
    public SpriteText StarsLabel { get {return m_starsLabel.ManagedObject; }}
}
