/// <summary>
/// Lists the library songs so the player can choose one whose credits to show. ScreenBind takes the
/// list presenter from the view. ScreenGoLoaded sets the localized title, then starts the info bar
/// and the list with the library model. ScreenUnbind stops both. ScreenGoLoaded relies on
/// ScreenBind having stored the list presenter first.
/// </summary>
public class LL2SongCreditsSelectionPresenter : SongMgmtScreenPresenter<SongLibraryModel, SongCreditsSelectionView>
{
    private const string LS_TITLE = "SCSongCredits";
    
	public LL2PlayerInfoPresenter m_playerInfoBar;

    private SongCreditsSelectionListPresenter m_listPresenter;

    public override Place Place
    {
        get { return SongCreditsSelectionScreen.PLACE; }
    }

    public override SongLibraryModel Model
    {
        get { return ServiceLocator.Get.GetService<SongLibraryModel>(); }
    }

    protected override int ScreenPanelIndex
    {
        get { return ScreenMenuManager.PANEL_SONG_CREDITS_SELECTION; }
    }

    protected override bool DisplaysLogo
    {
        get { return false; }
    }

    protected override void ScreenBind()
    {
        // The `as` cast yields null when the view's presenter is of another type; ScreenUnbind
        // checks for that case.
        m_listPresenter = m_view.ListView.Presenter as SongCreditsSelectionListPresenter;
    }

    protected override void ScreenGoLoaded()
    {

    	LL2PlayerInfoModel pim = ServiceLocator.Get.GetService<LL2PlayerInfoModel>();
		pim.ScreenTitle = LStr.Get( LS_TITLE );

		m_playerInfoBar.GoWith(pim);
        m_listPresenter.GoWith(Model);
    }

    protected override void ScreenUnbind()
    {

    	m_playerInfoBar.Unbind();

        // Skips the list when it was never found or was already unbound.
        if (m_listPresenter != null)
        {
            m_listPresenter.Unbind();
            // Cleared so that a second unbind does not unbind the list again.
            m_listPresenter = null;
        }
    }
}
