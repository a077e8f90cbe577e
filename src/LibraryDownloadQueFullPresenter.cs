/// <summary>
/// Displays an alert popup when the download queue is full.
/// </summary>
public class LibraryDownloadQueFullPresenter : GenericModalAlertPopupPresenter<SongDownloadError, MBModalAlertPopupView>
{
    private const string LS_HEADER = "LMQueueFullDownloadAlertTitle";
    private const string LS_MESSAGE = "LMQueueFullDownloadAlertMessage";
    
    /// <summary>
    /// Method to override to set up the basic info for the alert.
    /// </summary>
    protected override void SetupAlert()
    {
        // The strings come from local keys; the error model is not read.
        m_view.HeaderLabel.Text = LStr.Get(LS_HEADER);
        m_view.MessageLabel.Text = LStr.Get(LS_MESSAGE);
        m_view.CancelButton.Text = LStr.Get(LStr.ALERT_OK);
    }
}
