/// <summary>
/// Screen presenter for picking a song's leaderboard, reading its model from the service locator.
/// ScreenBind takes the list presenter from the view, ScreenGoSetup sets the header text, and
/// ScreenGoLoaded hands the loaded model to that list. The order matters because m_listPresenter is
/// only set in ScreenBind. ScreenUnbind unbinds and clears it, and the logo is hidden on this
/// screen.
/// </summary>
public class LeaderBoardSongSelectionPresenter : SongMgmtScreenPresenter<LeaderBoardSongSelectionModel, LeaderBoardSongSelectionView>
{
    private static string LS_TITLE = "HSDTitle";

    public override Place Place
    {
        get
        {
            return LeaderBoardSongSelectionScreen.PLACE;
        }
    }

    public override LeaderBoardSongSelectionModel Model
    {
        get
        {
            return ServiceLocator.Get.GetService<LeaderBoardSongSelectionModel>();
        }
    }

    protected override int ScreenPanelIndex
    {
        get
        {
            return ScreenMenuManager.PANEL_LEADER_BOARD_SONG_SELECTION;
        }
    }

    private LeaderBoardSongSelectionListPresenter m_listPresenter;
    protected override void ScreenBind()
    {
        m_listPresenter = m_view.LeaderBoardSongSelectionListView.Presenter as LeaderBoardSongSelectionListPresenter;
    }

    protected override void ScreenUnbind()
    {
        if (m_listPresenter != null)
        {
            m_listPresenter.Unbind();
            m_listPresenter = null;
        }
    }

    protected override void ScreenGoSetup()
    {
        m_view.HeaderLabel.Text = LStr.Get(LS_TITLE);
    }

    protected override void ScreenGoLoaded()
    {
        m_listPresenter.GoWith(this.Model);
    }

    protected override bool DisplaysLogo
    {
        get
        {
            return false;
        }
    }
}
