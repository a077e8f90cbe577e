/// <summary>
/// Handles the error message for no free songs in the store.
/// </summary>
public class NoFreeSongsAlertPresenter : TWSErrorAlertPopupPresenter
{
    private static string LS_TITLE = "FSNoFreeSongsAlertTitle";
    private static string LS_MSG = "FSNoFreeSongsAlertMessage";

    /// <summary>
    /// Method to override to set up the basic info for the alert.
    /// </summary>
    protected override void SetupAlert()
    {
        // The screen-specific keys are local constants, while OK uses the shared LStr key.
        m_view.HeaderLabel.Text = LStr.Get(LS_TITLE);
        m_view.MessageLabel.Text = LStr.Get(LS_MSG);
        
        m_view.CancelButton.Text = LStr.Get(LStr.ALERT_OK);
    }
}
