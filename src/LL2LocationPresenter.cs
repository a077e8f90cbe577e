/// <summary>
/// Presents the location screen. Binding first checks server reachability and reports a network
/// failure if the server is down, then binds the current location, GPS find and guess location
/// child presenters and the forget and recents buttons. Setup titles and starts the player info
/// bar, starts the three children and sets the button texts. Once loaded, CurrentLocationModel is
/// loaded if it is not already. Reset and unbind pass through to the same three children, and
/// unbind also closes the find location failed alert. Forget calls ForgetLocation(true) on
/// CurrentLocationModel, and Recents navigates to the recent locations screen.
/// </summary>
public class LL2LocationPresenter : SongMgmtScreenPresenter<DefaultModel, LocationView>
{
  private const string LS_TITLE = "PMLocationTitle";
  private static string LS_BTN_RECENTS = "LocationMBtnRecents";
  private static string LS_BTN_FORGET = "LocationForget";

  public FindLocationFailedAlertPresenter m_findLocationFailedAlertPresenter;
  public LL2PlayerInfoPresenter m_playerInfoBar;

  #region implemented abstract members of Presenter
  public override Place Place 
  {
    get
    {
      return LocationScreen.PLACE;
    }
  }

  protected override int ScreenPanelIndex 
  {
    get { return ScreenMenuManager.PANEL_LOCATION ; }
  }
  protected override bool DisplaysLogo 
  {
    get { return false; }
  }
  protected override void ScreenGoSetup()
  {
    // get the player info model
    LL2PlayerInfoModel model = ServiceLocator.Get.GetService<LL2PlayerInfoModel>();
    
    model.ScreenTitle = LStr.Get(LS_TITLE);
    // initialize the player info bar
    m_playerInfoBar.GoWith(model);
    m_playerInfoBar.ReportInternetDrops = true;
    
    
    m_view.CurrentLocationView.Presenter.Go();
    m_view.GPSFindLocationButtonView.Presenter.Go();
    m_view.GuessLocationButtonView.Presenter.Go();
    
    m_view.RecentsButton.Text = LStr.Get(LS_BTN_RECENTS);
    m_view.ForgetButton.Text = LStr.Get(LS_BTN_FORGET);
  }
  
  protected override void ScreenGoLoaded()
  {
    var model = ServiceLocator.Get.GetService<CurrentLocationModel>();
    if(!model.IsLoaded)
    {
      model.Load();
    }
  }

  protected override void ScreenReset()
  {
    base.ScreenReset();
    
    m_view.CurrentLocationView.Presenter.Reset();
    m_view.GPSFindLocationButtonView.Presenter.Reset();
    m_view.GuessLocationButtonView.Presenter.Reset();
  }
  
  protected override void ScreenBind()
  {
    if( ! ServiceLocator.Get.GetService<NetworkAccessModel>().CheckAndUpdateLLServerReachability())
    {
      OnModelLoadFailNetwork();
    }

    m_view.CurrentLocationView.Presenter.Bind();
    m_view.GPSFindLocationButtonView.Presenter.Bind();
    m_view.GuessLocationButtonView.Presenter.Bind();

    m_view.ForgetButton.SetValueChangedDelegate(OnForgetButtonClicked);
    m_view.RecentsButton.SetValueChangedDelegate(OnRecentsButtonClicked);
  }

  protected override void ScreenUnbind()
  {
    m_playerInfoBar.Unbind();
    
    m_view.CurrentLocationView.Presenter.Unbind();
    m_view.GPSFindLocationButtonView.Presenter.Unbind();
    m_view.GuessLocationButtonView.Presenter.Unbind();

    m_view.ForgetButton.SetValueChangedDelegate(null);
    m_view.RecentsButton.SetValueChangedDelegate(null);

    m_findLocationFailedAlertPresenter.Close();
  }
  # endregion
  # region event handling

  private void OnForgetButtonClicked(IUIObject o)
  {
    var model = ServiceLocator.Get.GetService<CurrentLocationModel>();
    model.ForgetLocation(true);
  }
  
  private void OnRecentsButtonClicked(IUIObject o)
  {
    GoToPlace(RecentLocationsScreen.PLACE);
  }
  #endregion
}
