/// <summary>
/// Runs the location screen by coordinating three child presenters, for the current-location label,
/// the GPS button and the guess button. It reaches them through the view and binds, resets and
/// starts them in the same order. It also wires Forget, which clears CurrentLocationModel's
/// location, and Recents, which navigates to the recent locations screen. Once the screen is loaded
/// it starts a CurrentLocationModel load if that model is not loaded, and the label presenter
/// redraws when the load succeeds. Unbind detaches every child and button and closes the failure
/// alert, so no popup stays open after the screen unbinds.
/// </summary>
public class LocationPresenter : SongMgmtScreenPresenter<DefaultModel, LocationView>
{
    public FindLocationFailedAlertPresenter m_findLocationFailedAlertPresenter;


    private static string LS_BTN_RECENTS = "LocationMBtnRecents";
    private static string LS_BTN_FORGET = "LocationForget";

    public override Place Place
    {
        get
        {
            return LocationScreen.PLACE;
        }
    }

    protected override int ScreenPanelIndex
    {
        get
        {
            return ScreenMenuManager.PANEL_LOCATION;
        }
    }

    protected override void ScreenGoSetup()
    {
        m_view.CurrentLocationView.Presenter.Go();
        m_view.GPSFindLocationButtonView.Presenter.Go();
        m_view.GuessLocationButtonView.Presenter.Go();
        m_view.RecentsButton.Text = LStr.Get(LS_BTN_RECENTS);
        m_view.ForgetButton.Text = LStr.Get(LS_BTN_FORGET);
    }

    protected override void ScreenGoLoaded()
    {
        CurrentLocationModel model = ServiceLocator.Get.GetService<CurrentLocationModel>();
        if (model.IsLoaded == false)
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
        m_view.CurrentLocationView.Presenter.Bind();
        m_view.GPSFindLocationButtonView.Presenter.Bind();
        m_view.GuessLocationButtonView.Presenter.Bind();
        m_view.ForgetButton.SetValueChangedDelegate(OnForgetButtonClicked);
        m_view.RecentsButton.SetValueChangedDelegate(OnRecentsButtonClicked);
    }

    protected override void ScreenUnbind()
    {
        m_view.CurrentLocationView.Presenter.Unbind();
        m_view.GPSFindLocationButtonView.Presenter.Unbind();
        m_view.GuessLocationButtonView.Presenter.Unbind();
        m_view.ForgetButton.SetValueChangedDelegate(null);
        m_view.RecentsButton.SetValueChangedDelegate(null);
        m_findLocationFailedAlertPresenter.Close();
    }

    private void OnForgetButtonClicked(IUIObject o)
    {
        ServiceLocator.Get.GetService<CurrentLocationModel>().ForgetLocation(true);
    }

    private void OnRecentsButtonClicked(IUIObject o)
    {
        this.GoToPlace(RecentLocationsScreen.PLACE);
    }
}
