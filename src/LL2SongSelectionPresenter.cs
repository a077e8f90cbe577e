/// <summary>
/// Runs the song selection screen. The info bar gets its localized title during setup, and the song
/// list is filled with the library model only after load. ScreenBind subscribes to the game-play
/// PrepareToPlayBegin event and to two notification-bus messages. These open the loading alert, the
/// not-fully-downloaded alert or the download-queue-full popup. ScreenUnbind removes the same three
/// handlers and closes the two alerts.
/// </summary>
public class LL2SongSelectionPresenter : SongMgmtScreenPresenter<SongLibraryModel, LL2SongSelectionView>
{

    private const string LS_TITLE = "SSTitle";

    public TWSErrorAlertPopupPresenter m_songNotFullyDownloadedAlertPresenter;
    public SongLoadingAlertPresenter m_songLoadingAlertPresenter;
	public LL2PlayerInfoPresenter m_playerInfoBar;

    public LibraryDownloadQueFullPresenter m_libraryDownloadQueFullPresenter;

    private SongSelectionListPresenter m_listPresenter;

    public override Place Place
    {
        get { return SongSelectionScreen.PLACE; }
    }

    public override SongLibraryModel Model
    {
        get { return ServiceLocator.Get.GetService<SongLibraryModel>(); }
    }

    protected override int ScreenPanelIndex
    {
        get { return ScreenMenuManager.PANEL_SONG_SELECTION; }
    }

    protected override void ScreenBind()
    {

        // The `as` cast gives null for a presenter of another type; ScreenUnbind checks for null.
        m_listPresenter = m_view.SongSelectionListView.Presenter as SongSelectionListPresenter;

        // Each bind adds a handler that ScreenUnbind removes. Any new subscription needs a
        // matching removal, or repeated binds would stack handlers and open alerts repeatedly.
        ServiceLocator.Get.GetService<GamePlayModel>().PrepareToPlayBegin += OnPrepareToPlayBegin;
        NotificationBus.Get.RegisterListener<SongSelectionNotifications>(
            SongSelectionNotifications.SONG_NOT_FULLY_DOWNLOADED, OnSelectedSongNotFullyDownloaded);

        NotificationBus.Get.RegisterListener<SongNotifications>(
            SongNotifications.DOWNLOAD_QUEUE_FULL, OnDownloadQueueFull);
    }
    
    protected override void ScreenUnbind()
    {
		m_playerInfoBar.Unbind();

        if (m_listPresenter != null)
        {
            m_listPresenter.Unbind();
            m_listPresenter = null;
        }

        NotificationBus.Get.RemoveListener<SongSelectionNotifications>(
            SongSelectionNotifications.SONG_NOT_FULLY_DOWNLOADED, OnSelectedSongNotFullyDownloaded);
        NotificationBus.Get.RemoveListener<SongNotifications>(
            SongNotifications.DOWNLOAD_QUEUE_FULL, OnDownloadQueueFull);
        ServiceLocator.Get.GetService<GamePlayModel>().PrepareToPlayBegin -= OnPrepareToPlayBegin;

        // Closed so the alerts do not stay open after the screen is unbound.
        m_songNotFullyDownloadedAlertPresenter.Close();
        m_songLoadingAlertPresenter.Close();
    }
    
    protected override void ScreenGoSetup()
    {
        LL2PlayerInfoModel pim = ServiceLocator.Get.GetService<LL2PlayerInfoModel>();
        pim.ScreenTitle = LStr.Get( LS_TITLE );
        m_playerInfoBar.GoWith(pim);
    }

    protected override void ScreenGoLoaded()
    {
        m_listPresenter.GoWith(Model);
    }

    protected override bool DisplaysLogo
    {
        get { return false; }
    }

    private void OnDownloadQueueFull(Notification n)
    {
        m_libraryDownloadQueFullPresenter.Open();
    }

    private void OnPrepareToPlayBegin(object sender, System.EventArgs args)
    {
        m_songLoadingAlertPresenter.Open();
    }

    /// <summary>
    /// PrepareToPlayBegin opens the loading alert first; this handler swaps it for the
    /// not-fully-downloaded alert so only one of the two is shown.
    /// </summary>
    private void OnSelectedSongNotFullyDownloaded(Notification n)
    {
        m_songLoadingAlertPresenter.Close();
        m_songNotFullyDownloadedAlertPresenter.Open();
    }
}
