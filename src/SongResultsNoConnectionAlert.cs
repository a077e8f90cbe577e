/// <summary>
/// Alert shown when results cannot be reported without an internet connection; it sets title and
/// message, and only the cancel button is labelled, with OK text.
/// </summary>
public class SongResultsNoConnectionAlert : GenericModalAlertPopupPresenter<TWSError, MBModalAlertPopupView>
{
    static string LS_TITLE = "ReportNoInternetConnectionAlertTitle";
    static string LS_MSG   = "ReportNoInternetConnectionAlertMessage";

    protected override void SetupAlert()
    {
        m_view.HeaderLabel .Text = LStr.Get(LS_TITLE);
        m_view.MessageLabel.Text = LStr.Get(LS_MSG);
        m_view.CancelButton.Text = LStr.Get(LStr.ALERT_OK);
    }
}
