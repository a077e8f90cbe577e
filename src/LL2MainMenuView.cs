/// <summary>
/// Holds the main menu's six button placements, set in the scene, and exposes each placement's
/// managed UIButton so the presenter can set captions, delegates and positions directly.
/// </summary>
public class LL2MainMenuView : SongMgmtScreenViewBase
{
    public LLButtonPlacement m_exitButton;
    public LLButtonPlacement m_multiplayerButton;
    public LLButtonPlacement m_careerButton;
    public LLButtonPlacement m_optionsButton;
    public LLButtonPlacement m_singlePlayerButton;
    public LLButtonPlacement m_moreGamesButton;

    // Service Properties

    public UIButton SinglePlayerButton { get { return m_singlePlayerButton.ManagedObject; } }
    public UIButton MultiplayerButton { get { return m_multiplayerButton.ManagedObject; } }
    public UIButton CareerButton { get { return m_careerButton.ManagedObject; } }
    public UIButton OptionsButton { get { return m_optionsButton.ManagedObject; } }
    public UIButton ExitButton { get { return m_exitButton.ManagedObject; } }
    public UIButton MoreGamesButton { get { return m_moreGamesButton.ManagedObject; } }
}
