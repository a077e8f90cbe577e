/// <summary>
/// Shows the credits for the song held by the song-credits model. ScreenGoLoaded sets the
/// player-info bar title from a localized string and starts the bar. It then shows a translucent
/// overlay and fills one label with the artist, title and credits text. ScreenBind does nothing,
/// and ScreenUnbind only unbinds the info bar started in ScreenGoLoaded.
/// </summary>
public class LL2SongCreditsPresenter : SongMgmtScreenPresenter<SongCreditsModel, SongCreditsView>
{
    private const string LS_TITLE = "SCSongCredits";
    
	public ScreenModel m_screenModel;
	public LL2PlayerInfoPresenter m_playerInfoBar;

    public override Place Place
    {
        get { return SongCreditsScreen.PLACE; }
    }

    public override SongCreditsModel Model
    {
        // Fetched from the service locator on every access rather than cached, so each read gets
        // the current service instance.
        get { return ServiceLocator.Get.GetService<SongCreditsModel>(); }
    }

    protected override bool DisplaysLogo
    {
        get { return false; }
    }

    protected override int ScreenPanelIndex
    {
        get { return ScreenMenuManager.PANEL_SONG_CREDITS; }
    }

    protected override void ScreenGoLoaded()
    {


    	LL2PlayerInfoModel pim = ServiceLocator.Get.GetService<LL2PlayerInfoModel>();
		pim.ScreenTitle = LStr.Get( LS_TITLE );
		m_playerInfoBar.GoWith(pim);

        SongModel song = Model.Song;

        // Show the overlay
        m_view.BlackOverlay.Hide(false);

        // Overlay tint is white at 80% opacity.
        m_view.BlackOverlay.SetColor( new UnityEngine.Color(1.0f, 1.0f, 1.0f, 0.8f));

        // Caps the label at three quarters of the screen width, e.g. a screen width of 1024 gives
        // a maximum of 768.
        m_view.CreditsLabel.maxWidth = m_screenModel.ScreenWidth * 0.75f;    
        // First line reads "Artist - Title" and the credits text starts on the next line.
        m_view.CreditsLabel.Text = song.Artist + " - " + song.Title + "\n" + song.Credits;

    }

    protected override void ScreenBind()
    {
    }

    protected override void ScreenUnbind()
    {
        m_playerInfoBar.Unbind();
    }
}
