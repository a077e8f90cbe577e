/// <summary>
/// Holds the main menu's button placements and exposes each one's managed UIButton through a
/// property. The presenter can then set labels and click delegates without touching the placements.
/// The placements are public fields. Each property reads the placement's ManagedObject on every
/// call instead of caching it.
/// </summary>
public class MainMenuView : SongMgmtScreenViewBase
{
    public LLButtonPlacement m_singlePlayerButton;
    public LLButtonPlacement m_multiPlayerButton;
    public LLButtonPlacement m_tutorialButton;
    public LLButtonPlacement m_songStoreButton;
    public LLButtonPlacement m_optionsButton;
    public LLButtonPlacement m_exitButton;
    public LLButtonPlacement m_socialGamingButton;

    public UIButton SinglePlayerButton
    {
        get
        {
            return m_singlePlayerButton.ManagedObject;
        }
    }

    public UIButton MultiPlayerButton
    {
        get
        {
            return m_multiPlayerButton.ManagedObject;
        }
    }

    public UIButton TutorialButton
    {
        get
        {
            return m_tutorialButton.ManagedObject;
        }
    }

    public UIButton SongStoreButton
    {
        get
        {
            return m_songStoreButton.ManagedObject;
        }
    }

    public UIButton OptionsButton
    {
        get
        {
            return m_optionsButton.ManagedObject;
        }
    }

    public UIButton SocialGamingButton
    {
        get
        {
            return m_socialGamingButton.ManagedObject;
        }
    }

    public UIButton ExitButton
    {
        get
        {
            return m_exitButton.ManagedObject;
        }
    }
}
