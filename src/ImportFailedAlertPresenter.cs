/// <summary>
/// Picks a header and message from the import error code, which arrives as text in the model's
/// Message; the cancel button is always labelled OK.
/// </summary>
public class ImportFailedAlertPresenter : GenericModalAlertPopupPresenter<TWSError, MBModalAlertPopupView>
{    
    private const string LS_HEADER_FAIL = "TAICodeAlertTitle";
    private const string LS_HEADER_INVALID = "TAIInvalidCodeAlertTitle";
    private const string LS_DEFAULT_ERROR = "TAICodeAlertMessage";
    private const string LS_SERVER_ERROR = "TAIServerAlertMessage";
    
    protected override void SetupAlert ()
    {
        switch (Model.Message)
        {
        // TransAccountImportPresenter passes the integer code as text, so 101 arrives as "101".
        // This case uses a fixed English message instead of a localized key.
        case "101":
            m_view.HeaderLabel.Text = LStr.Get (LS_HEADER_FAIL);
            m_view.MessageLabel.Text = "Cannot transfer account onto the same device.";
            break;
        case "102":
            m_view.HeaderLabel.Text = LStr.Get (LS_HEADER_INVALID);
            m_view.MessageLabel.Text = LStr.Get (LS_DEFAULT_ERROR);
            break;
        // Any other code falls back to the generic server-error text, including a null Message,
        // since a C# switch on a null string goes to default.
        default:
            m_view.HeaderLabel.Text = LStr.Get (LS_HEADER_FAIL);
            m_view.MessageLabel.Text = LStr.Get (LS_SERVER_ERROR);
            break;
        }
        
        m_view.CancelButton.Text = LStr.Get (LStr.ALERT_OK);
    }
}
