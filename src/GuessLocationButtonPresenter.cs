/*
 * Follows the same flow as the GPS button but is backed by GuessedLocationModel. A click shows the
 * guessing label and calls Reload. Success copies the guessed LocationInfo into
 * CurrentLocationModel and restores the label. Failure restores the label, then opens the failure
 * alert with the model's error. Go only sets the idle label, and Unbind detaches both model events
 * and clears the button delegate.
 */
using System;

public class GuessLocationButtonPresenter : MBGenericViewComponentPresenter<GuessedLocationModel, GuessLocationButtonView>
{
    public FindLocationFailedAlertPresenter m_findLocationFailedAlertPresenter;

    private static string LS_BTN_GUESS = "LocationMBtnGuess";
    private static string LS_BTN_GUESS_LOADING = "LocationMGuessing";

    public override GuessedLocationModel Model
    {
        get
        {
            return ServiceLocator.Get.GetService<GuessedLocationModel>();
        }
    }

    public override void Bind()
    {
        this.Model.LoadSucceeded += OnLoadSuccess;
        this.Model.LoadFailed += OnLoadFail;
        m_view.GetLocationButton.SetValueChangedDelegate(OnGetLocationButtonClick);
    }

    public override void Go()
    {
        UpdateDisplay();
    }

    public override void Unbind()
    {
        this.Model.LoadSucceeded -= OnLoadSuccess;
        this.Model.LoadFailed -= OnLoadFail;
        m_view.GetLocationButton.SetValueChangedDelegate(null);
    }

    private void OnLoadSuccess(object sender, EventArgs args)
    {
        ServiceLocator.Get.GetService<CurrentLocationModel>().UpdateLocation(this.Model.LocationInfo, true);
        UpdateDisplay();
    }

    /// <summary>
    /// The label is reset before the alert opens, so the button no longer reads as loading behind
    /// the popup.
    /// </summary>
    private void OnLoadFail(object sender, EventArgs args)
    {
        UpdateDisplay();

        // Show Alert
        m_findLocationFailedAlertPresenter.Open(new TWSError(this.Model.ErrorType, this.Model.ErrorMessage));
    }

    private void UpdateDisplay()
    {
        m_view.GetLocationButton.Text = LStr.Get(LS_BTN_GUESS);
    }

    private void OnGetLocationButtonClick(IUIObject o)
    {
        m_view.GetLocationButton.Text = LStr.Get(LS_BTN_GUESS_LOADING);
        this.Model.Reload();
    }
}
