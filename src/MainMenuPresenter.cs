/*
 * Presents the main menu. It sets button texts on setup, starts the normal background animation
 * once loaded, and routes each button click. Single player, song store and options navigate
 * through AppController. Tutorial and social gaming are dispatched as bus notifications, and exit
 * quits the application. Back and home buttons are hidden, and a flag callers can set decides
 * whether the panel animates in.
 */
using UnityEngine;

public class MainMenuPresenter : SongMgmtScreenPresenter<DefaultModel, MainMenuView> 
{
    public BackgroundPresenter m_backgroundPresenter;

    /// <summary>
    /// Defaults to true and is read by PanelAnimatesIn, so callers can turn off the panel's
    /// animate-in by setting AnimateIn first; nothing here resets it.
    /// </summary>
    private bool m_animateIn = true;

    /// <summary>
    /// These keys are looked up through LStr.Get for the button labels.
    /// </summary>
    private static string BTN_SINGLE_PLAYER = "onePlayer";
    private static string BTN_SONG_STORE = "songStore";
    private static string BTN_HOW_TO_PLAY = "howToPlay";
    private static string BTN_OPTIONS = "options";
    private static string BTN_EXIT = "exitgame";


    public override Place Place
    {
        get
        {
            return MainMenuScreen.PLACE;
        }
    }

    public bool AnimateIn
    {
        get
        {
            return m_animateIn;
        }
        set
        {
            m_animateIn = value;
        }
    }

    protected override bool PanelAnimatesIn
    {
        get
        {
            return m_animateIn;
        }
    }

    protected override bool DisplaysBackButton
    {
        get
        {
            return false;
        }
    }

    protected override bool DisplaysHomeButton
    {
        get
        {
            return false;
        }
    }

    protected override int ScreenPanelIndex
    {
        get
        {
            return ScreenMenuManager.PANEL_MAIN_MENU;
        }
    }

    #region Overrides
    protected override void ScreenGoSetup()
    {
        m_view.SinglePlayerButton.Text = LStr.Get(BTN_SINGLE_PLAYER);
        m_view.SongStoreButton.Text = LStr.Get(BTN_SONG_STORE);
        m_view.OptionsButton.Text = LStr.Get(BTN_OPTIONS);
        m_view.TutorialButton.Text = LStr.Get(BTN_HOW_TO_PLAY);
        m_view.ExitButton.Text = LStr.Get(BTN_EXIT);
    }

    protected override void ScreenGoLoaded()
    {
        m_backgroundPresenter.PlayBkgNormal();
    }

    protected override void ScreenBind()
    {
        m_view.SinglePlayerButton.SetValueChangedDelegate(OnSinglePlayerClicked);
        m_view.SongStoreButton.SetValueChangedDelegate(OnSongStoreClicked);
        m_view.OptionsButton.SetValueChangedDelegate(OnOptionsClicked);
        m_view.TutorialButton.SetValueChangedDelegate(OnTutorialClicked);
        m_view.SocialGamingButton.SetValueChangedDelegate(OnSocialGamingClicked);
        m_view.ExitButton.SetValueChangedDelegate(OnExitButtonClicked);
    }

    /// <summary>
    /// Mirrors ScreenBind one for one, so each delegate set there is cleared here.
    /// </summary>
    protected override void ScreenUnbind()
    {
        m_view.SinglePlayerButton.SetValueChangedDelegate(null);
        m_view.SongStoreButton.SetValueChangedDelegate(null);
        m_view.OptionsButton.SetValueChangedDelegate(null);
        m_view.TutorialButton.SetValueChangedDelegate(null);
        m_view.SocialGamingButton.SetValueChangedDelegate(null);
        m_view.ExitButton.SetValueChangedDelegate(null);
    }
    #endregion

    /// <summary>
    /// Each navigation handler looks up AppController on every click instead of holding a
    /// reference.
    /// </summary>
    private void OnSinglePlayerClicked(IUIObject obj)
    {
        ServiceLocator.Get.GetService<AppController>().GoToPlace(SongSelectionScreen.PLACE);
    }

    private void OnSongStoreClicked(IUIObject obj)
    {
        ServiceLocator.Get.GetService<AppController>().GoToPlace(StoreScreen.PLACE);
    }

    private void OnOptionsClicked(IUIObject obj)
    {
        ServiceLocator.Get.GetService<AppController>().GoToPlace(OptionsScreen.PLACE);
    }

    private void OnTutorialClicked(IUIObject obj)
    {
        // Tutorial and social gaming don't navigate here; they broadcast a notification and leave
        // the reaction to listeners on the bus.
        NotificationBus.Get.Dispatch<LLNotifications>(LLNotifications.MAIN_MENU_TUTORIAL);
    }

    private void OnSocialGamingClicked (IUIObject obj)
    {
        NotificationBus.Get.Dispatch<LLNotifications>(LLNotifications.MAIN_MENU_SOCIAL_GAMING);
    }

    private void OnExitButtonClicked(IUIObject obj)
    {
        Application.runInBackground = false;
        Application.Quit();
    }

}
