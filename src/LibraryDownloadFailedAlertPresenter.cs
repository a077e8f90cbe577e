/// <summary>
/// Displays a failed alert popup for library downloads.
/// </summary>
public class LibraryDownloadFailedAlertPresenter : GenericModalAlertPopupPresenter<SongDownloadError, MBModalAlertPopupView>
{
    /// <summary>
    /// Method to override to set up the basic info for the alert.
    /// </summary>
    protected override void SetupAlert()
    {
        m_view.HeaderLabel.Text = LStr.Get(LStr.LIBRARY_DOWNLOAD_FAILED_NO_INTERNET_ALERT_TITLE);
        m_view.MessageLabel.Text = LStr.Get(LStr.LIBRARY_DOWNLOAD_FAILED_NO_INTERNET_ALERT_MSG);
        m_view.CancelButton.Text = LStr.Get(LStr.ALERT_OK);
    }
}
