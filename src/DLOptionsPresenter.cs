/*
 * Runs the options screen. Setup fills the header and button labels, some from localized string
 * keys and some from literal English text. Bind attaches one navigation handler to each of the
 * five buttons, and unbind clears those same five delegates. Every handler only calls GoToPlace
 * with another screen's place, so the screen keeps no state of its own and uses NoModel.
 */
using LL;

public class DLOptionsPresenter : SongMgmtScreenPresenter<NoModel, DLOptionsView>
{
    //
    // localized strings
    //

    private const string LS_TITLE = "OMTitle";    
    private const string LS_BTN_LIBRARY = "LMLibraryTitle";
    private const string LS_BTN_ABOUT = "OMAbout";
    private const string LS_BTN_FAQ = "OMFAQButton";
    private const string LS_BTN_SET_LOCATION = "PMLocationBtn";
    private const string LS_BTN_TRANSACCOUNT = "OMTransferAccount";

    //
    // Overrides for LLSongMgmtScreenPresenter
    //

    public override Place Place
    {
        get
        {
            return OptionsScreen.PLACE;
        }
    }

    protected override int ScreenPanelIndex
    {
        get { return ScreenMenuManager.PANEL_OPTIONS; }
    }

    protected override bool DisplaysLogo
    {
        get { return false; }
    }

    protected override void ScreenGoSetup()
    {
        // setup labels / button text
        m_view.HeaderLabel.Text = LStr.Get(LS_TITLE);        
        // The Avatar and High Scores labels are set from literal text rather than through
        // LStr.Get.
        m_view.AvatarButton.Text = "Avatar";
        m_view.HighScoresButton.Text = "High Scores";
        m_view.SetLocationButton.Text = LStr.Get(LS_BTN_SET_LOCATION);
        m_view.TransferAccountButton.Text = LStr.Get(LS_BTN_TRANSACCOUNT);
        m_view.AboutButton.Text = LStr.Get(LS_BTN_ABOUT);        
    }

    /// <summary>
    /// Left empty because all labels are already set in ScreenGoSetup.
    /// </summary>
    protected override void ScreenGoLoaded()
    {
    }

    protected override void ScreenBind()
    {
        // setup button callbacks
        m_view.AvatarButton.SetValueChangedDelegate(OnAvatarClicked);
        m_view.HighScoresButton.SetValueChangedDelegate(OnHighScoresClicked);
        m_view.SetLocationButton.SetValueChangedDelegate(OnSetLocationClicked);
        m_view.TransferAccountButton.SetValueChangedDelegate(OnTransAccountClicked);
        m_view.AboutButton.SetValueChangedDelegate(OnAboutClicked);        
    }

    protected override void ScreenUnbind()
    {
        // teardown callbacks
        m_view.AvatarButton.SetValueChangedDelegate(null);
        m_view.HighScoresButton.SetValueChangedDelegate(null);
        m_view.SetLocationButton.SetValueChangedDelegate(null);
        m_view.TransferAccountButton.SetValueChangedDelegate(null);
        m_view.AboutButton.SetValueChangedDelegate(null);        
    }
       

    private void OnAvatarClicked(IUIObject o)
    {
        GoToPlace(AvatarCustomizationScreen.PLACE);
    }

    private void OnHighScoresClicked(IUIObject o)
    {        
        // High Scores leads to the leaderboard's song selection place, where a song is picked
        // before any board is shown.
        GoToPlace(LeaderBoardSongSelectionScreen.PLACE);
    }

    private void OnSetLocationClicked(IUIObject o)
    {
        GoToPlace(LocationScreen.PLACE);
    }   

    private void OnAboutClicked(IUIObject o)
    {
        GoToPlace(AboutScreen.PLACE);
    }

    private void OnTransAccountClicked(IUIObject o)
    {
        GoToPlace(TransAccountScreen.PLACE);
    }
}
