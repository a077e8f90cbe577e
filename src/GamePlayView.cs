/// <summary>
/// View holding the gameplay pause button; Reset has nothing to restore.
/// </summary>
public class GamePlayView : MBView
{
    public UIButton m_pauseButton;

    public UIButton PauseButton
    {
        get { return m_pauseButton; }
    }

    public override void Reset()
    {
        // NA
    }
}
