/// <summary>
/// View for one difficulty cell. Its fields are referenced directly rather than through placements.
/// </summary>
public class DifficultyLevelView : MBView
{
    public SpriteText m_headerLabel;
    public SpriteText m_highScoreLabel;
    public PackedSprite m_stars;
    public UIButton m_lockedButton;
    public UIButton m_unlockedButton;
    public PackedSprite m_highScoreCell;

    public PackedSprite HighScoreCell { get { return m_highScoreCell; } }
    public UIButton UnlockedButton { get { return m_unlockedButton; } }
    public UIButton LockedButton { get { return m_lockedButton; } }
    public SpriteText HeaderLabel { get { return m_headerLabel; } }
    public SpriteText HighScoreLabel { get { return m_highScoreLabel; } }
    public PackedSprite Stars { get { return m_stars; } }

    public override void Reset() {}
}
