/// <summary>
/// Displays a failed alert popup for playtast.
/// </summary>
public class PlayTasteFailedAlertPresenter : GenericModalAlertPopupPresenter<NoModel, MBModalAlertPopupView>
{
    /// <summary>
    /// Method to override to set up the basic info for the alert.
    /// </summary>
    protected override void SetupAlert()
    {
        // The library download-failed strings are reused for a failed sample.
        m_view.HeaderLabel.Text = LStr.Get(LStr.LIBRARY_DOWNLOAD_FAILED_NO_INTERNET_ALERT_TITLE);
        m_view.MessageLabel.Text = LStr.Get(LStr.LIBRARY_DOWNLOAD_FAILED_NO_INTERNET_ALERT_MSG);
        m_view.CancelButton.Text = LStr.Get(LStr.ALERT_OK);
    }
}
