/// <summary>
/// Credits screen view: four placements supply the overlay, clip mask, header and credits label,
/// and a ScrollTextAnimation reference is held directly. Release calls the base release and then
/// Delete on the four placements. The scroll animation is not a placement and has no Delete call
/// here.
/// </summary>
public class GameCreditsView : SongMgmtScreenViewBase
{
    public LLLabelPlacement m_headerLabel;
    public LLLabelPlacement m_creditsLabel;
    public ScrollTextAnimation m_scrollTextAnimation;
    public LLSpritePlacement m_blackOverlay;
    public LLSpritePlacement m_blackClipMask;

    public PackedSprite BlackOverlay
    {
        get { return m_blackOverlay.ManagedObject; }
    }

    public PackedSprite BlackClipMask
    {
        get { return m_blackClipMask.ManagedObject; }
    }

    public SpriteText HeaderLabel
    {
        get { return m_headerLabel.ManagedObject; }
    }

    public SpriteText CreditsLabel
    {
        get { return m_creditsLabel.ManagedObject; }
    }
    
    public ScrollTextAnimation ScrollTextAnimation
    {
        get { return m_scrollTextAnimation; }
    }

    public override void Release()
    {
        base.Release();
        m_headerLabel.Delete();
        m_creditsLabel.Delete();
        m_blackOverlay.Delete();
        m_blackClipMask.Delete();
    }
}
