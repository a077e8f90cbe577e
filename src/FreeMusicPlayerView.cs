/// <summary>
/// View for the free music player screen whose properties hand out the objects managed by five
/// placements: background, two download buttons, header and message labels. Release first runs the
/// base release and then calls Delete on each of the five placements.
/// </summary>
public class FreeMusicPlayerView : SongMgmtScreenViewBase
{
    public LLLabelPlacement m_headerLabel;
    public LLLabelPlacement m_messageLabel;
    public LLButtonPlacement m_downloadButtonAndroid;
    public LLButtonPlacement m_downloadButtonIOS;
    public LLSpritePlacement m_bkg;

    public PackedSprite Bkg
    {
        get { return m_bkg.ManagedObject; }
    }
    
    public UIButton DownloadButtonAndroid
    {
        get { return m_downloadButtonAndroid.ManagedObject; }
    }

    public UIButton DownloadButtonIOS
    {
        get { return m_downloadButtonIOS.ManagedObject; }
    }

    public SpriteText HeaderLabel
    {
        get { return m_headerLabel.ManagedObject; }
    }

    public SpriteText MessageLabel
    {
        get { return m_messageLabel.ManagedObject; }
    }

    public override void Release()
    {
        base.Release();
        m_headerLabel.Delete();
        m_messageLabel.Delete();
        m_downloadButtonAndroid.Delete();
        m_downloadButtonIOS.Delete();
        m_bkg.Delete();
    }
}
