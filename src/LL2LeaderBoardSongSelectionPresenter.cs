/// <summary>
/// Presents the leaderboard song selection screen, whose model comes from the service locator on
/// each access. Binding takes the list presenter from the view's list. Setup titles the shared
/// player info model and starts the bar with internet drop reporting. Once loaded, the list
/// presenter is started with the model. Unbinding stops the bar and the list presenter and clears
/// the reference, so each visit fetches the list presenter again at bind time.
/// </summary>
public class LL2LeaderBoardSongSelectionPresenter : SongMgmtScreenPresenter<LeaderBoardSongSelectionModel, LeaderBoardSongSelectionView>
{
  public LL2PlayerInfoPresenter m_playerInfoBar;
  
  # region Private
  private static string LS_TITLE = "HSDTitle";
  private LeaderBoardSongSelectionListPresenter m_listPresenter;  
  # endregion

  #region implemented abstract members of Presenter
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
      return ServiceLocator.Get.GetService<LeaderBoardSongSelectionModel>() ;
    }
  }

  protected override int ScreenPanelIndex 
  {
    get { return ScreenMenuManager.PANEL_LEADER_BOARD_SONG_SELECTION ; }

  }

  // called whenever the screen is being navigated to
  protected override void ScreenBind()
  {
    m_listPresenter = m_view.LeaderBoardSongSelectionListView.Presenter as LeaderBoardSongSelectionListPresenter ;
  }


  // called whenever the screen is being navigated away from
  protected override void ScreenUnbind()
  {
    m_playerInfoBar.Unbind();
    
    if(m_listPresenter != null)
    {
      m_listPresenter.Unbind();
      m_listPresenter = null;
    }
  }
  
  protected override void ScreenGoSetup()
  {
    // get the player info model
    LL2PlayerInfoModel model = ServiceLocator.Get.GetService<LL2PlayerInfoModel>();
    
    model.ScreenTitle = LStr.Get(LS_TITLE);
    // initialize the player info bar
    m_playerInfoBar.GoWith(model);
    m_playerInfoBar.ReportInternetDrops = true;
    
  }

  protected override void ScreenGoLoaded()
  {
    m_listPresenter.GoWith(Model);
  }
  
  # endregion

  protected override bool DisplaysLogo 
  {
    get { return false; }
  }
}
