/// <summary>
/// Adds the player info bar to the leaderboard screen: after base setup it titles the shared player
/// info model and starts the bar, and after base unbind it unbinds the bar.
/// </summary>
public class LL2LeaderBoardPresenter : LeaderBoardPresenter {
  private const string LS_TITLE = "HSDTitle";
  
  public LL2PlayerInfoPresenter m_playerInfoBar;
  
  protected override void ScreenGoSetup()
  {
    base.ScreenGoSetup();
    
    // get the player info model
    LL2PlayerInfoModel model = ServiceLocator.Get.GetService<LL2PlayerInfoModel>();
    
    model.ScreenTitle = LStr.Get(LS_TITLE);
    // initialize the player info bar
    m_playerInfoBar.GoWith(model);
    m_playerInfoBar.ReportInternetDrops = true;
    
  }
  
  protected override void ScreenUnbind()
  {
    base.ScreenUnbind();
    m_playerInfoBar.Unbind();
  }
}
