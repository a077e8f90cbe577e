/// <summary>
/// Displays a failed alert popup for free downloads.
/// </summary>
public class FreeDownloadFailedAlertPresenter : GenericModalAlertPopupPresenter<SongDownloadError, MBModalAlertPopupView>
{
    /// <summary>
    /// Method to override to set up the basic info for the alert.
    /// </summary>
    protected override void SetupAlert()
    {
        // The same no-internet text appears whatever the SongDownloadError holds; the model is not
        // read.
        m_view.HeaderLabel.Text = LStr.Get(LStr.FREE_DOWNLOAD_FAILED_NO_INTERNET_ALERT_TITLE);
        m_view.MessageLabel.Text = LStr.Get(LStr.FREE_DOWNLOAD_FAILED_NO_INTERNET_ALERT_MSG);
        // There is only a dismiss button, labelled OK.
        m_view.CancelButton.Text = LStr.Get(LStr.ALERT_OK);
    }
}
