/*
 * Drives the GPS button. A click shows the loading label and reloads GPSLocationModel, and the
 * model's success or failure event restores the idle label. On success the GPS result is pushed
 * into CurrentLocationModel through UpdateLocation. On failure the alert presenter opens with the
 * model's error type and message. Bind and Unbind are paired, so the model events and the button
 * delegate are detached together.
 */
using System;

public class GPSFindLocationButtonPresenter : MBGenericViewComponentPresenter<GPSLocationModel, GPSFindLocationButtonView>
{
    public FindLocationFailedAlertPresenter m_findLocationFailedAlertPresenter;


    private static string LS_BTN_GPS = "LocationMBtnGPSOff";
    private static string LS_BTN_GPS_LOADING = "LocationMBtnGPSOn";

    public override GPSLocationModel Model
    {
        get
        {
            return ServiceLocator.Get.GetService<GPSLocationModel>();
        }
    }

    public override void Bind()
    {
        this.Model.LoadSucceeded += OnLoadSuccess;
        this.Model.LoadFailed += OnLoadFail;
        m_view.GPSButton.SetValueChangedDelegate(OnFindLocationButtonClick);
    }

    public override void Go()
    {
        UpdateDisplay();
    }

    public override void Unbind()
    {
        this.Model.LoadSucceeded -= OnLoadSuccess;
        this.Model.LoadFailed -= OnLoadFail;
        m_view.GPSButton.SetValueChangedDelegate(null);
    }

    private void OnLoadSuccess(object sender, EventArgs args)
    {
        ServiceLocator.Get.GetService<CurrentLocationModel>().UpdateLocation(this.Model.LocationInfo, true);
        UpdateDisplay();
    }

    private void OnLoadFail(object sender, EventArgs args)
    {
        UpdateDisplay();

        // Show Alert
        m_findLocationFailedAlertPresenter.Open(new TWSError(this.Model.ErrorType, this.Model.ErrorMessage));
    }

    private void UpdateDisplay()
    {
        // Restores the idle label. The success and failure paths both call this, which undoes the
        // loading text set on click.
        m_view.GPSButton.Text = LStr.Get(LS_BTN_GPS);
    }

    private void OnFindLocationButtonClick(IUIObject o)
    {
        m_view.GPSButton.Text = LStr.Get(LS_BTN_GPS_LOADING);
        this.Model.Reload();
    }

}
