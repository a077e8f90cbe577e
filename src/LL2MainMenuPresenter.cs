/*
 * Main menu screen presenter. At setup it fills five button captions from localized strings keyed
 * by the MM constants, moves the exit button into the more-games slot and hides that button. Each
 * time the screen finishes loading, it asks the Android plugin to show a review prompt. ScreenBind
 * wires the five buttons to handlers that go to song selection, career or options, open the
 * multiplayer coming-soon popup, or quit, and ScreenUnbind clears those delegates and closes the
 * popup.
 */
using UnityEngine;

public class LL2MainMenuPresenter : SongMgmtScreenPresenter<
    DefaultModel,
    LL2MainMenuView>
{
    private const string LS_BTN_QUICKPLAY = "MMQuickPlay";
    private const string LS_BTN_BATTLES = "MMBattles";
    private const string LS_BTN_CAREER = "MMCareer";
    private const string LS_BTN_OPTIONS = "MMOptions";
    private const string LS_BTN_EXIT = "MMExit";
    private const string LS_BTN_MORE_GAMES = "MMMoreGames";

    /// <summary>
    /// Public and never assigned in this class, so it must be set before the multiplayer button is
    /// pressed or the screen unbinds; both paths call into it.
    /// </summary>
    public MultiPlayerComingSoonAlertPresenter
        m_multiplayerComingSoonPopup;

    // Members

    private bool m_animateIn = true;


    // Class Properties

    public override Place Place
    {
        get { return MainMenuScreen.PLACE; }
    }

    /// <summary>
    /// PanelAnimatesIn reports this same flag, which starts as true, so writing it here changes
    /// what the base screen is told about the panel's entrance.
    /// </summary>
    public bool AnimateIn
    {
        get { return m_animateIn; }
        set { m_animateIn = value; }
    }

    // IScreenPresenter Methods

    protected override bool PanelAnimatesIn
    {
        get { return m_animateIn; }
    }

    protected override bool DisplaysBackButton
    {
        get { return false; }
    }

    protected override bool DisplaysHomeButton
    {
        get { return false; }
    }

    protected override int ScreenPanelIndex
    {
        get { return (int)SongBookScreenPanels.MENU; }
    }

    protected override void ScreenGoSetup()
    {
        m_view.SinglePlayerButton.Text = LStr.Get(LS_BTN_QUICKPLAY);
        m_view.MultiplayerButton.Text = LStr.Get(LS_BTN_BATTLES);
        m_view.CareerButton.Text = LStr.Get(LS_BTN_CAREER);
        m_view.OptionsButton.Text = LStr.Get(LS_BTN_OPTIONS);
        m_view.ExitButton.Text = LStr.Get(LS_BTN_EXIT);

        // The exit button takes over the more-games button's position before that button is
        // hidden, so exit fills the slot left free.
        m_view.ExitButton.transform.position = m_view.MoreGamesButton.transform.position;
        m_view.MoreGamesButton.Hide(true);
    }

    protected override void ScreenGoLoaded()
    {
        Debug.Log("[" + Time.time + "] - AskForReview()");
        // The review request goes through the EtceteraAndroid plugin and is made on every load of
        // this screen, not once per session.
        EtceteraAndroid.askForReview(5, 48, 48, "Lyric Legend 2", "Share your opinion about Lyric Legend 2", "com.example.games.android.lyriclegend2");
    }

    protected override void ScreenBind()
    {
        m_view.SinglePlayerButton.SetValueChangedDelegate(
            OnSinglePlayerClicked);
        m_view.MultiplayerButton.SetValueChangedDelegate(
            OnMultiplayerClicked);
        m_view.CareerButton.SetValueChangedDelegate(
            OnCareerClicked);
        m_view.OptionsButton.SetValueChangedDelegate(
            OnOptionsClicked);
        m_view.ExitButton.SetValueChangedDelegate(
            OnExitClicked);
    }

    protected override void ScreenUnbind()
    {
        m_view.SinglePlayerButton.SetValueChangedDelegate(null);
        m_view.MultiplayerButton.SetValueChangedDelegate(null);
        m_view.CareerButton.SetValueChangedDelegate(null);
        m_view.OptionsButton.SetValueChangedDelegate(null);
        m_view.ExitButton.SetValueChangedDelegate(null);

        // Closing here keeps the coming-soon popup from staying open over the next screen.
        m_multiplayerComingSoonPopup.Close();
    }

    private void OnSinglePlayerClicked(IUIObject o)
    {
        GoToPlace(SongSelectionScreen.PLACE);
    }

    private void OnMultiplayerClicked(IUIObject o)
    {
        m_multiplayerComingSoonPopup.Open();
    }

    private void OnCareerClicked(IUIObject o)
    {
        GoToPlace(CareerScreen.PLACE);
    }

    private void OnOptionsClicked(IUIObject o)
    {
        GoToPlace(OptionsScreen.PLACE);
    }

    private void OnExitClicked(IUIObject o)
    {
        // Unity ignores Application.Quit in the editor, so this button does nothing there.
        Application.Quit();
    }

    private void OnMoreGamesClicked(IUIObject o)
    {
		ServiceLocator.Get.GetService<PlayHavenService>().MoreGames();
    }
}
